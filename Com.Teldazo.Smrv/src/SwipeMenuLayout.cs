/*
 * Lets C# code drive a Java swipe-menu layout, a FrameLayout subclass, through JNI. Calls from C#
 * go through the shared _members table. It finds each Java method or field by a "name.signature"
 * key and invokes it on this object's Java peer. Calls from Java into managed overrides travel the
 * other way: the runtime asks a Get...Handler factory for a delegate, and the matching n_ method
 * recovers the managed instance from the JNI handle. Protected properties read and write the Java
 * object's fields directly. The C# events share two lazily created listener objects that are
 * installed through the two listener setters.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout' and count(have-extension)=0]"
	[global::Android.Runtime.Register ("com/teldazo/smrv/SwipeMenuLayout", DoNotGenerateAcw=true)]
	public abstract class SwipeMenuLayout : global::Android.Widget.FrameLayout {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='DEFAULT_AUTO_OPEN_PERCENT']"
		[Register ("DEFAULT_AUTO_OPEN_PERCENT")]
		public const float DefaultAutoOpenPercent = 0.5f;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='DEFAULT_SCROLLER_DURATION']"
		[Register ("DEFAULT_SCROLLER_DURATION")]
		public const int DefaultScrollerDuration = 250;

		/// <summary>
		/// Holds one member table for the class, shared by every instance. It caches Java method
		/// and field IDs under the "name.signature" keys used below. The JNI class name passed here
		/// must match the one in the Register attribute on the class, or every lookup below
		/// resolves against the wrong Java class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/SwipeMenuLayout", typeof (SwipeMenuLayout));

		/// <summary>
		/// Returns the Java class handle already held by the member table. No new JNI reference is
		/// created, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands Java.Interop this class's member table, so invocations made on a subclass instance
		/// can still be resolved against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's Java class as the dispatch threshold. The runtime compares it with
		/// an instance's real type when choosing between virtual and nonvirtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed counterpart of that threshold. Together with ThresholdClass, it lets
		/// a managed override that calls base reach the Java implementation instead of calling
		/// itself again.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists. The transfer value says
		/// whether this wrapper takes over the incoming reference or must leave it to the caller.
		/// </summary>
		protected SwipeMenuLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/constructor[@name='SwipeMenuLayout' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public SwipeMenuLayout (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists and this managed object is
			// only being attached to it. Creating a second Java instance here would orphan the
			// first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				unsafe {
					// Reserves one argument slot on the stack, matching the single Context
					// parameter of the Java constructor. The memory lives only for this call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null context is sent as a null JNI reference. Every Context binding
					// derives from Java.Lang.Object, so the cast cannot fail for a bound Context.
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// Because the class is abstract, GetType() always names a derived type. The
					// Java object is therefore created for the subclass's Java type, not for this
					// class.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
					// Takes ownership of the new local reference and turns it into the handle this
					// wrapper keeps. It happens before the Java constructor runs, so callbacks
					// fired during construction, such as an overridden init, resolve to this
					// instance.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor chosen by the same signature string. That string
					// must stay identical to the one given to StartCreateInstance.
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
				}
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/constructor[@name='SwipeMenuLayout' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public SwipeMenuLayout (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the one-argument constructor: an already attached handle ends
			// construction here. This is the overload used when the layout is inflated from XML
			// with attributes.
			if (Handle != IntPtr.Zero)
				return;

			try {
				unsafe {
					// Two slots, one for the Context and one for the attribute set, in the order
					// of the Java signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// A null attribute set becomes a null JNI reference, so the Java constructor
					// receives null rather than an empty set.
					__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType (), __args);
					// Handle registration comes before the Java constructor body, for the same
					// reason as in the one-argument overload.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
				}
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/constructor[@name='SwipeMenuLayout' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public SwipeMenuLayout (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The three-argument form adds a default style attribute, and it is guarded the same
			// way against double creation.
			if (Handle != IntPtr.Zero)
				return;

			try {
				unsafe {
					// Three slots: Context, attribute set and int, matching
					// "(Landroid/content/Context;Landroid/util/AttributeSet;I)V".
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
					// The style value is passed as a plain JNI int, unchanged; zero is sent as
					// zero.
					__args [2] = new JniArgumentValue (defStyle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// The signature string here selects the three-parameter Java constructor.
					// Changing one of the two copies without the other would start one constructor
					// and finish another.
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/util/AttributeSet;I)V", this, __args);
				}
			} finally {
			}
		}

		/// <summary>
		/// Caches the callback delegate that Java uses to reach a managed IsMenuOpened override. It
		/// stays null until the runtime first asks for it through GetIsMenuOpenedHandler.
		/// </summary>
		static Delegate cb_isMenuOpened;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='isMenuOpened' and count(parameter)=0]"
		protected abstract bool IsMenuOpened {
			// The third Register argument names the handler factory the runtime calls. Because the
			// property is abstract, its value always comes from a subclass, and C# has no path
			// that reads the Java implementation.
			[Register ("isMenuOpened", "()Z", "GetIsMenuOpenedHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for the IsMenuOpenedNotEqual callback, filled on first request from
		/// GetIsMenuOpenedNotEqualHandler.
		/// </summary>
		static Delegate cb_isMenuOpenedNotEqual;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='isMenuOpenedNotEqual' and count(parameter)=0]"
		protected abstract bool IsMenuOpenedNotEqual {
			// Abstract like IsMenuOpened. Java calls to isMenuOpenedNotEqual on a managed subclass
			// reach the override through n_IsMenuOpenedNotEqual.
			[Register ("isMenuOpenedNotEqual", "()Z", "GetIsMenuOpenedNotEqualHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for the IsNotInPlace callback, filled by GetIsNotInPlaceHandler.
		/// </summary>
		static Delegate cb_isNotInPlace;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='isNotInPlace' and count(parameter)=0]"
		public abstract bool IsNotInPlace {
			// Public, unlike the other abstract state queries, so outside code may read it. Every
			// read still lands in the subclass implementation.
			[Register ("isNotInPlace", "()Z", "GetIsNotInPlaceHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for the IsSwiping callback, filled by GetIsSwipingHandler.
		/// </summary>
		static Delegate cb_isSwiping;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='isSwiping' and count(parameter)=0]"
		protected abstract bool IsSwiping {
			// Protected and abstract. Java code inside the layout that asks isSwiping on a managed
			// subclass is answered by the override through n_IsSwiping.
			[Register ("isSwiping", "()Z", "GetIsSwipingHandler")]
			get;
		}

		/// <summary>
		/// Getter and setter map to two separate Java methods, so each needs its own callback
		/// cache.
		/// </summary>
		static Delegate cb_isSwipeEnable;
		static Delegate cb_setSwipeEnable_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='isSwipeEnable' and count(parameter)=0]"
		public virtual unsafe bool SwipeEnable {
			// Reads the flag by invoking Java isSwipeEnable on this object. Nothing is cached on
			// the managed side, so each read crosses JNI.
			[Register ("isSwipeEnable", "()Z", "GetIsSwipeEnableHandler")]
			get {
				// The key joins the Java method name and its JNI signature; "()Z" means no
				// arguments and a boolean result. A typo here only surfaces at run time, when the
				// method ID lookup fails.
				const string __id = "isSwipeEnable.()Z";

				try {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
			// Writes through Java setSwipeEnable. A subclass overriding the property is reached
			// from Java through n_SetSwipeEnable_Z.
			[Register ("setSwipeEnable", "(Z)V", "GetSetSwipeEnable_ZHandler")]
			set {
				const string __id = "setSwipeEnable.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The C# bool is packed as a JNI boolean argument in the single slot.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the CloseBeginMenuWithoutAnimation callback, used only when a managed
		/// subclass overrides the method.
		/// </summary>
		static Delegate cb_closeBeginMenuWithoutAnimation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='closeBeginMenuWithoutAnimation' and count(parameter)=0]"
		[Register ("closeBeginMenuWithoutAnimation", "()V", "GetCloseBeginMenuWithoutAnimationHandler")]
		public virtual unsafe void CloseBeginMenuWithoutAnimation ()
		{
			// Key for a no-argument, void Java method. It must match the Register attribute
			// signature exactly.
			const string __id = "closeBeginMenuWithoutAnimation.()V";

			try {
				// Passes null for the argument pointer because the Java method takes no
				// parameters.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the CloseEndMenuWithoutAnimation callback.
		/// </summary>
		static Delegate cb_closeEndMenuWithoutAnimation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='closeEndMenuWithoutAnimation' and count(parameter)=0]"
		[Register ("closeEndMenuWithoutAnimation", "()V", "GetCloseEndMenuWithoutAnimationHandler")]
		public virtual unsafe void CloseEndMenuWithoutAnimation ()
		{
			// Key for the end-side counterpart of the begin close call above. It has the same
			// shape and no parameters.
			const string __id = "closeEndMenuWithoutAnimation.()V";

			try {
				// Invokes Java closeEndMenuWithoutAnimation on this peer with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the HandleActionUpOfIntercept callback. Its delegate type carries a
		/// float argument and a bool result.
		/// </summary>
		static Delegate cb_handleActionUpOfIntercept_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='handleActionUpOfIntercept' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("handleActionUpOfIntercept", "(F)Z", "GetHandleActionUpOfIntercept_FHandler")]
		protected virtual unsafe bool HandleActionUpOfIntercept (float mv)
		{
			// "(F)Z" means one float parameter and a boolean result.
			const string __id = "handleActionUpOfIntercept.(F)Z";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The float is forwarded to Java unchanged; no rounding or range check happens
				// here.
				__args [0] = new JniArgumentValue (mv);
				// Returns whatever boolean the Java method, or a managed override reached through
				// dispatch, produces.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the Init callback.
		/// </summary>
		static Delegate cb_init;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='init' and count(parameter)=0]"
		[Register ("init", "()V", "GetInitHandler")]
		public virtual unsafe void Init ()
		{
			// Key for Java init with no parameters. Init is public virtual, so outside code can
			// call it again after construction.
			const string __id = "init.()V";

			try {
				// Forwards to Java init. If a subclass overrides Init, Java calls during
				// construction arrive through n_Init once the handle is set.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the OpenBeginMenuWithoutAnimation callback.
		/// </summary>
		static Delegate cb_openBeginMenuWithoutAnimation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='openBeginMenuWithoutAnimation' and count(parameter)=0]"
		[Register ("openBeginMenuWithoutAnimation", "()V", "GetOpenBeginMenuWithoutAnimationHandler")]
		public virtual unsafe void OpenBeginMenuWithoutAnimation ()
		{
			// Key for the instant begin-side open; it takes no arguments.
			const string __id = "openBeginMenuWithoutAnimation.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the OpenEndMenuWithoutAnimation callback.
		/// </summary>
		static Delegate cb_openEndMenuWithoutAnimation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='openEndMenuWithoutAnimation' and count(parameter)=0]"
		[Register ("openEndMenuWithoutAnimation", "()V", "GetOpenEndMenuWithoutAnimationHandler")]
		public virtual unsafe void OpenEndMenuWithoutAnimation ()
		{
			// Key for the instant end-side open, the mirror of the begin-side call above.
			const string __id = "openEndMenuWithoutAnimation.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mAutoOpenPercent']"
		[Register ("mAutoOpenPercent")]
		protected float MAutoOpenPercent {
			// Reads the Java float field directly on every access, so the value always reflects
			// what the Java side last stored. DefaultAutoOpenPercent is a separate C# constant and
			// is not read here.
			get {
				const string __id = "mAutoOpenPercent.F";

				// The ".F" suffix in the key marks the field type as float; a mismatched suffix
				// makes the field lookup fail.
				return _members.InstanceFields.GetSingleValue (__id, this);
			}
			set {
				const string __id = "mAutoOpenPercent.F";
				try {
					// Writes straight into the Java field without validation, so out-of-range
					// values reach the Java code as given.
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mBeginSwiper']"
		[Register ("mBeginSwiper")]
		protected global::Com.Teldazo.Smrv.Swiper.Swiper MBeginSwiper {
			// Reads the Java object field and returns its managed wrapper, reusing an existing
			// peer when one is registered.
			get {
				const string __id = "mBeginSwiper.Lcom/teldazo/smrv/swiper/Swiper;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef lets the wrapper consume the local reference returned by the
				// field read, so none is leaked. A null field yields a zero handle and a null
				// result.
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mBeginSwiper.Lcom/teldazo/smrv/swiper/Swiper;";
				// Creates a local JNI reference for the new value. A null value becomes
				// IntPtr.Zero, which clears the Java field.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// Deleting the local reference in finally releases it even when the field
					// write throws. The Java field keeps its own reference to the object.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mContentView']"
		[Register ("mContentView")]
		protected global::Android.Views.View MContentView {
			// Same read pattern as MBeginSwiper, for a field typed as android.view.View.
			get {
				const string __id = "mContentView.Landroid/view/View;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mContentView.Landroid/view/View;";
				// Local reference for the assigned view. It is released in finally once the Java
				// field holds the value.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mCurrentSwiper']"
		[Register ("mCurrentSwiper")]
		protected global::Com.Teldazo.Smrv.Swiper.Swiper MCurrentSwiper {
			// Reads the Java field that holds the current swiper object. It may be the same object
			// as MBeginSwiper or MEndSwiper, in which case the same managed peer comes back.
			get {
				const string __id = "mCurrentSwiper.Lcom/teldazo/smrv/swiper/Swiper;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mCurrentSwiper.Lcom/teldazo/smrv/swiper/Swiper;";
				// The same create, write and delete order as the other object fields, so no local
				// reference outlives the setter.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mDecimalFormat']"
		[Register ("mDecimalFormat")]
		protected global::Java.Text.NumberFormat MDecimalFormat {
			// Returns the NumberFormat stored in the Java field. Its static type is NumberFormat,
			// even though the field name says DecimalFormat.
			get {
				const string __id = "mDecimalFormat.Ljava/text/NumberFormat;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Java.Text.NumberFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mDecimalFormat.Ljava/text/NumberFormat;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mDownX']"
		[Register ("mDownX")]
		protected int MDownX {
			// Primitive int field: the value is copied across JNI by value, and no references need
			// releasing.
			get {
				const string __id = "mDownX.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mDownX.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mDownY']"
		[Register ("mDownY")]
		protected int MDownY {
			// Read through the ".I" key like MDownX, and independent of it.
			get {
				const string __id = "mDownY.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mDownY.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mDragging']"
		[Register ("mDragging")]
		protected bool MDragging {
			// Boolean field read with the ".Z" key. The result is a plain copy, so later changes
			// on the Java side are not seen until the next read.
			get {
				const string __id = "mDragging.Z";

				return _members.InstanceFields.GetBooleanValue (__id, this);
			}
			set {
				const string __id = "mDragging.Z";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mEndSwiper']"
		[Register ("mEndSwiper")]
		protected global::Com.Teldazo.Smrv.Swiper.Swiper MEndSwiper {
			// Object field for the end-side swiper, read the same way as MBeginSwiper.
			get {
				const string __id = "mEndSwiper.Lcom/teldazo/smrv/swiper/Swiper;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Swiper.Swiper> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mEndSwiper.Lcom/teldazo/smrv/swiper/Swiper;";
				// Null clears the field; any other value is turned into a local reference that is
				// released after the write.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mInterpolator']"
		[Register ("mInterpolator")]
		protected global::Android.Views.Animations.IInterpolator MInterpolator {
			// The field type is an interface, so when the stored object has no managed peer,
			// GetObject wraps it in an invoker that forwards calls to Java.
			get {
				const string __id = "mInterpolator.Landroid/view/animation/Interpolator;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.Views.Animations.IInterpolator> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mInterpolator.Landroid/view/animation/Interpolator;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mLastX']"
		[Register ("mLastX")]
		protected int MLastX {
			// Int field read by value. It is separate from MDownX, and nothing here keeps the two
			// in step.
			get {
				const string __id = "mLastX.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mLastX.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mLastY']"
		[Register ("mLastY")]
		protected int MLastY {
			// Int field mirror of MLastX for the vertical axis.
			get {
				const string __id = "mLastY.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mLastY.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mScaledMaximumFlingVelocity']"
		[Register ("mScaledMaximumFlingVelocity")]
		protected int MScaledMaximumFlingVelocity {
			// Int field read on every access. Writing it from C# replaces the Java value directly.
			get {
				const string __id = "mScaledMaximumFlingVelocity.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mScaledMaximumFlingVelocity.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mScaledMinimumFlingVelocity']"
		[Register ("mScaledMinimumFlingVelocity")]
		protected int MScaledMinimumFlingVelocity {
			// Int field, independent of MScaledMaximumFlingVelocity. No ordering between the two
			// is enforced here.
			get {
				const string __id = "mScaledMinimumFlingVelocity.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mScaledMinimumFlingVelocity.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mScaledTouchSlop']"
		[Register ("mScaledTouchSlop")]
		protected int MScaledTouchSlop {
			// Int field read and written by value across JNI.
			get {
				const string __id = "mScaledTouchSlop.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mScaledTouchSlop.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mScroller']"
		[Register ("mScroller")]
		protected global::Android.Widget.OverScroller MScroller {
			// Returns the OverScroller object held by the Java field, wrapped or reused as a
			// managed peer.
			get {
				const string __id = "mScroller.Landroid/widget/OverScroller;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.Widget.OverScroller> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mScroller.Landroid/widget/OverScroller;";
				// Null clears the scroller field; a non-null value is passed as a short-lived
				// local reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mScrollerDuration']"
		[Register ("mScrollerDuration")]
		protected int MScrollerDuration {
			// Int field read by value. DefaultScrollerDuration is a separate constant and is not
			// consulted here.
			get {
				const string __id = "mScrollerDuration.I";

				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "mScrollerDuration.I";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mSwipeFractionListener']"
		[Register ("mSwipeFractionListener")]
		protected global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener MSwipeFractionListener {
			// Returns the object currently held in the Java listener field. After an event
			// subscription, this is the implementor object created for the events below.
			get {
				const string __id = "mSwipeFractionListener.Lcom/teldazo/smrv/listener/SwipeFractionListener;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mSwipeFractionListener.Lcom/teldazo/smrv/listener/SwipeFractionListener;";
				// Storing here bypasses SetSwipeFractionListener and writes the field directly, so
				// any logic in the Java setter is skipped.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mSwipeSwitchListener']"
		[Register ("mSwipeSwitchListener")]
		protected global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener MSwipeSwitchListener {
			// Returns the switch listener held by the Java field, possibly the implementor created
			// for the switch events.
			get {
				const string __id = "mSwipeSwitchListener.Lcom/teldazo/smrv/listener/SwipeSwitchListener;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mSwipeSwitchListener.Lcom/teldazo/smrv/listener/SwipeSwitchListener;";
				// Direct field write that bypasses SetSwipeListener, with the same reference
				// handling as the other object fields.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='mVelocityTracker']"
		[Register ("mVelocityTracker")]
		protected global::Android.Views.VelocityTracker MVelocityTracker {
			// Returns the VelocityTracker stored in the Java field, or null when the field is
			// empty.
			get {
				const string __id = "mVelocityTracker.Landroid/view/VelocityTracker;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Android.Views.VelocityTracker> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "mVelocityTracker.Landroid/view/VelocityTracker;";
				// A null value clears the field. The local reference is released in finally.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/field[@name='shouldResetSwiper']"
		[Register ("shouldResetSwiper")]
		protected bool ShouldResetSwiper {
			// Boolean field read by value on each access.
			get {
				const string __id = "shouldResetSwiper.Z";

				return _members.InstanceFields.GetBooleanValue (__id, this);
			}
			set {
				const string __id = "shouldResetSwiper.Z";
				try {
					_members.InstanceFields.SetValue (__id, this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the SetSwipeFractionListener callback. Its delegate carries the
		/// listener as a raw JNI handle.
		/// </summary>
		static Delegate cb_setSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='setSwipeFractionListener' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.listener.SwipeFractionListener']]"
		[Register ("setSwipeFractionListener", "(Lcom/teldazo/smrv/listener/SwipeFractionListener;)V", "GetSetSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_Handler")]
		public virtual unsafe void SetSwipeFractionListener (global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener swipeFractionListener)
		{
			const string __id = "setSwipeFractionListener.(Lcom/teldazo/smrv/listener/SwipeFractionListener;)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener must derive from Java.Lang.Object, or the cast throws
				// InvalidCastException before Java is called. Null is sent as a null reference.
				__args [0] = new JniArgumentValue ((swipeFractionListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) swipeFractionListener).Handle);
				// This is the setter the fraction events call. Passing a different listener here
				// hands Java a new object in place of the event implementor.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the SetSwipeListener callback.
		/// </summary>
		static Delegate cb_setSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='setSwipeListener' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.listener.SwipeSwitchListener']]"
		[Register ("setSwipeListener", "(Lcom/teldazo/smrv/listener/SwipeSwitchListener;)V", "GetSetSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_Handler")]
		public virtual unsafe void SetSwipeListener (global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener swipeSwitchListener)
		{
			const string __id = "setSwipeListener.(Lcom/teldazo/smrv/listener/SwipeSwitchListener;)V";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same precondition as SetSwipeFractionListener: a non-null listener must be a
				// Java.Lang.Object, and null becomes a null reference.
				__args [0] = new JniArgumentValue ((swipeSwitchListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) swipeSwitchListener).Handle);
				// This setter also backs the four switch events, so a direct call gives Java a
				// different object than the event implementor.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the SmoothCloseBeginMenu callback.
		/// </summary>
		static Delegate cb_smoothCloseBeginMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothCloseBeginMenu' and count(parameter)=0]"
		[Register ("smoothCloseBeginMenu", "()V", "GetSmoothCloseBeginMenuHandler")]
		public virtual unsafe void SmoothCloseBeginMenu ()
		{
			// Key for the animated begin-side close, which takes no arguments.
			const string __id = "smoothCloseBeginMenu.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the SmoothCloseEndMenu callback.
		/// </summary>
		static Delegate cb_smoothCloseEndMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothCloseEndMenu' and count(parameter)=0]"
		[Register ("smoothCloseEndMenu", "()V", "GetSmoothCloseEndMenuHandler")]
		public virtual unsafe void SmoothCloseEndMenu ()
		{
			// Key for the animated end-side close, the mirror of the begin-side call above.
			const string __id = "smoothCloseEndMenu.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument SmoothCloseMenu. It is kept apart from
		/// cb_smoothCloseMenu_I because the two overloads have different Java signatures.
		/// </summary>
		static Delegate cb_smoothCloseMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothCloseMenu' and count(parameter)=0]"
		[Register ("smoothCloseMenu", "()V", "GetSmoothCloseMenuHandler")]
		public virtual unsafe void SmoothCloseMenu ()
		{
			// "()V" picks the no-argument Java overload. The abstract int overload is never called
			// from this managed path.
			const string __id = "smoothCloseMenu.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Unlike the no-argument SmoothCloseMenu, this overload is abstract. The managed subclass
		/// supplies it, and Java calls it through n_SmoothCloseMenu_I. The duration is passed
		/// through unchanged.
		/// </summary>
		static Delegate cb_smoothCloseMenu_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothCloseMenu' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("smoothCloseMenu", "(I)V", "GetSmoothCloseMenu_IHandler")]
		public abstract void SmoothCloseMenu (int duration);

		/// <summary>
		/// Delegate cache for the SmoothOpenBeginMenu callback.
		/// </summary>
		static Delegate cb_smoothOpenBeginMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothOpenBeginMenu' and count(parameter)=0]"
		[Register ("smoothOpenBeginMenu", "()V", "GetSmoothOpenBeginMenuHandler")]
		public virtual unsafe void SmoothOpenBeginMenu ()
		{
			// Key for the animated begin-side open.
			const string __id = "smoothOpenBeginMenu.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the SmoothOpenEndMenu callback.
		/// </summary>
		static Delegate cb_smoothOpenEndMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothOpenEndMenu' and count(parameter)=0]"
		[Register ("smoothOpenEndMenu", "()V", "GetSmoothOpenEndMenuHandler")]
		public virtual unsafe void SmoothOpenEndMenu ()
		{
			// Key for the animated end-side open.
			const string __id = "smoothOpenEndMenu.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the no-argument SmoothOpenMenu, separate from the int overload's
		/// cache.
		/// </summary>
		static Delegate cb_smoothOpenMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothOpenMenu' and count(parameter)=0]"
		[Register ("smoothOpenMenu", "()V", "GetSmoothOpenMenuHandler")]
		public virtual unsafe void SmoothOpenMenu ()
		{
			// "()V" selects the Java overload without a duration.
			const string __id = "smoothOpenMenu.()V";

			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// This overload is abstract, as its close counterpart is. Java reaches the subclass
		/// implementation through n_SmoothOpenMenu_I with the duration unchanged.
		/// </summary>
		static Delegate cb_smoothOpenMenu_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv']/class[@name='SwipeMenuLayout']/method[@name='smoothOpenMenu' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("smoothOpenMenu", "(I)V", "GetSmoothOpenMenu_IHandler")]
		public abstract void SmoothOpenMenu (int duration);

#pragma warning disable 0169

		/// <summary>
		/// The runtime calls this factory when it registers native methods for a managed subclass
		/// that overrides isMenuOpened. The delegate is built on the first call and reused
		/// afterward.
		/// </summary>
		static Delegate GetIsMenuOpenedHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so a managed exception goes
			// through the runtime's exception bridge instead of unwinding through JNI frames.
			if (cb_isMenuOpened == null)
				cb_isMenuOpened = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMenuOpened);
			return cb_isMenuOpened;
		}

		/// <summary>
		/// Java enters managed code here. The first argument is the JNI environment, and the second
		/// is the Java object the method was called on.
		/// </summary>
		static bool n_IsMenuOpened (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the incoming reference with the JNI call frame, which releases
			// it when the call returns.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the abstract property, so the answer always comes from the subclass
			// implementation.
			return __this.IsMenuOpened;
		}

		/// <summary>
		/// Builds the IsMenuOpenedNotEqual callback once and reuses it on later registrations.
		/// </summary>
		static Delegate GetIsMenuOpenedNotEqualHandler ()
		{
			if (cb_isMenuOpenedNotEqual == null)
				cb_isMenuOpenedNotEqual = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMenuOpenedNotEqual);
			return cb_isMenuOpenedNotEqual;
		}

		static bool n_IsMenuOpenedNotEqual (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the Java object without taking over its reference.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuOpenedNotEqual;
		}

		/// <summary>
		/// Builds the IsNotInPlace callback on first use.
		/// </summary>
		static Delegate GetIsNotInPlaceHandler ()
		{
			if (cb_isNotInPlace == null)
				cb_isNotInPlace = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsNotInPlace);
			return cb_isNotInPlace;
		}

		static bool n_IsNotInPlace (IntPtr jnienv, IntPtr native__this)
		{
			// Maps the Java receiver to its managed subclass instance before reading the abstract
			// property.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsNotInPlace;
		}

		/// <summary>
		/// Builds the IsSwiping callback on first use.
		/// </summary>
		static Delegate GetIsSwipingHandler ()
		{
			if (cb_isSwiping == null)
				cb_isSwiping = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSwiping);
			return cb_isSwiping;
		}

		static bool n_IsSwiping (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance and returns the subclass value of IsSwiping to Java.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSwiping;
		}

		/// <summary>
		/// Builds the getter callback for SwipeEnable on first use.
		/// </summary>
		static Delegate GetIsSwipeEnableHandler ()
		{
			if (cb_isSwipeEnable == null)
				cb_isSwipeEnable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSwipeEnable);
			return cb_isSwipeEnable;
		}

		static bool n_IsSwipeEnable (IntPtr jnienv, IntPtr native__this)
		{
			// Java calls to isSwipeEnable on a managed subclass arrive here and read the possibly
			// overridden property.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SwipeEnable;
		}

		/// <summary>
		/// Builds the setter callback; its Action type carries the new boolean.
		/// </summary>
		static Delegate GetSetSwipeEnable_ZHandler ()
		{
			if (cb_setSwipeEnable_Z == null)
				cb_setSwipeEnable_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSwipeEnable_Z);
			return cb_setSwipeEnable_Z;
		}

		static void n_SetSwipeEnable_Z (IntPtr jnienv, IntPtr native__this, bool swipeEnable)
		{
			// Resolves the managed instance so the assignment below reaches a subclass override of
			// the setter.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SwipeEnable = swipeEnable;
		}

		static Delegate GetCloseBeginMenuWithoutAnimationHandler ()
		{
			// Builds the CloseBeginMenuWithoutAnimation callback on first use.
			if (cb_closeBeginMenuWithoutAnimation == null)
				cb_closeBeginMenuWithoutAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CloseBeginMenuWithoutAnimation);
			return cb_closeBeginMenuWithoutAnimation;
		}

		static void n_CloseBeginMenuWithoutAnimation (IntPtr jnienv, IntPtr native__this)
		{
			// Maps the Java receiver to its managed instance without taking over the reference.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CloseBeginMenuWithoutAnimation ();
		}

		static Delegate GetCloseEndMenuWithoutAnimationHandler ()
		{
			// Builds the CloseEndMenuWithoutAnimation callback on first use.
			if (cb_closeEndMenuWithoutAnimation == null)
				cb_closeEndMenuWithoutAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CloseEndMenuWithoutAnimation);
			return cb_closeEndMenuWithoutAnimation;
		}

		static void n_CloseEndMenuWithoutAnimation (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance before forwarding the call to the override.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CloseEndMenuWithoutAnimation ();
		}

		static Delegate GetHandleActionUpOfIntercept_FHandler ()
		{
			// Builds the HandleActionUpOfIntercept callback, typed with a float parameter and a
			// bool result.
			if (cb_handleActionUpOfIntercept_F == null)
				cb_handleActionUpOfIntercept_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, bool>) n_HandleActionUpOfIntercept_F);
			return cb_handleActionUpOfIntercept_F;
		}

		static bool n_HandleActionUpOfIntercept_F (IntPtr jnienv, IntPtr native__this, float mv)
		{
			// Resolves the managed instance for the float callback below.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the float through unchanged, and Java receives the override's boolean.
			return __this.HandleActionUpOfIntercept (mv);
		}

		static Delegate GetInitHandler ()
		{
			// Builds the Init callback on first use.
			if (cb_init == null)
				cb_init = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Init);
			return cb_init;
		}

		static void n_Init (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer, which the constructors register before the Java constructor body
			// runs.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Init ();
		}

		static Delegate GetOpenBeginMenuWithoutAnimationHandler ()
		{
			// Builds the OpenBeginMenuWithoutAnimation callback on first use.
			if (cb_openBeginMenuWithoutAnimation == null)
				cb_openBeginMenuWithoutAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OpenBeginMenuWithoutAnimation);
			return cb_openBeginMenuWithoutAnimation;
		}

		static void n_OpenBeginMenuWithoutAnimation (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance for the instant begin-side open.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OpenBeginMenuWithoutAnimation ();
		}

		static Delegate GetOpenEndMenuWithoutAnimationHandler ()
		{
			// Builds the OpenEndMenuWithoutAnimation callback on first use.
			if (cb_openEndMenuWithoutAnimation == null)
				cb_openEndMenuWithoutAnimation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OpenEndMenuWithoutAnimation);
			return cb_openEndMenuWithoutAnimation;
		}

		static void n_OpenEndMenuWithoutAnimation (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance for the instant end-side open.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OpenEndMenuWithoutAnimation ();
		}

		static Delegate GetSetSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_Handler ()
		{
			// Builds the callback for SetSwipeFractionListener, whose extra IntPtr is the
			// listener's JNI handle.
			if (cb_setSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_ == null)
				cb_setSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_);
			return cb_setSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_;
		}

		static void n_SetSwipeFractionListener_Lcom_teldazo_smrv_listener_SwipeFractionListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeFractionListener)
		{
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java listener without taking over its reference. A null handle gives a
			// null listener, which is forwarded as is.
			global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener swipeFractionListener = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener> (native_swipeFractionListener, JniHandleOwnership.DoNotTransfer);
			__this.SetSwipeFractionListener (swipeFractionListener);
		}

		static Delegate GetSetSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_Handler ()
		{
			// Builds the callback for SetSwipeListener on first use.
			if (cb_setSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_ == null)
				cb_setSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_);
			return cb_setSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_;
		}

		static void n_SetSwipeListener_Lcom_teldazo_smrv_listener_SwipeSwitchListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeSwitchListener)
		{
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the raw listener handle to its managed interface; a null handle stays null.
			global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener swipeSwitchListener = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener> (native_swipeSwitchListener, JniHandleOwnership.DoNotTransfer);
			__this.SetSwipeListener (swipeSwitchListener);
		}

		static Delegate GetSmoothCloseBeginMenuHandler ()
		{
			// Builds the SmoothCloseBeginMenu callback on first use.
			if (cb_smoothCloseBeginMenu == null)
				cb_smoothCloseBeginMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SmoothCloseBeginMenu);
			return cb_smoothCloseBeginMenu;
		}

		static void n_SmoothCloseBeginMenu (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance for the animated begin-side close.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothCloseBeginMenu ();
		}

		static Delegate GetSmoothCloseEndMenuHandler ()
		{
			// Builds the SmoothCloseEndMenu callback on first use.
			if (cb_smoothCloseEndMenu == null)
				cb_smoothCloseEndMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SmoothCloseEndMenu);
			return cb_smoothCloseEndMenu;
		}

		static void n_SmoothCloseEndMenu (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance for the animated end-side close.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothCloseEndMenu ();
		}

		static Delegate GetSmoothCloseMenuHandler ()
		{
			// Builds the callback for the no-argument SmoothCloseMenu.
			if (cb_smoothCloseMenu == null)
				cb_smoothCloseMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SmoothCloseMenu);
			return cb_smoothCloseMenu;
		}

		static void n_SmoothCloseMenu (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance and calls the no-argument overload, not the abstract
			// int one.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothCloseMenu ();
		}

		static Delegate GetSmoothCloseMenu_IHandler ()
		{
			// Builds the callback for the int overload, which is separate from the no-argument
			// cache.
			if (cb_smoothCloseMenu_I == null)
				cb_smoothCloseMenu_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SmoothCloseMenu_I);
			return cb_smoothCloseMenu_I;
		}

		static void n_SmoothCloseMenu_I (IntPtr jnienv, IntPtr native__this, int duration)
		{
			// Resolves the managed instance so the subclass implementation of the abstract
			// overload can run.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The duration reaches the abstract overload exactly as Java passed it.
			__this.SmoothCloseMenu (duration);
		}

		static Delegate GetSmoothOpenBeginMenuHandler ()
		{
			// Builds the SmoothOpenBeginMenu callback on first use.
			if (cb_smoothOpenBeginMenu == null)
				cb_smoothOpenBeginMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SmoothOpenBeginMenu);
			return cb_smoothOpenBeginMenu;
		}

		static void n_SmoothOpenBeginMenu (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance for the animated begin-side open.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothOpenBeginMenu ();
		}

		static Delegate GetSmoothOpenEndMenuHandler ()
		{
			// Builds the SmoothOpenEndMenu callback on first use.
			if (cb_smoothOpenEndMenu == null)
				cb_smoothOpenEndMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SmoothOpenEndMenu);
			return cb_smoothOpenEndMenu;
		}

		static void n_SmoothOpenEndMenu (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance for the animated end-side open.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothOpenEndMenu ();
		}

		static Delegate GetSmoothOpenMenuHandler ()
		{
			// Builds the callback for the no-argument SmoothOpenMenu.
			if (cb_smoothOpenMenu == null)
				cb_smoothOpenMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SmoothOpenMenu);
			return cb_smoothOpenMenu;
		}

		static void n_SmoothOpenMenu (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed instance and calls the overload without a duration.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothOpenMenu ();
		}

		static Delegate GetSmoothOpenMenu_IHandler ()
		{
			// Builds the callback for the abstract int overload of SmoothOpenMenu.
			if (cb_smoothOpenMenu_I == null)
				cb_smoothOpenMenu_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SmoothOpenMenu_I);
			return cb_smoothOpenMenu_I;
		}

		static void n_SmoothOpenMenu_I (IntPtr jnienv, IntPtr native__this, int duration)
		{
			// Maps the Java receiver to the subclass, whose SmoothOpenMenu(int) receives the
			// duration below.
			global::Com.Teldazo.Smrv.SwipeMenuLayout __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SmoothOpenMenu (duration);
		}

#pragma warning restore 0169

		/// <summary>
		/// Exposes the begin-side fraction callback of the Java fraction listener as a C# event.
		/// </summary>
		public event EventHandler<global::Com.Teldazo.Smrv.Listener.BeginMenuSwipeFractionEventArgs> BeginMenuSwipeFraction {
			add {
				// If the weak reference still holds a live implementor, the handler is added to
				// it. Otherwise a new implementor is created, passed to SetSwipeFractionListener,
				// and given the handler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener, global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor> (
						ref weak_implementor_SetSwipeFractionListener,
						__CreateISwipeFractionListenerImplementor,
						SetSwipeFractionListener,
						__h => __h.BeginMenuSwipeFractionHandler += value);
			}
			remove {
				// Removes the handler, and once the implementor reports __IsEmpty, calls
				// SetSwipeFractionListener(null) so Java stops calling into it.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener, global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor> (
						ref weak_implementor_SetSwipeFractionListener,
						global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor.__IsEmpty,
						__v => SetSwipeFractionListener (null),
						__h => __h.BeginMenuSwipeFractionHandler -= value);
			}
		}

		/// <summary>
		/// Shares the fraction implementor with BeginMenuSwipeFraction. Subscribing to both events
		/// installs one Java listener, and it is removed only after both have no handlers.
		/// </summary>
		public event EventHandler<global::Com.Teldazo.Smrv.Listener.EndMenuSwipeFractionEventArgs> EndMenuSwipeFraction {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener, global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor> (
						ref weak_implementor_SetSwipeFractionListener,
						__CreateISwipeFractionListenerImplementor,
						SetSwipeFractionListener,
						__h => __h.EndMenuSwipeFractionHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener, global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor> (
						ref weak_implementor_SetSwipeFractionListener,
						global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor.__IsEmpty,
						__v => SetSwipeFractionListener (null),
						__h => __h.EndMenuSwipeFractionHandler -= value);
			}
		}
		/// <summary>
		/// Weak, so this layout does not keep the fraction implementor alive by itself. When the
		/// target is collected, the next subscription creates and installs a new one.
		/// </summary>
		WeakReference weak_implementor_SetSwipeFractionListener;

		/// <summary>
		/// Creates the implementor with this layout as its argument, so raised events can refer
		/// back to it.
		/// </summary>
		global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor __CreateISwipeFractionListenerImplementor ()
		{
			return new global::Com.Teldazo.Smrv.Listener.ISwipeFractionListenerImplementor (this);
		}

		/// <summary>
		/// The first of four events built on the one switch implementor held in
		/// weak_implementor_SetSwipeListener.
		/// </summary>
		public event EventHandler<global::Com.Teldazo.Smrv.Listener.BeginMenuClosedEventArgs> BeginMenuClosed {
			add {
				// For example, subscribing to BeginMenuOpened and then to EndMenuClosed creates
				// one implementor and calls SetSwipeListener only once; the second subscription
				// just adds a handler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						__CreateISwipeSwitchListenerImplementor,
						SetSwipeListener,
						__h => __h.BeginMenuClosedHandler += value);
			}
			remove {
				// Continuing that example, removing one handler leaves the other, so __IsEmpty is
				// false and the Java listener stays. Removing the second makes it true, and
				// SetSwipeListener(null) follows.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor.__IsEmpty,
						__v => SetSwipeListener (null),
						__h => __h.BeginMenuClosedHandler -= value);
			}
		}

		/// <summary>
		/// Shares the switch implementor, so it installs a Java listener only if none is alive yet.
		/// </summary>
		public event EventHandler<global::Com.Teldazo.Smrv.Listener.BeginMenuOpenedEventArgs> BeginMenuOpened {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						__CreateISwipeSwitchListenerImplementor,
						SetSwipeListener,
						__h => __h.BeginMenuOpenedHandler += value);
			}
			remove {
				// Drops this handler and detaches the Java listener only when no handler for the
				// switch events is left.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor.__IsEmpty,
						__v => SetSwipeListener (null),
						__h => __h.BeginMenuOpenedHandler -= value);
			}
		}

		/// <summary>
		/// Another switch event on the same implementor. Its handlers are kept apart from the other
		/// three by handler type.
		/// </summary>
		public event EventHandler<global::Com.Teldazo.Smrv.Listener.EndMenuClosedEventArgs> EndMenuClosed {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						__CreateISwipeSwitchListenerImplementor,
						SetSwipeListener,
						__h => __h.EndMenuClosedHandler += value);
			}
			remove {
				// Removal follows the same rule: SetSwipeListener(null) runs only after the
				// implementor is empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor.__IsEmpty,
						__v => SetSwipeListener (null),
						__h => __h.EndMenuClosedHandler -= value);
			}
		}

		/// <summary>
		/// The last of the four switch events, sharing the one Java listener.
		/// </summary>
		public event EventHandler<global::Com.Teldazo.Smrv.Listener.EndMenuOpenedEventArgs> EndMenuOpened {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						__CreateISwipeSwitchListenerImplementor,
						SetSwipeListener,
						__h => __h.EndMenuOpenedHandler += value);
			}
			remove {
				// Removing the final switch handler, whichever event it belonged to, is what
				// clears the Java listener.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor> (
						ref weak_implementor_SetSwipeListener,
						global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor.__IsEmpty,
						__v => SetSwipeListener (null),
						__h => __h.EndMenuOpenedHandler -= value);
			}
		}
		/// <summary>
		/// Weak holder for the switch implementor shared by the four switch events. It is replaced
		/// when the previous implementor has been collected.
		/// </summary>
		WeakReference weak_implementor_SetSwipeListener;

		/// <summary>
		/// Creates the switch implementor with this layout as its argument. It runs only when no
		/// live implementor is held.
		/// </summary>
		global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor __CreateISwipeSwitchListenerImplementor ()
		{
			return new global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerImplementor (this);
		}
	}
}
