/*
 * Classifies messages as chat, warning or data; Chat is the zero default.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public enum MessageType
    {
        Chat,
        Warning,
        Data
    }
}
