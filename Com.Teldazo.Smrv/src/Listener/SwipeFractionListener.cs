/*
 * Declares the C# side of a Java listener that receives a SwipeMenuLayout together with a float
 * fraction, with one callback for the begin menu and one for the end menu. The Register attribute
 * ties the interface to its Java name and to the invoker type that forwards calls to Java
 * implementations.
 */
using System;
using Android.Runtime;

namespace Com.Teldazo.Smrv.Listener {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeFractionListener']"
	[Register ("com/teldazo/smrv/listener/SwipeFractionListener", "", "Com.Teldazo.Smrv.Listener.ISwipeFractionListenerInvoker")]
	public interface ISwipeFractionListener : IJavaObject, IDisposable {

		/// <summary>
		/// The F in the signature is the Java float that carries fraction.
		/// </summary>
		[Register ("beginMenuSwipeFraction", "(Lcom/teldazo/smrv/SwipeMenuLayout;F)V", "GetBeginMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_FHandler:Com.Teldazo.Smrv.Listener.ISwipeFractionListenerInvoker, SwipeMenuXamarin")]
		void BeginMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction);

		[Register ("endMenuSwipeFraction", "(Lcom/teldazo/smrv/SwipeMenuLayout;F)V", "GetEndMenuSwipeFraction_Lcom_teldazo_smrv_SwipeMenuLayout_FHandler:Com.Teldazo.Smrv.Listener.ISwipeFractionListenerInvoker, SwipeMenuXamarin")]
		void EndMenuSwipeFraction (global::Com.Teldazo.Smrv.SwipeMenuLayout swipeMenuLayout, float fraction);

	}
}
