/*
 * Exposes a Java swiper class to C# as a managed peer. C# code can construct it around a menu View
 * and call its menu methods, and Java code calling those methods on a C# subclass reaches the C#
 * overrides. Outbound calls pack their arguments into a stack array of JniArgumentValue and invoke
 * the Java method through _members by name and JNI signature. Inbound calls enter at the static n_
 * methods, which the runtime finds through the handler names in each Register attribute; these
 * rebuild wrappers from raw handles and forward to the virtual method.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Swiper {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']"
	[Register ("com/teldazo/smrv/swiper/LeftHorizontalSwiper", DoNotGenerateAcw=true)]
	public class LeftHorizontalSwiper : Com.Teldazo.Smrv.Swiper.Swiper {

		/// <summary>
		/// Per-class JNI lookup table bound to this Java class name. The 'new' modifier hides the
		/// base class table, so method IDs are resolved against this class, and every outbound call
		/// below goes through it.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/swiper/LeftHorizontalSwiper", typeof (LeftHorizontalSwiper));

		/// <summary>
		/// Raw JNI handle of the Java class, shared by all instances and read from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper stands for. This lets calls on an instance of a C# subclass be
		/// told apart from calls on this exact type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer argument
		/// says whether this peer takes over the given reference or leaves it with the caller.
		/// </summary>
		protected LeftHorizontalSwiper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']/constructor[@name='LeftHorizontalSwiper' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register (".ctor", "(Landroid/view/View;)V", "")]
		public unsafe LeftHorizontalSwiper (global::Android.Views.View menuView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already present when a Java object was created first and this managed
			// peer is being attached to it, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One slot for the single View argument; stackalloc keeps it off the heap, and it
				// lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null menuView is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((menuView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) menuView).Handle);
				// Passes this.GetType() so the Java class that gets created follows the runtime
				// type, letting a C# subclass be created as its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", this.GetType (), __args);
				// Stores the new local reference as this peer's handle. TransferLocalRef hands
				// ownership of that reference to the peer, and the next step needs the peer to
				// already have its handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and argument array. Because of
				// the split around SetHandle, the peer already owns its handle while construction
				// finishes.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, __args);
			} finally {
				// Keeps menuView reachable until both JNI calls return, so its Java reference is
				// not released while Java still reads the raw handle.
				global::System.GC.KeepAlive (menuView);
			}
		}
		/// <summary>
		/// Cached callback delegate, created on first request and then reused for autoCloseMenu.
		/// </summary>
		static Delegate cb_autoCloseMenu_Landroid_widget_OverScroller_II;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of AutoCloseMenu; the runtime fetches it by that name
		/// when binding Java methods to a C# subclass, so nothing here calls it directly.
		/// </summary>
		static Delegate GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler ()
		{
			// The check is not locked, so two threads may each build a delegate; either one wraps
			// the same static method.
			if (cb_autoCloseMenu_Landroid_widget_OverScroller_II == null)
				cb_autoCloseMenu_Landroid_widget_OverScroller_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_AutoCloseMenu_Landroid_widget_OverScroller_II);
			return cb_autoCloseMenu_Landroid_widget_OverScroller_II;
		}

		/// <summary>
		/// Entry point for Java calling autoCloseMenu on an object whose managed peer is a C#
		/// subclass.
		/// </summary>
		static void n_AutoCloseMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollX, int duration)
		{
			// DoNotTransfer is used because the references belong to the JNI call frame, so the
			// wrappers must not release them.
			Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so an override in a subclass runs instead of the Java call
			// made in AutoCloseMenu below.
			__this.AutoCloseMenu (scroller, scrollX, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']/method[@name='autoCloseMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoCloseMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoCloseMenu (global::Android.Widget.OverScroller scroller, int scrollX, int duration)
		{
			// The KeepAlive in the finally block keeps scroller, and so its handle, alive through
			// the JNI call, even if the call throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null scroller becomes a Java null. The two ints follow in the order of the
				// signature (OverScroller, int, int), which returns void.
				__args [0] = new JniArgumentValue ((scroller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollX);
				__args [2] = new JniArgumentValue (duration);
				// Chooses between a virtual Java call and one bound to this Java class, depending
				// on the runtime type. This way a subclass override that calls base does not loop
				// back into itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoCloseMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (scroller);
			}
		}

		/// <summary>
		/// Delegate cache for autoOpenMenu, filled lazily like the one for autoCloseMenu.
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
		/// Java-to-C# bridge for autoOpenMenu. It wraps both handles without taking ownership and
		/// forwards scrollX and duration unchanged.
		/// </summary>
		static void n_AutoOpenMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollX, int duration)
		{
			Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			__this.AutoOpenMenu (scroller, scrollX, duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']/method[@name='autoOpenMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoOpenMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoOpenMenu (global::Android.Widget.OverScroller scroller, int scrollX, int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((scroller == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollX);
				__args [2] = new JniArgumentValue (duration);
				// Same argument layout as AutoCloseMenu; only the Java method name differs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoOpenMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (scroller);
			}
		}

		/// <summary>
		/// Delegate cache for checkXY. Its delegate returns IntPtr because the Java caller expects
		/// an object reference, not a managed object.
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
			Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the returned Checker into a new local reference that the Java
			// caller owns.
			return JNIEnv.ToLocalJniHandle (__this.CheckXY (x, y));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']/method[@name='checkXY' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("checkXY", "(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", "GetCheckXY_IIHandler")]
		public override unsafe global::Com.Teldazo.Smrv.Swiper.Swiper.Checker CheckXY (int x, int y)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				// The two ints are passed as x then y, matching the (II) part of the signature;
				// the result is a local reference to a Swiper$Checker.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("checkXY.(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", this, __args);
				// TransferLocalRef lets the wrapper take ownership of that local reference, so it
				// is neither leaked nor released twice. A null reference from Java yields null
				// here.
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper.Checker> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for isClickOnContentView, whose Java signature is (View, float) returning
		/// boolean.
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
		/// Java-side callback. If contentView arrives as a null handle, the override receives null.
		/// </summary>
		static bool n_IsClickOnContentView_Landroid_view_View_F (IntPtr jnienv, IntPtr native__this, IntPtr native_contentView, float x)
		{
			Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View contentView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_contentView, JniHandleOwnership.DoNotTransfer);
			return __this.IsClickOnContentView (contentView, x);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']/method[@name='isClickOnContentView' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[Register ("isClickOnContentView", "(Landroid/view/View;F)Z", "GetIsClickOnContentView_Landroid_view_View_FHandler")]
		public override unsafe bool IsClickOnContentView (global::Android.Views.View contentView, float x)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((contentView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contentView).Handle);
				__args [1] = new JniArgumentValue (x);
				// The boolean comes straight from the Java method; x goes over as a Java float.
				return  _members.InstanceMethods.InvokeVirtualBooleanMethod ("isClickOnContentView.(Landroid/view/View;F)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (contentView);
			}
		}

		/// <summary>
		/// Delegate cache for isMenuOpened, which takes a single int and returns boolean.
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
		/// Callback that forwards scrollX to the managed IsMenuOpened and returns its answer to
		/// Java.
		/// </summary>
		static bool n_IsMenuOpened_I (IntPtr jnienv, IntPtr native__this, int scrollX)
		{
			Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpened (scrollX);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']/method[@name='isMenuOpened' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpened", "(I)Z", "GetIsMenuOpened_IHandler")]
		public override unsafe bool IsMenuOpened (int scrollX)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollX);
				// Only a primitive crosses the boundary, so there is no handle to keep alive.
				return  _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpened.(I)Z", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for isMenuOpenedNotEqual, with the same (int) to boolean shape as
		/// isMenuOpened.
		/// </summary>
		static Delegate cb_isMenuOpenedNotEqual_I;
#pragma warning disable 0169
		static Delegate GetIsMenuOpenedNotEqual_IHandler ()
		{
			if (cb_isMenuOpenedNotEqual_I == null)
				cb_isMenuOpenedNotEqual_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsMenuOpenedNotEqual_I);
			return cb_isMenuOpenedNotEqual_I;
		}

		static bool n_IsMenuOpenedNotEqual_I (IntPtr jnienv, IntPtr native__this, int scrollX)
		{
			Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.Swiper.LeftHorizontalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual method so that a C# override answers Java's query.
			return __this.IsMenuOpenedNotEqual (scrollX);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='LeftHorizontalSwiper']/method[@name='isMenuOpenedNotEqual' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpenedNotEqual", "(I)Z", "GetIsMenuOpenedNotEqual_IHandler")]
		public override unsafe bool IsMenuOpenedNotEqual (int scrollX)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollX);
				// Calls the Java isMenuOpenedNotEqual with scrollX; what it compares is decided on
				// the Java side, not here.
				return  _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpenedNotEqual.(I)Z", this, __args);
			} finally {
			}
		}

	}
}
