/*
 * Gives .NET code a peer of the Java SimpleSwipeFractionListener class that can be subclassed. The
 * class implements ISwipeFractionListener with two virtual callbacks, each taking a
 * SwipeMenuLayout and a float fraction. Calling either method from .NET passes the layout handle
 * and the fraction to the Java method of the same name through _members. Calls from Java enter
 * through the static n_ methods, which find the managed peer and call the virtual method, so a
 * .NET override receives them. The Get...Handler methods create and cache those entry delegates.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Interop;


// Metadata.xml XPath class reference: path="/api/package[@name='com.teldazo.smrv.listener']/class[@name='SimpleSwipeFractionListener']"
namespace Com.Teldazo.Smrv.Listener
{
	[global::Android.Runtime.Register ("com/teldazo/smrv/listener/SimpleSwipeFractionListener", DoNotGenerateAcw=true)]
	public class SimpleSwipeFractionListener : global::Java.Lang.Object, global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener
	{
		/// <summary>
		/// Handle of the Java class named in _members; ThresholdClass returns the same handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance; the caller's transfer value decides whether the wrapper
		/// takes over the JNI reference.
		/// </summary>
		protected SimpleSwipeFractionListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe SimpleSwipeFractionListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already bound when the base constructor returns, the Java object
			// exists and no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passes the runtime type, so the construction of a .NET subclass is based on that
				// subclass rather than on this class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Adopts the new local reference as this object's handle before the Java
				// constructor runs in the next step.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
#pragma warning disable 0169
		static Delegate GetBeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_FHandler ()
		{
			if (cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F == null)
				cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_BeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F);
			return cb_beginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F;
		}

		/// <summary>
		/// Entry point for Java calls. It resolves the managed peer without taking over the
		/// borrowed references and calls the virtual method, so a .NET override handles the call.
		/// </summary>
		static void n_BeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_F (IntPtr jnienv, IntPtr native__this, IntPtr native_swipeMenuLayout, float fraction)
		{
			global::Com.Teldazo.Smrv.Listener.SimpleSwipeFractionListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.SimpleSwipeFractionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.BeginMenuSwipeFraction (swipeMenuLayout, fraction);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.listener']/class[@name='SimpleSwipeFractionListener']/method[@name='beginMenuSwipeFraction' and count(parameter)=2 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout'] and parameter[2][@type='float']]"
		[Register ("beginMenuSwipeFraction", "(Lcom/teldazo/smrv/SwipeMenuLayout;F)V", "GetBeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_FHandler")]
		public virtual unsafe void BeginMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null layout is passed as a zero handle; the fraction goes through unchanged as
				// a JNI float.
				__args [0] = new JniArgumentValue ((swipeMenuLayout == null) ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
				__args [1] = new JniArgumentValue (fraction);
				// Invokes the Java method by its name and signature on this object's handle.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("beginMenuSwipeFraction.(Lcom/teldazo/smrv/SwipeMenuLayout;F)V", this, __args);
			} finally {
				// Keeps the layout wrapper reachable until the Java call returns, so its handle
				// cannot be released while Java still uses it.
				global::System.GC.KeepAlive (swipeMenuLayout);
			}
		}

		/// <summary>
		/// Cache and entry point for endMenuSwipeFraction; they work like the
		/// beginMenuSwipeFraction pair above.
		/// </summary>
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
			global::Com.Teldazo.Smrv.Listener.SimpleSwipeFractionListener __this = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.Listener.SimpleSwipeFractionListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout = global::Java.Lang.Object.GetObject<global::Com.Teldazo.Smrv.SwipeMenuLayout> (native_swipeMenuLayout, JniHandleOwnership.DoNotTransfer);
			__this.EndMenuSwipeFraction (swipeMenuLayout, fraction);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.teldazo.smrv.listener']/class[@name='SimpleSwipeFractionListener']/method[@name='endMenuSwipeFraction' and count(parameter)=2 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout'] and parameter[2][@type='float']]"
		[Register ("endMenuSwipeFraction", "(Lcom/teldazo/smrv/SwipeMenuLayout;F)V", "GetEndMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_FHandler")]
		public virtual unsafe void EndMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((swipeMenuLayout == null) ? IntPtr.Zero : ((global::Java.Lang.Object) swipeMenuLayout).Handle);
				__args [1] = new JniArgumentValue (fraction);
				// Same argument packing and KeepAlive as BeginMenuSwipeFraction, aimed at the
				// endMenuSwipeFraction Java method.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("endMenuSwipeFraction.(Lcom/teldazo/smrv/SwipeMenuLayout;F)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (swipeMenuLayout);
			}
		}

		/// <summary>
		/// Peer member table that ties this type to the Java class name; the constructor, both
		/// outbound calls and the class handle all go through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/teldazo/smrv/listener/SimpleSwipeFractionListener", typeof (SimpleSwipeFractionListener));
	}
}
