/*
 * Base class for a DICOM image's GL texture, created on demand: nothing touches GL until the first
 * Use, which generates an ID, binds it to unit 0 and has the subclass upload pixels through
 * CreateTexture. Later calls only rebind. DeleteTexture frees the ID.
 */
using System;
using OpenTK.Graphics.ES30;

namespace Drasatix.Mobil.ClientCommon.GLES.Textures
{
    public abstract class Texture
    {
        protected DicomImage Image;
        protected int TextureId;
        public bool ShouldCreateTexture = true;

        public Texture(DicomImage image)
        {
            Image = image;
        }

        /// <summary>
        /// To do the initial stuff of the texture.
        /// </summary>
        protected void Initialize()
        {
            // The new texture is bound before CreateTexture runs, so the subclass's parameter and
            // upload calls apply to it.
            GL.GenTextures(1, out TextureId);
            GL.ActiveTexture(TextureUnit.Texture0);
            GL.BindTexture(TextureTarget.Texture2D, TextureId);

            Console.WriteLine($"TextureId: {TextureId}");
        }

        public void Use()
        {
            if (ShouldCreateTexture)
            {
                Initialize();
                CreateTexture();
                ShouldCreateTexture = false;
            }
            GL.ActiveTexture(TextureUnit.Texture0);
            GL.BindTexture(TextureTarget.Texture2D, TextureId);
        }

        public void DeleteTexture()
        {
            int[] textureIds = new int[1];
            textureIds[0] = TextureId;
            GL.DeleteTextures(1, textureIds);
        }

        protected abstract void CreateTexture();
    }
}
