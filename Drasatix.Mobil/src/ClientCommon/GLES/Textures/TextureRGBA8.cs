/*
 * Uploads 8-bit four-channel pixels as an RGBA texture with nearest filtering, reading rows of
 * Image.Width pixels from Image.Data.
 */
using OpenTK.Graphics.ES30;
using TextureTarget2D = OpenTK.Graphics.ES30.TextureTarget2d;
using PixelInternalFormat = OpenTK.Graphics.ES30.TextureComponentCount;

namespace Drasatix.Mobil.ClientCommon.GLES.Textures
{
    public class TextureRGBA8 : Texture
    {
        public TextureRGBA8(DicomImage image)
            : base(image)
        {
        }

        protected override void CreateTexture()
        {
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 1);

            // Tell OpenGL how big the row is.
            GL.PixelStore(PixelStoreParameter.UnpackRowLength, Image.Width);

            // The bytes go up in their stored order as four channels, with no reordering here.
            GL.TexImage2D(TextureTarget2D.Texture2D, 0, PixelInternalFormat.Rgba, Image.Width, Image.Height, 0, PixelFormat.Rgba, PixelType.UnsignedByte, Image.Data);
        }
    }
}
