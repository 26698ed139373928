/*
 * A plain settable holder describing the device: platform, maker, model, version, unique
 * identifier and notification token.
 */
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.ClientCommon.Platform
{
    public class PlatformDetails
    {
        public DevicePlatform Platform { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Version { get; set; }
        public string UniqueID { get; set; }
        public string NotificationToken { get; set; }
    }
}
