/*
 * Wraps a Java listener class so that its four menu callbacks can be called from C# and overridden
 * in C#. Calls made from C# go through the shared _members table, which invokes the matching Java
 * method by its name and JNI signature. Calls made from Java reach C# through the handler method
 * named in each Register attribute. That handler returns a cached delegate to a static n_ method,
 * which turns the raw JNI handles into managed objects and then calls the virtual C# method. The
 * four callback paths are the same apart from the Java method each one names.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Listener {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv.listener']/class[@name='SimpleSwipeSwitchListener']"
	[global::Android.Runtime.Register ("com/teldazo/smrv/listener/SimpleSwipeSwitchListener", DoNotGenerateAcw=true)]
	public class SimpleSwipeSwitchListener : global::Java.Lang.Object, global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener {

		/// <summary>
		/// Cached delegate for the path from Java to C# for beginMenuClosed; it stays null until
		/// the handler below is first asked for it.
		/// </summary>
		static Delegate cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on BeginMenuClosed names this method, so renaming it breaks the
		/// link from the Java callback to C#.
		/// </summary>
		static Delegate GetBeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_Handler ()
		{
			// The delegate is built once and kept, so every later lookup returns the same
			// instance, and the static field keeps it reachable while Java may still call it.
			if (cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ == null)
				cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_BeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_);
			return cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
		}

		/// <summary>
		/// Entry point for calls from Java: jnienv and native__this identify the calling Java
		/// object, and native_swipeMenuLayout is the JNI handle of the argument.
		/// </summary>
		static void n_BeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout)
		{
			// DoNotTransfer leaves both handles owned by the JNI call, so these wrappers must not
			// release them.
			global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch, so an override in a C# subclass receives the call.
			__this.BeginMenuClosed (swipeMenuLayout);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same lazy-delegate pattern as beginMenuClosed, here for beginMenuOpened.
		/// </summary>
		static Delegate cb_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_;
#pragma warning disable 0169
		static Delegate GetBeginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_Handler ()
		{
			if (cb_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ == null)
				cb_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_BeginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_);
			return cb_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_;
		}

		static void n_BeginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout)
		{
			global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.BeginMenuOpened (swipeMenuLayout);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern again, for endMenuClosed.
		/// </summary>
		static Delegate cb_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
#pragma warning disable 0169
		static Delegate GetEndMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_Handler ()
		{
			if (cb_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ == null)
				cb_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EndMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_);
			return cb_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
		}

		static void n_EndMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout)
		{
			global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.EndMenuClosed (swipeMenuLayout);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern again, for endMenuOpened.
		/// </summary>
		static Delegate cb_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_;
#pragma warning disable 0169
		static Delegate GetEndMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_Handler ()
		{
			if (cb_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ == null)
				cb_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EndMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_);
			return cb_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_;
		}

		static void n_EndMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout)
		{
			global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.SimpleSwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.EndMenuOpened (swipeMenuLayout);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds this C# type to the Java class name. The instance calls, the class handle and the
		/// peer type below are all looked up through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/listener/SimpleSwipeSwitchListener", typeof (SimpleSwipeSwitchListener));

		/// <summary>
		/// JNI class reference of the Java class, read from _members on each access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this class as the Java type and managed type
		/// that the runtime uses for this peer.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped; transfer says whether this wrapper takes
		/// over the JNI reference.
		/// </summary>
		protected SimpleSwipeSwitchListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.teldazo.smrv.listener']/class[@name='SimpleSwipeSwitchListener']/constructor[@name='SimpleSwipeSwitchListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SimpleSwipeSwitchListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this wrapper, so the
			// constructor returns without creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() rather than this class lets a C# subclass have its own Java
				// type created.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the local reference returned above before
				// FinishCreateInstance completes construction with the ()V constructor on this
				// handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='beginMenuClosed' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		[global::Android.Runtime.Register ("beginMenuClosed", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetBeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_Handler")]
		public virtual unsafe void BeginMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			// Path from C# to Java: the single argument is packed into a one-slot stack array, and
			// beginMenuClosed is invoked on the Java object by name and signature.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null layout reaches Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("beginMenuClosed.(Lcom/teldazo/smrv/SwipeMenuLayout;)V", this, __args);
			} finally {
				// Keeps the layout wrapper reachable until the Java call returns, so its handle
				// stays valid for the whole call; this also runs if the call throws.
				global::System.GC.KeepAlive (swipeMenuLayout);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='beginMenuOpened' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		[global::Android.Runtime.Register ("beginMenuOpened", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetBeginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_Handler")]
		public virtual unsafe void BeginMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			// Same steps as BeginMenuClosed, invoking beginMenuOpened.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("beginMenuOpened.(Lcom/teldazo/smrv/SwipeMenuLayout;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (swipeMenuLayout);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='endMenuClosed' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		[global::Android.Runtime.Register ("endMenuClosed", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetEndMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_Handler")]
		public virtual unsafe void EndMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			// Same steps as BeginMenuClosed, invoking endMenuClosed.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("endMenuClosed.(Lcom/teldazo/smrv/SwipeMenuLayout;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (swipeMenuLayout);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='endMenuOpened' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		[global::Android.Runtime.Register ("endMenuOpened", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetEndMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_Handler")]
		public virtual unsafe void EndMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			// Same steps as BeginMenuClosed, invoking endMenuOpened.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("endMenuOpened.(Lcom/teldazo/smrv/SwipeMenuLayout;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (swipeMenuLayout);
			}
		}

	}
}
