/*
 * Draws one DICOM image as a textured quad with OpenGL ES and keeps its window/level, zoom and pan
 * in step with a remote session through ContainerVM. Load only records the next image. Render runs
 * with a GL context and swaps that image in, picking a shader and a texture class from bits
 * allocated, pixel representation and photometric interpretation. It then fits the image to the
 * screen and passes uniforms and vertices to the draw. Most gesture methods change window, scale
 * or offset and send the new state out with SendUpdateImageData, while the telecon methods change
 * the same state and raise ImageUpdated instead. Initialize must run before Render.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using OpenTK.Graphics.ES30;
using BeginMode = OpenTK.Graphics.ES30.PrimitiveType;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.ClientCommon.GLES.Shaders;
using Drasatix.Mobil.ClientCommon.GLES.Textures;
using Drasatix.Mobil.ClientCommon.Touch;
using System.Linq;
using Drasatix.Mobil.Common.Models.Signaling;

namespace Drasatix.Mobil.ClientCommon.GLES
{
    public class PlatformDicomRenderer : INotifyPropertyChanged
    {
        public delegate void FPSCalculatedHandler(int fps);

        /// <summary>
        /// Invoked from CalculateFrameRate once more than a second has passed since the last
        /// report, with the number of frames drawn in that span.
        /// </summary>
        public FPSCalculatedHandler FPSCalculated;

        public delegate void ImageLoadedHandler(DicomImage image);

        public ImageLoadedHandler ImageLoaded;

        public ImageLoadedHandler ImageCleared;

        /// <summary>
        /// Raised by ScaleViewForTelecon, PanViewInMM and AddMeasurement, which apply state that
        /// arrives from outside instead of sending it.
        /// </summary>
        public ImageLoadedHandler ImageUpdated;

        public ContainerViewModel ContainerVM;

        public delegate void MeasurementAddedHandler(Measurement measurement);

        public MeasurementAddedHandler MeasurementAdded;

        public delegate void ROIAddedHandler(ROI roi);

        public ROIAddedHandler ROIAdded;

        protected TouchDetector TouchDetector;
        protected Drasatix.Mobil.Common.ThreadSafeIdGenerator IdGenerator;
        /// <summary>
        /// Current* is the window actually drawn; Temp* is a snapshot taken at touch start so that
        /// drag deltas stay relative to it; Image* is the image's first stored window, used by
        /// ResetImage and sent as the defaults.
        /// </summary>
        protected double CurrentWindowCenter;
        protected double CurrentWindowWidth;
        protected double TempWindowCenter;
        protected double TempWindowWidth;
        protected double ImageWindowCenter;
        protected double ImageWindowWidth;
        /// <summary>
        /// Intensity span that one full-screen drag maps to, set from BitsStored and capped at
        /// 2048.
        /// </summary>
        protected double ImageRange;
        private bool isScaling;
        private bool canZoom;
        private bool canChangeWL;
        private bool canMeasure;
        private bool canROI;
        private bool canDensity;
        private DicomImage image;
        private DicomImage newImage;
        private Stopwatch Stopwatch;

        protected bool AreLocationsLoaded;
        protected int SamplerLocation;
        protected int MonochromeLocation;
        protected int WindowStartLocation;
        protected int WindowWidthLocation;
        protected int InterceptLocation;
        protected int SlopeLocation;
        protected int CenterXLocation;
        protected int CenterYLocation;
        protected int InPositionLocation;
        protected Shader Shader;
        protected Shader UnsignedShortShader;
        protected Shader SignedShortShader;
        protected Shader UnsignedByteThreeComponentShader;
        protected Shader UnsignedByteOneComponentShader;
        protected Texture Texture;

        protected float[] Vertices;
        protected short[] Indices;

        public float ScreenWidth;
        public float ScreenHeight;
        /// <summary>
        /// User zoom applied on top of the fit-to-screen scale, so 1 shows the whole image; the
        /// gesture paths clamp it to 1 to 10.
        /// </summary>
        protected float ScaleFactor;
        /// <summary>
        /// Pan offset in the units of Image.PixelSpacing, not screen pixels; Render divides it by
        /// ScreenPixelSpacing to get pixels.
        /// </summary>
        public PointF OffsetWorld;
        /// <summary>
        /// Scale and offset captured at gesture start, because the iOS paths apply the gesture's
        /// total change to these rather than adding steps.
        /// </summary>
        protected float LastScaleFactorForIOS;
        protected PointF OffsetWorldForIOS;
        public float ImageScale;
        /// <summary>
        /// Image spacing units per screen pixel at the current zoom, recomputed on every Render and
        /// used by the pan methods to turn finger distance into OffsetWorld units.
        /// </summary>
        public PointF ScreenPixelSpacing;
        public float ScaledImageWidth;
        public float ScaledImageHeight;
        public bool IsInitialized;
        public int CurrentImageIndex;
        public int CurrentSeriesIndex;
        /// <summary>
        /// Like the other flags below, raises PropertyChanged only when the value actually changes,
        /// using a cached event-args instance.
        /// </summary>
        public bool IsScaling
        {
            get
            {
                return isScaling;
            }

            set
            {
                if (isScaling == value)
                {
                    return;
                }

                isScaling = value;
                OnPropertyChanged(EventArgsCache.IsScaling);
            }
        }

        public bool CanZoom
        {
            get
            {
                return canZoom;
            }

            set
            {
                if (canZoom == value)
                {
                    return;
                }

                canZoom = value;
                OnPropertyChanged(EventArgsCache.CanZoom);
            }
        }

        public bool CanChangeWL
        {
            get
            {
                return canChangeWL;
            }

            set
            {
                if (canChangeWL == value)
                {
                    return;
                }

                canChangeWL = value;
                OnPropertyChanged(EventArgsCache.CanChangeWL);
            }
        }

        public bool CanMeasure
        {
            get
            {
                return canMeasure;
            }

            set
            {
                if (canMeasure == value)
                {
                    return;
                }

                canMeasure = value;
                OnPropertyChanged(EventArgsCache.CanMeasure);
            }
        }

        public bool CanROI
        {
            get
            {
                return canROI;
            }

            set
            {
                if (canROI == value)
                {
                    return;
                }

                canROI = value;
                OnPropertyChanged(EventArgsCache.CanROI);
            }
        }

        public bool CanDensity
        {
            get
            {
                return canDensity;
            }

            set
            {
                if (canDensity == value)
                {
                    return;
                }

                canDensity = value;
                OnPropertyChanged(EventArgsCache.CanDensity);
            }
        }

        /// <summary>
        /// Equals(object, object) also handles null on either side, so setting null twice raises no
        /// second notification.
        /// </summary>
        public DicomImage Image
        {
            get
            {
                return image;
            }

            set
            {
                if (Equals(image, value))
                {
                    return;
                }

                image = value;
                OnPropertyChanged(EventArgsCache.Image);
            }
        }
        public DicomImage NewImage
        {
            get
            {
                return newImage;
            }

            set
            {
                if (Equals(newImage, value))
                {
                    return;
                }

                newImage = value;
                OnPropertyChanged(EventArgsCache.NewImage);
            }
        }

        public object ThreadSafe = new object();

        /// <summary>
        /// Window/level dragging is wired here: TouchStarted snapshots the window and DeltaChanged
        /// applies the drag.
        /// </summary>
        public PlatformDicomRenderer(TouchDetector touchDetector, Drasatix.Mobil.Common.ThreadSafeIdGenerator idGenerator, ContainerViewModel containerViewModel)
        {
            IdGenerator = idGenerator;
            TouchDetector = touchDetector;

            TouchDetector.TouchStarted += TouchStarted;
            TouchDetector.DeltaChanged += DeltaChanged;

            ContainerVM = containerViewModel;
        }

        /// <summary>
        /// Creates the shaders and starts the frame-rate stopwatch, so it must run before the first
        /// Render. Calling it again creates new shader objects.
        /// </summary>
        public void Initialize()
        {
            Stopwatch = new Stopwatch();

            // Initial corners are overwritten on every draw; the order is bottom-left, top-left,
            // top-right, bottom-right in clip space.
            Vertices = new[]
            {
                -1.0f, -1.0f,
                -1.0f, 1.0f,
                1.0f, 1.0f,
                1.0f, -1.0f
            };

            // Two triangles, 0-1-2 and 2-3-0, that share the diagonal from vertex 0 to vertex 2
            // and cover the quad.
            Indices = new short[]
            {
                0, 1, 2,
                2, 3, 0
            };

            ScreenWidth = 0;
            ScreenHeight = 0;

            ScaleFactor = 1;
            LastScaleFactorForIOS = 1;
            OffsetWorld = new PointF();
            OffsetWorldForIOS = new PointF();
            ScreenPixelSpacing = new PointF();
            IsInitialized = true;
            Stopwatch.Start();
            UnsignedShortShader = new UnsignedShortShader();
            SignedShortShader = new SignedShortShader();
            UnsignedByteThreeComponentShader = new UnsignedByteThreeComponentShader();
            UnsignedByteOneComponentShader = new UnsignedByteOneComponentShader();
        }

        /// <summary>
        /// Needs Image to be set. It sends the current slice, screen size, pan, zoom and window to
        /// ContainerVM so the remote side can mirror this view.
        /// </summary>
        public void SendUpdateImageData()
        {
            // Zoom is sent as screen pixels per image pixel, measured on the shorter sides:
            // ScaleFactor 2, a 1080x1920 screen and a 512x512 image give 2*1080/512 = 4.21875.
            // ScaleViewForTelecon inverts this.
            float viewportScale = ScaleFactor * Math.Min(ScreenWidth, ScreenHeight) / Math.Min(Image.Width, Image.Height);

            // Translation X is sent negated and Y as is.
            ContainerVM.SendUpdateImage(new ReceivedUpdateImage
            {
                stackparameters = new Stackparameters()
                {
                    currentImageIndex = CurrentImageIndex,
                    seriesIndex = CurrentSeriesIndex
                },
                viewport = new Viewport()
                {
                    clientHeight = (int)ScreenHeight,
                    clientWidth = (int)ScreenWidth,
                    translation = new Translation()
                    {
                        x = -OffsetWorld.X,
                        y = OffsetWorld.Y
                    },
                    scale = viewportScale,
                    voi = new Voi()
                    {
                        defaultwc = (int)ImageWindowCenter,
                        defaultww = (int)ImageWindowWidth,
                        windowCenter = CurrentWindowCenter,
                        windowWidth = CurrentWindowWidth
                    }
                }
            });
        }

        /// <summary>
        /// Clears the initialized flag, so Render draws nothing until Initialize runs again; the
        /// shaders and texture are left as they are.
        /// </summary>
        public void Reset()
        {
            IsInitialized = false;
            ScreenWidth = 0;
            ScreenHeight = 0;

            ScaleFactor = 1;
            LastScaleFactorForIOS = 1;
            OffsetWorld = new PointF();
            OffsetWorldForIOS = new PointF();
            ScreenPixelSpacing = new PointF();
        }

        /// <summary>
        /// The snapshot is skipped during a pinch or when window changes are off, so DeltaChanged
        /// keeps working from the last snapshot it saw.
        /// </summary>
        private void TouchStarted()
        {
            if (Image != null && !IsScaling && CanChangeWL)
            {                
                TempWindowCenter = CurrentWindowCenter;
                TempWindowWidth = CurrentWindowWidth;
            }
        }

        /// <summary>
        /// Deltas count from the touch start, so each call recomputes the window from the Temp*
        /// snapshot instead of accumulating.
        /// </summary>
        private void DeltaChanged(float deltaX, float deltaY)
        {
            if (Image != null && !IsScaling && CanChangeWL)
            {
                // A horizontal drag across the full width moves the center by ImageRange, and
                // dragging right lowers it: width 1000, deltaX 250 and range 2048 give -512. A
                // vertical drag changes the width the same way without the sign flip.
                var wcInc = -deltaX / TouchDetector.Width * ImageRange;
                CurrentWindowCenter = TempWindowCenter + wcInc;

                var wwInc = deltaY / TouchDetector.Height * ImageRange;
                var tempWW = TempWindowWidth + wwInc;
                
                // The width is held at 2 or more, so the shader's window start and span stay
                // meaningful.
                if (tempWW < 2)
                {
                    CurrentWindowWidth = 2;
                }
                else
                {
                    CurrentWindowWidth = (float)(tempWW);
                }

                SendUpdateImageData();
            }                
        }

        /// <summary>
        /// Applies a window directly, with no clamping and nothing sent out.
        /// </summary>
        public void ChangeWL(float windowCenter, float windowWidth)
        {
            CurrentWindowCenter = windowCenter;
            CurrentWindowWidth = windowWidth;
        }

        /// <summary>
        /// Only records the image; the GL-side change happens in Render. A null argument also drops
        /// the current image, so nothing is drawn.
        /// </summary>
        public void Load(DicomImage dicomImage)
        {
            if (dicomImage == null)
            {
                Image = null;
            }

            NewImage = dicomImage;
        }

        /// <summary>
        /// Runs inside Render so the texture delete and replace happen on the GL thread. NewImage
        /// must be non-null.
        /// </summary>
        private void InitializeNewImage()
        {
            var seriesChanged = false;

            // A different series, or no previous image, counts as a series change; slices within
            // one series keep the user's window, zoom and pan.
            if (Image == null || NewImage.SeriesID != Image.SeriesID)
            {
                seriesChanged = true;
            }

            // Images wider or taller than 4096 pixels are replaced by the result of
            // DownHalfSizeImage.
            if (NewImage.Width > 4096 || NewImage.Height > 4096)
            {
                Image = NewImage.DownHalfSizeImage();
            }
            else
            {
                Image = NewImage;
            }



            if (Image != null)
            {
                // Only the first entry of the image's window center and width lists is used.
                ImageWindowCenter = Image.WindowCenter[0];
                ImageWindowWidth = Image.WindowWidth[0];

                // BitsStored 12 gives min(4096, 2048) = 2048; BitsStored 8 gives 256.
                ImageRange = Math.Min(Math.Pow(2, Image.BitsStored), 2048);
            }

            
            if (seriesChanged)
            {
                CurrentWindowCenter = Image.WindowCenter[0];
                CurrentWindowWidth = Image.WindowWidth[0];

                ScaleFactor = 1;
                OffsetWorld = new PointF();
            }

            // Shader choice: 16-bit images split on signedness, and 8-bit ones on colour, where
            // both RGB and ARGB use the three-component shader.
            if (Image.BitsAllocated == 16)
            {
                if (Image.PixelRepresentation == 0)
                {
                    Shader = UnsignedShortShader;
                }
                else
                {
                    Shader = SignedShortShader;
                }
            }

            if (Image.BitsAllocated == 8)
            {
                if (Image.PhotometricInterpretation == PIType.RGB || Image.PhotometricInterpretation == PIType.ARGB)
                {
                    Shader = UnsignedByteThreeComponentShader;
                }
                else
                {
                    Shader = UnsignedByteOneComponentShader;
                }
            }

            // The new shader may differ, so its uniform and attribute locations are looked up
            // again on the next Render.
            AreLocationsLoaded = false;
            // The old texture is freed before it is replaced, and dropped, so an image no texture
            // class takes draws none. The new one is only created on the GL side on its first Use.
            if (Texture != null)
            {
                Texture.DeleteTexture();
                Texture = null;
            }

            if (Image.BitsAllocated == 16)
            {
                if (Image.PixelRepresentation == 0)
                {
                    Texture = new TextureU16(Image);
                }
                else
                {
                    Texture = new Texture16(Image);
                }
            }

            // These checks run in order and the last match wins: an 8-bit unsigned RGB image first
            // gets a TextureU8 that is then replaced by TextureRGB8. The replaced object never
            // reached Use, so no GL texture was made for it.
            if (Image.BitsAllocated == 8)
            {
                if (Image.PixelRepresentation == 0)
                {
                    Texture = new TextureU8(Image);
                }

                if (Image.PhotometricInterpretation == PIType.RGB)
                {
                    Texture = new TextureRGB8(Image);
                }

                if (Image.PhotometricInterpretation == PIType.ARGB)
                {
                    Texture = new TextureRGBA8(Image);
                }
            }

            // Raised after every swap, whether or not the series changed.
            ImageLoaded?.Invoke(Image);
        }

        protected void Clear()
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        /// <summary>
        /// Records the surface size that Render uses for fitting and maps the GL viewport onto the
        /// whole surface.
        /// </summary>
        public void OnSurfaceChanged(int width, int height)
        {
            ScreenWidth = width;
            ScreenHeight = height;
            GL.Viewport(0, 0, width, height);
            // Set the clear color to black
            GL.ClearColor(0f, 0f, 0f, 1);
        }

        /// <summary>
        /// Sets IsScaling so window dragging pauses during a pinch, and stores the zoom that
        /// ScaleViewForIOS multiplies.
        /// </summary>
        public void OnScaleBegin()
        {
            IsScaling = true;
            LastScaleFactorForIOS = ScaleFactor;
        }

        public void OnScaleEnd()
        {
            IsScaling = false;
        }

        /// <summary>
        /// Multiplies by each step's factor, then clamps: ScaleFactor 8 and scale 1.5 give 12,
        /// which becomes 10.
        /// </summary>
        public void ScaleView(float scale)
        {
            ScaleFactor *= scale;
            ScaleFactor = Math.Max(1.0f, Math.Min(ScaleFactor, 10.0f));

            SendUpdateImageData();
        }

        /// <summary>
        /// The factor is the total since OnScaleBegin: a start zoom of 2 and a factor of 1.5 give
        /// 3, whatever steps came before.
        /// </summary>
        public void ScaleViewForIOS(float scale)
        {
            ScaleFactor = LastScaleFactorForIOS * scale;
            ScaleFactor = Math.Max(1.0f, Math.Min(ScaleFactor, 10.0f));

            SendUpdateImageData();
        }

        /// <summary>
        /// Turns a remote viewport scale back into ScaleFactor: an image side of 512, a client side
        /// of 1080 and scale 4.21875 give 512/(1080/4.21875) = 2. The result is not clamped, and
        /// nothing is sent back out.
        /// </summary>
        public void ScaleViewForTelecon(float scale, int clientWidth, int clientHeight)
        {
            ScaleFactor = Math.Min(Image.Width, Image.Height) / (Math.Min(clientWidth, clientHeight) / scale);

            ImageUpdated?.Invoke(Image);
        }
        /// <summary>
        /// Sets the pan absolutely from values already in OffsetWorld units.
        /// </summary>
        public void PanViewInMM(float deltaX, float deltaY)
        {
            OffsetWorld.X = deltaX;
            OffsetWorld.Y = deltaY;

            ImageUpdated?.Invoke(Image);
        }
        /// <summary>
        /// Adds finger distance converted with the spacing from the last Render. The Y axis is
        /// negated.
        /// </summary>
        public void PanView(float distanceX, float distanceY)
        {
            OffsetWorld.X += distanceX * ScreenPixelSpacing.X;
            OffsetWorld.Y += -distanceY * ScreenPixelSpacing.Y;
            SendUpdateImageData();
        }
        /// <summary>
        /// PointF is a struct, so this stores a copy that later changes to OffsetWorld do not
        /// affect.
        /// </summary>
        public void OnPanBegan()
        {
            OffsetWorldForIOS = OffsetWorld;
        }
        /// <summary>
        /// Absolute from the snapshot taken in OnPanBegan, so the distance is the total since the
        /// pan began.
        /// </summary>
        public void PanViewForIOS(float distanceX, float distanceY)
        {
            OffsetWorld.X = (OffsetWorldForIOS.X + distanceX * ScreenPixelSpacing.X);
            OffsetWorld.Y = (OffsetWorldForIOS.Y + -distanceY * ScreenPixelSpacing.Y);
            SendUpdateImageData();
        }
        /// <summary>
        /// Swaps in a pending image only when its ID differs from the shown one, then clears the
        /// frame and draws if there is something to draw.
        /// </summary>
        public void Render()
        {
            if (NewImage != null)
            {
                if (Image == null || Image.ID != NewImage.ID)
                {
                    InitializeNewImage();
                }
            }

            Clear();

            if (IsInitialized && Image != null)
            {
                // Fits the whole image: a 1080x1920 screen and a 512x512 image give scales of
                // 2.109 and 3.75. The smaller, 2.109, times ScaleFactor 2 gives ImageScale 4.219.
                var scaleX = ScreenWidth / Image.Width;
                var scaleY = ScreenHeight / Image.Height;
                var minScaler = Math.Min(scaleX, scaleY);
                ImageScale = minScaler * ScaleFactor;

                // With PixelSpacing 0.5 and ImageScale 4.219, one screen pixel covers about 0.1185
                // spacing units.
                ScreenPixelSpacing = new PointF(Image.PixelSpacing.X / ImageScale, Image.PixelSpacing.Y / ImageScale);

                ScaledImageWidth = (Image.Width * ImageScale);
                ScaledImageHeight = (Image.Height * ImageScale);

                var offsetX = OffsetWorld.X / ScreenPixelSpacing.X;
                var offsetY = OffsetWorld.Y / ScreenPixelSpacing.Y;


                // Centres the scaled image and then shifts it by the pan: a 2160-pixel-wide image
                // on a 1080 screen starts at px = -540 before the offset.
                var px = ((ScreenWidth - ScaledImageWidth) / 2) - offsetX;
                var py = ((ScreenHeight - ScaledImageHeight) / 2) - offsetY;

                if (Shader != null)
                {
                    Shader.Use();
                    // Locations are read once per shader choice and cached until
                    // InitializeNewImage clears the flag.
                    if (!AreLocationsLoaded)
                    {
                        SamplerLocation = Shader.GetUniformLocation("ImageSampler");
                        MonochromeLocation = Shader.GetUniformLocation("Monochrome");
                        WindowStartLocation = Shader.GetUniformLocation("WindowStart");
                        WindowWidthLocation = Shader.GetUniformLocation("WindowWidth");
                        InterceptLocation = Shader.GetUniformLocation("Intercept");
                        SlopeLocation = Shader.GetUniformLocation("Slope");
                        CenterXLocation = Shader.GetUniformLocation("CenterX");
                        CenterYLocation = Shader.GetUniformLocation("CenterY");
                        InPositionLocation = Shader.GetAttribLocation("in_Position");
                        AreLocationsLoaded = true;
                    }
                }

                if (Texture != null)
                {
                    Texture.Use();
                }

                Render(px, py);
            }
        }

        /// <summary>
        /// Sets the shader's inputs and draws the quad with its lower-left corner at screen pixel
        /// (px, py). The sampler reads texture unit 0, which Texture.Use binds.
        /// </summary>
        protected void Render(float px, float py)
        {
            if (Image != null)
            {
                GL.Uniform1(SamplerLocation, 0);
                var monochrome = 0.0f;
                // MONOCHROME1 images are flagged to the shader as 1 and all other interpretations
                // as 0.
                if (Image.PhotometricInterpretation == PIType.MONOCHROME1)
                {
                    monochrome = 1.0f;
                }

                GL.Uniform1(MonochromeLocation, monochrome);

                // The shader gets the window's lower edge and its span: center 40 and width 400
                // give a start of -160.
                var wStart = CurrentWindowCenter - (CurrentWindowWidth / 2);

                GL.Uniform1(WindowStartLocation, (float)(wStart));
                GL.Uniform1(WindowWidthLocation, (float)CurrentWindowWidth);

                GL.Uniform1(InterceptLocation, (float)Image.Intercept);
                GL.Uniform1(SlopeLocation, (float)Image.Slope);

                // Pixel-to-clip mapping 2*(p+0.5)/size - 1 with a half-pixel shift: px 0 on a
                // 1080-wide screen gives about -0.99907.
                Vertices[0] = 2.0f * (px + 0.5f) / ScreenWidth - 1.0f;
                Vertices[1] = 2.0f * (py + 0.5f) / ScreenHeight - 1.0f;
                Vertices[2] = 2.0f * (px + 0.5f) / ScreenWidth - 1.0f;
                Vertices[3] = 2.0f * (py + ScaledImageHeight + 0.5f) / ScreenHeight - 1.0f;
                Vertices[4] = 2.0f * (px + ScaledImageWidth + 0.5f) / ScreenWidth - 1.0f;
                Vertices[5] = 2.0f * (py + ScaledImageHeight + 0.5f) / ScreenHeight - 1.0f;
                Vertices[6] = 2.0f * (px + ScaledImageWidth + 0.5f) / ScreenWidth - 1.0f;
                Vertices[7] = 2.0f * (py + 0.5f) / ScreenHeight - 1.0f;


                // The quad's center in clip space, taken from the left and right x values and the
                // bottom and top y values.
                var centerX = (Vertices[0] + Vertices[4]) / 2;
                var centerY = (Vertices[1] + Vertices[3]) / 2;

                GL.Uniform1(CenterXLocation, centerX);
                GL.Uniform1(CenterYLocation, centerY);

                GL.EnableVertexAttribArray(InPositionLocation);
                // Positions come straight from the managed Vertices array with two floats per
                // vertex, and indices from Indices, on every draw.
                GL.VertexAttribPointer(InPositionLocation, 2, VertexAttribPointerType.Float, false, 2 * sizeof(float), Vertices);

                GL.DrawElements(BeginMode.Triangles, Indices.Length, DrawElementsType.UnsignedShort, Indices);

                GL.DisableVertexAttribArray(InPositionLocation);
                CalculateFrameRate();
            }
        }

        /// <summary>
        /// Removes every measurement, ROI and density with their active selections, then raises
        /// ImageCleared. Nothing is sent to ContainerVM.
        /// </summary>
        public void ClearAnnotations()
        {
            if (Image != null)
            {
                Image.Measurements.Clear();
                Image.ActiveMeasurement = null;

                Image.ROIs.Clear();
                Image.ActiveROI = null;

                Image.Densities.Clear();
                Image.ActiveDensity = null;

                ImageCleared?.Invoke(Image);
            }
        }

        /// <summary>
        /// Restores the image's default window, zoom and pan; no event is raised and nothing is
        /// sent, so the new state shows on the next Render.
        /// </summary>
        public void ResetImage()
        {
            if (Image != null)
            {
                CurrentWindowCenter = ImageWindowCenter;
                CurrentWindowWidth = ImageWindowWidth;

                ScaleFactor = 1;
                OffsetWorld = new PointF();
            }
        }

        public bool CanShowFPS;
        public float FramesPerSecond;
        private double LastTime;
        /// <summary>
        /// Counts frames and reports once more than a second has passed since LastTime, so each
        /// count covers a little over one second.
        /// </summary>
        private void CalculateFrameRate()
        {
            var currentTime = Stopwatch.Elapsed.TotalSeconds;
            FramesPerSecond++;

            if (currentTime - LastTime > 1)
            {
                LastTime = currentTime;
                FPSCalculated?.Invoke((int)FramesPerSecond);
                FramesPerSecond = 0;
            }
        }

        /// <summary>
        /// Applies a remote length or ellipse tool to the current image; other tool types are
        /// ignored. Image must be set.
        /// </summary>
        public void AddMeasurement(ReceivedAddMeasurement addMeasurement)
        {
            if (addMeasurement.toolType == "length")
            {
                // The local ID is the remote tool ID plus 1000000, so a repeated message updates
                // the existing measurement instead of adding a second one.
                var tempMeasurement = Image.Measurements.Where(x => x.ID == (addMeasurement.measurementData.toolid + 1000000)).FirstOrDefault();
                if (tempMeasurement == null)
                {
                    tempMeasurement = new Measurement()
                    {
                        ID = addMeasurement.measurementData.toolid + 1000000
                    };

                    // With a handler attached, the new measurement goes to MeasurementAdded and is
                    // not added to Image.Measurements here.
                    if (MeasurementAdded != null)
                    {
                        MeasurementAdded(tempMeasurement);
                    }
                    else
                    {
                        Image.Measurements.Add(tempMeasurement);
                    }
                }

                // Image pixel coordinates become spacing units from the image center: width 512, x
                // 300 and spacing 0.5 give (300-256)*0.5 = 22. Width/2 is integer division.
                tempMeasurement.FirstTouch = new PointF()
                {
                    X = ((float)addMeasurement.measurementData.handles.start.x - (Image.Width / 2)) * Image.PixelSpacing.X,
                    Y = ((float)addMeasurement.measurementData.handles.start.y - (Image.Height / 2)) * Image.PixelSpacing.Y
                };

                tempMeasurement.LastTouch = new PointF()
                {
                    X = ((float)addMeasurement.measurementData.handles.end.x - (Image.Width / 2)) * Image.PixelSpacing.X,
                    Y = ((float)addMeasurement.measurementData.handles.end.y - (Image.Height / 2)) * Image.PixelSpacing.Y
                };

                ImageUpdated?.Invoke(Image);
            }

            else if (addMeasurement.toolType == "ellipticalRoi")
            {
                var tempROI = Image.ROIs.Where(x => x.ID == (addMeasurement.measurementData.toolid + 1000000)).FirstOrDefault();
                if (tempROI == null)
                {
                    tempROI = new ROI()
                    {
                        ID = addMeasurement.measurementData.toolid + 1000000
                    };
                    if (ROIAdded != null)
                    {
                        ROIAdded(tempROI);
                    }
                    else
                    {
                        Image.ROIs.Add(tempROI);
                    }

                }

                tempROI.FirstTouch = new PointF()
                {
                    X = ((float)addMeasurement.measurementData.handles.start.x - (Image.Width / 2)) * Image.PixelSpacing.X,
                    Y = ((float)addMeasurement.measurementData.handles.start.y - (Image.Height / 2)) * Image.PixelSpacing.Y
                };

                tempROI.LastTouch = new PointF()
                {
                    X = ((float)addMeasurement.measurementData.handles.end.x - (Image.Width / 2)) * Image.PixelSpacing.X,
                    Y = ((float)addMeasurement.measurementData.handles.end.y - (Image.Height / 2)) * Image.PixelSpacing.Y
                };

                ImageUpdated?.Invoke(Image);
            }
        }

        /// <summary>
        /// Inverse of the conversion in AddMeasurement: 22/0.5 + 256 = 300 gives back the image
        /// pixel coordinate.
        /// </summary>
        public void SendAddMeasurement(Measurement measurement)
        {
            ContainerVM.SendAddMeasurement(CurrentImageIndex, CurrentSeriesIndex, measurement.ID, (measurement.FirstTouch.X / Image.PixelSpacing.X) + (Image.Width / 2), (measurement.FirstTouch.Y / Image.PixelSpacing.Y) + (Image.Height / 2), (measurement.LastTouch.X / Image.PixelSpacing.X) + (Image.Width / 2), (measurement.LastTouch.Y / Image.PixelSpacing.Y) + (Image.Height / 2), "length");
        }

        public void SendAddMeasurement(ROI roi)
        {
            ContainerVM.SendAddMeasurement(CurrentImageIndex, CurrentSeriesIndex, roi.ID, (roi.FirstTouch.X / Image.PixelSpacing.X) + (Image.Width / 2), (roi.FirstTouch.Y / Image.PixelSpacing.Y) + (Image.Height / 2), (roi.LastTouch.X / Image.PixelSpacing.X) + (Image.Width / 2), (roi.LastTouch.Y / Image.PixelSpacing.Y) + (Image.Height / 2), "ellipticalRoi");
        }
        #region PropertyChanged
        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
        #endregion
    }
}
