/*
 * Declares a one-member format enum whose only value, R16ui, is also its zero default.
 */
namespace Drasatix.Mobil.ClientCommon.GLES
{
    public enum SXKInternalFormat
    {
        R16ui
    }
}
