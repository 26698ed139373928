/*
 * Exposes a Java swiper class, which takes a menu View at construction, to .NET as a managed peer;
 * every bound method forwards to the Java object through JNI. Each Java method that C# may
 * override has three parts: a lazily cached delegate, a static n_ callback that Java invokes with
 * raw handles and that wraps them and calls the C# method, and the public C# override, which packs
 * its arguments and calls the Java method virtually. Object arguments travel as handles and are
 * kept alive until the Java call returns. CheckXY returns a Java object, which is wrapped as a
 * Swiper.Checker, and the other methods return booleans or nothing.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Swiper {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']"
	[global::Android.Runtime.Register ("com/teldazo/smrv/swiper/BottomVerticalSwiper", DoNotGenerateAcw=true)]
	public class BottomVerticalSwiper : global::Com.Teldazo.Smrv.Swiper.Swiper {

		/// <summary>
		/// Per-class lookup table for this Java class. The typeof argument lets JNI handles of this
		/// class be wrapped as BottomVerticalSwiper.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/swiper/BottomVerticalSwiper", typeof (BottomVerticalSwiper));

		internal static IntPtr class_ref {
			get {
				// Raw handle of the Java class that _members holds, shared by every instance.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overridden so that calls through base Swiper members resolve against this Java
			// class.
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Tells the binding runtime which Java class marks this class's level in the
			// hierarchy.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			// Managed type that pairs with ThresholdClass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java instance that already exists, for example when an n_ callback meets one for
		/// the first time; transfer says who owns the JNI reference.
		/// </summary>
		protected BottomVerticalSwiper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate for autoCloseMenu, created on the first handler call and reused afterwards.
		/// </summary>
		static Delegate cb_autoCloseMenu_Landroid_widget_OverScroller_II;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on AutoCloseMenu, so the runtime can bind Java's
		/// autoCloseMenu to a C# override.
		/// </summary>
		static Delegate GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler ()
		{
			if (cb_autoCloseMenu_Landroid_widget_OverScroller_II == null)
				cb_autoCloseMenu_Landroid_widget_OverScroller_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_AutoCloseMenu_Landroid_widget_OverScroller_II);
			return cb_autoCloseMenu_Landroid_widget_OverScroller_II;
		}

		/// <summary>
		/// Receives the scroller as a raw JNI handle and scrollY and duration as plain ints,
		/// matching signature "(Landroid/widget/OverScroller;II)V".
		/// </summary>
		static void n_AutoCloseMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollY, int duration)
		{
			// DoNotTransfer is used because native__this stays owned by the Java caller.
			Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the caller's OverScroller without taking over its reference. A zero handle
			// gives a null scroller.
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			// Virtual call, so a C# subclass's override receives Java's call.
			__this.AutoCloseMenu (scroller, scrollY, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']/method[@name='autoCloseMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoCloseMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoCloseMenu (global::Android.Widget.OverScroller scroller, int scrollY, int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Argument order must match the JNI signature exactly: object, int, int. A null
				// scroller is sent as a null Java reference.
				__args [0] = new JniArgumentValue ((scroller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollY);
				__args [2] = new JniArgumentValue (duration);
				// Virtual invocation, so a Java-side override in a subclass also runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoCloseMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				// Keeps the scroller wrapper reachable until the Java call returns, because Java
				// was given only its raw handle.
				global::System.GC.KeepAlive (scroller);
			}
		}

		/// <summary>
		/// Delegate cache for autoOpenMenu, on the same lazy pattern as autoCloseMenu.
		/// </summary>
		static Delegate cb_autoOpenMenu_Landroid_widget_OverScroller_II;
#pragma warning disable 0169
		static Delegate GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler ()
		{
			if (cb_autoOpenMenu_Landroid_widget_OverScroller_II == null)
				cb_autoOpenMenu_Landroid_widget_OverScroller_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_AutoOpenMenu_Landroid_widget_OverScroller_II);
			return cb_autoOpenMenu_Landroid_widget_OverScroller_II;
		}

		static void n_AutoOpenMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollY, int duration)
		{
			Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			// Passes the wrapped scroller and both ints straight to the overridable C# method.
			__this.AutoOpenMenu (scroller, scrollY, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']/method[@name='autoOpenMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoOpenMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoOpenMenu (global::Android.Widget.OverScroller scroller, int scrollY, int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((scroller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollY);
				__args [2] = new JniArgumentValue (duration);
				// Same argument layout as AutoCloseMenu, sent to the Java method autoOpenMenu.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoOpenMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (scroller);
			}
		}

		/// <summary>
		/// Delegate cache for checkXY. Its Func returns IntPtr because the Java result is an object
		/// reference.
		/// </summary>
		static Delegate cb_checkXY_II;
#pragma warning disable 0169
		static Delegate GetCheckXY_IIHandler ()
		{
			if (cb_checkXY_II == null)
				cb_checkXY_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_CheckXY_II);
			return cb_checkXY_II;
		}

		/// <summary>
		/// x and y arrive as Java ints, and the returned IntPtr becomes checkXY's object result on
		/// the Java side.
		/// </summary>
		static IntPtr n_CheckXY_II (IntPtr jnienv, IntPtr native__this, int x, int y)
		{
			Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a local reference to the Checker that the C# method
			// returned; a null result becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.CheckXY (x, y));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']/method[@name='checkXY' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("checkXY", "(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", "GetCheckXY_IIHandler")]
		public override unsafe global::Com.Teldazo.Smrv.Swiper.Swiper.Checker CheckXY (int x, int y)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				// The signature's return type, Swiper$Checker, is the JNI name of the nested
				// Checker class.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("checkXY.(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", this, __args);
				// TransferLocalRef makes the wrapper take the returned local reference, so the
				// reference is not left open in the caller's frame.
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper.Checker> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for isClickOnContentView. The float parameter matches F in the signature.
		/// </summary>
		static Delegate cb_isClickOnContentView_Landroid_view_View_F;
#pragma warning disable 0169
		static Delegate GetIsClickOnContentView_Landroid_view_View_FHandler ()
		{
			if (cb_isClickOnContentView_Landroid_view_View_F == null)
				cb_isClickOnContentView_Landroid_view_View_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, float, bool>) n_IsClickOnContentView_Landroid_view_View_F);
			return cb_isClickOnContentView_Landroid_view_View_F;
		}

		/// <summary>
		/// The view comes in as a handle and y as a Java float.
		/// </summary>
		static bool n_IsClickOnContentView_Landroid_view_View_F (IntPtr jnienv, IntPtr native__this, IntPtr native_contentView, float y)
		{
			Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the caller's view without taking ownership. A zero handle gives a null
			// contentView.
			global::Android.Views.View contentView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_contentView, JniHandleOwnership.DoNotTransfer);
			return __this.IsClickOnContentView (contentView, y);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']/method[@name='isClickOnContentView' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[Register ("isClickOnContentView", "(Landroid/view/View;F)Z", "GetIsClickOnContentView_Landroid_view_View_FHandler")]
		public override unsafe bool IsClickOnContentView (global::Android.Views.View contentView, float y)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((contentView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contentView).Handle);
				__args [1] = new JniArgumentValue (y);
				// Sends the view handle and y to Java and returns Java's boolean directly.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isClickOnContentView.(Landroid/view/View;F)Z", this, __args);
			} finally {
				// Keeps contentView alive until Java is done with its handle.
				global::System.GC.KeepAlive (contentView);
			}
		}

		/// <summary>
		/// Delegate cache for the one-int overload isMenuOpened(I)Z. The owning layout class binds
		/// a separate no-argument isMenuOpened.
		/// </summary>
		static Delegate cb_isMenuOpened_I;
#pragma warning disable 0169
		static Delegate GetIsMenuOpened_IHandler ()
		{
			if (cb_isMenuOpened_I == null)
				cb_isMenuOpened_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsMenuOpened_I);
			return cb_isMenuOpened_I;
		}

		static bool n_IsMenuOpened_I (IntPtr jnienv, IntPtr native__this, int scrollY)
		{
			Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// scrollY is passed through unchanged to the C# override.
			return __this.IsMenuOpened (scrollY);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']/method[@name='isMenuOpened' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpened", "(I)Z", "GetIsMenuOpened_IHandler")]
		public override unsafe bool IsMenuOpened (int scrollY)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollY);
				// The scrollY value is the only input the Java method receives from this call.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpened.(I)Z", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for isMenuOpenedNotEqual(I)Z.
		/// </summary>
		static Delegate cb_isMenuOpenedNotEqual_I;
#pragma warning disable 0169
		static Delegate GetIsMenuOpenedNotEqual_IHandler ()
		{
			if (cb_isMenuOpenedNotEqual_I == null)
				cb_isMenuOpenedNotEqual_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsMenuOpenedNotEqual_I);
			return cb_isMenuOpenedNotEqual_I;
		}

		static bool n_IsMenuOpenedNotEqual_I (IntPtr jnienv, IntPtr native__this, int scrollY)
		{
			Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.BottomVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the C# override's answer to Java as a boolean.
			return __this.IsMenuOpenedNotEqual (scrollY);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']/method[@name='isMenuOpenedNotEqual' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpenedNotEqual", "(I)Z", "GetIsMenuOpenedNotEqual_IHandler")]
		public override unsafe bool IsMenuOpenedNotEqual (int scrollY)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollY);
				// Same single-int boolean call as IsMenuOpened(int), against the Java method
				// isMenuOpenedNotEqual.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpenedNotEqual.(I)Z", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='BottomVerticalSwiper']/constructor[@name='BottomVerticalSwiper' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register (".ctor", "(Landroid/view/View;)V", "")]
		public unsafe BottomVerticalSwiper (global::Android.Views.View menuView)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the Java object already exists and only its managed peer is
			// being built, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null menuView is sent to Java as a null reference; this wrapper does not check
				// it.
				__args [0] = new JniArgumentValue ((menuView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) menuView).Handle);
				// GetType() lets a C# subclass create the Java class registered for it instead of
				// this one.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", GetType (), __args);
				// The handle is attached before Java construction finishes, so any callback made
				// during that construction can find this wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, __args);
			} finally {
				// Keeps menuView reachable until the Java constructor has used its handle.
				global::System.GC.KeepAlive (menuView);
			}
		}
	}
}
