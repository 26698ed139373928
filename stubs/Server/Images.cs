// Stands in for the service's backend: makes each instance's pixels from its series parameters and serves them as DicomImage JSON or JPEG.
using System;
using System.Buffers;
using System.Linq;
using System.Runtime.CompilerServices;
using JpegLibrary;

namespace Server
{
    public static class Images
    {
        /// <summary>
        /// Brightness 0..1 at (x, y) of instance n: a diagonal gradient, a ripple whose pitch
        /// follows n and the series, and a bright disc whose place and size follow n.
        /// </summary>
        private static double Level(Series s, int n, int x, int y)
        {
            double u = x / (double)Math.Max(1, s.Columns - 1), v = y / (double)Math.Max(1, s.Rows - 1);
            double cx = 0.25 + 0.5 * ((n * 37) % 11) / 10.0, cy = 0.5 + 0.3 * Math.Sin(n);
            double r = 0.1 + 0.03 * (n % 4);
            if ((u - cx) * (u - cx) + (v - cy) * (v - cy) < r * r)
            {
                return 0.95;
            }
            return 0.1 + 0.45 * (u + v) / 2 + 0.1 * (1 + Math.Sin((x + y) * (n + 2 + s.SeriesInstanceUID.Sum(c => c) % 7) / 12.0)) / 2;
        }

        /// <summary>
        /// One frame, rows top to bottom, little-endian: 16-bit W·H·2, 8-bit W·H, RGB W·H·3. Grey
        /// levels are spread over the series' window so the image shows at its default window.
        /// </summary>
        public static byte[] Pixels(Series s, int n)
        {
            bool rgb = s.PhotometricInterpretation == "RGB";
            int bytes = rgb ? 3 : s.BitsAllocated / 8;
            var data = new byte[s.Rows * s.Columns * bytes];
            long min = s.PixelRepresentation == 1 ? -(1L << (s.BitsStored - 1)) : 0;
            long max = s.PixelRepresentation == 1 ? (1L << (s.BitsStored - 1)) - 1 : (1L << s.BitsStored) - 1;
            for (int y = 0; y < s.Rows; y++)
            {
                for (int x = 0; x < s.Columns; x++)
                {
                    double t = Level(s, n, x, y);
                    int i = (y * s.Columns + x) * bytes;
                    if (rgb)
                    {
                        data[i] = (byte)(255 * t);
                        data[i + 1] = (byte)(255 * x / Math.Max(1, s.Columns - 1));
                        data[i + 2] = (byte)(255 * (s.Rows - 1 - y) / Math.Max(1, s.Rows - 1));
                        continue;
                    }
                    double value = s.WindowCenter - s.WindowWidth / 2 + t * s.WindowWidth;
                    long stored = Math.Clamp((long)Math.Round((value - s.Intercept) / s.Slope), min, max);
                    for (int b = 0; b < bytes; b++)
                    {
                        data[i + b] = (byte)(stored >> (8 * b));
                    }
                }
            }
            return data;
        }

        /// <summary>The body of the image-as-JSON request: the client's DicomImage.</summary>
        public static object Json(Series s, int n) => new
        {
            ID = s.SopInstanceUID(n),
            Width = s.Columns,
            Height = s.Rows,
            Data = Pixels(s, n),
            s.BitsAllocated,
            s.BitsStored,
            s.PixelRepresentation,
            s.PhotometricInterpretation,
            WindowCenter = new[] { s.WindowCenter },
            WindowWidth = new[] { s.WindowWidth },
            s.Slope,
            s.Intercept,
            PixelSpacing = new { X = s.PixelSpacing, Y = s.PixelSpacing }
        };

        /// <summary>
        /// The instance as a baseline JPEG at its default window (MONOCHROME1 inverted): grey, or
        /// YCbCr for RGB.
        /// </summary>
        public static byte[] Jpeg(Series s, int n)
        {
            byte[] pixels = Pixels(s, n);
            bool rgb = s.PhotometricInterpretation == "RGB";
            int count = s.Rows * s.Columns, channels = rgb ? 3 : 1;
            var samples = new byte[count * channels];
            for (int i = 0; i < count; i++)
            {
                if (rgb)
                {
                    double r = pixels[3 * i], g = pixels[3 * i + 1], b = pixels[3 * i + 2];
                    samples[3 * i] = Clamp(0.299 * r + 0.587 * g + 0.114 * b);
                    samples[3 * i + 1] = Clamp(128 - 0.168736 * r - 0.331264 * g + 0.5 * b);
                    samples[3 * i + 2] = Clamp(128 + 0.5 * r - 0.418688 * g - 0.081312 * b);
                    continue;
                }
                long stored = s.BitsAllocated == 8 ? pixels[i] : s.PixelRepresentation == 1 ? BitConverter.ToInt16(pixels, 2 * i) : BitConverter.ToUInt16(pixels, 2 * i);
                double grey = ((stored * s.Slope + s.Intercept - s.WindowCenter) / s.WindowWidth + 0.5) * 255;
                samples[i] = Clamp(s.PhotometricInterpretation == "MONOCHROME1" ? 255 - grey : grey);
            }
            var encoder = new JpegEncoder();
            encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetLuminanceTable(JpegElementPrecision.Precision8Bit, 0), 90));
            encoder.SetHuffmanTable(true, 0, JpegStandardHuffmanEncodingTable.GetLuminanceDCTable());
            encoder.SetHuffmanTable(false, 0, JpegStandardHuffmanEncodingTable.GetLuminanceACTable());
            for (int c = 0; c < channels; c++)
            {
                encoder.AddComponent((byte)(c + 1), 0, 0, 0, 1, 1);
            }
            encoder.SetInputReader(new SampleReader(samples, s.Columns, s.Rows, channels));
            var output = new ArrayBufferWriter<byte>();
            encoder.SetOutput(output);
            encoder.Encode();
            return output.WrittenSpan.ToArray();
        }

        private static byte Clamp(double value) => (byte)Math.Clamp(Math.Round(value), 0, 255);

        /// <summary>Hands the encoder 8x8 blocks of interleaved 8-bit samples, edges repeated.</summary>
        private class SampleReader : JpegBlockInputReader
        {
            private readonly byte[] Samples;
            private readonly int ImageWidth, ImageHeight, Channels;

            public SampleReader(byte[] samples, int width, int height, int channels)
            {
                Samples = samples;
                ImageWidth = width;
                ImageHeight = height;
                Channels = channels;
            }

            public override int Width => ImageWidth;

            public override int Height => ImageHeight;

            public override void ReadBlock(ref short blockRef, int componentIndex, int x, int y)
            {
                for (int row = 0; row < 8; row++)
                {
                    int sy = Math.Min(y + row, ImageHeight - 1);
                    for (int col = 0; col < 8; col++)
                    {
                        int sx = Math.Min(x + col, ImageWidth - 1);
                        Unsafe.Add(ref blockRef, row * 8 + col) = Samples[(sy * ImageWidth + sx) * Channels + componentIndex];
                    }
                }
            }
        }
    }
}
