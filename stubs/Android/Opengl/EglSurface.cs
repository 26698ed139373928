// Stands in for the EGL display, context and window surface Android gives a GLSurfaceView, and its GL thread: Mesa's EGL (surfaceless platform) drawing into a pbuffer.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Threading;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.ES30;

namespace Android.Opengl
{
    /// <summary>
    /// An OpenGL ES context from Mesa drawing into a pbuffer the size of the view, owned by one GL
    /// thread that lives as long as the process. The thread calls created once (the context is
    /// current and OpenTK's GL is bound), changed on every new size, and draw for each frame, about
    /// 10 a second (a slow display, as llvmpipe draws on the CPU); a capture draws one at once.
    /// Nothing is drawn while paused or before the first SetSize.
    /// </summary>
    internal sealed class EglSurface
    {
        private const string Lib = "libEGL.so.1";
        private const int EGL_NONE = 0x3038, EGL_RED_SIZE = 0x3024, EGL_GREEN_SIZE = 0x3023, EGL_BLUE_SIZE = 0x3022;
        private const int EGL_ALPHA_SIZE = 0x3021, EGL_DEPTH_SIZE = 0x3025, EGL_STENCIL_SIZE = 0x3026;
        private const int EGL_SURFACE_TYPE = 0x3033, EGL_PBUFFER_BIT = 0x0001, EGL_RENDERABLE_TYPE = 0x3040;
        private const int EGL_OPENGL_ES2_BIT = 0x0004, EGL_OPENGL_ES3_BIT = 0x0040, EGL_OPENGL_ES_API = 0x30A0;
        private const int EGL_CONTEXT_CLIENT_VERSION = 0x3098, EGL_WIDTH = 0x3057, EGL_HEIGHT = 0x3056;
        private const int EGL_PLATFORM_SURFACELESS_MESA = 0x31DD;
        private const int FrameMilliseconds = 100;

        [DllImport(Lib)] private static extern IntPtr eglGetPlatformDisplay(int platform, IntPtr nativeDisplay, IntPtr[] attribs);
        [DllImport(Lib)] private static extern bool eglInitialize(IntPtr display, out int major, out int minor);
        [DllImport(Lib)] private static extern bool eglBindAPI(int api);
        [DllImport(Lib)] private static extern bool eglChooseConfig(IntPtr display, int[] attribs, out IntPtr config, int size, out int count);
        [DllImport(Lib)] private static extern IntPtr eglCreateContext(IntPtr display, IntPtr config, IntPtr share, int[] attribs);
        [DllImport(Lib)] private static extern IntPtr eglCreatePbufferSurface(IntPtr display, IntPtr config, int[] attribs);
        [DllImport(Lib)] private static extern bool eglMakeCurrent(IntPtr display, IntPtr draw, IntPtr read, IntPtr context);
        [DllImport(Lib)] private static extern bool eglDestroySurface(IntPtr display, IntPtr surface);
        [DllImport(Lib)] private static extern IntPtr eglGetCurrentContext();
        [DllImport(Lib)] private static extern IntPtr eglGetProcAddress(string name);
        [DllImport(Lib)] private static extern int eglGetError();

        // One display for the process: every surface's context lives on it, so it is never
        // terminated.
        private static readonly Lazy<IntPtr> Display = new Lazy<IntPtr>(OpenDisplay);

        private readonly int ClientVersion;
        private readonly int[] ConfigSizes;
        private readonly Action Created;
        private readonly Action<int, int> Changed;
        private readonly Action Draw;
        private readonly object Gate = new object();
        private readonly Queue<Action> Jobs = new Queue<Action>();
        private readonly Stopwatch Clock = Stopwatch.StartNew();
        private bool Paused;
        private bool SizeChanged;
        private int Width;
        private int Height;
        private long NextFrame;

        // Owned by the GL thread.
        private IntPtr Config;
        private IntPtr Context;
        private IntPtr Surface;
        private int SurfaceWidth;
        private int SurfaceHeight;
        private GraphicsContext TKContext;

        /// <param name="configSizes">Red, green, blue, alpha, depth and stencil bits, as
        /// GLSurfaceView.SetEGLConfigChooser takes them.</param>
        public EglSurface(int clientVersion, int[] configSizes, Action created, Action<int, int> changed, Action draw)
        {
            ClientVersion = clientVersion;
            ConfigSizes = configSizes;
            Created = created;
            Changed = changed;
            Draw = draw;
        }

        public void Start()
        {
            new Thread(Run) { IsBackground = true, Name = "GLThread" }.Start();
        }

        /// <summary>The view's size; a new size makes a new pbuffer and calls changed.</summary>
        public void SetSize(int width, int height)
        {
            lock (Gate)
            {
                if (width > 0 && height > 0 && (width != Width || height != Height))
                {
                    Width = width;
                    Height = height;
                    SizeChanged = true;
                    Monitor.PulseAll(Gate);
                }
            }
        }

        public void Pause()
        {
            Signal(() => Paused = true);
        }

        public void Resume()
        {
            Signal(() => Paused = false);
        }

        /// <summary>Saves the surface as a PNG after one more frame is drawn (unless paused); an empty image before the first size.</summary>
        public void SavePng(string path)
        {
            byte[] png = null;
            using (var done = new ManualResetEventSlim())
            {
                Signal(() => Jobs.Enqueue(() =>
                {
                    byte[] pixels = Read(out int width, out int height);
                    png = EncodePng(pixels, width, height);
                    done.Set();
                }));
                done.Wait();
            }
            File.WriteAllBytes(path, png);
        }

        /// <summary>An 8-bit RGBA PNG of top-down rows, without row filters.</summary>
        private static byte[] EncodePng(byte[] rgba, int width, int height)
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            PutBigEndian(header, 0, width);
            PutBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            var data = new MemoryStream();
            using (var zlib = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < height; y++)
                {
                    zlib.WriteByte(0);
                    zlib.Write(rgba, y * width * 4, width * 4);
                }
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            PutBigEndian(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            // CRC-32 (reflected polynomial 0xEDB88320) over the type and the data.
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= chunk[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            PutBigEndian(chunk, data.Length + 8, (int)~crc);
            png.Write(chunk, 0, chunk.Length);
        }

        private static void PutBigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private void Signal(Action change)
        {
            lock (Gate)
            {
                change();
                Monitor.PulseAll(Gate);
            }
        }

        private static IntPtr OpenDisplay()
        {
            var display = eglGetPlatformDisplay(EGL_PLATFORM_SURFACELESS_MESA, IntPtr.Zero, null);
            Check(display != IntPtr.Zero && eglInitialize(display, out _, out _), "eglInitialize");
            return display;
        }

        private static void Check(bool ok, string call)
        {
            if (!ok)
            {
                throw new InvalidOperationException($"{call} failed, EGL error 0x{eglGetError():X}");
            }
        }

        private void Run()
        {
            var display = Display.Value;
            int[] attribs =
            {
                EGL_RED_SIZE, ConfigSizes[0], EGL_GREEN_SIZE, ConfigSizes[1], EGL_BLUE_SIZE, ConfigSizes[2],
                EGL_ALPHA_SIZE, ConfigSizes[3], EGL_DEPTH_SIZE, ConfigSizes[4], EGL_STENCIL_SIZE, ConfigSizes[5],
                EGL_SURFACE_TYPE, EGL_PBUFFER_BIT,
                EGL_RENDERABLE_TYPE, ClientVersion >= 3 ? EGL_OPENGL_ES3_BIT : EGL_OPENGL_ES2_BIT, EGL_NONE
            };
            Check(eglBindAPI(EGL_OPENGL_ES_API), "eglBindAPI");
            Check(eglChooseConfig(display, attribs, out Config, 1, out var count) && count == 1, "eglChooseConfig");
            Context = eglCreateContext(display, Config, IntPtr.Zero, new[] { EGL_CONTEXT_CLIENT_VERSION, ClientVersion, EGL_NONE });
            Check(Context != IntPtr.Zero, "eglCreateContext");

            while (true)
            {
                bool resize, frame;
                int width, height;
                Action[] jobs;
                lock (Gate)
                {
                    int wait;
                    while ((wait = WaitTime()) != 0)
                    {
                        Monitor.Wait(Gate, wait);
                    }
                    resize = SizeChanged;
                    width = Width;
                    height = Height;
                    jobs = Jobs.ToArray();
                    frame = !Paused && width > 0 && (Clock.ElapsedMilliseconds >= NextFrame || jobs.Length > 0);
                    SizeChanged = false;
                    Jobs.Clear();
                    if (frame)
                    {
                        NextFrame = Clock.ElapsedMilliseconds + FrameMilliseconds;
                    }
                }
                if (resize)
                {
                    Resize(width, height);
                }
                if (frame)
                {
                    Draw();
                    // As eglSwapBuffers ends a frame: without it llvmpipe keeps binning frames
                    // until a read, which then rasterizes them all.
                    GL.Finish();
                }
                foreach (var job in jobs)
                {
                    job();
                }
            }
        }

        /// <summary>Milliseconds until there is work (0 now, Infinite until signalled); under Gate.</summary>
        private int WaitTime()
        {
            if (SizeChanged || Jobs.Count > 0)
            {
                return 0;
            }
            if (Paused || Width == 0)
            {
                return Timeout.Infinite;
            }
            return (int)Math.Max(0, NextFrame - Clock.ElapsedMilliseconds);
        }

        private void Resize(int width, int height)
        {
            var display = Display.Value;
            var surface = eglCreatePbufferSurface(display, Config, new[] { EGL_WIDTH, width, EGL_HEIGHT, height, EGL_NONE });
            Check(surface != IntPtr.Zero, "eglCreatePbufferSurface");
            Check(eglMakeCurrent(display, surface, surface, Context), "eglMakeCurrent");
            if (Surface != IntPtr.Zero)
            {
                eglDestroySurface(display, Surface);
            }
            Surface = surface;
            SurfaceWidth = width;
            SurfaceHeight = height;
            if (TKContext == null)
            {
                // OpenTK loads its GL entry points from the context current on this thread.
                TKContext = new GraphicsContext(new ContextHandle(Context), name => eglGetProcAddress(name), () => new ContextHandle(eglGetCurrentContext()));
                Created();
            }
            Changed(width, height);
        }

        private byte[] Read(out int width, out int height)
        {
            width = SurfaceWidth;
            height = SurfaceHeight;
            int stride = width * 4;
            var bottomUp = new byte[stride * height];
            if (bottomUp.Length == 0)
            {
                return bottomUp;
            }
            GL.ReadPixels(0, 0, width, height, PixelFormat.Rgba, PixelType.UnsignedByte, bottomUp);
            var topDown = new byte[bottomUp.Length];
            for (int y = 0; y < height; y++)
            {
                Buffer.BlockCopy(bottomUp, (height - 1 - y) * stride, topDown, y * stride, stride);
            }
            return topDown;
        }
    }
}
