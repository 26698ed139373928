using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.Tests.Server;
using Xunit;

namespace Drasatix.Mobil.Tests.Main
{
    /// <summary>
    /// The main view model's sort orders, search-criteria rules and report warning against the
    /// server, signed in as the radiologist with the pools and worklists loaded (the phone shows
    /// its toasts).
    /// </summary>
    [Collection("App")]
    public class MainViewModelTests
    {
        private const string AhmetYilmaz = "10000000146";
        private readonly AppFixture App;

        public MainViewModelTests(AppFixture app)
        {
            App = app;
        }

        /// <summary>Signs in, starts the main view model and waits until it has set both lists anew.</summary>
        private async Task<MainViewModel> StartedMain()
        {
            await Seed.SignInRadiologist(App);
            MainViewModel main = App.Resolve<MainViewModel>();
            var changed = new ConcurrentBag<string>();
            PropertyChangedEventHandler listen = (sender, e) => changed.Add(e.PropertyName);
            main.PropertyChanged += listen;
            App.OnUi(main.Start);
            AppFixture.WaitUntil(() => changed.Contains(nameof(main.Pools)) && changed.Contains(nameof(main.Worklists)), "pools and worklists loaded");
            main.PropertyChanged -= listen;
            return main;
        }

        /// <summary>Clears the fields, fills them and searches, as the search tab does.</summary>
        private void Search(MainViewModel main, Action<MainViewModel> criteria)
        {
            App.OnUi(() =>
            {
                main.ClearSearchParametersCommand.Execute(null);
                criteria(main);
                main.SearchCommand.Execute(null);
            });
            AppFixture.WaitUntil(() => main.IsSearchFinished, "the search finished");
        }

        /// <summary>The next toast shown on the phone, after the ones shown before the action.</summary>
        private void AssertToast(string line, Action action)
        {
            App.Phone.TakeOutput();
            App.OnUi(action);
            App.Phone.WaitFor("toast " + line, AppFixture.Patience);
        }

        /// <summary>Consecutive equal keys as one: a sorted list gives each key once, in its order.</summary>
        private static string Runs(IEnumerable<string> keys)
        {
            var runs = new List<string>();
            foreach (string key in keys)
            {
                if (runs.Count == 0 || runs[runs.Count - 1] != key)
                {
                    runs.Add(key);
                }
            }
            return string.Join("|", runs);
        }

        /// <summary>
        /// All nine seed orders, first put oldest first (newest first for item 5) so that no item
        /// finds the server's order, then sorted by the dialog's item; 8 keeps the order it finds.
        /// </summary>
        [Theory]
        [InlineData(0, "patient", "Ahmet Yılmaz|Ali Rıza Arslan|Ayşe Nur Demir|Fatma Çelik|Mehmet Kaya")]
        [InlineData(1, "patient", "Mehmet Kaya|Fatma Çelik|Ayşe Nur Demir|Ali Rıza Arslan|Ahmet Yılmaz")]
        [InlineData(2, "institution", "İlçe Devlet Hastanesi|Merkez Devlet Hastanesi|Şehir Hastanesi")]
        [InlineData(3, "institution", "Şehir Hastanesi|Merkez Devlet Hastanesi|İlçe Devlet Hastanesi")]
        [InlineData(4, "id", "5007|5006|5005|5004|5002|5003|5001|5008|5009")]
        [InlineData(5, "id", "5009|5008|5001|5003|5002|5004|5005|5006|5007")]
        [InlineData(6, "procedure", "Akciğer Grafisi PA|BT Abdomen|BT Beyin (kontrastsız)|BT Toraks|Karotis Doppler US|Mamografi|MR Beyin|MR Lomber Omurga|MR Sol Diz")]
        [InlineData(7, "procedure", "MR Sol Diz|MR Lomber Omurga|MR Beyin|Mamografi|Karotis Doppler US|BT Toraks|BT Beyin (kontrastsız)|BT Abdomen|Akciğer Grafisi PA")]
        [InlineData(8, "id", "5009|5008|5001|5003|5002|5004|5005|5006|5007")]
        public async Task SortOrdersTheListByTheChosenItem(int item, string key, string expected)
        {
            MainViewModel main = await StartedMain();
            Search(main, m => m.SearchParameterStartDate = new DateTime(2023, 1, 1).ToString("d"));
            Func<Order, string> keyOf = key == "patient" ? o => o.PatientName
                : key == "institution" ? o => o.InstitutionName
                : key == "procedure" ? (Func<Order, string>)(o => o.RequestedProcedureDescription)
                : o => o.ID;

            App.OnUi(() => main.SortOrders(item == 5 ? 4 : 5));
            App.OnUi(() => main.SortOrders(item));

            Assert.Equal(9, main.Orders.Count);
            Assert.Equal(expected, Runs(main.Orders.Select(keyOf)));
            Assert.False(main.IsSortInProgress);
        }

        /// <summary>A pool or worklist name the lists don't hold (Arşiv is worklist 20, left out) is no criterion.</summary>
        [Theory]
        [InlineData("Bilinmeyen Havuz", "")]
        [InlineData("", "Arşiv")]
        public async Task UnknownPoolOrWorklistNameAloneWarnsWithoutSearching(string pool, string worklist)
        {
            MainViewModel main = await StartedMain();

            AssertToast("warning: En az bir arama kriteri eklemeniz gerekir.", () =>
            {
                main.ClearSearchParametersCommand.Execute(null);
                main.SearchParameterPool = pool;
                main.SearchParameterWorklist = worklist;
                main.SearchCommand.Execute(null);
            });
            Assert.False(main.IsSearchInProgress);
        }

        [Fact]
        public async Task OneWordNameIsRefusedForWantOfASurname()
        {
            MainViewModel main = await StartedMain();

            AssertToast("error: İsim arama için soyisim zorunldur.", () =>
            {
                main.ClearSearchParametersCommand.Execute(null);
                main.SearchParameterName = "Ahmet";
                main.SearchCommand.Execute(null);
            });
            AppFixture.WaitUntil(() => main.IsSearchFinished, "the search finished");
        }

        [Fact]
        public async Task SearchFindsTheOrdersMatchingEveryCriterion()
        {
            MainViewModel main = await StartedMain();

            // Ayşe Nur Demir has an MR in pool 2 (2024) and a CT in pool 1 (2025).
            Search(main, m =>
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

        /// <summary>The dates as the date dialogs write them into the fields.</summary>
        [Fact]
        public async Task DateRangeBoundsTheSearch()
        {
            MainViewModel main = await StartedMain();

            Search(main, m =>
            {
                m.SearchParameterStartDate = new DateTime(2024, 5, 1).ToString("d");
                m.SearchParameterEndDate = new DateTime(2024, 7, 31).ToString("d");
            });

            Assert.Equal(new[] { "5002", "5003" }, main.Orders.Select(o => o.ID));
        }

        [Fact]
        public async Task OrderWithoutReportWarns()
        {
            MainViewModel main = await StartedMain();
            Search(main, m => m.SearchParameterTCKN = AhmetYilmaz);

            AssertToast("warning: İsteme ait rapor bulunmamaktadır.", () => main.ShowReportDetails("5002"));
        }
    }
}
