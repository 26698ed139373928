/*
 * Configures a WebView with JavaScript, autoplaying media and no caching, and keeps every
 * navigation inside the same view. It lets the user drag an optional parent view around by
 * dragging the page. SXKWebClient loads each requested link in the view itself. SXKWebChromeClient
 * handles the page's permission requests through a dialog, which needs the context to be an
 * Activity.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;

namespace Drasatix.Mobil.UI
{
#pragma warning disable 67
    [Register("com.simplex.SXKWebView")]
    public class SXKWebView : WebView, INotifyPropertyChanged
    {
        /// <summary>
        /// The view group that drag gestures move; while null, drags only reach the WebView itself.
        /// </summary>
        public ViewGroup MovingParent;
        /// <summary>
        /// Drag state: the First values hold the last touch position in screen coordinates, and the
        /// Last values hold the most recent step.
        /// </summary>
        bool IsDragging;
        float FirstDragX;
        float FirstDragY;
        float LastDragX;
        float LastDragY;

        public event PropertyChangedEventHandler PropertyChanged;

        public SXKWebView(Context context) : base(context)
        {
            Initialize();
        }

        public SXKWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            SXKWebChromeClient chromeClient = new SXKWebChromeClient(this.Context);
            SXKWebClient websClient = new SXKWebClient();
            this.SetWebChromeClient(chromeClient);
            this.SetWebViewClient(websClient);
            // Settings applies to this view alone, so these choices do not affect other WebViews.
            ConfigureWebSettings(Settings);
        }

        private void ConfigureWebSettings(WebSettings settings)
        {
            settings.JavaScriptEnabled = true;
            settings.JavaScriptCanOpenWindowsAutomatically = true;
            // Lets audio and video start without a tap, which pages that open camera or microphone
            // streams may rely on.
            settings.MediaPlaybackRequiresUserGesture = false;
            settings.LoadsImagesAutomatically = true;
            // NoCache makes each load fetch from the network rather than from stored copies.
            settings.CacheMode = CacheModes.NoCache;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    IsDragging = true;
                    // Raw coordinates are screen positions. Moving the parent does not shift them
                    // the way view-relative coordinates would shift.
                    FirstDragX = e.RawX;
                    FirstDragY = e.RawY;
                    break;
                case MotionEventActions.Move:
                    if (IsDragging)
                    {
                        // The step is the previous position minus the current one. A finger moving
                        // from RawX 100 to 130 gives -30, and the parent's X then grows by 30,
                        // following the finger.
                        LastDragX = FirstDragX - e.RawX;
                        LastDragY = FirstDragY - e.RawY;
                        // Storing the current position makes each Move apply only the distance
                        // since the last event, not the total since Down.
                        FirstDragX = e.RawX;
                        FirstDragY = e.RawY;

                        if(MovingParent != null)
                        {
                            MovingParent.SetY(MovingParent.GetY() - LastDragY);
                            MovingParent.SetX(MovingParent.GetX() - LastDragX);
                        }
                    }
                    break;
                case MotionEventActions.Up:
                    IsDragging = false;
                    break;
            }
            // The event still goes to the WebView, so the page scrolls and receives taps while its
            // parent is dragged.
            return base.OnTouchEvent(e);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

    }

    public class SXKWebClient : WebViewClient
    {
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // Loading the URL here and returning true keeps every link inside this WebView instead
            // of passing it to another app.
            view.LoadUrl(request.Url.ToString());
            return true;
        }

        /// <summary>
        /// This older overload is used by Android versions that predate request objects, and it
        /// behaves the same.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            view.LoadUrl(url);
            return true;
        }
    }

    public class SXKWebChromeClient : WebChromeClient
    {
        Android.Content.Context Context;
        public SXKWebChromeClient(Android.Content.Context context)
        {
            Context = context;
        }

        /// <summary>
        /// The user is shown the page's origin and decides; nothing is granted unasked.
        /// </summary>
        public override void OnPermissionRequest(PermissionRequest request)
        {
            (Context as Android.App.Activity).RunOnUiThread(() =>
            {
                // Accepting grants every resource the page asked for, as returned by GetResources,
                // and rejecting denies the request.
                new Android.App.AlertDialog.Builder(Context)
                    .SetMessage(request.Origin + " kamera ve mikrofonunuzu kullanmak istiyor.")
                    .SetPositiveButton("Kabul Et", (s, e) => request.Grant(request.GetResources()))
                    .SetNegativeButton("Reddet", (s, e) => request.Deny())
                    .Show();
            });
        }
    }
}
