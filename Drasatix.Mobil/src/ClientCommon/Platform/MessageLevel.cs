/*
 * Lists message levels; Success has value zero, so it is the default.
 */
namespace Drasatix.Mobil.ClientCommon.Platform
{
    public enum MessageLevel
    {
        Success, 
        Info, 
        Error,
        Warning,
        Default
    }
}
