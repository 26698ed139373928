/*
 * Reports whether the device currently has a connected network by asking Android's
 * ConnectivityManager on every call.
 */
using Android.Content;
using Android.Net;
using Drasatix.Mobil.ClientCommon.Platform;

namespace Drasatix.Mobil.Platform
{
    public class AndroidConnectivityChecker : PlatformConnectivityChecker
    {
        Context Context;

        /// <summary>
        /// Requires an AndroidContext; any other IPlatformContext makes the as cast yield null, and
        /// reading its Context then throws.
        /// </summary>
        public AndroidConnectivityChecker(IPlatformContext platformContext)
        {
            Context = (platformContext as AndroidContext).Context;
        }

        public override bool IsConnectionAvailable()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)Context.GetSystemService(Context.ConnectivityService);
            NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;
            // No active network gives null, which is reported as unavailable the same as a network
            // that exists but is not connected.
            return networkInfo != null && networkInfo.IsConnected;

        }
    }
}
