// Stands in for Android.Views.View and ViewGroup: a view tree without pixels; sizes come from the parent, the window from the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum FocusSearchDirection
    {
        Forward = 2,
        Down = 130,
    }

    public class View : Java.Lang.Object
    {
        readonly Dictionary<int, Java.Lang.Object> tags = new Dictionary<int, Java.Lang.Object>();
        ViewStates visibility;
        ViewGroup.LayoutParams layoutParameters;
        float x;
        float y;
        bool drawPending;

        public View(Context context) : this(context, null)
        {
        }

        public View(Context context, IAttributeSet attrs)
        {
            Context = context;
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler Click;

        internal int Id { get; set; }

        internal ViewGroup Parent { get; set; }

        /// <summary>Set on a window's root: the activity's content frame, or a dialog's frame while it shows.</summary>
        internal Activity WindowOwner { get; set; }

        /// <summary>Focusable in touch mode: a tap focuses the view before it counts as a click.</summary>
        internal bool Focusable { get; set; }

        internal bool WillNotDraw { get; set; }

        internal Color? Background { get; private set; }

        internal string Hint { get; set; }

        /// <summary>What the last Draw recorded.</summary>
        internal Canvas Drawing { get; private set; }

        /// <summary>Set by the Java-side swipe layout: it is offered the view's touch events first; those it does not take go to OnTouchEvent.</summary>
        internal Func<MotionEvent, bool> TouchHandler;

        /// <summary>Called once the inflater has added the view's XML children.</summary>
        internal Action FinishInflateHook;

        public Context Context { get; internal set; }

        public Resources Resources
        {
            get { return Context.Resources; }
        }

        public ViewStates Visibility
        {
            get { return visibility; }
            set
            {
                CheckThread("View.Visibility");
                visibility = value;
            }
        }

        public ViewGroup.LayoutParams LayoutParameters
        {
            // When none has been set, the getter here creates MatchParent in both directions; on
            // Android, LayoutParameters stays null until the view is given some.
            get { return layoutParameters ?? (layoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)); }
            set { layoutParameters = value; }
        }

        /// <summary>
        /// No measure or layout pass runs here: a positive size comes from the parameters, anything
        /// else from the parent, then the window. On Android, Width is the size from the last
        /// layout and 0 before the first.
        /// </summary>
        public int Width
        {
            get { return LayoutParameters.Width > 0 ? LayoutParameters.Width : Parent != null ? Parent.Width : WindowSize.Width; }
        }

        public int Height
        {
            get { return LayoutParameters.Height > 0 ? LayoutParameters.Height : Parent != null ? Parent.Height : WindowSize.Height; }
        }

        Size WindowSize
        {
            get { return Context is Activity activity ? activity.WindowSize : ActivityThread.Screen(Content.PM.ScreenOrientation.Unspecified); }
        }

        internal View Root
        {
            get { return Parent == null ? this : Parent.Root; }
        }

        internal bool IsAttached
        {
            get { return Root.WindowOwner != null; }
        }

        /// <summary>Shown on screen: attached, and it and all its parents visible.</summary>
        internal bool IsShown
        {
            get { return visibility == ViewStates.Visible && (Parent == null ? IsAttached : Parent.IsShown); }
        }

        public bool IsFocused
        {
            get { return Context is Activity activity && activity.Focused == this; }
        }

        public IBinder ApplicationWindowToken
        {
            get { return IsAttached ? Root.WindowOwner.WindowToken : null; }
        }

        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
            Invalidate();
        }

        /// <summary>
        /// The value is stored as given and is not tied to any layout edge; on Android, x is the
        /// view's left edge plus its translation, so SetX changes the translation.
        /// </summary>
        public void SetX(float x)
        {
            this.x = x;
        }

        public void SetY(float y)
        {
            this.y = y;
        }

        public float GetX()
        {
            return x;
        }

        public float GetY()
        {
            return y;
        }

        /// <summary>Where the view's left edge is on the screen: its own and its parents' positions, less their scrolling.</summary>
        internal float ScreenX
        {
            get { return x + (Parent == null ? 0 : Parent.ScreenX - Parent.ScrollX); }
        }

        internal float ScreenY
        {
            get { return y + (Parent == null ? 0 : Parent.ScreenY - Parent.ScrollY); }
        }

        public void SetBackgroundColor(Color color)
        {
            CheckThread("View.SetBackgroundColor");
            Background = color;
        }

        public void SetWillNotDraw(bool willNotDraw)
        {
            WillNotDraw = willNotDraw;
        }

        /// <summary>Asks for a Draw on the UI thread's next turn; the canvas it fills is kept for the screen dump.</summary>
        public void Invalidate()
        {
            CheckThread("View.Invalidate");
            if (WillNotDraw || drawPending || Looper.MainLooper == null)
            {
                return;
            }
            drawPending = true;
            Looper.MainLooper.Post(() =>
            {
                drawPending = false;
                var canvas = new Canvas();
                Draw(canvas);
                Drawing = canvas;
            }, 0);
        }

        /// <summary>
        /// Only the background is painted here, and ViewGroup does not override this; Android's
        /// Draw also runs OnDraw and draws the children.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
            if (Background.HasValue)
            {
                canvas.DrawRect(new Rect(0, 0, Width, Height), new Paint { Color = Background.Value });
            }
        }

        public void ClearAnimation()
        {
            // No view animations run in the stand-in, so none is left to stop.
        }

        public void ClearFocus()
        {
            if (IsFocused)
            {
                ((Activity)Context).Focused = null;
                OnFocusChanged(false, FocusSearchDirection.Forward, null);
            }
        }

        internal bool RequestFocus()
        {
            var activity = Context as Activity;
            if (!Focusable || activity == null)
            {
                return false;
            }
            if (activity.Focused != this)
            {
                activity.Focused?.ClearFocus();
                activity.Focused = this;
                OnFocusChanged(true, FocusSearchDirection.Down, null);
            }
            return true;
        }

        protected virtual void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            if (gainFocus && this is EditText)
            {
                ActivityThread.KeyboardShown = true;
            }
        }

        public static View Inflate(Context context, int resource, ViewGroup root)
        {
            return LayoutInflater.From(context).Inflate(resource, root);
        }

        public Java.Lang.Object GetTag(int key)
        {
            Java.Lang.Object tag;
            return tags.TryGetValue(key, out tag) ? tag : null;
        }

        public void SetTag(int key, Java.Lang.Object tag)
        {
            if ((key >> 24) < 2)
            {
                throw new Java.Lang.Exception("java.lang.IllegalArgumentException: The key must be an application-specific resource id.");
            }
            tags[key] = tag;
        }

        public View FindViewById(int id)
        {
            return Find(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(id);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        /// <summary>The texts shown in this subtree, for one-line summaries.</summary>
        internal virtual IEnumerable<string> Texts()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// A ViewGroup handles a touch here like any other view, since it does not override this;
        /// on Android a group first hands the touch to the child under the pointer.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            return (TouchHandler != null && TouchHandler(e)) || OnTouchEvent(e);
        }

        /// <summary>On release a focusable view that has no focus takes it; otherwise the touch is a click.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (e.ActionMasked == MotionEventActions.Up && !(Focusable && !IsFocused && RequestFocus()))
            {
                PerformClick();
            }
            return Click != null || Focusable;
        }

        internal virtual bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }

        internal void CheckThread(string what)
        {
            if (IsAttached)
            {
                ActivityThread.CheckThread(what);
            }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            WillNotDraw = true;
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            WillNotDraw = true;
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public void AddView(View child)
        {
            CheckThread("ViewGroup.AddView");
            if (child.Parent != null)
            {
                throw new Java.Lang.Exception("java.lang.IllegalStateException: The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            children.Add(child);
            child.Parent = this;
            OnChildAdded(child, children.Count - 1);
        }

        internal virtual void OnChildAdded(View child, int index)
        {
        }

        internal void RemoveViewAt(int index)
        {
            CheckThread("ViewGroup.RemoveView");
            children[index].Parent = null;
            children.RemoveAt(index);
        }

        internal void RemoveAllViews()
        {
            while (children.Count > 0)
            {
                RemoveViewAt(children.Count - 1);
            }
        }

        public void ClearDisappearingChildren()
        {
            // Children only linger while a removal animation runs, and the stand-in runs none.
        }

        internal override View Find(int id)
        {
            return base.Find(id) ?? children.Select(child => child.Find(id)).FirstOrDefault(found => found != null);
        }

        internal override IEnumerable<string> Texts()
        {
            return children.Where(child => child.Visibility == ViewStates.Visible).SelectMany(child => child.Texts());
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public int Width;
            public int Height;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }
        }
    }
}
