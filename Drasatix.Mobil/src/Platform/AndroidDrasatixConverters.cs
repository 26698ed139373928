/*
 * Maps values to Android view visibility, showing a view while its value means "present" and
 * removing it from layout otherwise.
 */
using Android.Views;

namespace Drasatix.Mobil.Platform
{
    public static class AndroidDrasatixConverters
    {
        public static ViewStates PercentageToViewStatesConverter( int percentage)
        {
            // For example 99 shows the view, and 100 or anything above hides it with Gone.
            // Negative values also count as below 100 and show it.
            if (percentage < 100)
                return ViewStates.Visible;
            else
                return ViewStates.Gone;
        }

        public static ViewStates ObjectToViewStatesConverter(object obj)
        {
            if (obj != null)
                return ViewStates.Visible;
            else
                return ViewStates.Gone;
        }

      

        public static ViewStates UserIdToViewStatesConverter(int userid)
        {
            // Zero hides the view; every other id, negative ones included, shows it.
            if (userid != 0)
                return ViewStates.Visible;
            else
                return ViewStates.Gone;
        }
    }
}
