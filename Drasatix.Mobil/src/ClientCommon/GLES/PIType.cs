/*
 * Enumerates pixel colour encodings (monochrome, palette, RGB, HSV, ARGB, CMYK and YBR variants),
 * ending in a closing marker.
 */
namespace Drasatix.Mobil.ClientCommon.GLES
{
    public enum PIType
    {
        /// <summary>
        /// Value zero, so a default instance reads as this.
        /// </summary>
        UNKNOW,
        MONOCHROME1,
        MONOCHROME2,
        PALETTE_COLOR,
        RGB,
        HSV,
        ARGB,
        CMYK,
        YBR_FULL,
        YBR_FULL_422,
        YBR_PARTIAL_422,
        YBR_PARTIAL_420,
        YBR_ICT,
        YBR_RCT,
        /// <summary>
        /// Last member. None allowed greater.
        /// </summary>
        PI_END
    }
}
