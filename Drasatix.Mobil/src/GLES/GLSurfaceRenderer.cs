/*
 * Connects Android's GLSurfaceView renderer callbacks to a shared PlatformDicomRenderer by
 * forwarding each callback with no work of its own. GLSurfaceView calls these on its GL thread:
 * surface creation first, then size changes, then one draw per frame. The IGL10 and EGLConfig
 * arguments are ignored.
 */
using Android.Opengl;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using Drasatix.Mobil.ClientCommon.GLES;

namespace Drasatix.Mobil.GLES
{
    public class GLSurfaceRenderer : Java.Lang.Object, GLSurfaceView.IRenderer
    {
        /// <summary>
        /// Public and reassignable; later callbacks go to whatever renderer is stored here at that
        /// moment.
        /// </summary>
        public PlatformDicomRenderer DicomRenderer;

        public GLSurfaceRenderer(PlatformDicomRenderer renderer)
        {
            DicomRenderer = renderer;
        }

        public void OnDrawFrame(IGL10 gl)
        {
            this.DicomRenderer.Render();
        }

        public void OnSurfaceChanged(IGL10 gl, int width, int height)
        {
            this.DicomRenderer.OnSurfaceChanged(width, height);
        }

        public void OnSurfaceCreated(IGL10 gl, EGLConfig config)
        {
            // GLSurfaceView calls this again whenever the GL context is recreated, so Initialize
            // can run more than once on the same renderer.
            this.DicomRenderer.Initialize();
        }
    }
}
