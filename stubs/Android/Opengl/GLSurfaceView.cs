// Stands in for Android.Opengl.GLSurfaceView and the Khronos types its renderer names; the GL context is Mesa's, through EglSurface.
using Android.Content;
using Android.Util;
using Android.Views;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;

namespace Android.Opengl
{
    public enum Rendermode
    {
        Continuously = 1,
    }

    /// <summary>
    /// SetRenderer starts the GL thread on a pbuffer the size of the view. As a hidden SurfaceView
    /// has no surface, frames are drawn only while the view is shown.
    /// </summary>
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

        internal int ClientVersion { get; private set; }

        internal int[] ConfigBits { get; private set; }

        /// <summary>The context is kept while paused either way.</summary>
        public bool PreserveEGLContextOnPause { get; set; }

        /// <summary>Frames are drawn continuously, the only mode the app asks for.</summary>
        public Rendermode RenderMode { get; set; } = Rendermode.Continuously;

        private EglSurface Egl;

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
            if (Egl != null)
            {
                throw new Java.Lang.Exception("java.lang.IllegalStateException: setRenderer has already been called for this instance.");
            }
            Egl = new EglSurface(ClientVersion == 0 ? 2 : ClientVersion, ConfigBits ?? new[] { 8, 8, 8, 0, 16, 0 },
                () => renderer.OnSurfaceCreated(null, null),
                (width, height) => renderer.OnSurfaceChanged(null, width, height),
                () =>
                {
                    if (IsShown)
                    {
                        renderer.OnDrawFrame(null);
                    }
                });
            Egl.SetSize(Width, Height);
            Egl.Start();
        }

        public void OnResume()
        {
            Egl?.SetSize(Width, Height);
            Egl?.Resume();
        }

        public void OnPause()
        {
            Egl?.Pause();
        }

        /// <summary>The device's capture: the surface as it is drawn now, at the view's size.</summary>
        internal void SavePng(string path)
        {
            Egl.SetSize(Width, Height);
            Egl.SavePng(path);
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
