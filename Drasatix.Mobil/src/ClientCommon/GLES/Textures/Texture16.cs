/*
 * Uploads signed 16-bit single-channel pixels as an R16i integer texture with nearest filtering.
 * Integer textures cannot be linearly filtered in OpenGL ES 3.
 */
using OpenTK.Graphics.ES30;
using TextureTarget2D = OpenTK.Graphics.ES30.TextureTarget2d;

namespace Drasatix.Mobil.ClientCommon.GLES.Textures
{
    public class Texture16 : Texture
    {
        public Texture16(DicomImage image)
            : base(image)
        {
        }

        protected override void CreateTexture()
        {
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            // Rows of 2-byte samples are always 2-byte aligned, so any width, odd ones included,
            // unpacks correctly.
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 2);

            // Tell OpenGL how big the row is.
            GL.PixelStore(PixelStoreParameter.UnpackRowLength, Image.Width);

            // Immutable storage with one level, then the pixels are written in a second step.
            GL.TexStorage2D(TextureTarget2D.Texture2D, 1, SizedInternalFormat.R16i, Image.Width, Image.Height);
            GL.TexSubImage2D(TextureTarget2D.Texture2D, 0, 0, 0, Image.Width, Image.Height, PixelFormat.RedInteger, PixelType.Short, Image.Data);
        }
    }
}
