/*
 * Checks DicomImage's region statistics and its halving on small hand-built images whose samples
 * are easy to trace. Image16 packs 16-bit samples row by row into the byte buffer, with slope 1
 * and intercept 0. Each test then changes only what it varies: the rescale, the signedness, the
 * drag direction or the size.
 */
using System;
using System.Drawing;
using Drasatix.Mobil.ClientCommon.GLES;
using Xunit;

namespace Drasatix.Mobil.Tests.ClientCommon
{
    public class DicomImageTests
    {
        /// <summary>
        /// PixelRepresentation 0 makes the samples read as unsigned and 1 as signed, as the tests
        /// use it. The 0.5 by 0.25 spacing lets the halving test check the physical size.
        /// </summary>
        private static DicomImage Image16(int width, int height, int pixelRepresentation, params short[] samples)
        {
            byte[] data = new byte[samples.Length * 2];
            // BlockCopy lays out each short in the platform's byte order, two bytes per sample,
            // row after row.
            Buffer.BlockCopy(samples, 0, data, 0, data.Length);
            return new DicomImage { Width = width, Height = height, BitsAllocated = 16, BitsStored = 16, PixelRepresentation = pixelRepresentation, Slope = 1, Intercept = 0, Data = data, PixelSpacing = new PointF(0.5f, 0.25f) };
        }

        [Fact]
        public void ROIOfUnsignedImageGivesMeanAndStdOfRescaledValues()
        {
            DicomImage image = Image16(2, 2, 0, 2, 4, 2, 4);
            image.Slope = 2;
            image.Intercept = 10;

            image.CalculateROI(0, 0, 2, 2, out float mean, out float std);

            // 2*2+10 = 14 and 2*4+10 = 18
            Assert.Equal(16, mean, 3);
            // The rescaled samples are 14, 18, 14, 18, each 2 away from the mean of 16. So the
            // expected 2 matches dividing by the pixel count, not by the count minus one.
            Assert.Equal(2, std, 3);
        }

        /// <summary>A region of negative values only (air in CT) is measured as any other.</summary>
        [Theory]
        [InlineData(-100, 300, 100, 200)]
        [InlineData(-1000, -990, -995, 5)]
        public void ROIOfSignedImageReadsNegativeSamples(short first, short second, float expectedMean, float expectedStd)
        {
            DicomImage image = Image16(2, 1, 1, first, second);

            image.CalculateROI(0, 0, 2, 1, out float mean, out float std);

            Assert.Equal(expectedMean, mean, 3);
            // For -100 and 300 the mean is 100 and each sample lies 200 from it, so the standard
            // deviation is 200. In the same way, -1000 and -990 give a mean of -995 and a
            // deviation of 5.
            Assert.Equal(expectedStd, std, 3);
        }

        [Fact]
        public void ROIDraggedUpAndLeftCoversTheSameRectangle()
        {
            DicomImage image = Image16(3, 3, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);

            image.CalculateROI(0, 0, 2, 2, out float forwardMean, out float forwardStd);
            image.CalculateROI(2, 2, 0, 0, out float backwardMean, out float backwardStd);

            // The end corner is exclusive. (0,0) to (2,2) covers samples 1, 2, 4 and 5, whose mean
            // is 3.
            Assert.Equal(3, forwardMean, 3);
            Assert.Equal(forwardMean, backwardMean, 3);
            Assert.Equal(forwardStd, backwardStd, 3);
        }

        [Fact]
        public void ROIPartlyOffTheImageMeasuresOnlyThePixelsOnIt()
        {
            DicomImage image = Image16(2, 2, 0, 1, 3, 5, 7);

            image.CalculateROI(1, 1, 10, -10, out float mean, out float std);

            // Rows 0..0 of column 1 fall inside: only the sample 3.
            Assert.Equal(3, mean, 3);
            Assert.Equal(0, std, 3);
        }

        [Fact]
        public void HalfSizeImageKeepsEveryOtherPixelAndThePhysicalSize()
        {
            DicomImage image = Image16(5, 3, 1, -100, 1, 300, 3, 4, 10, 11, 12, 13, 14, 20, 21, 22, 23, 24);

            DicomImage half = image.DownHalfSizeImage();

            Assert.Equal(3, half.Width);
            Assert.Equal(2, half.Height);
            short[] samples = new short[6];
            Buffer.BlockCopy(half.Data, 0, samples, 0, 12);
            // Columns 0, 2 and 4 of rows 0 and 2 are kept. Odd sizes round up, so 5 by 3 becomes 3
            // by 2.
            Assert.Equal(new short[] { -100, 300, 4, 20, 22, 24 }, samples);
            // The spacing grows so that width times spacing stays 2.5 and height times spacing
            // stays 0.75.
            Assert.Equal(5 * 0.5f / 3, half.PixelSpacing.X, 4);
            Assert.Equal(3 * 0.25f / 2, half.PixelSpacing.Y, 4);
            // The halved image's samples are still read as signed.
            half.CalculateROI(0, 0, 3, 2, out float mean, out _);
            // (-100 + 300 + 4 + 20 + 22 + 24) / 6 = 45. Reading -100 as unsigned would give a far
            // larger mean.
            Assert.Equal(45, mean, 3);
        }

        [Fact]
        public void HalfSizeOfAnEightBitImageKeepsEveryOtherPixel()
        {
            var image = new DicomImage { Width = 5, Height = 3, BitsAllocated = 8, BitsStored = 8, Data = new byte[] { 0, 1, 2, 3, 4, 10, 11, 12, 13, 14, 20, 21, 22, 23, 24 }, PixelSpacing = new PointF(1, 1) };

            DicomImage half = image.DownHalfSizeImage();

            Assert.Equal(new byte[] { 0, 2, 4, 20, 22, 24 }, half.Data);
        }
    }
}
