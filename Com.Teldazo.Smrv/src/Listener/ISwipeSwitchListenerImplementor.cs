/*
 * Turns the four swipe-switch listener callbacks into .NET events. The object is created as a
 * Java-side peer, so Java code can call BeginMenuClosed, BeginMenuOpened, EndMenuClosed and
 * EndMenuOpened on it. Each call goes to the matching EventHandler field, with the stored sender
 * and a new event-args object that wraps the SwipeMenuLayout. A callback whose handler field is
 * null does nothing, and __IsEmpty lets a caller tell when no handlers remain attached.
 */
using Android.Runtime;

namespace Com.Teldazo.Smrv.Listener {


	// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']"
	[global::Android.Runtime.Register ("mono/com/teldazo/smrv/listener/SwipeSwitchListenerImplementor")]
	internal sealed class ISwipeSwitchListenerImplementor : global::Java.Lang.Object, ISwipeSwitchListener {
		/// <summary>
		/// Object passed as the sender argument of every raised event; it is set once, in the
		/// constructor.
		/// </summary>
		object sender;

		public ISwipeSwitchListenerImplementor (object sender)
			: base (
				JNIEnv.StartCreateInstance ("mono/com/teldazo/smrv/listener/SwipeSwitchListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Completes construction of the Java instance begun in the base-constructor call, with
			// the same no-argument signature; the handle was adopted from a local reference.
			JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public global::System.EventHandler<global::Com.Teldazo.Smrv.Listener.BeginMenuClosedEventArgs> BeginMenuClosedHandler;
		public void BeginMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			// Reads the field once, so the null check and the call use the same delegate even if a
			// handler is removed in between.
			var __h = BeginMenuClosedHandler;
			if (__h != null)
				__h (sender, new global::Com.Teldazo.Smrv.Listener.BeginMenuClosedEventArgs (swipeMenuLayout));
		}

		public global::System.EventHandler<global::Com.Teldazo.Smrv.Listener.BeginMenuOpenedEventArgs> BeginMenuOpenedHandler;
		public void BeginMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			var __h = BeginMenuOpenedHandler;
			if (__h != null)
				__h (sender, new global::Com.Teldazo.Smrv.Listener.BeginMenuOpenedEventArgs (swipeMenuLayout));
		}

		public global::System.EventHandler<global::Com.Teldazo.Smrv.Listener.EndMenuClosedEventArgs> EndMenuClosedHandler;
		public void EndMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			var __h = EndMenuClosedHandler;
			if (__h != null)
				__h (sender, new global::Com.Teldazo.Smrv.Listener.EndMenuClosedEventArgs (swipeMenuLayout));
		}

		public global::System.EventHandler<global::Com.Teldazo.Smrv.Listener.EndMenuOpenedEventArgs> EndMenuOpenedHandler;
		public void EndMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout)
		{
			var __h = EndMenuOpenedHandler;
			if (__h != null)
				__h (sender, new global::Com.Teldazo.Smrv.Listener.EndMenuOpenedEventArgs (swipeMenuLayout));
		}

		/// <summary>
		/// Returns true only when all four handler fields are null.
		/// </summary>
		internal static bool __IsEmpty (ISwipeSwitchListenerImplementor value)
		{
			return value.BeginMenuClosedHandler == null && value.BeginMenuOpenedHandler == null && value.EndMenuClosedHandler == null && value.EndMenuOpenedHandler == null;
		}
	}

}
