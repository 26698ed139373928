using Android.Views;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>
    /// Converters from view model flags to view visibility.
    /// </summary>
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
