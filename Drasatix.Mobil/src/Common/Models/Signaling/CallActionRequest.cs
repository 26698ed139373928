/*
 * Names a call by CallId together with the action to apply to it and a message text.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class CallActionRequest
    {
        public string CallId { get; set; }
        public CallActionType CallActionType { get; set; }
        public string Message { get; set; }
    }
}
