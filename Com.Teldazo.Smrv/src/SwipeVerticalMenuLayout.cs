/*
 * Exposes a Java swipe-menu layout class to .NET as a managed peer whose members pass their work
 * through JNI to the Java object. The shared _members table holds the Java class and resolves each
 * field and method by a name-plus-signature string. The three protected properties read and write
 * Java instance fields directly, so their values live only on the Java side. Each overridable Java
 * method has a pair of members: a static n_ callback that Java invokes, which finds this wrapper
 * and calls the C# member, and the C# member, which calls the Java method virtually. The public
 * constructors create the Java object, attach it to this wrapper, and only then let Java
 * construction finish.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']"
	[global::Android.Runtime.Register ("com/teldazo/smrv/SwipeVerticalMenuLayout", DoNotGenerateAcw=true)]
	public class SwipeVerticalMenuLayout : global::Com.Teldazo.Smrv.SwipeMenuLayout {

		/// <summary>
		/// One table per class, keyed by the JNI class name. Every field, method and constructor
		/// lookup below goes through it, and the type argument lets the runtime map Java instances
		/// of this class back to this C# type.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/SwipeVerticalMenuLayout", typeof (SwipeVerticalMenuLayout));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/field[@name='mPreBottomMenuFraction']"
		[Register ("mPreBottomMenuFraction")]
		protected unsafe float MPreBottomMenuFraction {
			get {
				// The key joins the Java field name and its JNI type code, here F for float. If
				// the code does not match the field's declared Java type, the lookup fails at
				// runtime. Each read crosses JNI, and nothing is cached in C#.
				return _members.InstanceFields.GetSingleValue ("mPreBottomMenuFraction.F", this);
			}
			set {
				try {
					// Writes straight into the Java object's field, so Java code sees the new
					// value immediately.
					_members.InstanceFields.SetValue ("mPreBottomMenuFraction.F", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/field[@name='mPreScrollY']"
		[Register ("mPreScrollY")]
		protected unsafe int MPreScrollY {
			get {
				return _members.InstanceFields.GetInt32Value ("mPreScrollY.I", this);
			}
			set {
				try {
					_members.InstanceFields.SetValue ("mPreScrollY.I", this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/field[@name='mPreTopMenuFraction']"
		[Register ("mPreTopMenuFraction")]
		protected unsafe float MPreTopMenuFraction {
			get {
				// Same float field pattern as MPreBottomMenuFraction, against a separate Java
				// field.
				return _members.InstanceFields.GetSingleValue ("mPreTopMenuFraction.F", this);
			}
			set {
				try {
					_members.InstanceFields.SetValue ("mPreTopMenuFraction.F", this, value);
				} finally {
				}
			}
		}

		internal static IntPtr class_ref {
			get {
				// Raw handle of the Java class reference that _members holds, shared by all
				// instances of this wrapper.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overridden so that member lookups made through the base class resolve against this
			// Java class and not its parent's.
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Tells the binding runtime which Java class marks this class's level in the
			// hierarchy.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			// The managed counterpart of ThresholdClass; the runtime compares it with the
			// instance's actual type.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java instance that already exists, for example from the
		/// GetObject calls in the n_ callbacks; transfer says whether this wrapper takes over the
		/// JNI reference.
		/// </summary>
		protected SwipeVerticalMenuLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback delegate. It is null until the first handler call creates it, and later
		/// calls reuse it.
		/// </summary>
		static Delegate cb_isMenuOpened;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IsMenuOpened. The runtime calls it when binding
		/// Java's isMenuOpened to a C# override in a managed subclass.
		/// </summary>
		static Delegate GetIsMenuOpenedHandler ()
		{
			if (cb_isMenuOpened == null)
				cb_isMenuOpened = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMenuOpened);
			return cb_isMenuOpened;
		}

		static bool n_IsMenuOpened (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because native__this belongs to the Java caller; the wrapper
			// must not release it.
			Com.Teldazo.Smrv.SwipeVerticalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeVerticalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch, so a C# subclass's override of IsMenuOpened answers Java's call.
			return __this.IsMenuOpened;
		}
#pragma warning restore 0169

		protected override unsafe bool IsMenuOpened {
			[Register ("isMenuOpened", "()Z", "GetIsMenuOpenedHandler")]
			get {
				try {
				// "()Z" means no parameters and a boolean result, so the argument pointer is null.
				// The call is virtual, so a Java subclass's override also runs.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpened.()Z", this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same lazy delegate cache as cb_isMenuOpened, for isMenuOpenedNotEqual.
		/// </summary>
		static Delegate cb_isMenuOpenedNotEqual;
#pragma warning disable 0169
		static Delegate GetIsMenuOpenedNotEqualHandler ()
		{
			if (cb_isMenuOpenedNotEqual == null)
				cb_isMenuOpenedNotEqual = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMenuOpenedNotEqual);
			return cb_isMenuOpenedNotEqual;
		}

		static bool n_IsMenuOpenedNotEqual (IntPtr jnienv, IntPtr native__this)
		{
			Com.Teldazo.Smrv.SwipeVerticalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeVerticalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The answer goes back to Java as a JNI boolean.
			return __this.IsMenuOpenedNotEqual;
		}
#pragma warning restore 0169

		protected override unsafe bool IsMenuOpenedNotEqual {
			[Register ("isMenuOpenedNotEqual", "()Z", "GetIsMenuOpenedNotEqualHandler")]
			get {
				try {
				// Same no-argument boolean call as IsMenuOpened, against the Java method
				// isMenuOpenedNotEqual.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpenedNotEqual.()Z", this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Lazy delegate cache for isNotInPlace.
		/// </summary>
		static Delegate cb_isNotInPlace;
#pragma warning disable 0169
		static Delegate GetIsNotInPlaceHandler ()
		{
			if (cb_isNotInPlace == null)
				cb_isNotInPlace = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsNotInPlace);
			return cb_isNotInPlace;
		}

		static bool n_IsNotInPlace (IntPtr jnienv, IntPtr native__this)
		{
			Com.Teldazo.Smrv.SwipeVerticalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeVerticalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsNotInPlace;
		}
#pragma warning restore 0169

		public override unsafe bool IsNotInPlace {
			[Register ("isNotInPlace", "()Z", "GetIsNotInPlaceHandler")]
			get {
				try {
				// Unlike the other three boolean properties, this one is public, but it forwards
				// to Java in the same way.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isNotInPlace.()Z", this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Lazy delegate cache for isSwiping.
		/// </summary>
		static Delegate cb_isSwiping;
#pragma warning disable 0169
		static Delegate GetIsSwipingHandler ()
		{
			if (cb_isSwiping == null)
				cb_isSwiping = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSwiping);
			return cb_isSwiping;
		}

		static bool n_IsSwiping (IntPtr jnienv, IntPtr native__this)
		{
			Com.Teldazo.Smrv.SwipeVerticalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeVerticalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSwiping;
		}
#pragma warning restore 0169

		protected override unsafe bool IsSwiping {
			[Register ("isSwiping", "()Z", "GetIsSwipingHandler")]
			get {
				try {
				// Reads the state from the Java object on every access; nothing is stored on the
				// managed side.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSwiping.()Z", this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Lazy delegate cache for smoothCloseMenu(int). The Action type matches the void return of
		/// signature "(I)V".
		/// </summary>
		static Delegate cb_smoothCloseMenu_I;
#pragma warning disable 0169
		static Delegate GetSmoothCloseMenu_IHandler ()
		{
			if (cb_smoothCloseMenu_I == null)
				cb_smoothCloseMenu_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SmoothCloseMenu_I);
			return cb_smoothCloseMenu_I;
		}

		static void n_SmoothCloseMenu_I (IntPtr jnienv, IntPtr native__this, int duration)
		{
			Com.Teldazo.Smrv.SwipeVerticalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeVerticalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The duration arrives from Java as a plain int and is passed on unchanged.
			__this.SmoothCloseMenu (duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/method[@name='smoothCloseMenu' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("smoothCloseMenu", "(I)V", "GetSmoothCloseMenu_IHandler")]
		public override unsafe void SmoothCloseMenu (int duration)
		{
			try {
				// One JniArgumentValue slot per Java parameter. It is allocated on the stack, so
				// it is freed when the method returns and needs no heap allocation.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (duration);
				// The int passes through unchecked; any range rule on duration is enforced, or
				// not, by the Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("smoothCloseMenu.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Lazy delegate cache for smoothOpenMenu(int).
		/// </summary>
		static Delegate cb_smoothOpenMenu_I;
#pragma warning disable 0169
		static Delegate GetSmoothOpenMenu_IHandler ()
		{
			if (cb_smoothOpenMenu_I == null)
				cb_smoothOpenMenu_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SmoothOpenMenu_I);
			return cb_smoothOpenMenu_I;
		}

		static void n_SmoothOpenMenu_I (IntPtr jnienv, IntPtr native__this, int duration)
		{
			Com.Teldazo.Smrv.SwipeVerticalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeVerticalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothOpenMenu (duration);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/method[@name='smoothOpenMenu' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("smoothOpenMenu", "(I)V", "GetSmoothOpenMenu_IHandler")]
		public override unsafe void SmoothOpenMenu (int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (duration);
				// Same single-int void call as SmoothCloseMenu, against smoothOpenMenu.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("smoothOpenMenu.(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/constructor[@name='SwipeVerticalMenuLayout' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SwipeVerticalMenuLayout (global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is non-zero only when the Java object already exists and the runtime is
			// building its managed peer; in that case no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// GetType() is used rather than this class, so a C# subclass gets the Java class
				// registered for that subclass.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// The handle is set before FinishCreateInstance because the Java constructor may
				// call virtual methods back, and the n_ callbacks need this wrapper already
				// attached. TransferLocalRef hands the local reference over to the wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps context reachable until the Java constructor returns, since only its raw
				// handle was passed.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/constructor[@name='SwipeVerticalMenuLayout' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe SwipeVerticalMenuLayout (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same already-created check as the one-argument constructor.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// attrs may be null, for example when the view is built in code rather than
				// inflated from XML.
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
				// Attached before Java construction finishes, for the same callback reason as in
				// the one-argument constructor.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				// attrs is kept alive for the same reason as context: only its handle went to
				// Java.
				global::System.GC.KeepAlive (attrs);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeVerticalMenuLayout']/constructor[@name='SwipeVerticalMenuLayout' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe SwipeVerticalMenuLayout (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyle)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same already-created check as the other constructors.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				// defStyle is passed unchanged as a Java int.
				__args [2] = new JniArgumentValue (defStyle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes Java construction only after this wrapper owns the handle, so any
				// callbacks made during construction can find it.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				// Both reference arguments stay alive until the Java constructor has returned.
				global::System.GC.KeepAlive (attrs);
			}
		}
	}
}
