/*
 * Provides a RelativeLayout that inflates the viewer layout and exposes its child views. Those
 * children are a surface view, state and loading texts, a progress bar, navigation, play, clear
 * and reset buttons, and an image index label. Every child reference is a property that raises
 * PropertyChanged only when its value really changes, so bindings can follow them. Touches on the
 * inner surface are re-raised as OnLayoutTouched with this layout as sender. IsActive draws a
 * border around the whole layout, and PlayButtonChanged swaps the play button's icon. The host
 * must call OnResume and OnPause from its own lifecycle so that they reach the surface view.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Drasatix.Mobil.Platform;

namespace Drasatix.Mobil.GLES
{
#pragma warning disable 67
    /// <summary>
    /// The Register name gives the class a fixed Java name, so XML layouts can refer to it as
    /// com.simplex.SXKSurfaceLayout.
    /// </summary>
    [Register("com.simplex.SXKSurfaceLayout")]
    public class SXKSurfaceLayout : RelativeLayout, INotifyPropertyChanged
    {
        ViewGroup PrivateDownloadingLayout;
        public ViewGroup DownloadingLayout
        {
            get { return PrivateDownloadingLayout; }
            set
            {
                // Equal references return early, so setting the same view again raises no
                // PropertyChanged.
                if (object.Equals(PrivateDownloadingLayout, value))
                    return;
                PrivateDownloadingLayout = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DownloadingLayout)));
            }
        }

        ProgressBar PrivateCircularProgressBar;
        public ProgressBar CircularProgressBar
        {
            get { return PrivateCircularProgressBar; }
            set
            {
                if (object.Equals(PrivateCircularProgressBar, value))
                    return;
                PrivateCircularProgressBar = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CircularProgressBar)));
            }
        }

        TextView PrivateTextViewState;
        public TextView TextViewState
        {
            get { return PrivateTextViewState; }
            set
            {
                if (object.Equals(PrivateTextViewState, value))
                    return;
                PrivateTextViewState = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TextViewState)));
            }
        }

        TextView PrivateTextViewLoading;
        public TextView TextViewLoading
        {
            get { return PrivateTextViewLoading; }
            set
            {
                if (object.Equals(PrivateTextViewLoading, value))
                    return;
                PrivateTextViewLoading = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TextViewLoading)));
            }
        }

        SXKSurfaceView PrivateSurfaceView;
        public SXKSurfaceView SurfaceView
        {
            get { return PrivateSurfaceView; }
            set
            {
                if (object.Equals(PrivateSurfaceView, value))
                    return;
                PrivateSurfaceView = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SurfaceView)));
            }
        }

        ImageView PrivateButtonPreviousSeries;
        public ImageView ButtonPreviousSeries
        {
            get { return PrivateButtonPreviousSeries; }
            set
            {
                if (object.Equals(PrivateButtonPreviousSeries, value))
                    return;
                PrivateButtonPreviousSeries = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ButtonPreviousSeries)));
            }
        }

        ImageView PrivateButtonNextSeries;
        public ImageView ButtonNextSeries
        {
            get { return PrivateButtonNextSeries; }
            set
            {
                if (object.Equals(PrivateButtonNextSeries, value))
                    return;
                PrivateButtonNextSeries = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ButtonNextSeries)));
            }
        }

        ImageView PrivateButtonPreviousImage;
        public ImageView ButtonPreviousImage
        {
            get { return PrivateButtonPreviousImage; }
            set
            {
                if (object.Equals(PrivateButtonPreviousImage, value))
                    return;
                PrivateButtonPreviousImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ButtonPreviousImage)));
            }
        }

        ImageView PrivateButtonNextImage;
        public ImageView ButtonNextImage
        {
            get { return PrivateButtonNextImage; }
            set
            {
                if (object.Equals(PrivateButtonNextImage, value))
                    return;
                PrivateButtonNextImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ButtonNextImage)));
            }
        }

        ImageView PrivateButtonPlay;
        public ImageView ButtonPlay
        {
            get { return PrivateButtonPlay; }
            set
            {
                if (object.Equals(PrivateButtonPlay, value))
                    return;
                PrivateButtonPlay = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ButtonPlay)));
            }
        }

        ImageView PrivateButtonClear;
        public ImageView ButtonClear
        {
            get { return PrivateButtonClear; }
            set
            {
                if (object.Equals(PrivateButtonClear, value))
                    return;
                PrivateButtonClear = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ButtonClear)));
            }
        }

        ImageView PrivateButtonReset;
        public ImageView ButtonReset
        {
            get { return PrivateButtonReset; }
            set
            {
                if (object.Equals(PrivateButtonReset, value))
                    return;
                PrivateButtonReset = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ButtonReset)));
            }
        }

        TextView PrivateTextViewImageIndex;
        public TextView TextViewImageIndex
        {
            get { return PrivateTextViewImageIndex; }
            set
            {
                if (object.Equals(PrivateTextViewImageIndex, value))
                    return;
                PrivateTextViewImageIndex = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TextViewImageIndex)));
            }
        }

        ProgressDialogDisplayer PrivateDownLoadingJPEGProgressDisplayer;
        public ProgressDialogDisplayer DownLoadingJPEGProgressDisplayer
        {
            get { return PrivateDownLoadingJPEGProgressDisplayer; }
            set
            {
                if (object.Equals(PrivateDownLoadingJPEGProgressDisplayer, value))
                    return;
                PrivateDownLoadingJPEGProgressDisplayer = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DownLoadingJPEGProgressDisplayer)));
            }
        }

        /// <summary>
        /// A public delegate field rather than an event, so assigning it with = replaces every
        /// handler already attached.
        /// </summary>
        public EventHandler OnLayoutTouched;
        /// <summary>
        /// Yellow-green stroke used only by Draw to outline the layout while IsActive is true.
        /// </summary>
        Paint LinePaint;

        public event PropertyChangedEventHandler PropertyChanged;

        public SXKSurfaceLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public SXKSurfaceLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            // ViewGroups skip their own drawing by default. Without this, Draw would not run and
            // the active border would never appear.
            this.SetWillNotDraw(false);
            LinePaint = new Paint() { Color = Color.YellowGreen, StrokeWidth = 5 };
            LinePaint.SetStyle(Paint.Style.Stroke);
            // The inflated layout becomes this layout's only direct child, and every FindViewById
            // below searches inside it. Any of those lookups returns null if its id is missing
            // from that layout.
            View view = View.Inflate(this.Context, Resource.Layout.ViewSurfaceLayout, null);
            this.AddView(view);
            SurfaceView = view.FindViewById<SXKSurfaceView>(Resource.Id.SurfaceView);
            TextViewState = view.FindViewById<TextView>(Resource.Id.TextViewState);
            TextViewLoading = view.FindViewById<TextView>(Resource.Id.TextViewLoading);
            DownloadingLayout = view.FindViewById<ViewGroup>(Resource.Id.layout_downloading);
            CircularProgressBar = view.FindViewById<ProgressBar>(Resource.Id.CircularProgressBar);
            ButtonPreviousSeries = view.FindViewById<ImageView>(Resource.Id.ButtonPreviousSeries);
            ButtonNextSeries = view.FindViewById<ImageView>(Resource.Id.ButtonNextSeries);
            ButtonPreviousImage = view.FindViewById<ImageView>(Resource.Id.ButtonPreviousImage);
            ButtonNextImage = view.FindViewById<ImageView>(Resource.Id.ButtonNextImage);
            ButtonPlay = view.FindViewById<ImageView>(Resource.Id.ButtonPlay);
            TextViewImageIndex = view.FindViewById<TextView>(Resource.Id.TextViewImageIndex);
            ButtonClear = view.FindViewById<ImageView>(Resource.Id.ButtonClear);
            ButtonReset = view.FindViewById<ImageView>(Resource.Id.ButtonReset);
            // Created here with its message text, but the dialog itself is only built when the
            // displayer is first made visible.
            DownLoadingJPEGProgressDisplayer = new ProgressDialogDisplayer(this.Context, this.Resources.GetString(Resource.String.VK_JPEG_INDIRILIYOR));
            // Subscribing here requires the layout to contain the SurfaceView id; otherwise
            // SurfaceView is null and this line throws.
            SurfaceView.OnSurfaceTouched += (s, e) =>
            {
                // The sender is cast with as, so a sender that is not a SurfaceView reaches
                // handlers as a null SurfaceView in the event args.
                OnLayoutTouched?.Invoke(this, new SurfaceEventArgs() { SurfaceView = s as SurfaceView });
            };
        }

        public void OnResume()
        {
            // Both lifecycle calls go straight to the inner surface view and are not remembered
            // here.
            SurfaceView.OnResume();
        }

        public void OnPause()
        {
            SurfaceView.OnPause();
        }

        bool PrivatePlayButtonChanged;
        public bool PlayButtonChanged
        {
            get { return PrivatePlayButtonChanged; }
            set
            {
                // Only a real change updates the icon. Because the field starts false, the pause
                // icon is not set until the value first becomes true and then false again.
                if (PrivatePlayButtonChanged == value)
                    return;

                PrivatePlayButtonChanged = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PlayButtonChanged)));

                // True shows the play icon and false shows the pause icon, so the icon offers the
                // action the button would take next.
                if (PrivatePlayButtonChanged)
                    ButtonPlay.SetImageResource(Resource.Drawable.ic_play);
                else
                    ButtonPlay.SetImageResource(Resource.Drawable.ic_pause);
            }
        }

        bool PrivateIsActive;
        public bool IsActive
        {
            get { return PrivateIsActive; }
            set
            {
                if (PrivateIsActive == value)
                    return;
                PrivateIsActive = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsActive)));
                // Invalidate schedules a redraw, so the border appears or disappears without
                // waiting for some other change.
                Invalidate();
            }
        }

        public override void Draw(Canvas canvas)
        {
            // Children draw first, so the border is painted on top of them.
            base.Draw(canvas);

            if (IsActive)
            {
                // The stroke is centred on the view's edges, so part of its 5-pixel width falls
                // outside the 0..Width by 0..Height rectangle.
                canvas.DrawRect(new Rect(0, 0, Width, Height), LinePaint);
            }
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

    }

    /// <summary>
    /// Carries the surface that was touched to OnLayoutTouched handlers.
    /// </summary>
    public class SurfaceEventArgs : EventArgs
    {
        public SurfaceView SurfaceView { get; set; }
    }
}
