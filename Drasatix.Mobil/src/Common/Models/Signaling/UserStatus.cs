/*
 * Gives a user's status as online, offline or busy; Online is the zero default.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public enum UserStatus
    {
        Online,
        Offline,
        Busy
    }
}
