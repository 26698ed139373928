/*
 * Uploads 8-bit three-channel pixels as an RGB texture with nearest filtering, reading rows of
 * Image.Width pixels from Image.Data.
 */
using OpenTK.Graphics.ES30;
using TextureTarget2D = OpenTK.Graphics.ES30.TextureTarget2d;
using PixelInternalFormat = OpenTK.Graphics.ES30.TextureComponentCount;

namespace Drasatix.Mobil.ClientCommon.GLES.Textures
{
    public class TextureRGB8 : Texture
    {
        public TextureRGB8(DicomImage image)
            : base(image)
        {
        }

        protected override void CreateTexture()
        {
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            // Three-byte pixels give rows that are not multiples of 4, such as width 511 giving
            // 1533 bytes, so rows are read without padding.
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 1);

            // Tell OpenGL how big the row is.
            GL.PixelStore(PixelStoreParameter.UnpackRowLength, Image.Width);

            GL.TexImage2D(TextureTarget2D.Texture2D, 0, PixelInternalFormat.Rgb, Image.Width, Image.Height, 0, PixelFormat.Rgb, PixelType.UnsignedByte, Image.Data);
        }
    }
}
