// Stands in for the PolishedToast_Xamarin package: styled toasts, shown by the device as text lines with their kind.
using Android.Content;
using Android.Widget;

namespace PolishedToast_Xamarin
{
    /// <summary>
    /// Every factory ignores context and length, returning a Toast with only its kind and message.
    /// </summary>
    public static class PolishedToast
    {
        public static Toast Create(Context context, string message, ToastLength length)
        {
            return new Toast("default", message);
        }

        public static Toast Error(Context context, string message, ToastLength length)
        {
            return new Toast("error", message);
        }

        public static Toast Info(Context context, string message, ToastLength length)
        {
            return new Toast("info", message);
        }

        public static Toast Success(Context context, string message, ToastLength length)
        {
            return new Toast("success", message);
        }

        public static Toast Warning(Context context, string message, ToastLength length)
        {
            return new Toast("warning", message);
        }
    }
}
