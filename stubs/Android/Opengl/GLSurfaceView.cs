// Stands in for Android.Opengl.GLSurfaceView and the Khronos types its renderer names; the GL context and thread belong to the viewer's work.
using Android.Content;
using Android.Util;
using Android.Views;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;

namespace Android.Opengl
{
    public enum Rendermode
    {
        WhenDirty = 0,
        Continuously = 1,
    }

    /// <summary>Keeps the renderer and the surface's settings; it does not yet make a GL context or run a GL thread.</summary>
    public class GLSurfaceView : SurfaceView
    {
        public GLSurfaceView(Context context) : this(context, null)
        {
        }

        public GLSurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public interface IRenderer : Android.Runtime.IJavaObject
        {
            void OnDrawFrame(IGL10 gl);

            void OnSurfaceChanged(IGL10 gl, int width, int height);

            void OnSurfaceCreated(IGL10 gl, EGLConfig config);
        }

        internal IRenderer Renderer { get; private set; }

        internal int ClientVersion { get; private set; }

        internal int[] ConfigBits { get; private set; }

        internal bool Resumed { get; private set; }

        public bool PreserveEGLContextOnPause { get; set; }

        public Rendermode RenderMode { get; set; } = Rendermode.Continuously;

        public void SetEGLContextClientVersion(int version)
        {
            ClientVersion = version;
        }

        public void SetEGLConfigChooser(int redSize, int greenSize, int blueSize, int alphaSize, int depthSize, int stencilSize)
        {
            ConfigBits = new[] { redSize, greenSize, blueSize, alphaSize, depthSize, stencilSize };
        }

        public void SetRenderer(IRenderer renderer)
        {
            if (Renderer != null)
            {
                throw new Java.Lang.Exception("java.lang.IllegalStateException: setRenderer has already been called for this instance.");
            }
            Renderer = renderer;
        }

        public void OnResume()
        {
            Resumed = true;
        }

        public void OnPause()
        {
            Resumed = false;
        }
    }
}

namespace Javax.Microedition.Khronos.Opengles
{
    public interface IGL10 : Android.Runtime.IJavaObject
    {
    }
}

namespace Javax.Microedition.Khronos.Egl
{
    public class EGLConfig : Java.Lang.Object
    {
    }
}
