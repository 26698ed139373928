/*
 * Uploads a DicomImage into the texture bound to Texture2D as one unsigned 8-bit channel: nearest
 * filtering, one immutable level of R8 storage, then Image.Data copied in.
 */
using OpenTK.Graphics.ES30;
using TextureTarget2D = OpenTK.Graphics.ES30.TextureTarget2d;

namespace Drasatix.Mobil.ClientCommon.GLES.Textures
{
    public class TextureU8 : Texture
    {
        public TextureU8(DicomImage image) : base(image) { }
        protected override void CreateTexture()
        {
            // Setting a non-mipmap min filter keeps the single allocated level complete, since the
            // default min filter samples mipmaps.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);

            // Alignment 1 reads rows of any width without padding; with the default 4, a width of
            // 5 would be read as 8-byte rows.
            GL.PixelStore(PixelStoreParameter.UnpackAlignment, 1);
            GL.PixelStore(PixelStoreParameter.UnpackRowLength, Image.Width);
            GL.TexStorage2D(TextureTarget2D.Texture2D, 1, SizedInternalFormat.R8, Image.Width, Image.Height);
            GL.TexSubImage2D(TextureTarget2D.Texture2D, 0, 0, 0, Image.Width, Image.Height, PixelFormat.Red, PixelType.UnsignedByte, Image.Data);

        }
    }
}
