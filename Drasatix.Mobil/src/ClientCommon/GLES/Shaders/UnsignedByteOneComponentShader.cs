/*
 * Supplies the shared DICOM vertex shader and the one-component unsigned-byte 2D fragment shader,
 * read from embedded resources on first Use.
 */
using Drasatix.Mobil.Common;
namespace Drasatix.Mobil.ClientCommon.GLES.Shaders
{
    public class UnsignedByteOneComponentShader : Shader
    {
        public override void Load()
        {
            VertexShaderCode = DrasatixResourceLoader.GetEmbeddedResourceString("DICOM.vs");
            FragmentShaderCode = DrasatixResourceLoader.GetEmbeddedResourceString("DICOM_2D_UnsignedByte_OneComponent.fs");
        }
    }
}
