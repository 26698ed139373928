/*
 * Walks through the app's start on the phone using the shared fixture. It covers SSO sign-on in
 * the web view against the in-process server, a wrong password, and an Android 8 device run in its
 * own process. The static helpers bring the shared app to a known state, whatever an earlier test
 * left behind: the sign-on screen, signed in, an empty search tab, or the first pool searched.
 * Other test classes call these helpers too.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Drasatix.Mobil.Tests.Device
{
    /// <summary>
    /// The start of the app on the phone, as a user goes through it: the splash, the sign-on page
    /// and the container screen.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        private readonly AppFixture App;

        public StartTests(AppFixture app)
        {
            App = app;
        }

        /// <summary>Back to the sign-on screen, by the settings menu's log out when signed in.</summary>
        internal static void ToSignOn(AppFixture app)
        {
            // The screen dump names the current activity. Only a signed-in session needs logging
            // out, which goes through row 5 of the menu on main tab 2 and is confirmed in its
            // dialog.
            if (app.Phone.Run("screen").Contains("activity ContainerActivity"))
            {
                app.Phone.Run("tap fragment_main[2]");
                app.Phone.Run("tap RecyclerViewMenu[5]");
                app.Phone.Run("dialog positive");
            }
            app.Phone.WaitFor("activity LoginActivity", AppFixture.Patience);
            app.Phone.TakeOutput();
        }

        internal static string SignOn(AppFixture app, string password)
        {
            // The server's sign-on page takes the credentials in the query string. What Run
            // returns may already hold the result, such as the error toast.
            return app.Phone.Run("navigate WebViewLoginSSO " + app.ServerUrl + "/viewer/signon?username=radyolog@drasatix.test&password=" + password);
        }

        /// <summary>Signs in by SSO unless the container screen is already open.</summary>
        internal static void SignIn(AppFixture app)
        {
            if (!app.Phone.Run("screen").Contains("activity ContainerActivity"))
            {
                ToSignOn(app);
                SignOn(app, "Radyo.2024");
                app.Phone.WaitFor("activity ContainerActivity", AppFixture.Patience);
                // Answers the prompt that comes up once the container opens with deny, as the SSO
                // test does.
                app.Phone.Run("deny");
            }
            app.Phone.TakeOutput();
        }

        /// <summary>Signed in, on the search tab with empty fields.</summary>
        internal static void EmptySearchTab(AppFixture app)
        {
            SignIn(app);
            app.Phone.Run("tap fragment_main[0]");
            // Tab 0 is the search tab. Clearing it empties whatever an earlier test typed there.
            app.Phone.Run("tap ButtonClear");
        }

        /// <summary>Signed in, searches the first pool from an emptied search tab.</summary>
        internal static void SearchFirstPool(AppFixture app)
        {
            EmptySearchTab(app);
            app.Phone.Run("tap AutoCompleteTextViewPool");
            app.Phone.Run("item AutoCompleteTextViewPool 0");
            app.Phone.Run("tap ButtonSearch");
        }

        [Fact]
        public void SignOnBySsoOpensTheMainScreenWithThePools()
        {
            ToSignOn(App);
            // A navigation inside the sign-on page asks for the page once.
            using (var pages = new PageServer(request => "<html><body>Ortak Giriş Noktası</body></html>"))
            {
                App.Phone.Run("navigate WebViewLoginSSO " + pages.Url + "giris");
                App.Phone.WaitFor("WebViewLoginSSO url " + pages.Url + "giris (200)", AppFixture.Patience);
                // The short pause gives any repeated load time to reach the page server. Only then
                // does a count of one show that the navigation asked for the page once.
                Thread.Sleep(200);
                Assert.Equal(1, pages.Requests);
            }

            SignOn(App, "Radyo.2024");

            App.Phone.WaitFor("activity ContainerActivity", AppFixture.Patience);
            App.Phone.Run("deny");
            App.Phone.Run("tap fragment_main[0]");
            Assert.Contains("Genel Radyoloji", App.Phone.Run("tap AutoCompleteTextViewPool"));
        }

        [Fact]
        public void WrongPasswordStaysOnTheSignOnScreenWithItsToast()
        {
            ToSignOn(App);

            string shown = SignOn(App, "yanlis");

            string toast = "toast error: E-Posta Adresi veya Şifre yanlış";
            // The toast may already be in the sign-on command's output or may only come later, so
            // the test waits only when it is missing.
            Assert.Contains(toast, shown.Contains(toast) ? shown : App.Phone.WaitFor(toast, AppFixture.Patience));
            Assert.Contains("activity LoginActivity", App.Phone.Run("screen"));
        }

        [Fact]
        public void AnAndroid8PhoneEndsTheAppAtTheSplash()
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Device.dll"));
            start.ArgumentList.Add("--android");
            start.ArgumentList.Add("8");
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(Path.Combine(Path.GetTempPath(), "drasatix-android8-" + Guid.NewGuid().ToString("N")));
            start.Environment["DRASATIX_SERVER"] = App.ServerUrl;

            using (Process phone = Process.Start(start))
            {
                // Closing stdin sends the device no commands. ReadToEnd returns only once the
                // process closes its output, so the 60 second wait is just a backstop.
                phone.StandardInput.Close();
                string output = phone.StandardOutput.ReadToEnd();
                Assert.True(phone.WaitForExit(60000));
                Assert.Contains("process ended", output);
                // The app must end before it ever reaches the sign-on screen.
                Assert.DoesNotContain("LoginActivity", output);
            }
        }
    }
}
