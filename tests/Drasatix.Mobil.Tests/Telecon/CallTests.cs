/*
 * CallPhones is a class fixture: the first test to need it starts two phone processes and signs
 * them in, and every later test of the class reuses them until the class ends. CallTests drives
 * both phones with text commands (Send) and waits on their screen dumps (WaitFor, Until), checking
 * the hub-backed call panel (listing, calling, rejecting, accepting, sharing a study, a duplicate
 * sign-in, a missing token) and the WebSocket status switch list. Because the phones outlive each
 * test, most tests end by hanging up, answering dialogs or switching the status off, so that the
 * next test starts from a closed call and an offline switch.
 */
using System;
using System.Net.WebSockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Tests.Viewer;
using Xunit;

namespace Drasatix.Mobil.Tests.Telecon
{
    /// <summary>The two phones of the calls, each in its own process, started together on first use and signed in.</summary>
    public sealed class CallPhones : IDisposable
    {
        public PhoneProcess Radiologist { get; private set; }
        public PhoneProcess Consultant { get; private set; }

        public CallPhones SignedIn(AppFixture app)
        {
            // xUnit builds a new CallTests for each test and each constructor calls this, so the
            // null check makes the phones start and sign in once per class.
            if (Radiologist == null)
            {
                Radiologist = new PhoneProcess();
                Consultant = new PhoneProcess();
                Radiologist.SignIn(app, "radyolog@drasatix.test", "Radyo.2024");
                Consultant.SignIn(app, "konsultan@drasatix.test", "Konsul.2024");
            }
            return this;
        }

        public void Dispose()
        {
            Radiologist?.Dispose();
            Consultant?.Dispose();
        }
    }

    /// <summary>
    /// Teleconsultation between two phones against the test's server: the radiologist (Dr. Elif
    /// Aydın, speciality Radyoloji) and the consultant (Dr. Zeynep Koç, Radyoloji and Nükleer
    /// Tıp). The call panel talks to the SignalR hub, the status switch to the raw WebSocket.
    /// </summary>
    [Collection("App")]
    public class CallTests : IClassFixture<CallPhones>
    {
        /// <summary>
        /// Opens the third main tab, then the first menu item, which opens the call panel.
        /// </summary>
        private static readonly string[] OpenPanel = { "tap fragment_main[2]", "tap RecyclerViewMenu[0]" };
        private readonly AppFixture App;
        private readonly PhoneProcess Radiologist;
        private readonly PhoneProcess Consultant;

        public CallTests(AppFixture app, CallPhones phones)
        {
            App = app;
            // SignedIn must run before the properties are read; until its first call they are
            // null.
            phones.SignedIn(app);
            Radiologist = phones.Radiologist;
            Consultant = phones.Consultant;
        }

        /// <summary>
        /// Opens the call panel from the settings item (Telekonsültasyon) on both phones and waits
        /// until each lists the other. The tap shows "connecting" until an online list comes, so a
        /// list kept from before is not taken.
        /// </summary>
        private void OpenPanels()
        {
            Radiologist.Send(OpenPanel);
            Consultant.Send(OpenPanel);
            // Both panels are opened before either wait, so the two phones connect at the same
            // time.
            Listed(Radiologist, "Dr. Zeynep Koç");
            Listed(Consultant, "Dr. Elif Aydın");
        }

        private static void Listed(PhoneProcess phone, string user)
        {
            phone.Until(shown =>
            {
                // Only the newest screen dump counts, so an earlier dump that listed the user
                // cannot satisfy the wait.
                string screen = shown.Substring(shown.LastIndexOf("> screen"));
                // The user must be listed and the connecting message gone from that same dump.
                return screen.Contains("user_username \"" + user + "\"") && !screen.Contains("Bağlantı Kuruluyor");
            }, user + " listed");
        }

        /// <summary>The radiologist calls the consultant under Radyoloji, she accepts; the room URL both load.</summary>
        private string EstablishCall()
        {
            OpenPanels();
            // Specialities are listed in order, so index 1 is Radyoloji, the second of the two the
            // other test finds; user_list[0] is the consultant.
            Radiologist.Send("tap recyclerView_specialities[1]/user_list[0]");
            Consultant.WaitFor("dialog: Dr. Elif Aydın sizi arıyor (Radyoloji).");
            Consultant.Send("dialog positive");
            string shown = Radiologist.WaitFor("SXKWebView webview_telecon url " + App.ServerUrl + "/room/");
            // Takes the whole URL after "url " up to the next space, so tests can match the same
            // room on the consultant's phone.
            return Regex.Match(shown, "webview_telecon url (\\S+)").Groups[1].Value;
        }

        /// <summary>The radiologist's close button hangs up; both are told, and the alerts are answered.</summary>
        private void HangUp()
        {
            // Both phones must confirm their dialog, or it stays open for the next test.
            Radiologist.Send("tap button_close_telecon");
            Radiologist.WaitFor("dialog: Dr. Elif Aydın görüşmeyi sonlandırdı.");
            Consultant.WaitFor("dialog: Dr. Elif Aydın görüşmeyi sonlandırdı.");
            Radiologist.Send("dialog positive");
            Consultant.Send("dialog positive");
        }

        [Fact]
        public void ThePanelListsTheOtherOnlineUserUnderEachOfItsSpecialities()
        {
            OpenPanels();

            string shown = Radiologist.Screen();
            foreach (string speciality in new[] { "Nükleer Tıp", "Radyoloji" })
            {
                // For each speciality the consultant must follow its user_list directly and be
                // shown online; only whitespace may come between.
                Assert.Matches("specialityName \"" + speciality + "\"\\s+RecyclerView user_list\\s+"
                    + "TextView user_username \"Dr. Zeynep Koç\"\\s+TextView user_state \"Çevrimiçi\"", shown);
            }
            Assert.DoesNotContain("Dr. Elif Aydın", shown);
            Assert.Contains("Switch status_switch off", shown);

            // Closed outside a call, the panel goes offline: the other list loses the user.
            Radiologist.Send("tap button_close_telecon");
            Radiologist.WaitFor("LinearLayout layout_telecon gone");
            Consultant.WaitFor("textView_signaling_message \"Aktif kullanıcı bulunmadı.\"");
        }

        [Fact]
        public void ARejectedCallIsToldToTheCaller()
        {
            OpenPanels();

            Radiologist.Send("tap recyclerView_specialities[1]/user_list[0]");
            Radiologist.WaitFor("textView_signaling_message \"Dr. Zeynep Koç aranıyor...\"");
            Consultant.WaitFor("dialog: Dr. Elif Aydın sizi arıyor (Radyoloji). | buttons: Kabul et, Reddet");
            Consultant.Send("dialog negative");

            string shown = Radiologist.WaitFor("dialog: Dr. Zeynep Koç aramayı reddetti.");
            Assert.Contains("SXKWebView webview_telecon gone", shown);
            Radiologist.Send("dialog positive");
        }

        [Fact]
        public void AnAcceptedCallLoadsTheRoomOnBothAndClosingThePanelHangsUp()
        {
            string room = EstablishCall();

            string mine = Radiologist.Screen();
            Assert.Contains("LinearLayout layout_telecon_list gone", mine);
            // The newline right after the name means the caller's share button has no visibility
            // suffix, so it is shown; the callee's is invisible.
            Assert.Contains("ImageButton button_share_screen\n", mine);
            // The "(200)" suffix shows the consultant's web view loaded the same room
            // successfully.
            string theirs = Consultant.WaitFor("SXKWebView webview_telecon url " + room + " (200)");
            Assert.Contains("ImageButton button_share_screen invisible", theirs);

            HangUp();
            // The list shows again with no visibility suffix while the web view is gone.
            Radiologist.WaitFor("LinearLayout layout_telecon_list\n", "SXKWebView webview_telecon gone");
            Consultant.WaitFor("LinearLayout layout_telecon_list\n", "SXKWebView webview_telecon gone");
        }

        [Fact]
        public void AStudySharedDuringACallOpensOnTheOtherPhoneAndFollowsItsImageAndMeasurement()
        {
            EstablishCall();
            // Searches the first pool from the search tab; Row then finds the CT order's index in
            // that dump.
            Radiologist.Send("tap fragment_main[0]", "tap AutoCompleteTextViewPool", "item AutoCompleteTextViewPool 0", "tap ButtonSearch");
            string orders = Radiologist.WaitFor("\"" + ViewerTests.OrderCT + "\"");
            Radiologist.Send("tap RecyclerViewOrders[" + ViewerTests.Row(orders, ViewerTests.OrderCT) + "]");
            Radiologist.WaitFor("TextViewImageIndex \"Image # 1/5\"");
            // In the viewer the panel minimizes to the floating button and comes back from it.
            Radiologist.Send("tap button_minimize_telecon");
            Radiologist.WaitFor("LinearLayout layout_telecon gone\n  FloatingActionButton button_maximize_telecon\n");
            Radiologist.Send("tap button_maximize_telecon");
            Radiologist.WaitFor("LinearLayout layout_telecon\n");

            Radiologist.Send("tap button_share_screen");
            Radiologist.WaitFor("> tap button_share_screen");
            // Sharing resends after 2 s; waiting out 2.3 s before looking for image 1/5 makes the
            // wait see the reload after the resend, not the first load.
            DateTime resent = DateTime.UtcNow.AddSeconds(2.3);
            Consultant.WaitFor("viewSwitcher_main showing 1", "thumb_caption \"Aksiyel 5 mm\"");
            // Sharing sends the series again after 2 s (the app's timer), which reloads it there.
            TimeSpan rest = resent - DateTime.UtcNow;
            if (rest > TimeSpan.Zero)
            {
                Thread.Sleep(rest);
            }
            Consultant.WaitFor("TextViewImageIndex \"Image # 1/5\"");

            Radiologist.Send("tap ButtonNextImage");
            Consultant.WaitFor("TextViewImageIndex \"Image # 2/5\"");
            Radiologist.Send("tap SwitchMeasure", "drag SurfaceView 300 600 700 900");
            // The regex takes the drawn line with its millimetre text, which must then appear
            // unchanged in the consultant's dump.
            string length = Regex.Match(Radiologist.WaitFor(" mm\""), "SurfaceView drawn: line [^\n]*text \"[0-9.]+ mm\"").Value;
            Assert.NotEmpty(length);
            Consultant.WaitFor(length);

            HangUp();
            // Hanging up takes both viewers back to the first view.
            Consultant.WaitFor("viewSwitcher_main showing 0");
            Radiologist.WaitFor("viewSwitcher_main showing 0");
        }

        [Fact]
        public void ASecondSignInOfTheSameUserForcesTheFirstOff()
        {
            OpenPanels();

            // The disposal ends the third process after the test; its panel sign-in as the same
            // user drops the first phone's connection.
            using (var again = new PhoneProcess())
            {
                again.SignIn(App, "radyolog@drasatix.test", "Radyo.2024");
                again.Send(OpenPanel);
                Radiologist.WaitFor("textView_signaling_message \"Bağlantı Kurulamadı.\"");
                again.WaitFor("user_username \"Dr. Zeynep Koç\"");
            }
        }

        [Fact]
        public void TheStatusSwitchListsTheSignedInUsersAndSwitchingOffEmptiesTheList()
        {
            OpenPanels();

            // Each list shows the other as "user: specialities", taken from the socket, not the
            // hub.
            Radiologist.Send("tap status_switch");
            Consultant.Send("tap status_switch");
            Radiologist.WaitFor("ListView lst_telecon\n        [0] TextView \"konsultan@drasatix.test: Kas-İskelet\"");
            Consultant.WaitFor("ListView lst_telecon\n        [0] TextView \"radyolog@drasatix.test: Nöroradyoloji, Toraks\"");

            Consultant.Send("tap status_switch");
            // The list with no entries is followed directly by the web view in the dump.
            Consultant.WaitFor("Switch status_switch off", "ListView lst_telecon\n    SXKWebView");
            // Switching off closes the socket, so the other phone's list loses the user.
            Radiologist.WaitFor("ListView lst_telecon\n    SXKWebView");
            Radiologist.Send("tap status_switch");
            Radiologist.WaitFor("Switch status_switch off");
        }

        /// <summary>A list longer than the socket's 4 KB buffer comes in parts and is read whole.</summary>
        [Fact]
        public async Task AUserNameLongerThanTheSocketBufferIsListedWhole()
        {
            OpenPanels();
            Radiologist.Send("tap status_switch");
            Radiologist.WaitFor("Switch status_switch on");
            // 5000 characters plus the domain exceed the 4 KB buffer, so the list arrives in
            // several reads; the ": -" suffix shows no specialities.
            string name = new string('a', 5000) + "@drasatix.test";

            using (var peer = new ClientWebSocket())
            {
                await peer.ConnectAsync(new Uri(DrasatixConstants.URLConstants.TeleconsultationSocketURL + name), CancellationToken.None);
                Radiologist.WaitFor("[0] TextView \"" + name + ": -\"");
            }
            Radiologist.Send("tap status_switch");
            Radiologist.WaitFor("Switch status_switch off");
        }

        /// <summary>Signing out ends the container screen and its socket: the other list loses the user.</summary>
        [Fact]
        public void SigningOutWhileOnlineTakesTheUserOffTheOthersList()
        {
            OpenPanels();
            Consultant.Send("tap status_switch");
            Consultant.WaitFor("Switch status_switch on");
            Radiologist.Send("tap status_switch");
            Radiologist.WaitFor("[0] TextView \"konsultan@drasatix.test: Kas-İskelet\"");

            // Closes the panel, opens the third tab, taps the sixth menu item and confirms, which
            // signs out.
            Consultant.Send("tap button_close_telecon", "tap fragment_main[2]", "tap RecyclerViewMenu[5]", "dialog positive");
            Consultant.WaitFor("activity: LoginActivity");
            Radiologist.WaitFor("ListView lst_telecon\n    SXKWebView");

            Radiologist.Send("tap status_switch");
            Radiologist.WaitFor("Switch status_switch off");
            // Signs the consultant back in through the sign-on web view so later tests find her
            // signed in; the camera request is denied.
            Consultant.Send("navigate WebViewLoginSSO " + App.ServerUrl + "/viewer/signon?username=konsultan@drasatix.test&password=Konsul.2024");
            Consultant.WaitFor("permission request: android.permission.CAMERA");
            Consultant.Send("deny");
        }

        /// <summary>Without a token the hub refuses the panel's connection, and the panel says so instead of connecting on.</summary>
        [Fact]
        public void APanelWithoutATokenTellsTheConnectionFailed()
        {
            // The UserInformation is new and never loaded, so the view model has no token to give
            // the hub.
            var container = new ContainerViewModel(null, App.Resolve<APIHandler>(), new UserInformation(App.Resolve<PlatformStorage>()), App.Resolve<PlatformDetailsRetriever>());

            // StartTelecon runs before OpenTelecon, the same order the panel uses.
            container.StartTelecon();
            container.OpenTelecon();

            AppFixture.WaitUntil(() => container.TeleconMessage == "Bağlantı Kurulamadı.", "the refused connection is told");
        }

        [Fact]
        public void AnAcceptedConferenceRequestLoadsTheRoomOnBothUntilClosed()
        {
            OpenPanels();
            Consultant.Send("tap status_switch");
            Consultant.WaitFor("Switch status_switch on");
            Radiologist.Send("tap status_switch");
            Radiologist.WaitFor("[0] TextView \"konsultan@drasatix.test: Kas-İskelet\"");

            // Tapping the list entry sends a conference request over the socket.
            Radiologist.Send("tap lst_telecon[0]");
            Consultant.WaitFor("dialog: \"Dikkat\" | radyolog@drasatix.test adlı kullanıcı sizinle görüşmek istiyor. | buttons: Reddet, Kabul Et");
            // The neutral button is the one that accepts; the room loading on both phones below
            // shows the request was accepted.
            Consultant.Send("dialog neutral");

            string shown = Radiologist.WaitFor("WebView webview_teleconsultation url " + App.ServerUrl + "/room/", "Button button_closejitsi \"Görüşmeyi Kapat\"");
            string room = Regex.Match(shown, "webview_teleconsultation url (\\S+)").Groups[1].Value;
            // The consultant's web view loads the radiologist's room URL with status 200 and hides
            // its message layout.
            Consultant.WaitFor("WebView webview_teleconsultation url " + room + " (200)", "LinearLayout layout_telecon_message gone");

            Radiologist.Send("tap button_closejitsi");
            // Closing blanks the radiologist's web view; the consultant closes hers and both
            // switches go off for the next test.
            Radiologist.WaitFor("Button button_closejitsi gone", "WebView webview_teleconsultation url about:blank ()");
            Consultant.Send("tap button_closejitsi", "tap status_switch");
            Radiologist.Send("tap status_switch");
            Consultant.WaitFor("Switch status_switch off");
            Radiologist.WaitFor("Switch status_switch off");
        }
    }
}
