/*
 * Adapts the Java swipe-fraction listener interface to .NET events. A Java-visible peer object
 * holds two handler delegates. When Java calls either callback, the matching handler is raised
 * with the stored sender and a new event-args object carrying the layout and fraction. The two
 * event-args types hold those two values read-only.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Teldazo.Smrv.Listener {

	[global::Android.Runtime.Register ("mono/com/teldazo/smrv/listener/SwipeFractionListenerImplementor")]
	internal sealed class ISwipeFractionListenerImplementor : global::Java.Lang.Object, global::Com.Teldazo.Smrv.Listener.ISwipeFractionListener {
		object sender;

		/// <summary>
		/// Creates the Java side first and adopts its local reference, then finishes construction
		/// before storing the sender that every raised event reports as its source.
		/// </summary>
		public ISwipeFractionListenerImplementor (object sender) : base (JNIEnv.StartCreateInstance ("mono/com/teldazo/smrv/listener/SwipeFractionListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
		{
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler<BeginMenuSwipeFractionEventArgs> BeginMenuSwipeFractionHandler;
#pragma warning restore 0649
		public void BeginMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction)
		{
			// Reading the delegate into a local once means a handler removed after the null check
			// cannot lead to a call through null.
			var __h = BeginMenuSwipeFractionHandler;
			if (__h != null)
				__h (sender, new BeginMenuSwipeFractionEventArgs (swipeMenuLayout, fraction));
		}

#pragma warning disable 0649
		public EventHandler<EndMenuSwipeFractionEventArgs> EndMenuSwipeFractionHandler;
#pragma warning restore 0649
		public void EndMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction)
		{
			var __h = EndMenuSwipeFractionHandler;
			if (__h != null)
				__h (sender, new EndMenuSwipeFractionEventArgs (swipeMenuLayout, fraction));
		}

		/// <summary>
		/// True only when neither handler is set, so this listener would raise nothing.
		/// </summary>
		internal static bool __IsEmpty (ISwipeFractionListenerImplementor value)
		{
			return value.BeginMenuSwipeFractionHandler == null && value.EndMenuSwipeFractionHandler == null;
		}
	}

	public class BeginMenuSwipeFractionEventArgs : global::System.EventArgs {

		public BeginMenuSwipeFractionEventArgs (global::Com.Teldazo.Smrv.SwipeMenuLayout p0, float p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
		global::Com.Teldazo.Smrv.SwipeMenuLayout p0;
		public global::Com.Teldazo.Smrv.SwipeMenuLayout P0 {
			get { return p0; }
		}

		float p1;
		public float P1 {
			get { return p1; }
		}
	}

	public class EndMenuSwipeFractionEventArgs : global::System.EventArgs {

		public EndMenuSwipeFractionEventArgs (global::Com.Teldazo.Smrv.SwipeMenuLayout p0, float p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
		global::Com.Teldazo.Smrv.SwipeMenuLayout p0;
		public global::Com.Teldazo.Smrv.SwipeMenuLayout P0 {
			get { return p0; }
		}

		float p1;
		public float P1 {
			get { return p1; }
		}
	}

}
