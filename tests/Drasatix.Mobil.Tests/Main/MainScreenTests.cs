/*
 * Exercises the signed-in main screen end to end. Each test brings the shared app to a known state
 * through the StartTests helpers, drives the phone with text commands and asserts on the screen
 * dumps those commands return. Where a dump cannot show a value, the test reads MainViewModel from
 * the app's container instead. Search waits on the view model's finished flag before taking the
 * dump. Row cuts one result row out of a dump, and TapRowButton opens a row's swipe menu and
 * returns the dialog that the chosen button brings up.
 */
using System;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Tests.Device;
using Xunit;

namespace Drasatix.Mobil.Tests.Main
{
    /// <summary>
    /// The main screen's jobs on the phone, as a signed-in user does them: MainFragment in the
    /// container, on MainViewModel and the server.
    /// </summary>
    [Collection("App")]
    public class MainScreenTests
    {
        /// <summary>
        /// Patient numbers typed into the TCKN field to narrow a search to one patient's orders.
        /// </summary>
        private const string AhmetYilmaz = "10000000146", AyseNurDemir = "10000000214";
        private readonly AppFixture App;

        public MainScreenTests(AppFixture app)
        {
            App = app;
        }

        private MainViewModel Main
        {
            // Resolved on every read, so it is always the instance the running app uses at that
            // moment.
            get { return App.Resolve<MainViewModel>(); }
        }

        /// <summary>Fills the empty search tab by the commands, taps Ara and gives the screen once the result is in.</summary>
        private string Search(params string[] form)
        {
            StartTests.EmptySearchTab(App);
            foreach (string command in form)
            {
                App.Phone.Run(command);
            }
            App.Phone.Run("tap ButtonSearch");
            // The tap returns before the server answers. Polling the view model's flag keeps the
            // dump from catching the list half filled.
            AppFixture.WaitUntil(() => Main.IsSearchFinished, "the search finished");
            return App.Phone.Run("screen");
        }

        /// <summary>The lines of a result row on the screen.</summary>
        private static string Row(string screen, int row)
        {
            int start = screen.IndexOf("[" + row + "] SwipeHorizontalMenuLayout");
            Assert.True(start >= 0, "no row " + row + ":\n" + screen);
            // The slice ends at the row's remap button, so it holds that row's texts and
            // background but none of the next row's.
            int end = screen.IndexOf("ImageButton imageButtonListRemap", start);
            return screen.Substring(start, end - start);
        }

        /// <summary>The dialog a row's swipe-menu button opens once the server has answered (a progress dialog shows first).</summary>
        private string TapRowButton(int row, string button)
        {
            App.Phone.Run("swipe RecyclerViewOrders[" + row + "]/layoutSwipe left");
            App.Phone.Run("tap RecyclerViewOrders[" + row + "]/" + button);
            // A progress dialog shows first, and waiting for a dialog with a Tamam button skips
            // past it. The positive tap then closes the dialog, so the next button tap starts from
            // a clear screen.
            string shown = App.Phone.WaitFor("buttons: Tamam", AppFixture.Patience);
            App.Phone.Run("dialog positive");
            return shown;
        }

        /// <summary>What is shown by a command and the screen after it.</summary>
        private string After(string command)
        {
            // The command's own output carries toasts and dialogs, and the dump after it shows the
            // resulting layout, so asserts can check both.
            return App.Phone.Run(command) + App.Phone.Run("screen");
        }

        /// <summary>Taps a row of the settings menu tab.</summary>
        private string Menu(int row)
        {
            App.Phone.Run("tap fragment_main[2]");
            return App.Phone.Run("tap RecyclerViewMenu[" + row + "]");
        }

        [Fact]
        public void SearchFormTakesSuggestionsModalityTokensAndOrderedDates()
        {
            StartTests.EmptySearchTab(App);

            Assert.Contains("[2] Genel Radyoloji", App.Phone.Run("tap AutoCompleteTextViewPool"));
            App.Phone.Run("item AutoCompleteTextViewPool 2");
            // The worklist offers four entries; index 3 picks the last one.
            Assert.Contains("drop-down AutoCompleteTextViewWorklist: [0] Raporlanmamış, [1] Raporlanmış, [2] Onay Bekleyen, [3] Acil\n", App.Phone.Run("tap AutoCompleteTextViewWorklist"));
            App.Phone.Run("item AutoCompleteTextViewWorklist 3");
            App.Phone.Run("tap MultiAutoCompleteTextViewModality");
            App.Phone.Run("item MultiAutoCompleteTextViewModality 0");
            App.Phone.Run("tap MultiAutoCompleteTextViewModality");
            // Each pick appends a token followed by a comma and a space. Two picks therefore read
            // "CT, MR, " in both the field and the view model.
            App.Phone.Run("item MultiAutoCompleteTextViewModality 1");
            App.Phone.Run("tap EditTextStartDate");
            App.Phone.Run("date 2025-01-01");
            App.Phone.Run("tap EditTextEndDate");
            // An end date before the start date is refused with a warning, and so, below, is a
            // start date after the end date. The filled screen therefore still shows the accepted
            // pair.
            string endBeforeStart = App.Phone.Run("date 2024-12-01");
            App.Phone.Run("tap EditTextEndDate");
            App.Phone.Run("date 2025-12-31");
            App.Phone.Run("tap EditTextStartDate");
            string startAfterEnd = App.Phone.Run("date 2026-01-05");
            string filled = App.Phone.Run("screen");
            // These are read before clearing, to show that the picks reached the view model and
            // not just the views.
            string[] bound = { Main.SearchParameterPool, Main.SearchParameterWorklist, Main.SearchParameterModality };
            App.Phone.Run("tap ButtonClear");
            string cleared = App.Phone.Run("screen");

            Assert.Contains("toast warning: Bitiş tarihi, başlangıç tarihinden önce olamaz.", endBeforeStart);
            Assert.Contains("toast warning: Başlangıç tarihi, bitiş tarihinden sonra olamaz.", startAfterEnd);
            Assert.Contains("AutoCompleteTextViewPool \"Genel Radyoloji\"", filled);
            Assert.Contains("AutoCompleteTextViewWorklist \"Acil\"", filled);
            Assert.Contains("MultiAutoCompleteTextViewModality \"CT, MR, \"", filled);
            // Dates are formatted with the test process's current culture, so the short pattern
            // has to match what the app shows.
            Assert.Contains("EditTextStartDate \"" + new DateTime(2025, 1, 1).ToString("d") + "\"\n", filled);
            Assert.Contains("EditTextEndDate \"" + new DateTime(2025, 12, 31).ToString("d") + "\"\n", filled);
            Assert.Equal(new[] { "Genel Radyoloji", "Acil", "CT, MR, " }, bound);
            Assert.Contains("AutoCompleteTextViewPool (Havuz)", cleared);
            Assert.DoesNotContain("\"CT, MR, \"", cleared);
            Assert.Contains("EditTextStartDate (Başlangıç Tarihi)", cleared);
            Assert.Contains("TabHost fragment_main tab 0", cleared);
        }

        [Fact]
        public void SearchListsTheOrdersColouredByStateOrShowsTheEmptyView()
        {
            string found = Search("type EditTextTCKN " + AyseNurDemir);
            string none = Search("type EditTextTCKN 99999999999");

            Assert.Contains("TabHost fragment_main tab 1", found);
            // A list of rows hides the empty view. No result shows the empty view with its text,
            // hides the list settings and draws no rows.
            Assert.Contains("TextView EmptyView invisible", found);
            string first = Row(found, 0);
            // The first row, in state Bekliyor, has the yellow background, while row 1 has a green
            // one, so the colour differs with the order's state.
            Assert.Contains("LinearLayoutBackground background #FFF9C4", first);
            Assert.Contains("TextViewPatientNameText \"Ayşe Nur Demir\"", first);
            Assert.Contains("TextViewPerformedDateText \"" + new DateTime(2025, 2, 2, 9, 0, 0).ToString("g") + "\"", first);
            Assert.Contains("TextViewInstitutionNameText \"Şehir Hastanesi\"", first);
            Assert.Contains("TextViewModalityText \"CT\"", first);
            Assert.Contains("TextViewProcedureDescriptionText \"BT Abdomen\"", first);
            Assert.Contains("TextViewStateText \"Bekliyor\"", first);
            Assert.Contains("LinearLayoutBackground background #C8E6C9", Row(found, 1));
            Assert.Contains("TextView EmptyView \"Kayıt bulunamadı.\"", none);
            Assert.Contains("LinearLayout ListSettingsLayout gone", none);
            Assert.DoesNotContain("SwipeHorizontalMenuLayout", none);
        }

        [Fact]
        public void SortDialogOffersTheEightOrdersAndReordersTheRows()
        {
            string newestFirst = Search("type EditTextTCKN " + AyseNurDemir);

            string dialog = App.Phone.Run("tap ButtonSortOrders");
            // Item 7, the last of the eight, sorts by procedure description from Z to A. MR Sol
            // Diz therefore moves ahead of BT Abdomen, which the default order showed first.
            App.Phone.Run("item dialog 7");
            string sorted = App.Phone.Run("screen");

            Assert.Contains("\"Sırala\" | items: [0] Hasta ismine göre (A-Z), [1]", dialog);
            Assert.Contains(", [7] Tektik açıklamasına göre (Z-A) | buttons: İptal", dialog);
            Assert.Contains("\"BT Abdomen\"", Row(newestFirst, 0));
            Assert.Contains("\"MR Sol Diz\"", Row(sorted, 0));
            Assert.Contains("\"BT Abdomen\"", Row(sorted, 1));
            // Picking an item closes the sort dialog by itself.
            Assert.DoesNotContain("dialog:", sorted);
        }

        [Fact]
        public void DetailsButtonShowsTheOrdersDetails()
        {
            Search("type EditTextTCKN " + AhmetYilmaz);

            // Row 1 of this patient's results is the order whose details are asserted below.
            string details = TapRowButton(1, "imageButtonListDetails");

            Assert.Contains("TextViewPatientName \"Ahmet Yılmaz\"", details);
            Assert.Contains("TextViewInstitutionName \"Merkez Devlet Hastanesi Radyoloji\"", details);
            Assert.Contains("TextViewRequestedProcedureDescription \"BT Beyin (kontrastsız)\"", details);
            Assert.Contains("TextViewPatientICD \"R51\"", details);
            // The API hands on no gender ("-"), which shows as unknown.
            Assert.Contains("TextViewPatientGender \"Bilinmiyor\"", details);
            Assert.Contains("TextViewRequestDate \"" + new DateTime(2024, 3, 5, 8, 10, 0).ToString("g") + "\"", details);
            Assert.Contains("TextViewSchedulingDate \"" + new DateTime(2024, 3, 5, 9, 0, 0).ToString("g") + "\"", details);
            Assert.Contains("TextViewPatientComplaint \"Baş ağrısı, bulantı\"", details);
        }

        /// <summary>Raporlanmış lists the plain-text report of 5003 and, newer, the HTML one of 5004.</summary>
        [Fact]
        public void ReportButtonShowsHtmlAsTextAndPlainTextAsItIs()
        {
            // Worklist entry 1 is Raporlanmış, as the drop-down test lists it.
            Search("tap AutoCompleteTextViewWorklist", "item AutoCompleteTextViewWorklist 1");

            string html = TapRowButton(0, "imageButtonListReport");
            string plain = TapRowButton(1, "imageButtonListReport");

            // The HTML report reaches the text view with its markup removed, while the plain-text
            // report keeps its text as written.
            Assert.Contains("TextViewReport \"Kardiyotorasik oran normal. Sağ alt zonda minimal infiltrasyon.\"", html);
            Assert.Contains("TextViewReport \"MR Sol Diz: Medial menisküs arka boynuzunda grade 2 dejenerasyon.", plain);
        }

        [Fact]
        public void RemapRowTapAndTheFloatingButtonSwitchToTheViewer()
        {
            Search("type EditTextTCKN " + AhmetYilmaz);

            App.Phone.Run("swipe RecyclerViewOrders[0]/layoutSwipe left");
            string remap = After("tap RecyclerViewOrders[0]/imageButtonListRemap");
            string back = After("back");
            string row = After("tap RecyclerViewOrders[1]");
            App.Phone.Run("back");
            string reopened = After("tap FABPicture");
            App.Phone.Run("back");

            // viewSwitcher_main shows child 1 for the viewer and child 0 for the list. A view line
            // with no state after its name, as for FABPicture, means the view is visible.
            Assert.Contains("viewSwitcher_main showing 1", remap);
            Assert.Contains("viewSwitcher_main showing 0", back);
            Assert.Contains("FloatingActionButton FABPicture\n", back);
            Assert.Contains("viewSwitcher_main showing 1", row);
            Assert.Contains("viewSwitcher_main showing 1", reopened);
            // The phone process must still be running after switching back and forth.
            Assert.True(App.Phone.Running);
        }

        [Fact]
        public void MenuAndButtonOpenTheCallPanelAndTheMenuTheBrowserAtTheServicePages()
        {
            StartTests.SignIn(App);

            Menu(0);
            string call = App.Phone.Run("screen");
            string closed = After("back");
            App.Phone.Run("tap fragment_main[0]");
            string button = After("tap ButtonTelecon");
            App.Phone.Run("back");
            string terms = Menu(1);
            string about = Menu(2);
            string licences = Menu(3);

            // Multiline mode lets the anchors match the panel's line on its own. That line carries
            // no gone or invisible suffix while the panel shows.
            Assert.Matches(@"(?m)^ *LinearLayout layout_telecon$", call);
            Assert.Contains("LinearLayout layout_telecon gone", closed);
            Assert.Matches(@"(?m)^ *LinearLayout layout_telecon$", button);
            // Menu rows 1 to 3 hand their URL to the browser. The newline after the URL rules out
            // a longer address that merely starts the same way.
            Assert.Contains("browser: " + DrasatixConstants.URLConstants.TermsURL + "\n", terms);
            Assert.Contains("browser: " + DrasatixConstants.URLConstants.AboutURL + "\n", about);
            Assert.Contains("browser: " + DrasatixConstants.URLConstants.LicensesAndroidURL + "\n", licences);
        }

        [Fact]
        public void ClearCacheAsksThenEmptiesTheCache()
        {
            StartTests.SignIn(App);
            CacheHandler cache = App.Resolve<CacheHandler>();
            // A cached entry gives the clear something to remove and the cancel something to keep.
            cache.CacheFile("main-screen", "{}");

            string asked = Menu(4);
            App.Phone.Run("dialog negative");
            // This is checked right after cancelling, before the second request clears the cache.
            bool keptOnCancel = cache.CachedFileExists("main-screen");
            Menu(4);
            string done = App.Phone.Run("dialog positive");

            Assert.Contains("dialog: Önbelleği temizlemek emin misiniz?", asked);
            Assert.True(keptOnCancel);
            Assert.Contains("toast info: Önbellek temizleme işlemi tamamlanmıştır.", done);
            Assert.False(cache.CachedFileExists("main-screen"));
            Assert.Empty(cache.CachedFiles);
        }

        [Fact]
        public void LogOutAsksThenClearsTheTokenAndGoesBackThroughTheSplash()
        {
            StartTests.SignIn(App);

            string asked = Menu(5);
            App.Phone.Run("dialog negative");
            string stayed = App.Phone.Run("screen");
            Menu(5);
            string shown = App.Phone.Run("dialog positive");
            // The positive tap's output is joined with everything printed up to the sign-on
            // screen, so the order of the two activities can be compared.
            shown += App.Phone.WaitFor("activity LoginActivity", AppFixture.Patience);

            Assert.Contains("dialog: Çıkış yapmak istediğinizden emin misiniz?", asked);
            Assert.Contains("activity ContainerActivity", stayed);
            int splash = shown.IndexOf("activity: SplashActivity");
            Assert.True(splash >= 0 && splash < shown.IndexOf("activity: LoginActivity"), shown);
            // A fresh UserInformation loads what storage now holds, so the check reads the saved
            // token rather than a copy in memory.
            var saved = new UserInformation(App.Resolve<PlatformStorage>());
            saved.Load();
            Assert.Null(saved.UserToken);
        }

        [Fact]
        public void ProgressDialogsShowWhileTheirFlagIsSet()
        {
            StartTests.SignIn(App);
            MainViewModel main = Main;
            var flags = new Tuple<Action<bool>, string>[]
            {
                Tuple.Create<Action<bool>, string>(busy => main.IsSearchInProgress = busy, "Arama yapılıyor"),
                Tuple.Create<Action<bool>, string>(busy => main.IsSortInProgress = busy, "Sıralanıyor"),
                Tuple.Create<Action<bool>, string>(busy => main.IsGettingOrderDetailsInProgress = busy, "İstemler yükleniyor"),
                Tuple.Create<Action<bool>, string>(busy => main.IsGettingOrderReportInProgress = busy, "İstemler yükleniyor")
            };

            foreach (var flag in flags)
            {
                // Flags are set on the UI thread, where bound views react to the change. The
                // screen is dumped after each switch.
                App.OnUi(() => flag.Item1(true));
                string busy = App.Phone.Run("screen");
                App.OnUi(() => flag.Item1(false));
                string idle = App.Phone.Run("screen");

                // The last two flags share one message, so each pass checks that its own flag's
                // dialog appears and then goes away.
                Assert.Contains("dialog: " + flag.Item2 + ", lütfen bekleyiniz...", busy);
                Assert.DoesNotContain("dialog:", idle);
            }
        }
    }
}
