using System;
using Android.OS;

namespace GalaSoft.MvvmLight.Threading
{
    /// <summary>
    /// Runs actions on the UI thread (the main looper).
    /// </summary>
    public static class DispatcherHelper
    {
        private static Handler UIHandler;

        /// <summary>Binds the helper to the main looper; called once when the application starts.</summary>
        public static void Initialize()
        {
            UIHandler = new Handler(Looper.MainLooper);
        }

        /// <summary>Runs the action now on the UI thread, otherwise posts it there (in order).</summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                action();
                return;
            }
            UIHandler.Post(action);
        }
    }
}
