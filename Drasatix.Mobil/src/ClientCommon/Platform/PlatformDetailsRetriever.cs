/*
 * Platforms subclass this to build PlatformDetails and to take the notification token, kept in the
 * protected field.
 */
namespace Drasatix.Mobil.ClientCommon.Platform
{
    public abstract class PlatformDetailsRetriever
    {
        protected string NotificationToken;

        public abstract PlatformDetails GetPlatformDetails();
        public abstract void SetNotificationToken(string notificationToken);
    }
}
