/*
 * Wraps a single UserStatus value for a status change request.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class StatusUpdateRequest
    {
        public UserStatus Status { get; set; }
    }
}
