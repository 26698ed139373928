using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.Common.Models;
using Xunit;

namespace Drasatix.Mobil.Tests.Server
{
    /// <summary>
    /// The order jobs as the main screen's view model runs them (its messages are toasts on the
    /// phone), signed in as the radiologist.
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
        public async Task OrderWithoutReportWarns()
        {
            MainViewModel main = await SearchPatient(AhmetYilmaz);

            AssertToast(App, "warning: İsteme ait rapor bulunmamaktadır.", () => main.ShowReportDetails("5002"));
        }
    }
}
