// Stands in for Android.Webkit: a WebView that renders nothing but fetches its pages over HTTP and offers redirects and navigations to its WebViewClient.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public enum CacheModes
    {
        NoCache = 2,
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }

        public bool DomStorageEnabled { get; set; }

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }

        public bool MediaPlaybackRequiresUserGesture { get; set; }

        public bool LoadsImagesAutomatically { get; set; }

        public CacheModes CacheMode { get; set; }
    }

    public interface IWebResourceRequest : Android.Runtime.IJavaObject
    {
        Android.Net.Uri Url { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }

        /// <summary>As on the framework, the request form defaults to the URL form.</summary>
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return ShouldOverrideUrlLoading(view, request.Url.ToString());
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
            // A hook for the app; the page is already shown.
        }
    }

    public class PermissionRequest : Java.Lang.Object
    {
        readonly string[] resources;

        internal PermissionRequest(Android.Net.Uri origin, string[] resources)
        {
            Origin = origin;
            this.resources = resources;
        }

        internal string[] Granted { get; private set; }

        public Android.Net.Uri Origin { get; }

        public string[] GetResources()
        {
            return resources;
        }

        public void Grant(string[] resources)
        {
            Granted = resources;
        }

        public void Deny()
        {
            Granted = new string[0];
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        /// <summary>By default a page's request for camera or microphone is refused.</summary>
        public virtual void OnPermissionRequest(PermissionRequest request)
        {
            request.Grant(new string[0]);
        }
    }

    public class WebView : ViewGroup
    {
        static readonly HttpClient Http = new HttpClient(new SocketsHttpHandler { AllowAutoRedirect = false, UseCookies = true, CookieContainer = new CookieContainer() });

        WebViewClient client;
        int generation;

        public WebView(Context context) : this(context, null)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
        }

        public WebSettings Settings { get; } = new WebSettings();

        internal WebChromeClient ChromeClient { get; private set; }

        internal string Url { get; private set; }

        /// <summary>"loading", the HTTP status, or the network error of the current page.</summary>
        internal string Status { get; private set; }

        internal string Title { get; private set; }

        internal string PageText { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public void SetWebChromeClient(WebChromeClient client)
        {
            ChromeClient = client;
        }

        /// <summary>Starts loading a page; redirects go to the client first, then OnPageFinished runs. A newer load cancels an older one.</summary>
        public void LoadUrl(string url)
        {
            CheckThread("WebView.LoadUrl");
            int load = ++generation;
            Url = url;
            Title = PageText = null;
            if (string.IsNullOrEmpty(url) || url == "about:blank")
            {
                Status = null;
                return;
            }
            Status = "loading";
            Task.Run(() => Fetch(url, load));
        }

        /// <summary>A navigation from the page itself (a link or form): offered to the client, loaded unless it takes it.</summary>
        internal void Navigate(string url)
        {
            if (!Offer(url))
            {
                LoadUrl(url);
            }
        }

        bool Offer(string url)
        {
            return client != null && client.ShouldOverrideUrlLoading(this, new Request(url));
        }

        async Task Fetch(string url, int load)
        {
            Looper ui = Looper.MainLooper;
            try
            {
                while (true)
                {
                    using (HttpResponseMessage response = await Http.GetAsync(url.Split('#')[0]))
                    {
                        int status = (int)response.StatusCode;
                        if (status >= 300 && status < 400 && response.Headers.Location != null)
                        {
                            System.Uri location = response.Headers.Location;
                            string next = location.IsAbsoluteUri ? location.OriginalString : new System.Uri(new System.Uri(url), location).AbsoluteUri;
                            var offered = new TaskCompletionSource<bool>();
                            ui.Post(() => offered.SetResult(load != generation || Offer(next)), 0);
                            if (await offered.Task || load != generation)
                            {
                                return;
                            }
                            url = next;
                            continue;
                        }
                        string body = await response.Content.ReadAsStringAsync();
                        ui.Post(() => Finished(load, url, status.ToString(), body), 0);
                        return;
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is UriFormatException)
            {
                ui.Post(() => Finished(load, url, "error: " + e.Message, ""), 0);
            }
        }

        void Finished(int load, string url, string status, string body)
        {
            if (load != generation)
            {
                return;
            }
            Url = url;
            Status = status;
            Title = WebUtility.HtmlDecode(Regex.Match(body, "<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value.Trim());
            var forms = Regex.Matches(body, "<form[^>]*action=\"([^\"]*)\"(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase)
                .Select(form => "form " + form.Groups[1].Value + " (" + string.Join(", ", Regex.Matches(form.Groups[2].Value, "name=\"([^\"]*)\"").Select(m => m.Groups[1].Value)) + ")");
            string text = Android.Text.Html.FromHtml(Regex.Replace(body, "<title>.*?</title>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase)).ToString().Replace('\n', ' ');
            PageText = string.Join(" ", new[] { text.Length > 160 ? text.Substring(0, 160) + "…" : text }.Concat(forms)).Trim();
            client?.OnPageFinished(this, url);
        }

        public void ClearCache(bool includeDiskFiles)
        {
            // Pages are fetched afresh on every load; the stand-in keeps no cache to clear.
        }

        public void ClearView()
        {
            CheckThread("WebView.ClearView");
            Title = PageText = null;
        }

        public void ClearFormData()
        {
            // Pages are not rendered, so no form input is kept for autofill.
        }

        public void ClearHistory()
        {
            // The device has no back or forward in a page, so no list of visited pages is kept.
        }

        public void ClearMatches()
        {
            // No find-in-page runs on an unrendered page.
        }

        public void ClearSslPreferences()
        {
            // Certificate errors are not answered by the user here, so no choices are remembered.
        }

        sealed class Request : Java.Lang.Object, IWebResourceRequest
        {
            public Request(string url)
            {
                Url = Android.Net.Uri.Parse(url);
            }

            public Android.Net.Uri Url { get; }
        }
    }
}
