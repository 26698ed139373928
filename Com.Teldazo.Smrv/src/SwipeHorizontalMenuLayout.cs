/*
 * Lets .NET code use the Java class com/teldazo/smrv/SwipeHorizontalMenuLayout through JNI. Each
 * Java method appears twice. A managed member calls the Java method through the shared _members
 * table. A static n_ callback is the way back: the handler named in its Register attribute returns
 * a cached delegate for it, and Java uses that delegate to reach a managed override. The
 * constructors create the Java object and attach its handle to this wrapper, while the protected
 * IntPtr constructor wraps a Java object that already exists. All instances share the static
 * members table and the cached delegates.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv {
	/// <summary>
	/// The horizontal swipe layout, bound like SwipeVerticalMenuLayout: the same methods and
	/// constructors, without that class's three protected field properties.
	/// </summary>
	[global::Android.Runtime.Register ("com/teldazo/smrv/SwipeHorizontalMenuLayout", DoNotGenerateAcw=true)]
	public class SwipeHorizontalMenuLayout : global::Com.Teldazo.Smrv.SwipeMenuLayout {

		/// <summary>
		/// Looked up by the Java class name and tied to this managed type. The new modifier hides
		/// the base class's table, so every call here resolves against this Java class, with
		/// methods found by the "name.signature" strings used below.
		/// </summary>
		internal static new readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/SwipeHorizontalMenuLayout", typeof (SwipeHorizontalMenuLayout));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared table to the base-class plumbing, so calls made for this type use this
		/// class's methods.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// With ThresholdType, names the Java class and managed type this binding covers, which the
		/// runtime compares against an object's actual type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the given
		/// reference or leaves it to the caller.
		/// </summary>
		protected SwipeHorizontalMenuLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Made on first request and then reused, shared by every instance.
		/// </summary>
		static Delegate cb_isMenuOpened;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute below; the runtime asks for it when a managed subclass
		/// overrides IsMenuOpened, to get the delegate Java will invoke.
		/// </summary>
		static Delegate GetIsMenuOpenedHandler ()
		{
			if (cb_isMenuOpened == null)
				cb_isMenuOpened = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMenuOpened);
			return cb_isMenuOpened;
		}

		/// <summary>
		/// Entry point from Java: gets the managed wrapper for native__this without taking
		/// ownership of the reference, then reads the property, so an override's answer goes back
		/// to Java.
		/// </summary>
		static bool n_IsMenuOpened (IntPtr jnienv, IntPtr native__this)
		{
			Com.Teldazo.Smrv.SwipeHorizontalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeHorizontalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpened;
		}
#pragma warning restore 0169

		protected override unsafe bool IsMenuOpened {
			[Register ("isMenuOpened", "()Z", "GetIsMenuOpenedHandler")]
			get {
				try {
				// Calls Java isMenuOpened, which takes no arguments and returns a boolean (()Z).
				// On a managed subclass the call is made non-virtually on this Java class, so an
				// override that reads base.IsMenuOpened gets Java's answer instead of calling
				// itself.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpened.()Z", this, null);
				} finally {
				}
			}
		}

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
			Com.Teldazo.Smrv.SwipeHorizontalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeHorizontalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpenedNotEqual;
		}
#pragma warning restore 0169

		protected override unsafe bool IsMenuOpenedNotEqual {
			[Register ("isMenuOpenedNotEqual", "()Z", "GetIsMenuOpenedNotEqualHandler")]
			get {
				try {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isMenuOpenedNotEqual.()Z", this, null);
				} finally {
				}
			}
		}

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
			Com.Teldazo.Smrv.SwipeHorizontalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeHorizontalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsNotInPlace;
		}
#pragma warning restore 0169

		/// <summary>
		/// Public because the base declares it so; Java still reaches an override through
		/// n_IsNotInPlace like the protected ones.
		/// </summary>
		public override unsafe bool IsNotInPlace {
			[Register ("isNotInPlace", "()Z", "GetIsNotInPlaceHandler")]
			get {
				try {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isNotInPlace.()Z", this, null);
				} finally {
				}
			}
		}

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
			Com.Teldazo.Smrv.SwipeHorizontalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeHorizontalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSwiping;
		}
#pragma warning restore 0169

		protected override unsafe bool IsSwiping {
			[Register ("isSwiping", "()Z", "GetIsSwipingHandler")]
			get {
				try {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSwiping.()Z", this, null);
				} finally {
				}
			}
		}

		static Delegate cb_smoothCloseMenu_I;
#pragma warning disable 0169
		static Delegate GetSmoothCloseMenu_IHandler ()
		{
			if (cb_smoothCloseMenu_I == null)
				cb_smoothCloseMenu_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SmoothCloseMenu_I);
			return cb_smoothCloseMenu_I;
		}

		/// <summary>
		/// The int duration from Java goes unchanged to the managed SmoothCloseMenu, so an override
		/// sees the same value.
		/// </summary>
		static void n_SmoothCloseMenu_I (IntPtr jnienv, IntPtr native__this, int duration)
		{
			Com.Teldazo.Smrv.SwipeHorizontalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeHorizontalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothCloseMenu (duration);
		}
#pragma warning restore 0169

		[Register ("smoothCloseMenu", "(I)V", "GetSmoothCloseMenu_IHandler")]
		public override unsafe void SmoothCloseMenu (int duration)
		{
			try {
				// One JNI argument slot on the stack, valid only during the call; the signature
				// (I)V means one int and no result.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (duration);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("smoothCloseMenu.(I)V", this, __args);
			} finally {
			}
		}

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
			Com.Teldazo.Smrv.SwipeHorizontalMenuLayout __this = global::Java.Lang.Object.GetObject<Com.Teldazo.Smrv.SwipeHorizontalMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothOpenMenu (duration);
		}
#pragma warning restore 0169

		[Register ("smoothOpenMenu", "(I)V", "GetSmoothOpenMenu_IHandler")]
		public override unsafe void SmoothOpenMenu (int duration)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (duration);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("smoothOpenMenu.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// The base gets a zero handle so that the Java object can be made here with this
		/// constructor's signature.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SwipeHorizontalMenuLayout (global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the runtime builds this wrapper for a Java object that
			// exists, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context reaches Java as a null reference.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// StartCreateInstance makes the Java object for GetType(), so a managed subclass
				// gets its own Java class. For such a subclass it only allocates the object, and
				// FinishCreateInstance runs the Java constructor. SetHandle must come in between
				// so callbacks from that constructor find this wrapper.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps context alive until the call is done, so its Java reference is not
				// released while the raw handle passed above is in use.
				global::System.GC.KeepAlive (context);
			}
		}

		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe SwipeHorizontalMenuLayout (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// A null attrs also reaches Java as a null reference.
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe SwipeHorizontalMenuLayout (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyle)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				// defStyle goes to Java as a plain int.
				__args [2] = new JniArgumentValue (defStyle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
			} finally {
				// Both wrappers are kept alive for the same reason as in the one-argument
				// constructor.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}
	}
}
