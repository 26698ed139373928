/*
 * Event data for the implementor's EndMenuClosed event, holding the SwipeMenuLayout passed to that
 * callback.
 */
namespace Com.Teldazo.Smrv.Listener {


	// Metadata.xml XPath interface reference: path="/api/package[@name='com.teldazo.smrv.listener']/interface[@name='SwipeSwitchListener']/method[@name='endMenuClosed' and count(parameter)=1 and parameter[1][@type='com.teldazo.smrv.SwipeMenuLayout']]"
	public class EndMenuClosedEventArgs : global::System.EventArgs {

		public EndMenuClosedEventArgs (global::Com.Teldazo.Smrv.SwipeMenuLayout p0)
		{
			this.p0 = p0;
		}

		global::Com.Teldazo.Smrv.SwipeMenuLayout p0;
		/// <summary>
		/// Read-only: the layout stays as given to the constructor, null included.
		/// </summary>
		public global::Com.Teldazo.Smrv.SwipeMenuLayout P0 {
			get { return p0; }
		}
	}
}
