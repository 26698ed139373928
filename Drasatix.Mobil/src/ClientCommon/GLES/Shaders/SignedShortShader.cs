/*
 * Supplies the shared DICOM vertex shader and the signed-short 2D fragment shader, both read from
 * embedded resources on the first Use.
 */
using Drasatix.Mobil.Common;

namespace Drasatix.Mobil.ClientCommon.GLES.Shaders
{
    public class SignedShortShader : Shader
    {
        public override void Load()
        {
            VertexShaderCode = DrasatixResourceLoader.GetEmbeddedResourceString("DICOM.vs");
            FragmentShaderCode = DrasatixResourceLoader.GetEmbeddedResourceString("DICOM_2D_SignedShort.fs");
        }
    }
}
