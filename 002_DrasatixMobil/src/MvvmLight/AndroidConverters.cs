// The app's fork of MVVM Light's Android layer: converters from view model flags to view visibility.
using Android.Views;

namespace GalaSoft.MvvmLight.Helpers
{
    public static class AndroidConverters
    {
        public static ViewStates BoolToGoneViewStateConverter(bool value)
        {
            return value ? ViewStates.Visible : ViewStates.Gone;
        }

        public static ViewStates ReverseBoolGoneViewStateConverter(bool value)
        {
            return value ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
