/*
 * Reports a call's id, status and room URL along with a message text, as plain settable
 * properties.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class CallResponse
    {
        public string Message { get; set; }
        public string CallId { get; set; }
        public CallStatus Status { get; set; }
        public string RoomUrl { get; set; }
    }
}
