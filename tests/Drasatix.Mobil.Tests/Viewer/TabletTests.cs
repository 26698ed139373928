using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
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

        /// <summary>Gives the tablet a command and returns what it showed, up to the echo of a following "wait 0".</summary>
        private static string Run(Process tablet, string command)
        {
            tablet.StandardInput.WriteLine(command);
            tablet.StandardInput.WriteLine("wait 0");
            var shown = new StringBuilder();
            string line;
            while ((line = tablet.StandardOutput.ReadLine()) != null && line != "> wait 0")
            {
                shown.AppendLine(line);
            }
            return shown.ToString();
        }

        /// <summary>All the tablet showed until its screen holds every text, from the screens it is polled for.</summary>
        private static string WaitFor(Process tablet, params string[] texts)
        {
            DateTime deadline = DateTime.UtcNow + AppFixture.Patience;
            string shown = "";
            while (Array.Exists(texts, text => !shown.Contains(text)))
            {
                Assert.True(DateTime.UtcNow < deadline, "the tablet did not show " + string.Join(", ", texts) + ":\n" + shown);
                Thread.Sleep(200);
                shown = Run(tablet, "screen");
            }
            return shown;
        }

        [Fact]
        public void ATabletShowsTwoSeriesSideBySideAndATouchMakesAPaneActive()
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Device.dll"));
            start.ArgumentList.Add("--tablet");
            start.ArgumentList.Add("--data");
            string data = Path.Combine(Path.GetTempPath(), "drasatix-tablet-" + Guid.NewGuid().ToString("N"));
            start.ArgumentList.Add(data);
            start.Environment["DRASATIX_SERVER"] = App.ServerUrl;
            string png = Path.Combine(Path.GetTempPath(), "drasatix-tablet-" + Guid.NewGuid().ToString("N") + ".png");
            using (Process tablet = Process.Start(start))
            {
                try
                {
                    WaitFor(tablet, "permission request");
                    Run(tablet, "allow");
                    WaitFor(tablet, "activity LoginActivity");
                    Run(tablet, "navigate WebViewLoginSSO " + App.ServerUrl + "/viewer/signon?username=radyolog@drasatix.test&password=Radyo.2024");
                    WaitFor(tablet, "permission request");
                    Run(tablet, "deny");
                    Run(tablet, "tap AutoCompleteTextViewPool");
                    Run(tablet, "item AutoCompleteTextViewPool 0");
                    Run(tablet, "tap ButtonSearch");
                    string found = WaitFor(tablet, ViewerTests.OrderCT);
                    Run(tablet, "tap RecyclerViewOrders[" + ViewerTests.Row(found, ViewerTests.OrderCT) + "]/imageButtonListRemap");

                    // The study's first series on the left, its second on the right; the left one active.
                    string opened = WaitFor(tablet, "TextViewImageIndex \"Image # 1/5\"", "TextViewImageIndex \"Image # 1/1\"");
                    Assert.True(opened.IndexOf("Image # 1/5") < opened.IndexOf("Image # 1/1"), opened);
                    Assert.Contains("SurfaceLayoutLeft drawn: rect", opened);
                    Assert.Contains("captured", Run(tablet, "capture SurfaceLayoutRight/SurfaceView " + png));
                    ViewerTests.AssertDrawn(png, ViewerTests.Topogram, ViewerTests.Stored(ViewerTests.Topogram, 1), ViewerTests.Topogram.WindowCenter, ViewerTests.Topogram.WindowWidth);

                    Run(tablet, "tap SurfaceLayoutRight/SurfaceView");

                    string touched = Run(tablet, "screen");
                    Assert.Contains("SurfaceLayoutRight drawn: rect", touched);
                    Assert.DoesNotContain("SurfaceLayoutLeft drawn", touched);
                    Run(tablet, "quit");
                    Assert.True(tablet.WaitForExit(10000));
                }
                finally
                {
                    File.Delete(png);
                    if (!tablet.HasExited)
                    {
                        tablet.Kill();
                        tablet.WaitForExit();
                    }
                    Directory.Delete(data, true);
                }
            }
        }
    }
}
