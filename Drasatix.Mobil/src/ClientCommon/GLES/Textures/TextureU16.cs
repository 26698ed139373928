/*
 * Uploads a DicomImage into the texture bound to Texture2D as one unsigned 16-bit integer channel:
 * nearest filtering, tightly packed rows, one immutable level of R16UI storage, then Image.Data
 * copied in.
 */
using OpenTK.Graphics.ES30;
using TextureTarget2D = OpenTK.Graphics.ES30.TextureTarget2d;

namespace Drasatix.Mobil.ClientCommon.GLES.Textures
{
    public class TextureU16 : Texture
    {
        public TextureU16(DicomImage image) : base(image) { }
        protected override void CreateTexture()
        {
            // GLES 3.0 cannot filter integer textures linearly, so nearest filtering is needed for
            // the texture to be complete.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);

            // Rows are 2 bytes per pixel, so alignment 2 never pads: width 3 gives 6-byte rows,
            // which the default 4 would read as 8.
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 2);
            GL.PixelStore(PixelStoreParameter.UnpackRowLength, Image.Width);
            GL.TexStorage2D(TextureTarget2D.Texture2D, 1, SizedInternalFormat.R16ui, Image.Width, Image.Height);
            GL.TexSubImage2D(TextureTarget2D.Texture2D, 0, 0, 0, Image.Width, Image.Height, PixelFormat.RedInteger, PixelType.UnsignedShort, Image.Data);
        }
    }
}
