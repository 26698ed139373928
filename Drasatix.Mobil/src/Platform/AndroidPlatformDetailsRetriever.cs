/*
 * Fills a PlatformDetails record describing this Android device. It records the manufacturer,
 * model, API level, the device's Android ID and the push notification token. The token is whatever
 * SetNotificationToken last stored in the base class, so callers should set it before reading
 * details that need it.
 */
using Android.OS;
using Android.Provider;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Platform
{
    public class AndroidPlatformDetailsRetriever : PlatformDetailsRetriever
    {
        Android.Content.Context Context;

        public AndroidPlatformDetailsRetriever(IPlatformContext platformContext)
        {
            Context = (platformContext as AndroidContext).Context;
        }


        public override PlatformDetails GetPlatformDetails()
        {
            // A new record is built on every call, so later changes to the token show up in the
            // next call.
            PlatformDetails details = new PlatformDetails();
            details.Platform = DevicePlatform.Android;
            details.Manufacturer = Build.Manufacturer;
            details.NotificationToken = NotificationToken;
            details.Model = Build.Model;
            // Build.VERSION.Sdk gives the API level as a string rather than the marketing release
            // name.
            details.Version = Build.VERSION.Sdk;
            // The Android ID from secure settings is the value used as the device's unique id.
            details.UniqueID = Settings.Secure.GetString(Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            return details;
        }

        public override void SetNotificationToken(string notificationToken)
        {
            NotificationToken = notificationToken;
        }
    }
}
