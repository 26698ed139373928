/*
 * Routes a UIMessage to one of five abstract hooks by its level. The hooks take no arguments, so a
 * subclass reads the text from PrivateUIMessage. The property has only a setter, so that field is
 * the only place the current message can be read.
 */
namespace Drasatix.Mobil.ClientCommon.Platform
{
    /// <summary>
    /// Setting UIMessage shows it at its level; a null message is stored and shows nothing.
    /// </summary>
    public abstract class PlatformMessageDisplayer
    {
        protected UIMessage PrivateUIMessage;

        public UIMessage UIMessage
        {
            set
            {
                // Stored before the switch, so the hook called below already sees the new message;
                // a null clears what was stored.
                PrivateUIMessage = value;
                if (value == null)
                {
                    return;
                }

                switch (value.Level)
                {
                    case MessageLevel.Success:
                        Success();
                        break;
                    case MessageLevel.Info:
                        Info();
                        break;
                    case MessageLevel.Error:
                        Error();
                        break;
                    case MessageLevel.Warning:
                        Warning();
                        break;
                    // Any Level value other than the four named cases goes to Default.
                    default:
                        Default();
                        break;
                }
            }
        }

        public abstract void Default();
        public abstract void Error();
        public abstract void Info();
        public abstract void Success();
        public abstract void Warning();
    }
}
