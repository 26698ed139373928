/*
 * Static logger that passes each message and its level to the single OnLogAdded delegate; if no
 * handler is attached, the message is dropped.
 */
namespace Drasatix.Mobil.ClientCommon.IO
{
    public class Logger
    {
        /// <summary>
        /// A public static delegate field, so handlers can be added with += or replaced outright
        /// with =.
        /// </summary>
        public static LogAddedHandler OnLogAdded;

        public static void Warn(string log)
        {
            OnLogAdded?.Invoke(log, LogEntryType.Warn);
        }

        public static void Error(string log)
        {
            OnLogAdded?.Invoke(log, LogEntryType.Error);
        }

        public static void Debug(string log)
        {
            OnLogAdded?.Invoke(log, LogEntryType.Debug);
        }

        public static void Info(string log)
        {
            OnLogAdded?.Invoke(log, LogEntryType.Info);
        }

        public static void Fatal(string log)
        {
            OnLogAdded?.Invoke(log, LogEntryType.Fatal);
        }

    }
}
