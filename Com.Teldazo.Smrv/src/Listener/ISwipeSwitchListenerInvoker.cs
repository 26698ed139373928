/*
 * Wraps an existing Java object that implements SwipeSwitchListener, so .NET code can call it, and
 * routes calls from Java into the managed implementation. Outbound, each public method looks up
 * its Java method ID once per wrapper against the object's concrete class, puts the
 * SwipeMenuLayout handle into a one-slot argument buffer and makes a void JNI call. Inbound, each
 * static n_ method resolves managed objects for the Java receiver and layout handles and calls the
 * matching interface method. Each Get...Handler method builds and caches the delegate for one n_
 * method. The class reference taken in the constructor belongs to the wrapper and is released in
 * Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Listener {


	// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']"
	[Register ("com/teldazo/smrv/listener/SwipeSwitchListener", DoNotGenerateAcw=true)]
	internal class ISwipeSwitchListenerInvoker : global::Java.Lang.Object, ISwipeSwitchListener {
		/// <summary>
		/// Global reference to the wrapped object's own class, not the interface class; it backs
		/// the method-ID lookups and ThresholdClass, and stays valid until Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the inherited GetObject so that callers get the handle back typed as
		/// ISwipeSwitchListener.
		/// </summary>
		public static new ISwipeSwitchListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ISwipeSwitchListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, so a handle whose object is not an instance of
		/// the interface class throws InvalidCastException before the wrapper takes the handle
		/// over; the message names the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               Android.Runtime.JNIEnv.GetClassNameFromInstance (handle),
				                                               "com.teldazo.smrv.listener.SwipeSwitchListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference only when one is held, then zeroes it so a
			// repeated Dispose does not delete it twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISwipeSwitchListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a JNI local reference, which is not valid beyond the current
			// native frame. It is promoted to a global reference, and the local one is freed right
			// away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Class of the SwipeSwitchListener interface itself, taken from _members; Validate checks
		/// handles against it.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the concrete class held in class_ref rather than the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Peer member table keyed to the interface's JNI name; it supplies java_class_ref,
		/// JniPeerMembers and ThresholdType.
		/// </summary>
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/teldazo/smrv/listener/SwipeSwitchListener", typeof (ISwipeSwitchListenerInvoker));
		/// <summary>
		/// Cached delegate for the inbound beginMenuClosed callback; being static, one instance
		/// serves all wrappers and stays reachable once created.
		/// </summary>
		static Delegate cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the wrapping delegate over n_BeginMenuClosed on first request and returns the
		/// cached one on later requests.
		/// </summary>
		static Delegate GetBeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_Handler ()
		{
			if (cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ == null)
				cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_BeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_);
			return cb_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
		}

		/// <summary>
		/// Both handles are borrowed from the caller, so DoNotTransfer leaves their JNI references
		/// with Java; a zero layout handle reaches the listener as null.
		/// </summary>
		static void n_BeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout)
		{
			global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.BeginMenuClosed (swipeMenuLayout);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the beginMenuClosed method ID; zero means it has not been looked
		/// up yet.
		/// </summary>
		IntPtr id_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='beginMenuClosed' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		public unsafe void BeginMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			// Looks the ID up against class_ref, so it resolves the method on the object's
			// concrete class, with a signature that takes one SwipeMenuLayout and returns void.
			if (id_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ == IntPtr.Zero)
				id_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNIEnv.GetMethodID (class_ref, "beginMenuClosed", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V");
			JValue* __args = stackalloc JValue [1];
			// A null layout is sent as a zero handle, which Java receives as null.
			__args [0] = new JValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_beginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_, __args);
		}

		/// <summary>
		/// Delegate cache for the inbound beginMenuOpened callback; this group of members follows
		/// the same steps as the beginMenuClosed group above.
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
			global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.BeginMenuOpened (swipeMenuLayout);
		}
#pragma warning restore 0169

		IntPtr id_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='beginMenuOpened' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		public unsafe void BeginMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			if (id_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ == IntPtr.Zero)
				id_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNIEnv.GetMethodID (class_ref, "beginMenuOpened", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_beginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_, __args);
		}

		/// <summary>
		/// Delegate cache for the inbound endMenuClosed callback; this group of members follows the
		/// same steps as the beginMenuClosed group above.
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
			global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.EndMenuClosed (swipeMenuLayout);
		}
#pragma warning restore 0169

		IntPtr id_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='endMenuClosed' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		public unsafe void EndMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			if (id_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ == IntPtr.Zero)
				id_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNIEnv.GetMethodID (class_ref, "endMenuClosed", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_endMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_, __args);
		}

		/// <summary>
		/// Delegate cache for the inbound endMenuOpened callback; this group of members follows the
		/// same steps as the beginMenuClosed group above.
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
			global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeSwitchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.EndMenuOpened (swipeMenuLayout);
		}
#pragma warning restore 0169

		IntPtr id_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='endMenuOpened' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
		public unsafe void EndMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			// As in the other three methods, the ID is stored after the first call, so later calls
			// skip the lookup.
			if (id_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ == IntPtr.Zero)
				id_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_ = JNIEnv.GetMethodID (class_ref, "endMenuOpened", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (swipeMenuLayout == null ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_endMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_, __args);
		}

	}
}
