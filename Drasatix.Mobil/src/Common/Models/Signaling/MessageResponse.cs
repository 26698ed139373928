/*
 * Carries a message of a given MessageType together with the int id of its sender.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class MessageResponse
    {
        public MessageType MessageType { get; set; }
        public string Message { get; set; }
        public int SenderUserId { get; set; }
    }
}
