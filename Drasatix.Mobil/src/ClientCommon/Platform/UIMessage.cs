/*
 * The message text and the level that picks how PlatformMessageDisplayer shows it.
 */
namespace Drasatix.Mobil.ClientCommon.Platform
{
    public class UIMessage
    {
        public MessageLevel Level { get; set; }
        public string Message { get; set; }
    }
}
