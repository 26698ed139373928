/*
 * Names three device platforms; Android, as value zero, is the default.
 */
namespace Drasatix.Mobil.Common.Models
{
    public enum DevicePlatform
    {
        Android,
        IOS, 
        Windows
    }
}
