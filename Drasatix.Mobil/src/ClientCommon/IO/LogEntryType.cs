/*
 * Defines log entry kinds and a callback signature taking an entry string and its kind.
 */
using System.Diagnostics;

namespace Drasatix.Mobil.ClientCommon.IO
{
    public enum LogEntryType { Warn, Error, Debug, Info, Fatal };
    public delegate void LogAddedHandler(string logEntry, LogEntryType logType);

}
