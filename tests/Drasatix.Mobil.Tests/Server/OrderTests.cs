using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Drasatix.Mobil.ClientCommon.GLES;
using Drasatix.Mobil.ClientCommon.Models;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.Common.Network.Responses;
using Newtonsoft.Json;
using Xunit;

namespace Drasatix.Mobil.Tests.Server
{
    /// <summary>
    /// The order jobs as the main screen's view model runs them (its messages are toasts on the
    /// phone) and the viewer's requests through APIHandler, signed in as the radiologist.
    /// </summary>
    [Collection("App")]
    public class OrderTests
    {
        private const string AhmetYilmaz = "10000000146";
        private readonly AppFixture App;

        public OrderTests(AppFixture app)
        {
            App = app;
        }

        private async Task<MainViewModel> SignedInMain()
        {
            await Seed.SignInRadiologist(App);
            return App.Resolve<MainViewModel>();
        }

        /// <summary>Starts the main view model and waits until it has set both lists anew.</summary>
        internal static void Start(AppFixture app, MainViewModel main)
        {
            var changed = new ConcurrentBag<string>();
            PropertyChangedEventHandler listen = (sender, e) => changed.Add(e.PropertyName);
            main.PropertyChanged += listen;
            app.OnUi(main.Start);
            AppFixture.WaitUntil(() => changed.Contains(nameof(main.Pools)) && changed.Contains(nameof(main.Worklists)), "pools and worklists loaded");
            main.PropertyChanged -= listen;
        }

        /// <summary>Clears the fields, fills them and searches, as the search tab does.</summary>
        internal static void Search(AppFixture app, MainViewModel main, Action<MainViewModel> criteria)
        {
            app.OnUi(() =>
            {
                main.ClearSearchParametersCommand.Execute(null);
                criteria(main);
                main.SearchCommand.Execute(null);
            });
            AppFixture.WaitUntil(() => main.IsSearchFinished, "the search finished");
        }

        /// <summary>Closes the dialog the main screen opens with a result, when it is the screen shown.</summary>
        private void CloseResultDialog()
        {
            App.Phone.Run("dialog positive");
        }

        private async Task<MainViewModel> SearchPatient(string tckn)
        {
            MainViewModel main = await SignedInMain();
            Search(App, main, m => m.SearchParameterTCKN = tckn);
            return main;
        }

        /// <summary>The next toast shown on the phone, after the ones shown before the action.</summary>
        internal static void AssertToast(AppFixture app, string line, Action action)
        {
            app.Phone.TakeOutput();
            app.OnUi(action);
            app.Phone.WaitFor("toast " + line, AppFixture.Patience);
        }

        [Fact]
        public async Task StartLoadsThePoolsAndKeepsWorklists10To17()
        {
            MainViewModel main = await SignedInMain();

            Start(App, main);

            Assert.Equal(new[] { "Acil Radyoloji", "Nöroradyoloji", "Genel Radyoloji" }, main.Pools.Select(p => p.Name));
            Assert.Equal(new[] { 10, 11, 12, 17 }, main.Worklists.Select(w => w.ID));
            Assert.Equal("Acil", main.Worklists.Single(w => w.ID == 17).Name);
        }

        [Fact]
        public async Task SearchFindsTheOrdersMatchingEveryCriterion()
        {
            MainViewModel main = await SignedInMain();
            Start(App, main);

            // Ayşe Nur Demir has an MR in pool 2 (2024) and a CT in pool 1 (2025).
            Search(App, main, m =>
            {
                m.SearchParameterName = "Ayşe Nur Demir";
                m.SearchParameterPool = "Acil Radyoloji";
                m.SearchParameterWorklist = "Raporlanmamış";
                m.SearchParameterModality = "CT, MR";
                m.SearchParameterStartDate = "2025-01-01";
            });

            Order order = Assert.Single(main.Orders);
            Assert.Equal("5007", order.ID);
            Assert.Equal("Ayşe Nur Demir", order.PatientName);
            Assert.Equal("10000000214", order.PatientTCKN);
            Assert.Equal("Şehir Hastanesi", order.InstitutionName);
            Assert.Equal("CT", order.Modality);
            Assert.Equal("BT Abdomen", order.RequestedProcedureDescription);
            Assert.Equal(new DateTime(2025, 2, 2, 9, 0, 0), order.PerformedDate);
            Assert.Equal("0", order.ActiveWorkFlowTaskId);
        }

        [Fact]
        public async Task SearchWithoutCriteriaWarns()
        {
            MainViewModel main = await SignedInMain();

            AssertToast(App, "warning: En az bir arama kriteri eklemeniz gerekir.", () =>
            {
                main.ClearSearchParametersCommand.Execute(null);
                main.SearchCommand.Execute(null);
            });
        }

        [Fact]
        public async Task OrderDetailsAndThumbnailsAreLoaded()
        {
            MainViewModel main = await SearchPatient(AhmetYilmaz);

            App.OnUi(() => main.ShowOrderDetails("5001"));
            AppFixture.WaitUntil(() => !main.IsGettingOrderDetailsInProgress, "the details arrived");
            CloseResultDialog();

            Order order = main.Orders.Single(o => o.ID == "5001");
            Assert.Equal("Merkez Devlet Hastanesi Radyoloji", order.Details.InstitutionName);
            Assert.Equal("Acil Servis", order.Details.RequestingDepartment);
            Assert.Equal("Baş ağrısı, bulantı", order.Details.PatientComplaints);
            Assert.Equal("R51", order.Details.PatientICD10);
            Assert.Equal(new DateTime(2024, 3, 5, 8, 10, 0), order.Details.RequestDate);
            Assert.Equal(new[] { "Aksiyel 5 mm:5", "Topogram:1" }, order.Thumbnails.Select(t => t.SeriesDescription + ":" + t.ImageCount));
            Assert.All(order.Thumbnails, t => Assert.Equal(new byte[] { 0xFF, 0xD8 }, t.Image.Take(2)));
        }

        [Fact]
        public async Task HtmlReportIsLoadedAndMarkedHtml()
        {
            MainViewModel main = await SearchPatient(AhmetYilmaz);

            App.OnUi(() => main.ShowReportDetails("5001"));
            AppFixture.WaitUntil(() => !main.IsGettingOrderReportInProgress, "the report arrived");
            CloseResultDialog();

            OrderReport report = main.Orders.Single(o => o.ID == "5001").Report;
            Assert.Equal("HTML", report.ApprovedTextFormat);
            Assert.Contains("Akut patoloji saptanmadı.", report.ApprovedText);
        }

        [Fact]
        public async Task OrderWithoutReportWarns()
        {
            MainViewModel main = await SearchPatient(AhmetYilmaz);

            AssertToast(App, "warning: İsteme ait rapor bulunmamaktadır.", () => main.ShowReportDetails("5002"));
        }

        [Fact]
        public async Task StudyLoadsWithItsSeriesAndInstances()
        {
            await Seed.SignInRadiologist(App);

            LoadStudyResponse response = await App.Resolve<APIHandler>().LoadStudy("5001", 701);

            Assert.Equal(ResponseStatus.Ok, response.Status);
            DicomStudy study = Assert.Single(response.DicomSource);
            Assert.Equal("1.2.826.0.1.3680043.10.1.701", study.StudyInstanceUID);
            Assert.Equal("Ahmet Yılmaz", study.Patient.Name);
            Assert.Equal("5001", study.OrderList.Single().ID);
            Assert.Equal(App.ServerUrl + "/viewerbackend/viewerapi/GetStudyInstances?", study.RetrieveLocationUIDList.Single());
            Assert.Equal(new[] { "Aksiyel 5 mm", "Topogram" }, study.SeriesList.Select(s => s.SeriesDescription));
            Assert.Equal(new int?[] { 1, 2, 3, 4, 5 }, study.SeriesList[0].Instances.Select(i => i.InstanceNumber));
            Assert.Single(study.SeriesList[1].Instances);
        }

        /// <summary>The first image of a series, asked for and read as SurfaceViewViewModel.DownloadAllInstances and DownloadFile do.</summary>
        [Fact]
        public async Task ImageIsDownloadedAndReadIntoADicomImage()
        {
            await Seed.SignInRadiologist(App);
            APIHandler api = App.Resolve<APIHandler>();
            DicomStudy study = (await api.LoadStudy("5003", 702)).DicomSource.Single();
            DicomSeries series = study.SeriesList[0];
            DicomInstance instance = series.Instances[0];
            string address = study.RetrieveLocationUIDList[0].Replace("GetStudyInstances", "GetStudyInstancesAsJson");
            var item = new DicomDownloadItem
            {
                Filename = instance.SOPInstanceUID,
                URL = $"{address}requestType=WADO&studyUID={study.StudyInstanceUID}&seriesUID={series.SeriesIntanceUID}&objectUID={instance.SOPInstanceUID}&contentType=application/dicom",
                InstanceNumber = instance.InstanceNumber.Value,
                StudyInstanceUID = study.StudyInstanceUID
            };

            DicomResponse response = await api.DownloadDicomAsync(item);

            Assert.NotNull(response.Data);
            DicomImage image = JsonConvert.DeserializeObject<DicomImage>(response.Data);
            image.CheckData();
            Assert.Equal(instance.SOPInstanceUID, image.ID);
            Assert.Equal(112, image.Width);
            Assert.Equal(112, image.Height);
            Assert.Equal(16, image.BitsAllocated);
            Assert.Equal(12, image.BitsStored);
            Assert.Equal(0, image.PixelRepresentation);
            Assert.Equal(PIType.MONOCHROME2, image.PhotometricInterpretation);
            Assert.Equal(112 * 112 * 2, image.Data.Length);
            Assert.True(image.Data.Distinct().Count() > 16, "the pixels vary");
            Assert.Equal(new double[] { 2048 }, image.WindowCenter);
            Assert.Equal(0.9f, image.PixelSpacing.X, 3);
        }
    }
}
