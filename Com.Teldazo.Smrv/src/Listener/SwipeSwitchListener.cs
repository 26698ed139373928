/*
 * Declares the C# side of a Java listener with four callbacks, each of which receives the
 * SwipeMenuLayout involved; SimpleSwipeSwitchListener implements it. Each Register attribute gives
 * the Java method name, its JNI signature and the handler on the invoker type that calls from Java
 * go through.
 */
using System;
using Android.Runtime;

namespace Com.Teldazo.Smrv.Listener {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']"
	[Register ("com/teldazo/smrv/listener/SwipeSwitchListener", "", "Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerInvoker")]
	public interface ISwipeSwitchListener : IJavaObject, IDisposable {

		/// <summary>
		/// The handler name after the colon must match a method on the named invoker type, or calls
		/// from Java into implementations of this method cannot be connected.
		/// </summary>
		[Register ("beginMenuClosed", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetBeginMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_Handler:Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerInvoker, SwipeMenuXamarin")]
		void BeginMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout);

		[Register ("beginMenuOpened", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetBeginMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_Handler:Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerInvoker, SwipeMenuXamarin")]
		void BeginMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout);

		[Register ("endMenuClosed", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetEndMenuClosed_Lcom_teldazo_smrv_SwipeMenuLayout_Handler:Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerInvoker, SwipeMenuXamarin")]
		void EndMenuClosed (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout);

		[Register ("endMenuOpened", "(Lcom/teldazo/smrv/SwipeMenuLayout;)V", "GetEndMenuOpened_Lcom_teldazo_smrv_SwipeMenuLayout_Handler:Com.Teldazo.Smrv.Listener.ISwipeSwitchListenerInvoker, SwipeMenuXamarin")]
		void EndMenuOpened (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout);

	}
}
