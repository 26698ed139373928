/*
 * Holds one decoded image's pixel bytes and display metadata as change-notifying properties,
 * together with lists of measurement, ROI and density annotations drawn on it. Each setter
 * compares the new value with the stored one and raises PropertyChanged with an argument from
 * EventArgsCache only when the value differs. Arrays and lists are compared by reference, so
 * editing their contents in place raises nothing. DownHalfSizeImage builds a new, smaller instance
 * from sampled pixels and rescaled spacing. CalculateROI orders a dragged rectangle's corners and
 * passes them to a typed pointer loop that returns the rescaled mean and standard deviation for
 * 16-bit data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace Drasatix.Mobil.ClientCommon.GLES
{
    public class DicomImage : System.ComponentModel.INotifyPropertyChanged
    {
        private string _seriesInstanceUID;

        public string SeriesID
        {
            get { return _seriesInstanceUID; }
            set
            {
                // string.Equals compares by value and treats two nulls as equal, so assigning the
                // same text again raises no event.
                if (string.Equals(_seriesInstanceUID, value))
                    return;

                _seriesInstanceUID = value;
                OnPropertyChanged(EventArgsCache.SeriesID);
            }
        }

        private string _sopInstanceUID;

        public string ID
        {
            get { return _sopInstanceUID; }
            set
            {
                if (string.Equals(_sopInstanceUID, value))
                    return;

                _sopInstanceUID = value;
                OnPropertyChanged(EventArgsCache.ID);
            }
        }

        private int _width;

        public int Width
        {
            get { return _width; }
            set
            {
                if (_width == value)
                    return;

                _width = value;
                OnPropertyChanged(EventArgsCache.Width);
            }
        }

        private int _height;

        public int Height
        {
            get { return _height; }
            set
            {
                if (_height == value)
                    return;

                _height = value;
                OnPropertyChanged(EventArgsCache.Height);
            }
        }

        private byte[] _data;

        public byte[] Data
        {
            get { return _data; }
            set
            {
                // Equals on two arrays is reference equality here: a new array with identical
                // bytes still raises the event, while changing bytes inside the current array
                // raises nothing.
                if (Equals(_data, value))
                    return;

                _data = value;
                OnPropertyChanged(EventArgsCache.Data);
            }
        }

        private PIType _photometricInterpretation;

        public PIType PhotometricInterpretation
        {
            get { return _photometricInterpretation; }
            set
            {
                if (_photometricInterpretation == value)
                    return;

                _photometricInterpretation = value;
                OnPropertyChanged(EventArgsCache.PhotometricInterpretation);
            }
        }

        private double[] _windowCenter;

        public double[] WindowCenter
        {
            get { return _windowCenter; }
            set
            {
                if (Equals(_windowCenter, value))
                    return;

                _windowCenter = value;
                OnPropertyChanged(EventArgsCache.WindowCenter);
            }
        }

        private double[] _windowWidth;

        public double[] WindowWidth
        {
            get { return _windowWidth; }
            set
            {
                if (Equals(_windowWidth, value))
                    return;

                _windowWidth = value;
                OnPropertyChanged(EventArgsCache.WindowWidth);
            }
        }

        private double _slope;

        public double Slope
        {
            get { return _slope; }
            set
            {
                // Exact double comparison; because NaN never equals NaN, assigning NaN again
                // raises the event each time.
                if (_slope == value)
                    return;

                _slope = value;
                OnPropertyChanged(EventArgsCache.Slope);
            }
        }

        private double _intercept;

        public double Intercept
        {
            get { return _intercept; }
            set
            {
                if (_intercept == value)
                    return;

                _intercept = value;
                OnPropertyChanged(EventArgsCache.Intercept);
            }
        }

        private PointF _pixelSpacing;
        public PointF PixelSpacing
        {
            get { return _pixelSpacing; }
            set
            {
                // PointF equality compares both X and Y, so a change in either coordinate raises
                // the event.
                if (_pixelSpacing == value)
                    return;

                _pixelSpacing = value;
                OnPropertyChanged(EventArgsCache.PixelSpacing);
            }
        }

        private int _bitsAllocated;

        public int BitsAllocated
        {
            get { return _bitsAllocated; }
            set
            {
                if (_bitsAllocated == value)
                    return;

                _bitsAllocated = value;
                OnPropertyChanged(EventArgsCache.BitsAllocated);
            }
        }

        private int _bitsStored;

        public int BitsStored
        {
            get { return _bitsStored; }
            set
            {
                if (_bitsStored == value)
                    return;

                _bitsStored = value;
                OnPropertyChanged(EventArgsCache.BitsStored);
            }
        }

        private int _pixelRepresentation;

        public int PixelRepresentation
        {
            get { return _pixelRepresentation; }
            set
            {
                if (_pixelRepresentation == value)
                    return;

                _pixelRepresentation = value;
                OnPropertyChanged(EventArgsCache.PixelRepresentation);
            }
        }

        private List<Measurement> _measurements;

        public List<Measurement> Measurements
        {
            get { return _measurements; }
            set
            {
                // Lists follow the same reference rule as the arrays: Add or Remove on the current
                // list raises no event.
                if (Equals(_measurements, value))
                    return;

                _measurements = value;
                OnPropertyChanged(EventArgsCache.Measurements);
            }
        }

        private Measurement _activeMeasurement;

        public Measurement ActiveMeasurement
        {
            get { return _activeMeasurement; }
            set
            {
                if (Equals(_activeMeasurement, value))
                    return;

                _activeMeasurement = value;
                OnPropertyChanged(EventArgsCache.ActiveMeasurement);
            }
        }

        private List<ROI> _rois;

        public List<ROI> ROIs
        {
            get { return _rois; }
            set
            {
                if (Equals(_rois, value))
                    return;

                _rois = value;
                OnPropertyChanged(EventArgsCache.ROIs);
            }
        }

        private ROI _activeROI;

        public ROI ActiveROI
        {
            get { return _activeROI; }
            set
            {
                if (Equals(_activeROI, value))
                    return;

                _activeROI = value;
                OnPropertyChanged(EventArgsCache.ActiveROI);
            }
        }

        private List<Density> _densities;

        public List<Density> Densities
        {
            get { return _densities; }
            set
            {
                if (Equals(_densities, value))
                    return;

                _densities = value;
                OnPropertyChanged(EventArgsCache.Densities);
            }
        }

        private Density _activeDensity;

        public Density ActiveDensity
        {
            get { return _activeDensity; }
            set
            {
                if (Equals(_activeDensity, value))
                    return;

                _activeDensity = value;
                OnPropertyChanged(EventArgsCache.ActiveDensity);
            }
        }

        /// <summary>
        /// The lists start empty rather than null, so callers can add annotations without null
        /// checks. The setters run here, but no handler can be attached yet, so no event reaches
        /// anyone.
        /// </summary>
        public DicomImage()
        {
            ROIs = new List<ROI>();
            Measurements = new List<Measurement>();
            Densities = new List<Density>();
        }

        /// <summary>
        /// Replaces a missing window center or width with a one-element array holding 0, so code
        /// that reads index 0 does not meet null. Existing arrays, including empty ones, are left
        /// as they are.
        /// </summary>
        public void CheckData()
        {
            if (WindowCenter == null)
                WindowCenter = new double[1];

            if (WindowWidth == null)
                WindowWidth = new double[1];
        }

        public DicomImage DownHalfSizeImage()
        {
            var di = this;
            // Odd sizes round up: a height of 5 gives 2 + 1 = 3 rows, taken from source rows 0, 2
            // and 4.
            int newHeight = di.Height / 2 + di.Height % 2; //burada çözünürlüğü yarıya yarıya düşüyor
            int newWidth = di.Width / 2 + di.Width % 2;
            // The buffer size is in bytes: new pixel count times bytes per pixel.
            var newData = new byte[newHeight * newWidth * di.BitsAllocated / 8];
            // j and i step in bytes per pixel. With 2 bytes per pixel, output row r has j = 2r, so
            // j*newWidth is that row's byte offset in the new buffer and j*Width*2 = (2r)*Width*2
            // is the start of source row 2r; likewise i*2 selects source column 2c. Each output
            // pixel is the top-left pixel of a 2x2 source block, copied byte by byte through n,
            // with no averaging.
            for (int j = 0; j < newHeight * di.BitsAllocated / 8; j += di.BitsAllocated / 8)
            {
                for (int i = 0; i < newWidth * di.BitsAllocated / 8; i += di.BitsAllocated / 8)
                {
                    for (int n = 0; n < di.BitsAllocated / 8; n++)

                        newData[j * newWidth + i + n] = di.Data[j * di.Width * 2 + i * 2 + n];
                }
            }
            // The physical extent is kept. A width of 512 at spacing 0.5 becomes 256 columns at
            // 1.0, and a width of 5 at 0.5 becomes 3 columns at about 0.833.
            float newSpacingX = (Width * PixelSpacing.X) / newWidth; //X ve ekseni çarpılıyor width'e bölünüyor
            float newSpacingY = (Height * PixelSpacing.Y) / newHeight;
            // The copy shares the WindowCenter and WindowWidth arrays with this image. Its
            // measurement, ROI and density lists are the new empty ones from the constructor, so
            // annotations are not carried over.
            var newDi = new DicomImage
            {
                SeriesID = SeriesID,
                ID = ID,
                Data = newData,
                Height = newHeight,
                Width = newWidth,
                Intercept = Intercept,
                PhotometricInterpretation = PhotometricInterpretation,
                WindowCenter = WindowCenter,
                WindowWidth = WindowWidth,
                Slope = Slope,
                PixelSpacing = new PointF(newSpacingX, newSpacingY),
                BitsAllocated = BitsAllocated,
                BitsStored = BitsStored,
                PixelRepresentation = PixelRepresentation

            };

            return newDi;
        }

        /// <summary>
        /// Corners may come in any order and are sorted per axis. Math.Round rounds halves to even:
        /// first (10.4, 20.6) and last (3.5, 5.5) give left 4, right 10, top 6 and bottom 21. Mean
        /// and std stay 0 unless BitsAllocated / 8 is 2.
        /// </summary>
        public void CalculateROI(float firstX, float firstY, float lastX, float lastY, out float mean, out float std)
        {
            mean = 0;
            std = 0;

            // This part for checking Left-Right, Top-Bottom problem
            var top = 0; var bottom = 0; var right = 0; var left = 0;
            if (firstY >= lastY)
            {
                top = (int)Math.Round(lastY);
                bottom = (int)Math.Round(firstY);
            }
            else
            {
                top = (int)Math.Round(firstY);
                bottom = (int)Math.Round(lastY);
            }

            if (firstX >= lastX)
            {
                left = (int)Math.Round(lastX);
                right = (int)Math.Round(firstX);
            }
            else
            {
                left = (int)Math.Round(firstX);
                right = (int)Math.Round(lastX);
            }

            if (BitsAllocated / 8 == 2) // in case of 16Bit image
            {
                // A PixelRepresentation of 0 reads pixels as unsigned; any other value reads them
                // as signed.
                if (PixelRepresentation == 0) // in case of ushort
                    CalculateROI<System.UInt16>(top, bottom, right, left, out mean, out std);
                else // in case of short
                    CalculateROI<System.Int16>(top, bottom, right, left, out mean, out std);
            }
        }

        /// <summary>
        /// Bottom and right are exclusive: rows top to bottom-1 and columns left to right-1 are
        /// read, so a rectangle whose rounded corners coincide covers no pixels.
        /// </summary>
        private unsafe void CalculateROI<T>(int top, int bottom, int right, int left, out float mean, out float std) where T : unmanaged
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            mean = 0;
            std = 0;
            var tsum2 = 0.0f;
            var tsum = 0.0f;
            var count = 0;

            // Clamping keeps reads inside the buffer because rows counts only complete rows
            // actually present. For example, a width of 4 and a 20-byte buffer give 10 ushort
            // pixels and 2 rows, even if Height is larger. A null Data or a zero Width gives 0
            // rows, so the loop body never runs.
            var pixelCount = Data == null ? 0 : Data.Length / sizeof(T);
            var rows = Width > 0 ? Math.Min(Height, pixelCount / Width) : 0;
            top = Math.Max(top, 0);
            bottom = Math.Min(bottom, rows);
            left = Math.Max(left, 0);
            right = Math.Min(right, Width);

            fixed (byte* d = Data)
            {
                var p = (T*)d;

                for (int y = top; y < bottom; y++)
                {
                    // Row y starts Width*y + left elements into the buffer. Arithmetic on T*
                    // advances by sizeof(T) bytes, so offsets count pixels, not bytes.
                    T* s = p + (Width * y) + left;
                    for (int x = left; x < right; x++)
                    {
                        // Runtime binding multiplies the raw pixel by Slope and adds Intercept,
                        // giving a double rescaled value. For example, raw 1000 with slope 1 and
                        // intercept -1024 gives -24. The running sums are kept in float.
                        dynamic temp = *s * (dynamic)Slope + Intercept;
                        tsum = (float)(tsum + temp);
                        tsum2 = (float)(tsum2 + temp * temp);
                        count++;
                        s++;
                    }
                }
            }

            // Mean and std are set when the rectangle holds a pixel; an empty rectangle leaves both
            // at 0.
            if (count > 0)
            {
                mean = tsum / count;
                // Variance as mean of squares minus squared mean: values 2 and 4 give tsum2 20,
                // 20/2 - 3*3 = 1, so std is 1. Rounding can leave a uniform region slightly below
                // zero, which counts as 0.
                var variance = (tsum2) / count - mean * mean;
                std = (float)Math.Sqrt(Math.Max(variance, 0));
            }

            sw.Stop();
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Keeps the event's backing delegate out of serialization, so subscribers are not
        /// serialized along with the image.
        /// </summary>
        [field:NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When nothing is subscribed, the null-conditional call does nothing.
        /// </summary>
        protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        #endregion
    }

    /// <summary>
    /// Stores the first and last touch points of one measurement.
    /// </summary>
    public class Measurement
    {
        public int ID { get; set; }
        public PointF FirstTouch { get; set; }
        public PointF LastTouch { get; set; }
    }

    /// <summary>
    /// CalculateROI returns mean and deviation through out parameters and does not write to Mean or
    /// STD here.
    /// </summary>
    public class ROI
    {
        public int ID { get; set; }
        public System.Drawing.PointF FirstTouch { get; set; }
        public System.Drawing.PointF LastTouch { get; set; }
        public float Mean { get; set; }
        public float STD { get; set; }
        public float Area { get; set; }
    }

    public class Density
    {
        public int ID { get; set; }
        public System.Drawing.PointF LastTouch { get; set; }
        public ROI ROI { get; set; }

        /// <summary>
        /// Readonly and set to 20 for every instance; it can be changed only inside a constructor.
        /// </summary>
        public readonly int LeftRightPixelCount = 20;
    }
}
