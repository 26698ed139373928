/*
 * Wraps an existing Java object that implements the swipe-fraction listener so .NET code can call
 * it, and routes Java calls on such listeners back into .NET. Construction checks the handle's
 * Java type and keeps a global reference to its runtime class. Method IDs are looked up lazily
 * from that class on first call and cached per instance. The static n_ methods are the entry
 * points Java invokes: they resolve the target and layout from raw handles and forward to the
 * managed interface, using delegates created once and cached in static fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Listener {
	[Register ("com/teldazo/smrv/listener/SwipeFractionListener", DoNotGenerateAcw=true)]
	internal class ISwipeFractionListenerInvoker : Java.Lang.Object, ISwipeFractionListener {
		/// <summary>
		/// Global reference to the wrapped object's runtime class; this instance owns it and
		/// releases it in Dispose. It serves both as ThresholdClass and as the class for
		/// GetMethodID.
		/// </summary>
		IntPtr class_ref;
		internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/teldazo/smrv/listener/SwipeFractionListener", typeof (ISwipeFractionListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public static ISwipeFractionListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ISwipeFractionListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, so a handle whose object is not an instance
		/// of the listener interface throws InvalidCastException naming both types before any
		/// wrapper state is set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.teldazo.smrv.listener.SwipeFractionListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after deleting the global reference keeps a second Dispose call
			// from deleting it twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public ISwipeFractionListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is promoted to a global one so it
			// outlives the current JNI frame, then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
#pragma warning disable 0169
		static Delegate GetBeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_FHandler ()
		{
			// The delegate is built on the first request; later requests return the same instance.
			if (cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F == null)
				cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_BeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F);
			return cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
		}

		static void n_BeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout, float fraction)
		{
			// DoNotTransfer leaves ownership of both incoming references with the Java caller.
			global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			// A null layout from Java reaches the implementation as null.
			__this.BeginMenuSwipeFraction (swipeMenuLayout, fraction);
		}
#pragma warning restore 0169

		IntPtr id_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
		public unsafe void BeginMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction)
		{
			// The method ID is resolved against the object's actual class on first use and cached
			// in this instance; a zero field means it has not been looked up yet.
			if (id_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F == IntPtr.Zero)
				id_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F = JNIEnv.GetMethodID (class_ref, "beginMenuSwipeFraction", "(Lcom/teldazo/smrv/SwipeMenuLayout;F)V");
			JValue* __args = stackalloc JValue [2];
			// A null layout is passed to Java as a null reference, that is, a zero handle.
			__args [0] = new JValue ((swipeMenuLayout == null) ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
			__args [1] = new JValue (fraction);
			JNIEnv.CallVoidMethod  (Handle, id_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F, __args);
		}

		static Delegate cb_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
#pragma warning disable 0169
		static Delegate GetEndMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_FHandler ()
		{
			if (cb_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F == null)
				cb_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_EndMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F);
			return cb_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
		}

		static void n_EndMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout, float fraction)
		{
			// Mirrors the begin callback: the Java target and layout are looked up without taking
			// ownership, then the call is forwarded.
			global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.EndMenuSwipeFraction (swipeMenuLayout, fraction);
		}
#pragma warning restore 0169

		IntPtr id_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
		public unsafe void EndMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction)
		{
			// Same lazy lookup as BeginMenuSwipeFraction, but for endMenuSwipeFraction with the
			// identical signature.
			if (id_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F == IntPtr.Zero)
				id_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F = JNIEnv.GetMethodID (class_ref, "endMenuSwipeFraction", "(Lcom/teldazo/smrv/SwipeMenuLayout;F)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue ((swipeMenuLayout == null) ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
			__args [1] = new JValue (fraction);
			JNIEnv.CallVoidMethod  (Handle, id_endMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F, __args);
		}

	}
}
