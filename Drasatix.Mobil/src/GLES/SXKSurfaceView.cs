/*
 * Displays a DICOM image through an OpenGL ES 3 renderer and draws annotation overlays on a Canvas
 * above the GL output: distance lines, elliptical ROIs with statistics, and density circles. Each
 * touch goes first to a pinch detector for zoom and to a TouchDetector that is shared with the
 * renderer. The renderer's mode flags then decide whether the touch starts or extends an
 * annotation or pans the view. Touches become world coordinates via (screen − half view size) ×
 * ScreenPixelSpacing, then OffsetWorld is added for X and subtracted for Y; DrawLine and
 * DrawEllipse apply the inverse. Renderer events are moved onto the UI thread before invalidating
 * or touching the annotation lists.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Opengl;
using Android.Runtime;
using Android.Util;
using Android.Views;
using GalaSoft.MvvmLight;
using Drasatix.Mobil.ClientCommon.GLES;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.ClientCommon.Touch;
using Drasatix.Mobil.Common;
using Math = System.Math;
using Color = Android.Graphics.Color;
using PointF = System.Drawing.PointF;

namespace Drasatix.Mobil.GLES
{
    /// <summary>
    /// Registered under a fixed Java class name so layouts and Java code can refer to the view by
    /// that name.
    /// </summary>
    [Register("com.simplex.SXKSurfaceView")]
    public class SXKSurfaceView : GLSurfaceView, ScaleGestureDetector.IOnScaleGestureListener, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised on a primary-finger Down, but only while an image is loaded.
        /// </summary>
        public EventHandler OnSurfaceTouched;

        readonly int INVALID_POINTER_ID = -1;
        /// <summary>
        /// Id of the finger whose movement drives annotation updates and panning;
        /// INVALID_POINTER_ID (-1) means no finger is tracked.
        /// </summary>
        int ActivePointerId = -1;

        private Paint LinePaint;
        private Paint TextPaint;
        public SurfaceViewViewModel SurfaceViewVM
        {
            get { return surfaceViewVM; }
            // Skips the notification when the same view model is assigned again.
            set { if (Equals(surfaceViewVM, value)) { return; } surfaceViewVM = value; RaisePropertyChanged(new PropertyChangedEventArgs(nameof(SurfaceViewVM))); }
        }
        private SurfaceViewViewModel surfaceViewVM;

        PlatformDicomRenderer DicomRenderer;

        TouchDetector TouchDetector;

        ScaleGestureDetector ScaleGestureDetector;

        ThreadSafeIdGenerator IdGenerator;

        /// <summary>
        /// Last position of the active finger; Move takes its deltas from these values and
        /// PointerUp resets them to the remaining finger.
        /// </summary>
        float LastTouchX;
        float LastTouchY;

        public bool CanShowFPS;
        /// <summary>
        /// Last frame rate reported by the renderer; zero keeps the FPS label hidden.
        /// </summary>
        int FPS = 0;

        public SXKSurfaceView(Context context)
            : base(context)
        {
            Initialize();
        }

        public SXKSurfaceView(Context context, IAttributeSet attrs)
             : base(context, attrs)
        {
            Initialize();
        }

        public void Initialize()
        {
            // Surface views skip Draw by default; clearing this flag lets the overlay code in Draw
            // run.
            SetWillNotDraw(false);

            LinePaint = new Paint() { Color = Color.YellowGreen, StrokeWidth = 5 };
            LinePaint.SetStyle(Paint.Style.Stroke);

            TextPaint = new Paint() { Color = Color.YellowGreen, StrokeWidth = 1, TextSize = 30 };
            DrasatixResourceLoader.ResourceAssembly = System.Reflection.Assembly.GetAssembly(typeof(DrasatixResources.DrasatixResourcesReference));

            // GLSurfaceView requires the client version and config chooser to be set before
            // SetRenderer, so this order must stay.
            SetEGLContextClientVersion(3);
            PreserveEGLContextOnPause = true;
            // 8-bit RGBA, a 16-bit depth buffer, and no stencil buffer.
            SetEGLConfigChooser(8, 8, 8, 8, 16, 0);

            ScaleGestureDetector = new ScaleGestureDetector(Context, this);

            IdGenerator = DrasatixApplication.Resolve<ThreadSafeIdGenerator>();

            var containerVM = DrasatixApplication.Resolve<ContainerViewModel>();

            TouchDetector = new TouchDetector();

            // The renderer and OnTouchEvent share this TouchDetector instance, so touch input
            // reaches the renderer through it.
            DicomRenderer = new PlatformDicomRenderer(TouchDetector, IdGenerator, containerVM);

            var apiHandler = DrasatixApplication.Resolve<ClientCommon.Network.APIHandler>();
            var cacheHandler = DrasatixApplication.Resolve<ClientCommon.IO.CacheHandler>();
            var messageDisplayer = DrasatixApplication.Resolve<ClientCommon.Platform.PlatformMessageDisplayer>();

            SurfaceViewVM = new SurfaceViewViewModel(apiHandler, messageDisplayer, cacheHandler, DicomRenderer);

            var renderer = new GLSurfaceRenderer(DicomRenderer);

            SetRenderer(renderer);

            // Frames are drawn without pause, which is also what produces the FPS reports handled
            // below.
            RenderMode = Rendermode.Continuously;

            // Every renderer handler below casts Context to Activity to reach RunOnUiThread, so
            // the view must be hosted in an Activity; any other context yields null and a
            // NullReferenceException.
            DicomRenderer.FPSCalculated += (Int32 fps) =>
            {
                ((Context as Activity)).RunOnUiThread(() =>
                {
                    // The stored value only causes a redraw when the label is enabled.
                    FPS = fps;
                    if (CanShowFPS)
                        Invalidate();
                });
            };

            DicomRenderer.ImageLoaded += (ClientCommon.GLES.DicomImage image) =>
            {
                ((Context as Activity)).RunOnUiThread(() =>
                {
                    Invalidate();
                });
            };

            DicomRenderer.ImageCleared += (ClientCommon.GLES.DicomImage image) =>
            {
                ((Context as Activity)).RunOnUiThread(() =>
                {
                    Invalidate();
                });
            };

            DicomRenderer.ImageUpdated += (ClientCommon.GLES.DicomImage image) =>
            {
                ((Context as Activity)).RunOnUiThread(() =>
                {
                    Invalidate();
                });
            };

            DicomRenderer.MeasurementAdded += (measurement) =>
            {
                ((Context as Activity)).RunOnUiThread(() =>
                {
                    // The list is changed on the UI thread, which is the thread where Draw
                    // enumerates it.
                    DicomRenderer.Image.Measurements.Add(measurement);
                });
            };
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            try
            {
                // The pinch detector is fed first so its begin and end callbacks run before the
                // single-finger handling below; any exception it throws is ignored.
                ScaleGestureDetector.OnTouchEvent(e);
            }
            catch (Exception) { }

            // Touches are still consumed without an image, so Android keeps sending the rest of
            // the gesture.
            if (DicomRenderer.Image == null)
                return true;

            TouchDetector.SetSize(Width, Height);

            // e.Action equals Down, Move or Up only for the first or last finger, because
            // secondary pointer events carry an index and use other action codes.
            if (e.Action == MotionEventActions.Down)
            {
                OnSurfaceTouched?.Invoke(this, EventArgs.Empty);
                TouchDetector.Down(e.GetX(), e.GetY());
            }
            if (e.Action == MotionEventActions.Move && e.PointerCount == 1 && !DicomRenderer.IsScaling)
            {
                TouchDetector.Move(e.GetX(), e.GetY());
            }
            if (e.Action == MotionEventActions.Up)
                TouchDetector.Up(e.GetX(), e.GetY());

            // ActionMasked strips the pointer index, so PointerUp is matched whichever finger is
            // lifted.
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    {
                        var x = e.GetX(e.ActionIndex);
                        var y = e.GetY(e.ActionIndex);
                        LastTouchX = x;
                        LastTouchY = y;

                        if (DicomRenderer.CanMeasure)
                        {
                            // Example: Width 1000, x 600, spacing.X 0.2, OffsetWorld.X 5 gives
                            // (600−500)×0.2+5 = 25. Height 800, y 300, spacing.Y 0.2,
                            // OffsetWorld.Y 3 gives (300−400)×0.2−3 = −23. Width/2 uses integer
                            // division, so an odd width loses half a pixel.
                            DicomRenderer.Image.ActiveMeasurement = new Measurement() { ID = IdGenerator.GetNewId(), FirstTouch = new PointF((x - Width / 2) * DicomRenderer.ScreenPixelSpacing.X + DicomRenderer.OffsetWorld.X, (y - Height / 2) * DicomRenderer.ScreenPixelSpacing.Y - DicomRenderer.OffsetWorld.Y) };
                        }
                        if (DicomRenderer.CanROI)
                        {
                            DicomRenderer.Image.ActiveROI = new ROI() { ID = IdGenerator.GetNewId(), FirstTouch = new PointF((x - Width / 2) * DicomRenderer.ScreenPixelSpacing.X + DicomRenderer.OffsetWorld.X, (y - Height / 2) * DicomRenderer.ScreenPixelSpacing.Y - DicomRenderer.OffsetWorld.Y) };
                        }
                        if (DicomRenderer.CanDensity)
                        {
                            // A density is defined only by its centre, which is stored in
                            // LastTouch.
                            DicomRenderer.Image.ActiveDensity = new Density() { ID = IdGenerator.GetNewId(), LastTouch = new PointF((x - Width / 2) * DicomRenderer.ScreenPixelSpacing.X + DicomRenderer.OffsetWorld.X, (y - Height / 2) * DicomRenderer.ScreenPixelSpacing.Y - DicomRenderer.OffsetWorld.Y) };
                        }

                        // On Down only one finger is on the screen, so index 0 is that finger.
                        ActivePointerId = e.GetPointerId(0);
                        break;
                    }
                case MotionEventActions.Move:
                    {
                        var pointerIndex = e.FindPointerIndex(ActivePointerId);
                        var x = e.GetX(pointerIndex);
                        var y = e.GetY(pointerIndex);

                        // Deltas are taken before LastTouch is updated, so they measure movement
                        // since the previous event.
                        var diffX = x - LastTouchX;
                        var diffY = y - LastTouchY;


                        // While pinching, annotations and panning are frozen so two-finger
                        // movement is not read as a drag.
                        if (!DicomRenderer.IsScaling)
                        {
                            if (DicomRenderer.CanMeasure && DicomRenderer.Image.ActiveMeasurement != null)
                            {
                                DicomRenderer.Image.ActiveMeasurement.LastTouch = new PointF((x - Width / 2) * DicomRenderer.ScreenPixelSpacing.X + DicomRenderer.OffsetWorld.X, (y - Height / 2) * DicomRenderer.ScreenPixelSpacing.Y - DicomRenderer.OffsetWorld.Y);
                                Invalidate();
                            }
                            if (DicomRenderer.CanROI && DicomRenderer.Image.ActiveROI != null)
                            {
                                DicomRenderer.Image.ActiveROI.LastTouch = new PointF((x - Width / 2) * DicomRenderer.ScreenPixelSpacing.X + DicomRenderer.OffsetWorld.X, (y - Height / 2) * DicomRenderer.ScreenPixelSpacing.Y - DicomRenderer.OffsetWorld.Y);
                                Invalidate();
                            }
                            if (DicomRenderer.CanDensity && DicomRenderer.Image.ActiveDensity != null)
                            {
                                DicomRenderer.Image.ActiveDensity.LastTouch = new PointF((x - Width / 2) * DicomRenderer.ScreenPixelSpacing.X + DicomRenderer.OffsetWorld.X, (y - Height / 2) * DicomRenderer.ScreenPixelSpacing.Y - DicomRenderer.OffsetWorld.Y);
                                Invalidate();
                            }

                            // Panning only happens when no tool mode is on, and it receives the
                            // negated finger movement.
                            if (!DicomRenderer.CanChangeWL && !DicomRenderer.CanMeasure && !DicomRenderer.CanROI && !DicomRenderer.CanDensity)
                            {
                                DicomRenderer.PanView(-diffX, -diffY);
                                Invalidate();
                            }
                        }

                        // The last position is updated even during a pinch, so the first drag
                        // after scaling does not jump by the distance moved while pinching.
                        LastTouchX = x;
                        LastTouchY = y;
                        break;
                    }
                case MotionEventActions.Up:
                    // Committing appends the active shape and sends it before clearing it. Nulling
                    // it first would lose the reference both steps need.
                    if (DicomRenderer.CanMeasure && DicomRenderer.Image.ActiveMeasurement != null)
                    {
                        DicomRenderer.Image.Measurements.Add(DicomRenderer.Image.ActiveMeasurement);

                        DicomRenderer.SendAddMeasurement(DicomRenderer.Image.ActiveMeasurement);

                        DicomRenderer.Image.ActiveMeasurement = null;
                    }
                    if (DicomRenderer.CanROI && DicomRenderer.Image.ActiveROI != null)
                    {
                        // Statistics are computed before the ROI is stored and sent, so the
                        // committed ROI carries its mean, STD and area.
                        CalculateROI(DicomRenderer.Image.ActiveROI);

                        DicomRenderer.Image.ROIs.Add(DicomRenderer.Image.ActiveROI);

                        DicomRenderer.SendAddMeasurement(DicomRenderer.Image.ActiveROI);
                        Invalidate();

                        DicomRenderer.Image.ActiveROI = null;
                    }
                    if (DicomRenderer.CanDensity && DicomRenderer.Image.ActiveDensity != null)
                    {
                        // Densities are only kept locally; unlike measurements and ROIs they are
                        // not passed to SendAddMeasurement.
                        DicomRenderer.Image.Densities.Add(DicomRenderer.Image.ActiveDensity);
                        DicomRenderer.Image.ActiveDensity = null;
                    }
                    ActivePointerId = INVALID_POINTER_ID;
                    break;
                case MotionEventActions.Cancel:
                    ActivePointerId = INVALID_POINTER_ID;
                    break;
                // When the tracked finger lifts, tracking moves to another finger. Example:
                // fingers at indices 0 and 1, index 0 lifts, so index 1 becomes active and its
                // position becomes the new LastTouch, preventing a jump on the next Move.
                case MotionEventActions.PointerUp:
                    var pointerIndex2 = e.ActionIndex;
                    var pointerId = e.GetPointerId(pointerIndex2);

                    if (pointerId == ActivePointerId)
                    {
                        var newPointerIndex = pointerIndex2 == 0 ? 1 : 0;
                        LastTouchX = e.GetX(newPointerIndex);
                        LastTouchY = e.GetY(newPointerIndex);
                        ActivePointerId = e.GetPointerId(newPointerIndex);
                    }
                    break;
            }

            return true;
        }

        public override void Draw(Canvas canvas)
        {
            // GL output is drawn first so the overlays appear above the image, with in-progress
            // shapes drawn alongside committed ones.
            base.Draw(canvas);

            if (DicomRenderer.Image != null)
            {
                if (DicomRenderer.Image.ActiveMeasurement != null)
                {
                    DrawLine(canvas, DicomRenderer.Image.ActiveMeasurement);
                }

                foreach (var measurement in DicomRenderer.Image.Measurements)
                {
                    DrawLine(canvas, measurement);
                }

                if (DicomRenderer.Image.ActiveROI != null)
                {
                    DrawEllipse(canvas, DicomRenderer.Image.ActiveROI);
                }
                // The ROI list is enumerated while holding the renderer's ThreadSafe lock, which
                // serialises this loop with any code that takes the same lock.
                lock (DicomRenderer.ThreadSafe)
                {
                    foreach (var roi in DicomRenderer.Image.ROIs)
                    {
                        DrawEllipse(canvas, roi);
                    }
                }
                if (DicomRenderer.Image.ActiveDensity != null)
                {
                    DrawDensity(canvas, DicomRenderer.Image.ActiveDensity);
                }
                foreach (var density in DicomRenderer.Image.Densities)
                {
                    DrawDensity(canvas, density);
                }
            }

            // The FPS text is drawn with its baseline 20 px from the top-left corner.
            if (CanShowFPS && FPS != 0)
                canvas.DrawText($"FPS: {FPS}", 20, 20, TextPaint);
        }

        /// <summary>
        /// Converts both endpoints from world to screen coordinates and draws a line labelled with
        /// its length. Any exception in drawing this one line is swallowed.
        /// </summary>
        private void DrawLine(Canvas canvas, Measurement measurement)
        {
            try
            {
                // Inverse of the touch conversion. Example: FirstTouch.X 25, OffsetWorld.X 5,
                // spacing 0.2, Width 1000 gives (25−5)/0.2+500 = 600.
                var x1 = (measurement.FirstTouch.X - DicomRenderer.OffsetWorld.X) / DicomRenderer.ScreenPixelSpacing.X + Width / 2;
                var y1 = (measurement.FirstTouch.Y + DicomRenderer.OffsetWorld.Y) / DicomRenderer.ScreenPixelSpacing.Y + Height / 2;

                var x2 = (measurement.LastTouch.X - DicomRenderer.OffsetWorld.X) / DicomRenderer.ScreenPixelSpacing.X + Width / 2;
                var y2 = (measurement.LastTouch.Y + DicomRenderer.OffsetWorld.Y) / DicomRenderer.ScreenPixelSpacing.Y + Height / 2;

                canvas.DrawLine(x1, y1, x2, y2, LinePaint);

                // The length is computed from world coordinates, not screen pixels, so zoom and
                // pan do not change it. Example: deltas 3 and 4 give "5.00 mm".
                var diffX = measurement.LastTouch.X - measurement.FirstTouch.X;
                var diffY = measurement.LastTouch.Y - measurement.FirstTouch.Y;
                string distance = Math.Sqrt(Math.Pow(diffX, 2) + Math.Pow(diffY, 2)).ToString("0.00") + " mm";
                Rect bounds = new Rect();
                TextPaint.GetTextBounds(distance, 0, distance.Length, bounds);

                // Taking the arctangent of the slope keeps the angle between −90° and 90°, so the
                // label is never drawn upside down whichever way the line was dragged.
                double angle = Math.Atan((y2 - y1) / (x2 - x1));
                PointF midPoint = new PointF((x2 + x1) / 2, (y2 + y1) / 2);

                canvas.Save();
                canvas.Rotate((float)(angle * 180 / Math.PI), midPoint.X, midPoint.Y);
                // Subtracting the text bounds' centre places the label on the line's midpoint
                // before rotation.
                canvas.DrawText(distance, midPoint.X - bounds.ExactCenterX(), midPoint.Y - (bounds.Height() / 2f), TextPaint);
                canvas.Restore();
            }
            catch (Exception) { }
        }

        private void DrawEllipse(Canvas canvas, ROI roi)
        {
            // Same world-to-screen conversion as DrawLine; the two corners bound the oval.
            var x1 = (roi.FirstTouch.X - DicomRenderer.OffsetWorld.X) / DicomRenderer.ScreenPixelSpacing.X + Width / 2;
            var y1 = (roi.FirstTouch.Y + DicomRenderer.OffsetWorld.Y) / DicomRenderer.ScreenPixelSpacing.Y + Height / 2;

            var x2 = (roi.LastTouch.X - DicomRenderer.OffsetWorld.X) / DicomRenderer.ScreenPixelSpacing.X + Width / 2;
            var y2 = (roi.LastTouch.Y + DicomRenderer.OffsetWorld.Y) / DicomRenderer.ScreenPixelSpacing.Y + Height / 2;

            canvas.DrawOval(new RectF(x1, y1, x2, y2), LinePaint);

            // The label starts 10 px right of the oval's right edge and one line height above its
            // vertical middle, since Ascent is negative. Example: Ascent −28 and Descent 7 move it
            // up 35 px.
            PointF point = new PointF(x2 + 10, (y2 + y1) / 2 - TextPaint.Descent() + TextPaint.Ascent());
            // When the drag went leftward, x1 is the right edge.
            if (x1 > x2)
                point = new PointF(x1 + 10, (y2 + y1) / 2 - TextPaint.Descent() + TextPaint.Ascent());

            string text = "";

            // All-zero statistics are treated as not yet computed, so such ROIs are filled in
            // lazily here. An ROI whose real values are all zero is recomputed on every draw.
            if (roi.Mean == 0 && roi.STD == 0 && roi.Area == 0)
                CalculateROI(roi);

            // Any zero statistic is left out of the label.
            if (roi.Mean != 0)
                text += "ORT: " + roi.Mean.ToString("0.00") + "\n";
            if (roi.STD != 0)
                text += "STD: " + roi.STD.ToString("0.00") + "\n";
            if (roi.Area != 0)
                text += "Alan: " + roi.Area.ToString("0.00") + " mm2";

            // Canvas.DrawText does not break lines, so each line is drawn separately, stepping
            // down one line height each time.
            foreach (var item in text.Split("\n", StringSplitOptions.None))
            {
                canvas.DrawText(item, point.X, point.Y, TextPaint);
                point.Y += TextPaint.Descent() - TextPaint.Ascent();
            }
        }

        /// <summary>
        /// Converts world coordinates to image pixel coordinates as world / PixelSpacing plus half
        /// the image size, so world (0,0) is the image centre and the screen offset plays no part.
        /// Example: X 25, PixelSpacing 0.5, width 512 gives 50+256 = 306.
        /// </summary>
        private void CalculateROI(ROI roi)
        {
            var x1 = (roi.FirstTouch.X) / DicomRenderer.Image.PixelSpacing.X + DicomRenderer.Image.Width / 2;
            var y1 = (roi.FirstTouch.Y) / DicomRenderer.Image.PixelSpacing.Y + DicomRenderer.Image.Height / 2;

            var x2 = (roi.LastTouch.X) / DicomRenderer.Image.PixelSpacing.X + DicomRenderer.Image.Width / 2;
            var y2 = (roi.LastTouch.Y) / DicomRenderer.Image.PixelSpacing.Y + DicomRenderer.Image.Height / 2;

            // Ellipse area is π·a·b with the semi-axes set to half the drag extents. Example: a 20
            // × 10 drag gives π×10×5 ≈ 157.08. Abs makes reversed drags positive.
            var area = (Math.Abs(Math.PI * ((roi.LastTouch.X - roi.FirstTouch.X) / 2) * ((roi.LastTouch.Y - roi.FirstTouch.Y) / 2)));

            // Mean and standard deviation come from the image over the pixel-space bounding box.
            DicomRenderer.Image.CalculateROI(x1, y1, x2, y2, out float mean, out float stdDev);
            roi.Area = (float)area;
            roi.Mean = mean;
            roi.STD = stdDev;
        }

        /// <summary>
        /// Builds a temporary ROI square of ±LeftRightPixelCount image pixels around the density
        /// centre and draws its inscribed circle with statistics. The statistics are recomputed on
        /// every draw. Example: count 3, spacing 0.5 gives ±1.5 world units.
        /// </summary>
        private void DrawDensity(Canvas canvas, Density density)
        {
            var roi = new ROI();
            roi.FirstTouch = new PointF(density.LastTouch.X - density.LeftRightPixelCount * DicomRenderer.Image.PixelSpacing.X, density.LastTouch.Y - density.LeftRightPixelCount * DicomRenderer.Image.PixelSpacing.Y);
            roi.LastTouch = new PointF(density.LastTouch.X + density.LeftRightPixelCount * DicomRenderer.Image.PixelSpacing.X, density.LastTouch.Y + density.LeftRightPixelCount * DicomRenderer.Image.PixelSpacing.Y);
            CalculateROI(roi);
            DrawEllipse(canvas, roi);
        }

        public bool OnScale(ScaleGestureDetector detector)
        {
            // ScaleFactor is relative to the previous scale event; returning true marks the event
            // consumed, so the next factor is measured from this one.
            DicomRenderer.ScaleView(detector.ScaleFactor);
            Invalidate();
            return true;
        }

        /// <summary>
        /// A pinch cancels any annotation in progress so the two fingers do not leave a stray
        /// shape. Without an image there is nothing to scale, and the gesture is declined.
        /// </summary>
        public bool OnScaleBegin(ScaleGestureDetector detector)
        {
            if (DicomRenderer.Image == null)
                return false;
            DicomRenderer.OnScaleBegin();
            DicomRenderer.Image.ActiveDensity = null;
            DicomRenderer.Image.ActiveMeasurement = null;
            DicomRenderer.Image.ActiveROI = null;
            return true;
        }

        public void OnScaleEnd(ScaleGestureDetector detector)
        {
            // Ends the renderer's scaling state.
            DicomRenderer.OnScaleEnd();
        }

        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises this object's PropertyChanged event.</summary>
        /// <param name="eventArgs">A PropertyChangedEventArgs that contains the event data.</param>
        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
