/*
 * Carries one crash report: its source and user, the error message and stack trace, when it
 * happened, and the device platform, maker, model and version.
 */
using System;

namespace Drasatix.Mobil.Common.Models
{
    public class CrashLog
    {
        public Source ErrorSource { get; set; }
        public int UserId { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public DateTimeOffset CrashDate { get; set; }
        public DevicePlatform Platform { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Version { get; set; }
    }
}
