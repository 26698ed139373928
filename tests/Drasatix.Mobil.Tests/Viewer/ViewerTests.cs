using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.Tests.Device;
using Newtonsoft.Json.Linq;
using Xunit;
using Images = Server.Images;
using Seed = Server.Data;
using Series = Server.Series;

namespace Drasatix.Mobil.Tests.Viewer
{
    /// <summary>
    /// The image viewer on the phone, opened from the main screen's order rows: the GL surface is
    /// captured as PNG and its pixels are checked against the instance's data and window.
    /// </summary>
    [Collection("App")]
    public class ViewerTests
    {
        // Pool 0's orders by their procedure: 5007 has no study; 5001 has study 701 (CT, signed
        // 16-bit): series 7011 of five instances and 7012 of one, the topogram.
        internal const string OrderWithoutStudy = "BT Abdomen", OrderCT = "BT Beyin (kontrastsız)";
        internal static readonly Series Axial = SeriesOf("7011"), Topogram = SeriesOf("7012");

        private readonly AppFixture App;

        public ViewerTests(AppFixture app)
        {
            App = app;
        }

        private static Series SeriesOf(string id)
        {
            return Seed.Load().Studies.SelectMany(s => s.Series).Single(s => s.Id == id);
        }

        private SurfaceViewViewModel Surface
        {
            get { return App.Resolve<ContainerViewModel>().ViewerVM.ActiveSurfaceViewVM; }
        }

        /// <summary>The index of the order row showing the procedure (rows may be sorted any way).</summary>
        internal static int Row(string screen, string procedure)
        {
            int row = -1;
            foreach (string line in screen.Split('\n'))
            {
                Match match = Regex.Match(line, @"\[(\d+)\] SwipeHorizontalMenuLayout");
                row = match.Success ? int.Parse(match.Groups[1].Value) : row;
                if (line.Contains("TextViewProcedureDescriptionText \"" + procedure + "\""))
                {
                    return row;
                }
            }
            throw new InvalidOperationException("no row of " + procedure + ":\n" + screen);
        }

        /// <summary>From the main screen (back from the viewer), searches pool 0 and opens the order by its row's remap button.</summary>
        private void Open(string procedure, string shown)
        {
            StartTests.SignIn(App);
            if (App.Phone.Run("screen").Contains("viewSwitcher_main showing 1"))
            {
                App.Phone.Run("back");
            }
            StartTests.SearchFirstPool(App);
            // A new search makes new rows, so the tap loads the order afresh.
            AppFixture.WaitUntil(() => !App.Phone.Run("screen").Contains("dialog:"), "the search ends");
            App.Phone.Run("tap RecyclerViewOrders[" + Row(App.Phone.Run("screen"), procedure) + "]/imageButtonListRemap");
            App.Phone.WaitFor(shown, AppFixture.Patience);
        }

        /// <summary>Opens the CT order and waits until all of its first series is downloaded.</summary>
        private void OpenCT()
        {
            Open(OrderCT, "Image # 1/5");
            AppFixture.WaitUntil(() => !Surface.IsDownLoadingInProgress, "the series is downloaded");
            AppFixture.WaitUntil(() => Surface.DicomRenderer.Image != null, "the GL thread takes up the first image");
        }

        /// <summary>Turns the tool's switch on unless it is on.</summary>
        private void Use(string toolSwitch)
        {
            if (App.Phone.Run("screen").Contains(toolSwitch + " off"))
            {
                App.Phone.Run("tap " + toolSwitch);
            }
        }

        /// <summary>The signed 16-bit samples of an instance, as the server makes them.</summary>
        internal static short[] Stored(Series series, int instance)
        {
            byte[] pixels = Images.Pixels(series, instance);
            var stored = new short[pixels.Length / 2];
            Buffer.BlockCopy(pixels, 0, stored, 0, pixels.Length);
            return stored;
        }

        /// <summary>
        /// The grey of each 9th image pixel, at the centre of where it is drawn (the image fitted
        /// to the surface, centred), must be its stored value through the window (±2 of 255).
        /// </summary>
        internal static void AssertDrawn(string png, Series series, short[] stored, double center, double width)
        {
            byte[] rows = Decode(png, out int surfaceWidth, out int surfaceHeight);
            double scale = Math.Min(surfaceWidth / (double)series.Columns, surfaceHeight / (double)series.Rows);
            double left = (surfaceWidth - series.Columns * scale) / 2, top = (surfaceHeight - series.Rows * scale) / 2;
            var wrong = new List<string>();
            for (int y = 0; y < series.Rows; y += 9)
            {
                for (int x = 0; x < series.Columns; x += 9)
                {
                    double value = stored[y * series.Columns + x] * series.Slope + series.Intercept;
                    double expected = 255 * Math.Clamp((value - (center - width / 2)) / width, 0, 1);
                    int sx = (int)(left + (x + 0.5) * scale), sy = (int)(top + (y + 0.5) * scale);
                    byte grey = rows[sy * (surfaceWidth * 4 + 1) + 1 + sx * 4];
                    if (Math.Abs(grey - expected) > 2)
                    {
                        wrong.Add($"({x},{y}) {grey} not {expected:0}");
                    }
                }
            }
            Assert.True(wrong.Count == 0, "pixels drawn wrong: " + string.Join(", ", wrong));
        }

        /// <summary>The rows of an 8-bit RGBA PNG as EglSurface writes it: each a filter byte 0 and the pixels.</summary>
        private static byte[] Decode(string png, out int width, out int height)
        {
            byte[] file = File.ReadAllBytes(png);
            var data = new MemoryStream();
            width = height = 0;
            for (int at = 8; at < file.Length;)
            {
                int length = BigEndian(file, at);
                string type = System.Text.Encoding.ASCII.GetString(file, at + 4, 4);
                if (type == "IHDR")
                {
                    width = BigEndian(file, at + 8);
                    height = BigEndian(file, at + 12);
                }
                if (type == "IDAT")
                {
                    data.Write(file, at + 8, length);
                }
                at += length + 12;
            }
            data.Position = 0;
            var rows = new MemoryStream();
            using (var zlib = new ZLibStream(data, CompressionMode.Decompress))
            {
                zlib.CopyTo(rows);
            }
            return rows.ToArray();
        }

        private static int BigEndian(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }

        /// <summary>Captures the phone's image surface to a temporary PNG and checks it.</summary>
        private void AssertShown(short[] stored, double center, double width)
        {
            string png = Path.Combine(Path.GetTempPath(), "drasatix-viewer-" + Guid.NewGuid().ToString("N") + ".png");
            try
            {
                Assert.Contains("captured", App.Phone.Run("capture SurfaceView " + png));
                AssertDrawn(png, Axial, stored, center, width);
            }
            finally
            {
                File.Delete(png);
            }
        }

        [Fact]
        public void OpeningAnOrderDownloadsItsSeriesAndDrawsTheFirstImageAtItsWindow()
        {
            StartTests.SignIn(App);
            App.Phone.Run("tap fragment_main[2]");
            App.Phone.Run("tap RecyclerViewMenu[4]");
            App.Phone.Run("dialog positive");
            var cache = App.Resolve<CacheHandler>();
            Assert.False(cache.CachedFileExists(Axial.SopInstanceUID(1)));

            OpenCT();

            Assert.All(Enumerable.Range(1, Axial.InstanceCount), n => Assert.True(cache.CachedFileExists(Axial.SopInstanceUID(n))));
            Assert.Equal(100, Surface.DownloadingProgress);
            AssertShown(Stored(Axial, 1), Axial.WindowCenter, Axial.WindowWidth);
            App.Phone.Run("back");
        }

        [Fact]
        public void AfterSigningOutAndInTheViewerShowsOnTheNewContainerScreen()
        {
            StartTests.SignIn(App);
            StartTests.ToSignOn(App);

            OpenCT();

            Assert.Contains("Image # 1/5", App.Phone.Run("screen"));
            App.Phone.Run("back");
        }

        [Fact]
        public void AWindowLevelDragMovesTheWindowByTheDraggedShareOfTheRange()
        {
            OpenCT();
            Use("SwitchWL");

            // A tenth of the surface left raises the centre, a tenth down widens the window, each
            // by a tenth of the range (2^12 stored bits, at most 2048).
            App.Phone.Run("drag SurfaceView 540 960 432 1152");

            AssertShown(Stored(Axial, 1), Axial.WindowCenter + 204.8, Axial.WindowWidth + 204.8);
            App.Phone.Run("tap ButtonReset");
            AssertShown(Stored(Axial, 1), Axial.WindowCenter, Axial.WindowWidth);
            App.Phone.Run("back");
        }

        [Fact]
        public void NextImageDrawsTheSecondInstanceAndAThumbnailStartsItsSeriesAtTheFirst()
        {
            OpenCT();

            App.Phone.Run("tap ButtonNextImage");

            Assert.Contains("TextViewImageIndex \"Image # 2/5\"", App.Phone.Run("screen"));
            AssertShown(Stored(Axial, 2), Axial.WindowCenter, Axial.WindowWidth);
            App.Phone.Run("tap RecyclerViewThumbnails[1]");
            App.Phone.WaitFor("TextViewImageIndex \"Image # 1/1\"", AppFixture.Patience);
            App.Phone.Run("back");
        }

        [Fact]
        public void AMeasureDragDrawsALineWithItsLengthInMillimetresAndClearRemovesIt()
        {
            OpenCT();
            Use("SwitchMeasure");

            App.Phone.Run("drag SurfaceView 340 960 740 960");

            // 400 screen pixels of an image 128 pixels of 1.8 mm fitted to 1080.
            string length = (400 * Axial.PixelSpacing * Axial.Columns / 1080).ToString("0.00") + " mm";
            string screen = App.Phone.Run("screen");
            Assert.Contains("SurfaceView drawn: line 340,960 740,960", screen);
            Assert.Contains("text \"" + length + "\"", screen);
            App.Phone.Run("tap ButtonClear");
            Assert.DoesNotContain("drawn: line", App.Phone.Run("screen"));
            App.Phone.Run("back");
        }

        [Fact]
        public void ReopeningAnOrderDrawsItsImagesFromTheCache()
        {
            OpenCT();
            var cache = App.Resolve<CacheHandler>();
            string sop = Axial.SopInstanceUID(1);
            string original = cache.LoadCachedFile(sop);
            // The cached first image becomes flat at the window's centre: drawn from the cache, it
            // is mid-grey.
            JObject image = JObject.Parse(original);
            var flat = new short[Axial.Rows * Axial.Columns];
            Array.Fill(flat, (short)Axial.WindowCenter);
            var data = new byte[flat.Length * 2];
            Buffer.BlockCopy(flat, 0, data, 0, data.Length);
            image["Data"] = Convert.ToBase64String(data);
            cache.CacheFile(sop, image.ToString());
            try
            {
                OpenCT();

                AssertShown(flat, Axial.WindowCenter, Axial.WindowWidth);
            }
            finally
            {
                cache.CacheFile(sop, original);
                App.Phone.Run("back");
            }
        }

        [Fact]
        public async Task TheCurrentImageComesFromTheServerAsJpeg()
        {
            OpenCT();
            App.Phone.Run("tap ButtonNextImage");

            byte[] jpeg = await Surface.GetJPEGFromCurrentImage();

            Assert.Equal(Images.Jpeg(Axial, 2), jpeg);
            Assert.False(Surface.IsDownLoadingJPEGInProgress);
            App.Phone.Run("back");
        }

        [Fact]
        public void AnOrderWithoutImagesAndAFailedDownloadShowTheirMessages()
        {
            OpenCT();

            App.Phone.Run("back");
            string shown = App.Phone.Run("tap RecyclerViewOrders[" + Row(App.Phone.Run("screen"), OrderWithoutStudy) + "]/imageButtonListRemap");

            string toast = "toast error: Görüntü getirilemedi.";
            Assert.Contains(toast, shown.Contains(toast) ? shown : App.Phone.WaitFor(toast, AppFixture.Patience));
            Assert.DoesNotContain("thumb_caption", App.Phone.Run("screen"));
            var study = new DicomStudy
            {
                StudyInstanceUID = "1.2.3",
                RetrieveLocationUIDList = new List<string> { App.ServerUrl + "/viewerbackend/viewerapi/missing/GetStudyInstances?" },
                SeriesList = new List<DicomSeries> { new DicomSeries { SeriesIntanceUID = "1.2.3.1", Instances = new List<DicomInstance> { new DicomInstance { SOPInstanceUID = "1.2.3.1.1", InstanceNumber = 1 } } } }
            };
            App.OnUi(() => Surface.SetStudy(study, true));
            App.Phone.WaitFor("TextViewState \"Hastane WADO sunucusunda hata oluştu.", AppFixture.Patience);
            // A pinch with no image is declined, so the view is not left scaling.
            App.Phone.Run("pinch SurfaceView 2");
            Assert.False(Surface.DicomRenderer.IsScaling);

            // An answer that is no image (a web page) ends the download with the same message.
            study.RetrieveLocationUIDList[0] = App.ServerUrl + "/viewer/?";
            App.OnUi(() => Surface.SetStudy(study, true));
            App.Phone.WaitFor("TextViewState \"Hastane WADO sunucusunda hata oluştu.", AppFixture.Patience);
            Assert.False(Surface.IsDownLoadingInProgress);
            App.Phone.Run("back");
        }

        /// <summary>
        /// The first series' image is held back until the viewer has gone on to the next series;
        /// it then comes too late and is dropped.
        /// </summary>
        [Fact]
        public void AnImageOfASeriesLeftDuringItsDownloadIsDropped()
        {
            OpenCT();
            var held = new ManualResetEventSlim();
            using (var pages = new PageServer(request =>
            {
                bool first = request.Url.Query.Contains("seriesuid=9.8.7.1&");
                if (first)
                {
                    held.Wait(AppFixture.Patience);
                }
                return JsonSerializer.Serialize(Images.Json(first ? Axial : Topogram, 1));
            }))
            {
                var study = new DicomStudy
                {
                    StudyInstanceUID = "9.8.7",
                    RetrieveLocationUIDList = new List<string> { pages.Url + "wado?" },
                    SeriesList = new List<DicomSeries>
                    {
                        new DicomSeries { SeriesIntanceUID = "9.8.7.1", Instances = new List<DicomInstance> { new DicomInstance { SOPInstanceUID = "9.8.7.1.1", InstanceNumber = 1 } } },
                        new DicomSeries { SeriesIntanceUID = "9.8.7.2", Instances = new List<DicomInstance> { new DicomInstance { SOPInstanceUID = "9.8.7.2.1", InstanceNumber = 1 } } }
                    }
                };
                App.OnUi(() => Surface.SetStudy(study, true));
                AppFixture.WaitUntil(() => pages.Requests == 1, "the first series' image is asked for");

                App.OnUi(() => Surface.NextSeriesCommand.Execute(null));
                AppFixture.WaitUntil(() => !Surface.IsDownLoadingInProgress, "the second series is downloaded");
                held.Set();
                Thread.Sleep(1000);

                Assert.Equal(100, Surface.DownloadingProgress);
            }
            App.Phone.Run("back");
        }
    }
}
