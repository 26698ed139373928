/*
 * Shows a single sign-on login page in a WebView and reports what happens there to a
 * LoginViewModel. OnCreate picks the orientation and loads the login URL. BindMVVM gets the view
 * model and attaches DrasatixWebViewClient, which passes every URL the page navigates to into the
 * view model. The SSO button and TokenReceieved both use LoginVM, so BindMVVM must have run before
 * either is used.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using GalaSoft.MvvmLight.Views;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Android.OS;
using Android.Widget;
using Android.Support.Design.Button;
using Drasatix.Mobil.Platform;
using Android.Webkit;

namespace Drasatix.Mobil
{
    /// <summary>
    /// With ConfigChanges.ScreenSize declared, a screen-size change calls OnConfigurationChanged
    /// instead of recreating the activity.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Locked, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LoginActivity : AppCompatActivityBase
    {
        /// <summary>
        /// Stays null until BindMVVM assigns it.
        /// </summary>
        LoginViewModel LoginVM;

        MaterialButton ButtonSSO;
        ProgressDialogDisplayer ProgressDisplayer;
        WebView WebViewLoginSSO;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The istelevision resource flag decides the orientation: landscape when true,
            // portrait otherwise.
            if (Resources.GetBoolean(Resource.Boolean.istelevision))
            {
                RequestedOrientation = ScreenOrientation.Landscape;

            }
            else
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }

            SetContentView(Resource.Layout.Activity_LoginPage);

            ButtonSSO = FindViewById<MaterialButton>(Resource.Id.ButtonSSO);
            WebViewLoginSSO = FindViewById<WebView>(Resource.Id.WebViewLoginSSO);

            // The cache is cleared, and JavaScript and DOM storage are switched on, before the
            // first load of the login page.
            WebViewLoginSSO.ClearCache(true);
            WebViewLoginSSO.Settings.JavaScriptEnabled = true;
            WebViewLoginSSO.Settings.DomStorageEnabled = true;
            WebViewLoginSSO.SetWebChromeClient(new WebChromeClient());
            WebViewLoginSSO.Visibility = Android.Views.ViewStates.Visible;
            WebViewLoginSSO.LoadUrl(DrasatixConstants.URLConstants.LoginSSOURL);

            ButtonSSO.Click += ButtonSSO_Click;

            // TokenReceieved uses this displayer, so it must be created before a token can arrive.
            ProgressDisplayer = new ProgressDialogDisplayer(this, Resources.GetString(Resource.String.LogginProgress));
        }

        /// <summary>
        /// Clears the web view's cache, history, form data and SSL choices, reloads the login page
        /// and notifies the view model again.
        /// </summary>
        private void ButtonSSO_Click(object sender, EventArgs e)
        {
            WebViewLoginSSO.ClearView();
            WebViewLoginSSO.ClearAnimation();
            WebViewLoginSSO.ClearCache(true);
            WebViewLoginSSO.ClearDisappearingChildren();
            WebViewLoginSSO.ClearFocus();
            WebViewLoginSSO.ClearFormData();
            WebViewLoginSSO.ClearHistory();
            WebViewLoginSSO.ClearMatches();
            WebViewLoginSSO.ClearSslPreferences();
            WebViewLoginSSO.LoadUrl(DrasatixConstants.URLConstants.LoginSSOURL);
            LoginVM.SendLoginSSOMessage();
        }

        public void TokenReceieved(string token)
        {
            // The dialog is shown through the UI thread, but LoginVM.TokenReceieved runs on the
            // calling thread and may start before the dialog appears.
            RunOnUiThread(() =>
            {
                ProgressDisplayer.IsVisible = true;
            });
            LoginVM.TokenReceieved(token);
        }

        protected override void BindMVVM()
        {
            LoginVM = DrasatixApplication.Resolve<LoginViewModel>();

            WebViewLoginSSO.SetWebViewClient(new DrasatixWebViewClient(LoginVM));

            // The SSO message is sent first, and then the view model is reset.
            LoginVM.SendLoginSSOMessage();
            LoginVM.Reset();
        }

        /// <summary>
        /// Applies the same orientation choice as OnCreate.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            if (Resources.GetBoolean(Resource.Boolean.istelevision))
            {
                RequestedOrientation = ScreenOrientation.Landscape;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
        }
    }

    public class DrasatixWebViewClient : WebViewClient
    {
        LoginViewModel LoginVM;

        public DrasatixWebViewClient(LoginViewModel loginVM)
        {
            LoginVM = loginVM;
        }

        /// <summary>
        /// Reports each navigation URL to the view model, then loads that URL in the same WebView.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var url = request.Url.ToString();

            LoginVM.NewLoginSSO(url);

            view.LoadUrl(url);

            // Returning true tells the WebView that the load started explicitly above is the only
            // one, so the request is not sent twice.
            return true;
        }
    }
}
