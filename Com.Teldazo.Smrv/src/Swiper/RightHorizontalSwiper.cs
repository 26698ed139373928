/*
 * Managed peer for a Java swiper class with the same constructor and method signatures as
 * LeftHorizontalSwiper; only the Java class name bound in _members differs. C# calls marshal their
 * arguments into stack-allocated JniArgumentValue arrays and invoke the Java method by name and
 * JNI signature. Java calls into C# subclasses come back through the static n_ callbacks, which
 * wrap the raw handles and forward to the virtual overrides. Construction must give the peer a
 * Java handle before any method is used.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Swiper {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']"
	[Register ("com/teldazo/smrv/swiper/RightHorizontalSwiper", DoNotGenerateAcw=true)]
	public class RightHorizontalSwiper : Com.Teldazo.Smrv.Swiper.Swiper {

		/// <summary>
		/// Lookup table for this class's Java methods. Hiding the base member with 'new' keeps
		/// method IDs tied to this class name.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/swiper/RightHorizontalSwiper", typeof (RightHorizontalSwiper));

		/// <summary>
		/// Class handle taken from _members; it is the same value for every instance.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns this class's table, so member lookups made through the peer resolve against
		/// RightHorizontalSwiper.
		/// </summary>
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// These two overrides give the base class the Java class and the managed type this wrapper
		/// matches, for comparison with an instance's runtime type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance. The runtime passes a raw reference and says whether
		/// ownership moves to the peer.
		/// </summary>
		protected RightHorizontalSwiper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']/constructor[@name='RightHorizontalSwiper' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register (".ctor", "(Landroid/view/View;)V", "")]
		public unsafe RightHorizontalSwiper (global::Android.Views.View menuView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object already backs this peer; creating another would
			// leave two Java objects behind one peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// menuView is sent as its Java handle, or as Java null when it is null.
				__args [0] = new JniArgumentValue ((menuView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) menuView).Handle);
				// Starts the Java (View) constructor for the runtime type of this, so subclasses
				// are created as their own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", this.GetType (), __args);
				// The peer takes ownership of the returned local reference before construction
				// finishes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes construction with the identical signature and argument array.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, __args);
			} finally {
				// Holds menuView alive until after both JNI calls, so its raw handle stays valid.
				global::System.GC.KeepAlive (menuView);
			}
		}
		/// <summary>
		/// Caches the delegate for autoCloseMenu; it is built on first request only.
		/// </summary>
		static Delegate cb_autoCloseMenu_Landroid_widget_OverScroller_II;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name from the Register attribute below when Java methods are bound to a C#
		/// subclass; it is not called from C# code.
		/// </summary>
		static Delegate GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler ()
		{
			// Unsynchronized lazy initialization: a race can build the delegate twice, but both
			// copies wrap the same static method.
			if (cb_autoCloseMenu_Landroid_widget_OverScroller_II == null)
				cb_autoCloseMenu_Landroid_widget_OverScroller_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_AutoCloseMenu_Landroid_widget_OverScroller_II);
			return cb_autoCloseMenu_Landroid_widget_OverScroller_II;
		}

		/// <summary>
		/// Java calls land here. Both the object and the scroller are wrapped without taking
		/// ownership of their references.
		/// </summary>
		static void n_AutoCloseMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollX, int duration)
		{
			Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			// A virtual call, so a subclass override handles the call made from Java.
			__this.AutoCloseMenu (scroller, scrollX, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']/method[@name='autoCloseMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoCloseMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoCloseMenu (global::Android.Widget.OverScroller scroller, int scrollX, int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Arguments follow the (OverScroller, int, int) order of the JNI signature; a null
				// scroller is sent as Java null.
				__args [0] = new JniArgumentValue ((scroller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollX);
				__args [2] = new JniArgumentValue (duration);
				// The call is virtual for this exact type and bound to this Java class for a C#
				// subclass, so a base call from an override does not recurse.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoCloseMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				// Prevents scroller from being collected while Java is still using its handle.
				global::System.GC.KeepAlive (scroller);
			}
		}

		/// <summary>
		/// Cached bridge delegate for autoOpenMenu.
		/// </summary>
		static Delegate cb_autoOpenMenu_Landroid_widget_OverScroller_II;
#pragma warning disable 0169
		static Delegate GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler ()
		{
			if (cb_autoOpenMenu_Landroid_widget_OverScroller_II == null)
				cb_autoOpenMenu_Landroid_widget_OverScroller_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_AutoOpenMenu_Landroid_widget_OverScroller_II);
			return cb_autoOpenMenu_Landroid_widget_OverScroller_II;
		}

		/// <summary>
		/// Converts the Java arguments to managed ones and calls AutoOpenMenu with scrollX and
		/// duration unchanged.
		/// </summary>
		static void n_AutoOpenMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollX, int duration)
		{
			Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			__this.AutoOpenMenu (scroller, scrollX, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']/method[@name='autoOpenMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoOpenMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoOpenMenu (global::Android.Widget.OverScroller scroller, int scrollX, int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((scroller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollX);
				__args [2] = new JniArgumentValue (duration);
				// Same packing as AutoCloseMenu, aimed at autoOpenMenu.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoOpenMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (scroller);
			}
		}

		/// <summary>
		/// Cached delegate for checkXY; the callback returns a raw handle because Java receives a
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

		static IntPtr n_CheckXY_II (IntPtr jnienv, IntPtr native__this, int x, int y)
		{
			Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed Checker is handed back as a fresh local reference owned by the Java
			// caller.
			return JNIEnv.ToLocalJniHandle (__this.CheckXY (x, y));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']/method[@name='checkXY' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("checkXY", "(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", "GetCheckXY_IIHandler")]
		public override unsafe global::Com.Teldazo.Smrv.Swiper.Swiper.Checker CheckXY (int x, int y)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				// Sends x and y as Java ints and gets back a local reference to a Swiper$Checker,
				// which may be null.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("checkXY.(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", this, __args);
				// Ownership of that local reference passes to the wrapper; a null reference gives
				// a null Checker.
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper.Checker> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for isClickOnContentView, which takes (View, float) and returns boolean.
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
		/// Wraps contentView without owning it; a null handle reaches the override as null.
		/// </summary>
		static bool n_IsClickOnContentView_Landroid_view_View_F (IntPtr jnienv, IntPtr native__this, IntPtr native_contentView, float x)
		{
			Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View contentView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_contentView, JniHandleOwnership.DoNotTransfer);
			return __this.IsClickOnContentView (contentView, x);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']/method[@name='isClickOnContentView' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[Register ("isClickOnContentView", "(Landroid/view/View;F)Z", "GetIsClickOnContentView_Landroid_view_View_FHandler")]
		public override unsafe bool IsClickOnContentView (global::Android.Views.View contentView, float x)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// contentView travels as a handle or as Java null, and x as a Java float.
				__args [0] = new JniArgumentValue ((contentView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contentView).Handle);
				__args [1] = new JniArgumentValue (x);
				// Returns the Java method's boolean unchanged.
				return  _members.InstanceMethods.InvokeVirtualBooleanMethod ("isClickOnContentView.(Landroid/view/View;F)Z", this, __args);
			} finally {
				// Keeps contentView reachable for the duration of the call.
				global::System.GC.KeepAlive (contentView);
			}
		}

		/// <summary>
		/// Cached delegate for isMenuOpened, which takes an int and returns boolean.
		/// </summary>
		static Delegate cb_isMenuOpened_I;
#pragma warning disable 0169
		static Delegate GetIsMenuOpened_IHandler ()
		{
			if (cb_isMenuOpened_I == null)
				cb_isMenuOpened_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsMenuOpened_I);
			return cb_isMenuOpened_I;
		}

		/// <summary>
		/// Hands scrollX to the managed override and returns its result to Java.
		/// </summary>
		static bool n_IsMenuOpened_I (IntPtr jnienv, IntPtr native__this, int scrollX)
		{
			Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpened (scrollX);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']/method[@name='isMenuOpened' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpened", "(I)Z", "GetIsMenuOpened_IHandler")]
		public override unsafe bool IsMenuOpened (int scrollX)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollX);
				// There are no reference arguments, so nothing needs KeepAlive; scrollX goes over
				// as a Java int.
				return  _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpened.(I)Z", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for isMenuOpenedNotEqual, with the same shape as isMenuOpened.
		/// </summary>
		static Delegate cb_isMenuOpenedNotEqual_I;
#pragma warning disable 0169
		static Delegate GetIsMenuOpenedNotEqual_IHandler ()
		{
			if (cb_isMenuOpenedNotEqual_I == null)
				cb_isMenuOpenedNotEqual_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsMenuOpenedNotEqual_I);
			return cb_isMenuOpenedNotEqual_I;
		}

		/// <summary>
		/// Bridge that lets a C# override of IsMenuOpenedNotEqual answer calls made from Java.
		/// </summary>
		static bool n_IsMenuOpenedNotEqual_I (IntPtr jnienv, IntPtr native__this, int scrollX)
		{
			Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.RightHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpenedNotEqual (scrollX);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='RightHorizontalSwiper']/method[@name='isMenuOpenedNotEqual' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpenedNotEqual", "(I)Z", "GetIsMenuOpenedNotEqual_IHandler")]
		public override unsafe bool IsMenuOpenedNotEqual (int scrollX)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollX);
				// Forwards scrollX to the Java isMenuOpenedNotEqual; the comparison it makes
				// happens in Java, not here.
				return  _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpenedNotEqual.(I)Z", this, __args);
			} finally {
			}
		}

	}
}
