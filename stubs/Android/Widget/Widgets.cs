// Stands in for the rest of Android.Widget the app uses: layouts, images, progress, ViewSwitcher, TabHost, OverScroller and Toast.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace Android.Widget
{
    /// <summary>
    /// The layouts add nothing to ViewGroup, and ImageView keeps only a name for its image.
    /// ProgressBar, ViewSwitcher and TabHost keep their own state, and the last two set their
    /// children's visibility from it. OverScroller works out positions from Looper.Now when it is
    /// polled. Toast prints its kind and text through ActivityThread when shown.
    /// </summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal string Image { get; private set; }

        public void SetImageBitmap(Bitmap bm)
        {
            CheckThread("ImageView.SetImageBitmap");
            Image = bm?.Description;
        }

        /// <summary>0 clears the image; other ids must name a drawable.</summary>
        public void SetImageResource(int resId)
        {
            CheckThread("ImageView.SetImageResource");
            Image = resId == 0 ? null : Resources.DrawableName(resId);
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        int progress;

        public ProgressBar(Context context) : this(context, null)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>Kept between 0 and the maximum, 100.</summary>
        public int Progress
        {
            get { return progress; }
            set
            {
                CheckThread("ProgressBar.Progress");
                progress = Math.Clamp(value, 0, 100);
            }
        }

        public void SetProgress(int progress, bool animate)
        {
            // The animate flag is ignored and the value is set at once, where Android animates the
            // change.
            Progress = progress;
        }
    }

    /// <summary>Shows one of its (at most two) children; the others are gone.</summary>
    public class ViewSwitcher : FrameLayout
    {
        int displayed;

        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int DisplayedChild
        {
            get { return displayed; }
            set
            {
                CheckThread("ViewSwitcher.DisplayedChild");
                displayed = value >= ChildCount ? 0 : value < 0 ? ChildCount - 1 : value;
                for (int i = 0; i < ChildCount; i++)
                {
                    GetChildAt(i).Visibility = i == displayed ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        internal override void OnChildAdded(View child, int index)
        {
            if (index > 1)
            {
                throw new Java.Lang.Exception("java.lang.IllegalStateException: Can't add more than 2 views to a ViewSwitcher");
            }
            child.Visibility = index == displayed ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>Tabs over the views of its tabcontent frame: an indicator per tab in the TabWidget, the current tab's content visible, the rest gone.</summary>
    public class TabHost : FrameLayout
    {
        readonly List<TabSpec> tabs = new List<TabSpec>();
        int current = -1;

        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<TabChangeEventArgs> TabChanged;

        public TabWidget TabWidget { get; private set; }

        public void Setup()
        {
            TabWidget = Find(Android.Resource.Id.Tabs) as TabWidget;
            if (TabWidget == null)
            {
                throw new Java.Lang.Exception("java.lang.RuntimeException: Your TabHost must have a TabWidget whose id attribute is 'android.R.id.tabs'");
            }
            if (Find(Android.Resource.Id.Tabcontent) == null)
            {
                throw new Java.Lang.Exception("java.lang.RuntimeException: Your TabHost must have a FrameLayout whose id attribute is 'android.R.id.tabcontent'");
            }
        }

        public TabSpec NewTabSpec(string tag)
        {
            return new TabSpec(tag);
        }

        public void AddTab(TabSpec tabSpec)
        {
            if (TabWidget == null)
            {
                throw new Java.Lang.Exception("java.lang.IllegalStateException: you must call setup() before adding a tab.");
            }
            View content = Find(tabSpec.ContentId);
            if (content == null)
            {
                throw new Java.Lang.Exception("java.lang.RuntimeException: Could not create tab content because could not find view with id " + tabSpec.ContentId);
            }
            content.Visibility = ViewStates.Gone;
            int index = tabs.Count;
            var indicator = new TextView(Context) { Text = tabSpec.Label, Hint = tabSpec.Tag + (tabSpec.Icon == null ? "" : ", icon " + tabSpec.Icon) };
            indicator.Click += (s, e) => CurrentTab = index;
            TabWidget.AddView(indicator);
            tabs.Add(tabSpec);
            if (current == -1)
            {
                CurrentTab = 0;
            }
        }

        public int CurrentTab
        {
            get { return current; }
            set
            {
                CheckThread("TabHost.CurrentTab");
                if (value < 0 || value >= tabs.Count || value == current)
                {
                    return;
                }
                if (current >= 0)
                {
                    Find(tabs[current].ContentId).Visibility = ViewStates.Gone;
                }
                current = value;
                Find(tabs[current].ContentId).Visibility = ViewStates.Visible;
                TabChanged?.Invoke(this, new TabChangeEventArgs());
            }
        }

        public class TabSpec : Java.Lang.Object
        {
            internal TabSpec(string tag)
            {
                Tag = tag;
            }

            internal string Tag { get; }

            internal int ContentId { get; private set; }

            internal string Label { get; private set; }

            internal Drawable Icon { get; private set; }

            public TabSpec SetContent(int viewId)
            {
                ContentId = viewId;
                return this;
            }

            public TabSpec SetIndicator(string label, Drawable icon)
            {
                Label = label;
                Icon = icon;
                return this;
            }
        }

        public class TabChangeEventArgs : EventArgs
        {
        }
    }

    /// <summary>A scroll from a start point by a distance over a duration (eased out), read back by time as the UI thread polls it.</summary>
    public class OverScroller : Java.Lang.Object
    {
        long start;
        int duration;
        int startX;
        int startY;
        int deltaX;
        int deltaY;
        bool finished = true;

        /// <summary>The swipe library passes no interpolator; the default ease-out is used.</summary>
        public OverScroller(Context context, IInterpolator interpolator)
        {
        }

        public int CurrX { get; private set; }

        public int CurrY { get; private set; }

        public void StartScroll(int startX, int startY, int dx, int dy, int duration)
        {
            start = Looper.Now;
            this.duration = duration;
            this.startX = CurrX = startX;
            this.startY = CurrY = startY;
            deltaX = dx;
            deltaY = dy;
            finished = false;
        }

        /// <summary>Moves CurrX/CurrY to where the scroll is now; false once it had already finished.</summary>
        public bool ComputeScrollOffset()
        {
            if (finished)
            {
                return false;
            }
            long elapsed = Looper.Now - start;
            if (elapsed >= duration)
            {
                AbortAnimation();
                return true;
            }
            float t = elapsed / (float)duration;
            float f = 1 - (1 - t) * (1 - t);
            CurrX = startX + (int)Math.Round(f * deltaX);
            CurrY = startY + (int)Math.Round(f * deltaY);
            return true;
        }

        public void AbortAnimation()
        {
            CurrX = startX + deltaX;
            CurrY = startY + deltaY;
            finished = true;
        }
    }

    public enum ToastLength
    {
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        readonly string kind;
        readonly string text;

        internal Toast(string kind, string text)
        {
            this.kind = kind;
            this.text = text;
        }

        public void Show()
        {
            // The looper check is made only when the toast is shown; Android's Toast already fails
            // when it is created on a thread without a looper.
            if (Looper.MyLooper() == null)
            {
                throw new Java.Lang.Exception("java.lang.RuntimeException: Can't toast on a thread that has not called Looper.prepare()");
            }
            ActivityThread.Print("toast " + kind + ": " + text);
        }
    }
}
