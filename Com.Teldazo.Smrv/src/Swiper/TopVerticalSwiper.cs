/*
 * Exposes a Java swiper class for the top vertical direction to .NET and lets .NET subclasses
 * override its behaviour. Each overridable method has two paths. The public override calls the
 * Java method through this class's peer members by name and signature. A static n_ method, reached
 * through a cached delegate named in the Register attribute, converts raw JNI handles and forwards
 * Java's calls to the managed override. The public constructor creates the Java instance from a
 * menu view; the protected one wraps an existing Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Swiper {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']"
	[global::Android.Runtime.Register ("com/teldazo/smrv/swiper/TopVerticalSwiper", DoNotGenerateAcw=true)]
	public class TopVerticalSwiper : global::Com.Teldazo.Smrv.Swiper.Swiper {

		/// <summary>
		/// Peer members keyed to this Java class; they hide the base class's members so method
		/// lookups and ThresholdClass resolve against TopVerticalSwiper rather than Swiper.
		/// </summary>
		internal static readonly new JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/swiper/TopVerticalSwiper", typeof (TopVerticalSwiper));

		/// <summary>
		/// Raw handle of the Java class, read from the peer members rather than stored separately.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's members makes the base runtime dispatch instance calls against
		/// this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// wrapper's members belong to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an already existing Java object identified by javaReference; the transfer value
		/// decides whether this wrapper takes ownership of that reference.
		/// </summary>
		protected TopVerticalSwiper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{

		}

		static Delegate cb_autoCloseMenu_Landroid_widget_OverScroller_II;
#pragma warning disable 0169
		/// <summary>
		/// Creates the JNI-callable delegate once and returns the cached one afterwards; the
		/// Register attribute on AutoCloseMenu names this method.
		/// </summary>
		static Delegate GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler ()
		{
			if (cb_autoCloseMenu_Landroid_widget_OverScroller_II == null)
				cb_autoCloseMenu_Landroid_widget_OverScroller_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_AutoCloseMenu_Landroid_widget_OverScroller_II);
			return cb_autoCloseMenu_Landroid_widget_OverScroller_II;
		}

		/// <summary>
		/// Entry point Java calls when autoCloseMenu reaches managed code. It resolves this
		/// instance and the scroller from raw handles, then calls the virtual C# method, so a .NET
		/// subclass's override runs.
		/// </summary>
		static void n_AutoCloseMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollY, int duration)
		{
			// Both references belong to the Java caller, so they are wrapped with DoNotTransfer
			// and not released here.
			global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			__this.AutoCloseMenu (scroller, scrollY, duration);
		}
#pragma warning restore 0169

		// C# override of Swiper.autoCloseMenu (android.widget.OverScroller scroller, int scrollY, int duration)
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']/method[@name='autoCloseMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoCloseMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoCloseMenu (global::Android.Widget.OverScroller scroller, int scrollY, int duration)
		{
			try {
				// Arguments are packed in the order of the JNI signature: scroller handle (zero
				// for null), then scrollY, then duration.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (scroller == null ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollY);
				__args [2] = new JniArgumentValue (duration);
				// Looks up the Java method by its name-plus-signature key and calls it on this
				// object's Java peer.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoCloseMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				// Keeps the managed scroller alive until the Java call returns, since only its raw
				// handle was passed.
				global::System.GC.KeepAlive (scroller);
			}
		}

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
			// Mirrors the autoCloseMenu entry point for autoOpenMenu.
			global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			__this.AutoOpenMenu (scroller, scrollY, duration);
		}
#pragma warning restore 0169

		// C# override of Swiper.autoOpenMenu (android.widget.OverScroller scroller, int scrollY, int duration)
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']/method[@name='autoOpenMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoOpenMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoOpenMenu (global::Android.Widget.OverScroller scroller, int scrollY, int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (scroller == null ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollY);
				__args [2] = new JniArgumentValue (duration);
				// Same argument layout as AutoCloseMenu; only the Java method called differs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("autoOpenMenu.(Landroid/widget/OverScroller;II)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (scroller);
			}
		}

		static Delegate cb_checkXY_II;
#pragma warning disable 0169
		/// <summary>
		/// Unlike the other callbacks, this delegate returns IntPtr, because the Checker result has
		/// to go back to Java as a handle.
		/// </summary>
		static Delegate GetCheckXY_IIHandler ()
		{
			if (cb_checkXY_II == null)
				cb_checkXY_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_CheckXY_II);
			return cb_checkXY_II;
		}

		/// <summary>
		/// Resolves the target from its handle; x and y pass through unchanged.
		/// </summary>
		static IntPtr n_CheckXY_II (IntPtr jnienv, IntPtr native__this, int x, int y)
		{
			global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands the managed Checker back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.CheckXY (x, y));
		}
#pragma warning restore 0169

		// C# override of Swiper.checkXY (int x, int y)
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']/method[@name='checkXY' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("checkXY", "(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", "GetCheckXY_IIHandler")]
		public override unsafe global::Com.Teldazo.Smrv.Swiper.Swiper.Checker CheckXY (int x, int y)
		{
			// No argument here is a managed object, so the finally block has nothing to keep
			// alive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				// The returned reference is a local one owned here; TransferLocalRef hands it to
				// the wrapper, which releases it, so it must not be freed separately.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("checkXY.(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper.Checker> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_isClickOnContentView_Landroid_view_View_F;
#pragma warning disable 0169
		/// <summary>
		/// The delegate signature takes the view as a handle and returns bool, matching
		/// (Landroid/view/View;F)Z.
		/// </summary>
		static Delegate GetIsClickOnContentView_Landroid_view_View_FHandler ()
		{
			if (cb_isClickOnContentView_Landroid_view_View_F == null)
				cb_isClickOnContentView_Landroid_view_View_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, float, bool>) n_IsClickOnContentView_Landroid_view_View_F);
			return cb_isClickOnContentView_Landroid_view_View_F;
		}

		/// <summary>
		/// Returns the managed override's result directly as the JNI boolean.
		/// </summary>
		static bool n_IsClickOnContentView_Landroid_view_View_F (IntPtr jnienv, IntPtr native__this, IntPtr native_contentView, float y)
		{
			global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View contentView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_contentView, JniHandleOwnership.DoNotTransfer);
			return __this.IsClickOnContentView (contentView, y);
		}
#pragma warning restore 0169

		// C# override of Swiper.isClickOnContentView (android.view.View contentView, float y)
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']/method[@name='isClickOnContentView' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[Register ("isClickOnContentView", "(Landroid/view/View;F)Z", "GetIsClickOnContentView_Landroid_view_View_FHandler")]
		public override unsafe bool IsClickOnContentView (global::Android.Views.View contentView, float y)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null content view goes to Java as a null reference; y is the only coordinate
				// passed.
				__args [0] = new JniArgumentValue (contentView == null ? IntPtr.Zero : ((global::Java.Lang.Object) contentView).Handle);
				__args [1] = new JniArgumentValue (y);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isClickOnContentView.(Landroid/view/View;F)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (contentView);
			}
		}

		static Delegate cb_isMenuOpened_I;
#pragma warning disable 0169
		static Delegate GetIsMenuOpened_IHandler ()
		{
			if (cb_isMenuOpened_I == null)
				cb_isMenuOpened_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsMenuOpened_I);
			return cb_isMenuOpened_I;
		}

		/// <summary>
		/// scrollY is a plain int, so only the target object needs resolving before forwarding.
		/// </summary>
		static bool n_IsMenuOpened_I (IntPtr jnienv, IntPtr native__this, int scrollY)
		{
			global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpened (scrollY);
		}
#pragma warning restore 0169

		// C# override of Swiper.isMenuOpened (int scrollY)
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']/method[@name='isMenuOpened' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpened", "(I)Z", "GetIsMenuOpened_IHandler")]
		public override unsafe bool IsMenuOpened (int scrollY)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollY);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpened.(I)Z", this, __args);
			} finally {
			}
		}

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
			global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.TopVerticalSwiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpenedNotEqual (scrollY);
		}
#pragma warning restore 0169

		// C# override of Swiper.isMenuOpenedNotEqual (int scrollY)
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']/method[@name='isMenuOpenedNotEqual' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpenedNotEqual", "(I)Z", "GetIsMenuOpenedNotEqual_IHandler")]
		public override unsafe bool IsMenuOpenedNotEqual (int scrollY)
		{
			// Same shape as IsMenuOpened, but calls isMenuOpenedNotEqual on the Java side.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollY);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpenedNotEqual.(I)Z", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='TopVerticalSwiper']/constructor[@name='TopVerticalSwiper' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register (".ctor", "(Landroid/view/View;)V", "")]
		public unsafe TopVerticalSwiper (global::Android.Views.View menuView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The key string must match the Register attribute's signature, because it selects the
			// Java constructor.
			const string __id = "(Landroid/view/View;)V";
			// If a handle is already set on this object, construction stops so no second Java
			// instance is created.
			if (Handle != IntPtr.Zero)
				return;
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((menuView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) menuView).Handle);
				// Passing GetType() lets the runtime create the Java class registered for the
				// actual managed type, which matters when this constructor runs for a subclass.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The handle is set before FinishCreateInstance, which completes construction
				// using this object's handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
			    // Keeps menuView reachable until the Java constructor has used its handle.
			    global::System.GC.KeepAlive (menuView);
			}
		}
	}
}
