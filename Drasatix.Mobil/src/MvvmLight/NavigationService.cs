using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using GalaSoft.MvvmLight.Threading;

namespace GalaSoft.MvvmLight.Views
{
    /// <summary>
    /// Starts the activity configured for a key from the current activity, on the UI thread (the
    /// view models navigate from worker threads).
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly Dictionary<string, Type> PagesByKey = new Dictionary<string, Type>();

        public void Configure(string key, Type activityType)
        {
            lock (PagesByKey)
            {
                PagesByKey[key] = activityType;
            }
        }

        /// <summary>
        /// clearHistory (after sign-in and on logout): every activity open before this call is
        /// finished, so back can't return to them. animated is not read: every page opens the same way.
        /// </summary>
        public void NavigateTo(string pageKey, bool clearHistory, bool animated)
        {
            Type activityType;
            lock (PagesByKey)
            {
                if (!PagesByKey.TryGetValue(pageKey, out activityType))
                {
                    throw new ArgumentException("No activity is configured for the page key " + pageKey, nameof(pageKey));
                }
            }

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                var current = CurrentActivityHolder.CurrentActivity;
                if (current == null)
                {
                    throw new InvalidOperationException("No activity to navigate from to " + pageKey);
                }
                var opened = clearHistory ? AppCompatActivityBase.Alive.ToList<Activity>() : new List<Activity>();
                current.StartActivity(new Intent(current, activityType));
                foreach (var activity in opened)
                {
                    activity.Finish();
                }
            });
        }
    }
}
