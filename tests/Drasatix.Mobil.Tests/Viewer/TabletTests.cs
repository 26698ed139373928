using System;
using System.IO;
using Drasatix.Mobil.Tests.Telecon;
using Xunit;

namespace Drasatix.Mobil.Tests.Viewer
{
    /// <summary>
    /// The viewer on a tablet, a phone of its own (the app keeps static state, so a second device
    /// is a second process): two panes, the active one framed.
    /// </summary>
    [Collection("App")]
    public class TabletTests
    {
        private readonly AppFixture App;

        public TabletTests(AppFixture app)
        {
            App = app;
        }

        [Fact]
        public void ATabletShowsTwoSeriesSideBySideAndATouchMakesAPaneActive()
        {
            string png = Path.Combine(Path.GetTempPath(), "drasatix-tablet-" + Guid.NewGuid().ToString("N") + ".png");
            using (var tablet = new PhoneProcess("--tablet"))
            {
                try
                {
                    tablet.SignIn(App, "radyolog@drasatix.test", "Radyo.2024");
                    tablet.Send("tap AutoCompleteTextViewPool", "item AutoCompleteTextViewPool 0", "tap ButtonSearch");
                    string found = tablet.WaitFor(ViewerTests.OrderCT);
                    tablet.Send("tap RecyclerViewOrders[" + ViewerTests.Row(found, ViewerTests.OrderCT) + "]/imageButtonListRemap");

                    // The study's first series on the left, its second on the right; the left one active.
                    tablet.WaitFor("TextViewImageIndex \"Image # 1/5\"", "TextViewImageIndex \"Image # 1/1\"");
                    string opened = tablet.Screen();
                    Assert.True(opened.IndexOf("Image # 1/5") < opened.IndexOf("Image # 1/1"), opened);
                    Assert.Contains("SurfaceLayoutLeft drawn: rect", opened);
                    tablet.Send("capture SurfaceLayoutRight/SurfaceView " + png);
                    tablet.WaitFor("captured");
                    ViewerTests.AssertDrawn(png, ViewerTests.Topogram, ViewerTests.Stored(ViewerTests.Topogram, 1), ViewerTests.Topogram.WindowCenter, ViewerTests.Topogram.WindowWidth);

                    tablet.Send("tap SurfaceLayoutRight/SurfaceView");

                    string touched = tablet.Screen();
                    Assert.Contains("SurfaceLayoutRight drawn: rect", touched);
                    Assert.DoesNotContain("SurfaceLayoutLeft drawn", touched);
                }
                finally
                {
                    File.Delete(png);
                }
            }
        }
    }
}
