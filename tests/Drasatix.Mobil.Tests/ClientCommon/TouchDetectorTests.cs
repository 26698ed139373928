/*
 * Feeds TouchDetector hand-written down, move and up calls and records the events it raises. It
 * then checks the detector together with a renderer that listens to it.
 */
using System.Collections.Generic;
using Drasatix.Mobil.ClientCommon.GLES;
using Drasatix.Mobil.ClientCommon.Touch;
using Drasatix.Mobil.Common;
using Xunit;

namespace Drasatix.Mobil.Tests.ClientCommon
{
    public class TouchDetectorTests
    {
        [Fact]
        public void MovesReportTheTotalOffsetSinceDownUntilUp()
        {
            TouchDetector detector = new TouchDetector();
            int started = 0;
            List<(float, float)> deltas = new List<(float, float)>();
            detector.TouchStarted += () => started++;
            detector.DeltaChanged += (dx, dy) => deltas.Add((dx, dy));

            detector.Down(100, 200);
            detector.Move(110, 190);
            detector.Move(130, 250);
            detector.Up(130, 250);
            detector.Move(500, 500);

            Assert.Equal(1, started);
            // Each delta is measured from the down point, not from the previous move. (110,190)
            // minus (100,200) gives (10,-10), and (130,250) gives (30,50). The up and the move
            // after it add nothing.
            Assert.Equal(new List<(float, float)> { (10, -10), (30, 50) }, deltas);
        }

        [Fact]
        public void AWindowLevelDragBeforeAnImageIsLoadedIsIgnored()
        {
            TouchDetector detector = new TouchDetector();
            // The renderer follows the detector's drags from its construction.
            _ = new PlatformDicomRenderer(detector, new ThreadSafeIdGenerator(), null) { CanChangeWL = true };
            detector.SetSize(1080, 1920);
            detector.Down(100, 200);

            // Record.Exception returns null only when the move throws nothing. So this fails if a
            // window-level drag with no image loaded throws.
            Assert.Null(Record.Exception(() => detector.Move(110, 190)));
        }
    }
}
