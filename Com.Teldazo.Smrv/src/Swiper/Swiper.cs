/*
 * Lets C# code use a Java abstract swipe-menu class by binding each Java method and field to a
 * managed member that crosses JNI. Calls from C# go through the static _members table, which finds
 * a Java method or field by a "name.signature" key and invokes it on the Java object behind
 * Handle. Calls from Java into a C# subclass arrive through the static n_ callbacks, which the
 * runtime finds by the handler name in each Register attribute. Those callbacks turn raw handles
 * back into managed objects before calling the virtual or abstract member. SwiperInvoker is a
 * concrete peer that forwards the abstract methods back to Java. The nested Checker wraps what
 * CheckXY returns and exposes its Java fields as properties.
 */
using System;
using Java.Interop;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Com.Teldazo.Smrv.Swiper
{
	/// <summary>
	/// Managed peer of the abstract Java class com.teldazo.smrv.swiper.Swiper. DoNotGenerateAcw
	/// means no Java wrapper class is generated, so the Java type must already exist in the app.
	/// </summary>
	[global::Android.Runtime.Register("com/teldazo/smrv/swiper/Swiper", DoNotGenerateAcw=true)]
	public abstract class Swiper : global::Java.Lang.Object
	{
		/// <summary>
		/// Per-type JNI lookup table that every member below uses to resolve its Java method or
		/// field. Each key string must match the Java declaration's name and signature exactly, or
		/// the lookup fails at call time rather than at build time.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/swiper/Swiper", typeof (Swiper));

		/// <summary>
		/// JNI class reference of the Java type, taken from the shared lookup table rather than
		/// looked up again.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reported to the base object so it can tell whether the runtime type is this binding
		/// itself or a managed subclass of it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value decides whether this wrapper
		/// takes over the given reference or only borrows it.
		/// </summary>
		protected Swiper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(ILandroid/view/View;)V", "")]
		public unsafe Swiper (int direction, global::Android.Views.View menuView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this peer, so the
			// constructor must not create a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (direction);
				// A null menuView is passed to Java as a null reference (IntPtr.Zero) rather than
				// throwing here.
				__args [1] = new JniArgumentValue (((object) menuView) == null ? IntPtr.Zero : ((global::Java.Lang.Object) menuView).Handle);
				// Creation is split so that SetHandle attaches the new Java object to this peer
				// before FinishCreateInstance runs the Java constructor. Passing GetType() lets a
				// managed subclass be created as its own Java class. Virtual calls made from
				// inside the Java constructor can then reach this managed object.
				var __r = _members.InstanceMethods.StartCreateInstance ("(ILandroid/view/View;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ILandroid/view/View;)V", this, __args);
			} finally {
				// Keeps menuView reachable until the Java constructor returns, since only its raw
				// handle was passed.
				GC.KeepAlive (menuView);
			}
		}

		/// <summary>
		/// Caches the delegate used as the native implementation of getDirection, so it is built at
		/// most once.
		/// </summary>
		static Delegate cb_getDirection;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Direction. The runtime asks for it when it binds
		/// Java's getDirection to a managed subclass that overrides the property.
		/// </summary>
		static Delegate GetGetDirectionHandler ()
		{
			if (cb_getDirection == null)
				cb_getDirection = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDirection);
			return cb_getDirection;
		}

		/// <summary>
		/// Entry point for Java calls to getDirection. It looks up the managed peer without taking
		/// ownership, because the reference belongs to the JNI call, and returns the managed
		/// Direction so that a subclass override is what Java receives.
		/// </summary>
		static int n_GetDirection (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Direction;
		}
#pragma warning restore 0169

		/// <summary>
		/// Copies of the Java constants. As C# consts they are compiled into callers, so they will
		/// not follow a change made only on the Java side.
		/// </summary>
		[Register ("BEGIN_DIRECTION")]
		protected const int BeginDirection = 1;

		[Register ("END_DIRECTION")]
		protected const int EndDirection = -1;

		public virtual unsafe int Direction {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='getDirection' and count(parameter)=0]"
			[Register ("getDirection", "()I", "GetGetDirectionHandler")]
			get {
				// Lookup key made of the Java method name and its JNI signature: no parameters and
				// an int ("I") return.
				const string __id = "getDirection.()I";
				try {
					// On a managed subclass, for example when an override calls base.Direction,
					// the library calls the Java method nonvirtually. This keeps the call from
					// looping back through n_GetDirection into the override.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached native delegate for getMenuHeight, created on first request.
		/// </summary>
		static Delegate cb_getMenuHeight;
#pragma warning disable 0169
		static Delegate GetGetMenuHeightHandler ()
		{
			if (cb_getMenuHeight == null)
				cb_getMenuHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMenuHeight);
			return cb_getMenuHeight;
		}

		/// <summary>
		/// Java entry point for getMenuHeight. It returns the managed MenuHeight, so a subclass
		/// override supplies the value Java sees.
		/// </summary>
		static int n_GetMenuHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MenuHeight;
		}
#pragma warning restore 0169

		public virtual unsafe int MenuHeight {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='getMenuHeight' and count(parameter)=0]"
			[Register ("getMenuHeight", "()I", "GetGetMenuHeightHandler")]
			get {
				// Key for the parameterless Java getMenuHeight returning int.
				const string __id = "getMenuHeight.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached native delegate for getMenuView, created on first request.
		/// </summary>
		static Delegate cb_getMenuView;
#pragma warning disable 0169
		static Delegate GetGetMenuViewHandler ()
		{
			if (cb_getMenuView == null)
				cb_getMenuView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMenuView);
			return cb_getMenuView;
		}

		static IntPtr n_GetMenuView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands Java a new local reference to the returned view for the caller to own. A null
			// view becomes a null reference.
			return JNIEnv.ToLocalJniHandle (__this.MenuView);
		}
#pragma warning restore 0169

		public virtual unsafe global::Android.Views.View MenuView {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='getMenuView' and count(parameter)=0]"
			[Register ("getMenuView", "()Landroid/view/View;", "GetGetMenuViewHandler")]
			get {
				const string __id = "getMenuView.()Landroid/view/View;";
				try {
					// The Java call returns a local reference that has not yet been wrapped in a
					// managed object.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets the wrapper take over that local reference. If a
					// managed peer is already registered for the Java view, that peer is returned
					// instead of a new wrapper.
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached native delegate for getMenuWidth, created on first request.
		/// </summary>
		static Delegate cb_getMenuWidth;
#pragma warning disable 0169
		static Delegate GetGetMenuWidthHandler ()
		{
			if (cb_getMenuWidth == null)
				cb_getMenuWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMenuWidth);
			return cb_getMenuWidth;
		}

		static int n_GetMenuWidth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed MenuWidth, so a subclass override is the value Java receives.
			return __this.MenuWidth;
		}
#pragma warning restore 0169

		public virtual unsafe int MenuWidth {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='getMenuWidth' and count(parameter)=0]"
			[Register ("getMenuWidth", "()I", "GetGetMenuWidthHandler")]
			get {
				const string __id = "getMenuWidth.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached native delegate for the Java autoCloseMenu, created on first request.
		/// </summary>
		static Delegate cb_autoCloseMenu_Landroid_widget_OverScroller_II;
#pragma warning disable 0169
		static Delegate GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler ()
		{
			if (cb_autoCloseMenu_Landroid_widget_OverScroller_II == null)
				cb_autoCloseMenu_Landroid_widget_OverScroller_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_AutoCloseMenu_Landroid_widget_OverScroller_II);
			return cb_autoCloseMenu_Landroid_widget_OverScroller_II;
		}

		/// <summary>
		/// Java entry point for autoCloseMenu. Both the peer and the scroller are looked up with
		/// DoNotTransfer because the JNI frame owns their references; the ints pass through
		/// unchanged.
		/// </summary>
		static void n_AutoCloseMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollDis, int duration)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			__this.AutoCloseMenu (scroller, scrollDis, duration);
		}
#pragma warning restore 0169

		/// <summary>
		/// A managed subclass must implement this, and Java calls reach the implementation through
		/// n_AutoCloseMenu. SwiperInvoker's version instead forwards to the Java implementation.
		/// </summary>
		[Register ("autoCloseMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler")]
		public abstract void AutoCloseMenu (global::Android.Widget.OverScroller scroller, int scrollDis, int duration);

		/// <summary>
		/// Cached native delegate for the Java autoOpenMenu, created on first request.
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
		/// Same path as the close callback: the peer and scroller are borrowed from the JNI frame,
		/// then the abstract AutoOpenMenu runs.
		/// </summary>
		static void n_AutoOpenMenu_Landroid_widget_OverScroller_II (IntPtr jnienv, IntPtr native__this, IntPtr native_scroller, int scrollDis, int duration)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Widget.OverScroller scroller = global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (native_scroller, JniHandleOwnership.DoNotTransfer);
			__this.AutoOpenMenu (scroller, scrollDis, duration);
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract counterpart of AutoCloseMenu with the same parameters. Subclasses implement it,
		/// and the invoker forwards it to Java.
		/// </summary>
		[Register ("autoOpenMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler")]
		public abstract void AutoOpenMenu (global::Android.Widget.OverScroller scroller, int scrollDis, int duration);

		/// <summary>
		/// Cached native delegate for checkXY, created on first request.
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
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed Checker result into a local reference for the Java caller. A
			// null result reaches Java as null.
			return JNIEnv.ToLocalJniHandle (__this.CheckXY (x, y));
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns a Checker whose x, y and shouldResetSwiper fields are readable from both sides.
		/// </summary>
		[Register ("checkXY", "(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", "GetCheckXY_IIHandler")]
		public abstract global::Com.Teldazo.Smrv.Swiper.Swiper.Checker CheckXY (int x, int y);

		/// <summary>
		/// Cached native delegate for isClickOnContentView, created on first request.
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
		/// Java entry point: borrows the content view from the call frame and passes the float
		/// position through unchanged.
		/// </summary>
		static bool n_IsClickOnContentView_Landroid_view_View_F (IntPtr jnienv, IntPtr native__this, IntPtr native_contentView, float pos)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View contentView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_contentView, JniHandleOwnership.DoNotTransfer);
			return __this.IsClickOnContentView (contentView, pos);
		}
#pragma warning restore 0169

		[Register ("isClickOnContentView", "(Landroid/view/View;F)Z", "GetIsClickOnContentView_Landroid_view_View_FHandler")]
		public abstract bool IsClickOnContentView (global::Android.Views.View contentView, float pos);

		/// <summary>
		/// Cached native delegate for isMenuOpened, created on first request.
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
		/// Forwards the int from Java straight to the managed IsMenuOpened.
		/// </summary>
		static bool n_IsMenuOpened_I (IntPtr jnienv, IntPtr native__this, int scrollDis)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpened (scrollDis);
		}
#pragma warning restore 0169

		[Register ("isMenuOpened", "(I)Z", "GetIsMenuOpened_IHandler")]
		public abstract bool IsMenuOpened (int scrollDis);

		/// <summary>
		/// Cached native delegate for isMenuOpenedNotEqual, created on first request.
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
		/// Forwards the int from Java straight to the managed IsMenuOpenedNotEqual.
		/// </summary>
		static bool n_IsMenuOpenedNotEqual_I (IntPtr jnienv, IntPtr native__this, int scrollDis)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpenedNotEqual (scrollDis);
		}
#pragma warning restore 0169

		[Register ("isMenuOpenedNotEqual", "(I)Z", "GetIsMenuOpenedNotEqual_IHandler")]
		public abstract bool IsMenuOpenedNotEqual (int scrollDis);

		/// <summary>
		/// Cached native delegate for isNotInPlace, created on first request.
		/// </summary>
		static Delegate cb_isNotInPlace_I;
#pragma warning disable 0169
		static Delegate GetIsNotInPlace_IHandler ()
		{
			if (cb_isNotInPlace_I == null)
				cb_isNotInPlace_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsNotInPlace_I);
			return cb_isNotInPlace_I;
		}

		static bool n_IsNotInPlace_I (IntPtr jnienv, IntPtr native__this, int scrollDis)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsNotInPlace (scrollDis);
		}
#pragma warning restore 0169

		/// <summary>
		/// Unlike the abstract members, this has a Java implementation. A subclass may override it
		/// or inherit the Java behavior through the call below.
		/// </summary>
		[Register ("isNotInPlace", "(I)Z", "GetIsNotInPlace_IHandler")]
		public virtual unsafe bool IsNotInPlace (int scrollDis)
		{
			const string __id = "isNotInPlace.(I)Z";
			try {
				// A one-slot argument array on the stack holds the int. No object handle is
				// passed, so nothing needs to be kept alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollDis);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached native delegate for isSwiping, created on first request.
		/// </summary>
		static Delegate cb_isSwiping_I;
#pragma warning disable 0169
		static Delegate GetIsSwiping_IHandler ()
		{
			if (cb_isSwiping_I == null)
				cb_isSwiping_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsSwiping_I);
			return cb_isSwiping_I;
		}

		/// <summary>
		/// Java entry point: calls the managed IsSwiping, so an override answers in place of the
		/// Java method.
		/// </summary>
		static bool n_IsSwiping_I (IntPtr jnienv, IntPtr native__this, int scrollDis)
		{
			global::Com.Teldazo.Smrv.Swiper.Swiper __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSwiping (scrollDis);
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual with a Java implementation, like IsNotInPlace. The base call goes to Java with
		/// scrollDis as its only argument.
		/// </summary>
		[Register ("isSwiping", "(I)Z", "GetIsSwiping_IHandler")]
		public virtual unsafe bool IsSwiping (int scrollDis)
		{
			const string __id = "isSwiping.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollDis);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/field[@name='mChecker']"
		[Register ("mChecker")]
		protected global::Com.Teldazo.Smrv.Swiper.Swiper.Checker MChecker {
			get {
				// Reads the Java field on every access and caches nothing, so a change made on the
				// Java side is seen right away. The wrapper takes over the local reference from
				// the read.
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper.Checker> (_members.InstanceFields.GetObjectValue ("mChecker.Lcom/teldazo/smrv/swiper/Swiper$Checker;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A null value becomes a null reference, which clears the Java field.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("mChecker.Lcom/teldazo/smrv/swiper/Swiper$Checker;", this, new JniObjectReference (native_value));
				} finally {
					// The temporary local reference is released whether or not the write succeeds.
					// Once written, the Java field holds the object by itself.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Sealed, so no managed subclass can override anything and no native callbacks are needed
		/// here.
		/// </summary>
		[global::Android.Runtime.Register ("com/teldazo/smrv/swiper/Swiper$Checker", DoNotGenerateAcw=true)]
		public sealed class Checker : global::Java.Lang.Object
		{
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/swiper/Swiper$Checker", typeof (Checker));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Used when a Checker arrives from Java, for example from CheckXY, to wrap the
			/// existing object.
			/// </summary>
			internal Checker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Checker () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If a Java object is already attached, no second one is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The no-argument Java constructor takes no argument array, so null is passed.
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper.Checker']/field[@name='shouldResetSwiper']"
			[Register ("shouldResetSwiper")]
			public bool ShouldResetSwiper {
				get {
					// Read straight from the Java field on each access. The value is never stored
					// in the managed object.
					return _members.InstanceFields.GetBooleanValue ("shouldResetSwiper.Z", this);
				}
				set {
					try {
						_members.InstanceFields.SetValue ("shouldResetSwiper.Z", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper.Checker']/field[@name='x']"
			[Register ("x")]
			public int X {
				get {
					// Read from and written to the Java int field x on each access, with no
					// managed copy.
					return _members.InstanceFields.GetInt32Value ("x.I", this);
				}
				set {
					try {
						_members.InstanceFields.SetValue ("x.I", this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper.Checker']/field[@name='y']"
			[Register ("y")]
			public int Y {
				get {
					// Backed directly by the Java int field y, so reads and writes always reflect
					// the Java object.
					return _members.InstanceFields.GetInt32Value ("y.I", this);
				}
				set {
					try {
						_members.InstanceFields.SetValue ("y.I", this, value);
					} finally {
					}
				}
			}

		}
		
	}
	
	/// <summary>
	/// Registered under the same Java class name as Swiper, so it can stand in as a concrete peer
	/// for Java objects of the abstract type.
	/// </summary>
	[global::Android.Runtime.Register ("com/teldazo/smrv/swiper/Swiper", DoNotGenerateAcw=true)]
	internal class SwiperInvoker : Swiper {
		
		/// <summary>
		/// Wraps an existing Java object. Since Swiper is abstract, it is the form that can be
		/// created directly.
		/// </summary>
		public SwiperInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Uses its own lookup table keyed to SwiperInvoker, so ManagedPeerType reports the invoker
		/// rather than Swiper.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/teldazo/smrv/swiper/Swiper", typeof (SwiperInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='autoCloseMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoCloseMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoCloseMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoCloseMenu (global::Android.Widget.OverScroller scroller, int scrollDis, int duration)
		{
			// Key for the Java autoCloseMenu taking an OverScroller and two ints and returning
			// void.
			const string __id = "autoCloseMenu.(Landroid/widget/OverScroller;II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null scroller is sent as a null Java reference.
				__args [0] = new JniArgumentValue (((object) scroller) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollDis);
				__args [2] = new JniArgumentValue (duration);
				// Abstract-method invocation always dispatches virtually to the Java
				// implementation, since there is no managed body to fall back on.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the scroller reachable until the Java call returns; otherwise the collector
				// could finalize it and release the handle passed in the argument array while Java
				// is still using it.
				GC.KeepAlive (scroller);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='autoOpenMenu' and count(parameter)=3 and parameter[1][@type='android.widget.OverScroller'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("autoOpenMenu", "(Landroid/widget/OverScroller;II)V", "GetAutoOpenMenu_Landroid_widget_OverScroller_IIHandler")]
		public override unsafe void AutoOpenMenu (global::Android.Widget.OverScroller scroller, int scrollDis, int duration)
		{
			// Same signature and argument layout as the close call, but aimed at the Java
			// autoOpenMenu.
			const string __id = "autoOpenMenu.(Landroid/widget/OverScroller;II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (((object) scroller) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scroller).Handle);
				__args [1] = new JniArgumentValue (scrollDis);
				__args [2] = new JniArgumentValue (duration);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (scroller);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='checkXY' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("checkXY", "(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;", "GetCheckXY_IIHandler")]
		public override unsafe global::Com.Teldazo.Smrv.Swiper.Swiper.Checker CheckXY (int x, int y)
		{
			// Key for checkXY taking two ints and returning a Swiper$Checker.
			const string __id = "checkXY.(II)Lcom/teldazo/smrv/swiper/Swiper$Checker;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				// The Java result arrives as a raw local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The new Checker wrapper takes over that local reference. A null result from Java
				// gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper.Checker> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='isClickOnContentView' and count(parameter)=2 and parameter[1][@type='android.view.View'] and parameter[2][@type='float']]"
		[Register ("isClickOnContentView", "(Landroid/view/View;F)Z", "GetIsClickOnContentView_Landroid_view_View_FHandler")]
		public override unsafe bool IsClickOnContentView (global::Android.Views.View contentView, float pos)
		{
			// Key for isClickOnContentView taking a View and a float and returning boolean.
			const string __id = "isClickOnContentView.(Landroid/view/View;F)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null contentView is sent as a null Java reference.
				__args [0] = new JniArgumentValue (((object) contentView) == null ? IntPtr.Zero : ((global::Java.Lang.Object) contentView).Handle);
				__args [1] = new JniArgumentValue (pos);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				// Keeps contentView reachable until Java returns, because only its raw handle was
				// placed in the argument array.
				GC.KeepAlive (contentView);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='isMenuOpened' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpened", "(I)Z", "GetIsMenuOpened_IHandler")]
		public override unsafe bool IsMenuOpened (int scrollDis)
		{
			// Forwards scrollDis to the Java isMenuOpened and returns its boolean unchanged.
			const string __id = "isMenuOpened.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollDis);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.swiper']/class[@name='Swiper']/method[@name='isMenuOpenedNotEqual' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isMenuOpenedNotEqual", "(I)Z", "GetIsMenuOpenedNotEqual_IHandler")]
		public override unsafe bool IsMenuOpenedNotEqual (int scrollDis)
		{
			// Forwards scrollDis to the Java isMenuOpenedNotEqual and returns its boolean
			// unchanged.
			const string __id = "isMenuOpenedNotEqual.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (scrollDis);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
