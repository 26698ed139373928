/*
 * Declares a one-member type enum whose only value, UnsignedShort, is its zero default.
 */
namespace Drasatix.Mobil.ClientCommon.GLES
{
    public enum SXKType
    {
        UnsignedShort
    }
}
