// Stands in for the Java classes com.teldazo.smrv.SwipeMenuLayout, SwipeHorizontalMenuLayout and SwipeVerticalMenuLayout, written from the binding's names only.
//
// The layout is a FrameLayout whose Java side works on its managed peer view: that view's children,
// scroll position and touch events. Its children, in order, are [begin menu,] content view[, end menu]:
// one child is the content view alone, two are the content view and the end menu, three are the begin
// menu, the content view and the end menu. Horizontal: begin = left, end = right, X scrolling;
// vertical: begin = top, end = bottom, Y scrolling. Scrolling to negative X/Y shows the begin menu,
// positive the end menu, up to the menu's width/height.
//
// A drag past the touch slop along the axis scrolls the layout (clamped to the current side's menu);
// on release the menu opens if at least mAutoOpenPercent of it shows, else it closes (no fling).
// With a menu open, a tap on the content view closes it. Smooth open/close run mScroller over
// mScrollerDuration, stepped on the UI thread; the without-animation calls jump. After every scroll
// change the fraction listener hears each side's shown part (0..1) when it changed, and the switch
// listener hears a menu opened when it is fully shown and closed when it is back to hidden.
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Interop;
using Java.Text;

namespace JavaSide.Smrv
{
    [JavaClass("com/teldazo/smrv/SwipeMenuLayout")]
    internal abstract class SwipeMenuLayout : JavaObject
    {
        const string LayoutArgument = "(Lcom/teldazo/smrv/SwipeMenuLayout;)V";
        const string LayoutFractionArguments = "(Lcom/teldazo/smrv/SwipeMenuLayout;F)V";
        const int FrameMillis = 16;

        protected float mAutoOpenPercent = 0.5f;
        protected int mScrollerDuration = 250;
        protected Swiper mBeginSwiper;
        protected Swiper mEndSwiper;
        protected Swiper mCurrentSwiper;
        protected View mContentView;
        protected int mDownX;
        protected int mDownY;
        protected int mLastX;
        protected int mLastY;
        protected bool mDragging;
        protected int mScaledTouchSlop;
        protected int mScaledMinimumFlingVelocity;
        protected int mScaledMaximumFlingVelocity;
        protected OverScroller mScroller;
        protected IInterpolator mInterpolator;
        protected VelocityTracker mVelocityTracker;
        protected NumberFormat mDecimalFormat;
        protected object mSwipeFractionListener;
        protected object mSwipeSwitchListener;
        protected bool shouldResetSwiper;

        readonly Context context;
        readonly bool horizontal;
        bool swipeEnable = true;
        bool animating;
        bool beginOpened;
        bool endOpened;
        int childCount = -1;
        Handler handler;

        protected SwipeMenuLayout(Context context, bool horizontal)
        {
            this.context = context;
            this.horizontal = horizontal;
            if (Peer is View view && view.Context == null)
            {
                view.Context = context;
            }
            Call(this, "init.()V");
        }

        ViewGroup PeerView
        {
            get { return (ViewGroup)Peer; }
        }

        /// <summary>The scroll position along the axis.</summary>
        protected int Scroll
        {
            get { return horizontal ? PeerView.ScrollX : PeerView.ScrollY; }
        }

        public void Init()
        {
            ViewConfiguration configuration = ViewConfiguration.Get(context);
            mScaledTouchSlop = configuration.ScaledTouchSlop;
            mScaledMinimumFlingVelocity = configuration.ScaledMinimumFlingVelocity;
            mScaledMaximumFlingVelocity = configuration.ScaledMaximumFlingVelocity;
            mScroller = new OverScroller(context, mInterpolator);
        }

        internal override void OnPeerAttached()
        {
            PeerView.TouchHandler = OnTouch;
            PeerView.FinishInflateHook = FindMenus;
        }

        /// <summary>Finds the content view and the menus among the children (see the file header) when they changed.</summary>
        void FindMenus()
        {
            int count = PeerView.ChildCount;
            if (count == childCount)
            {
                return;
            }
            childCount = count;
            mContentView = count == 0 ? null : PeerView.GetChildAt(count >= 3 ? 1 : 0);
            View begin = count >= 3 ? PeerView.GetChildAt(0) : null;
            View end = count >= 2 ? PeerView.GetChildAt(count - 1) : null;
            mBeginSwiper = begin == null ? null : horizontal ? new LeftHorizontalSwiper(begin) : (Swiper)new TopVerticalSwiper(begin);
            mEndSwiper = end == null ? null : horizontal ? new RightHorizontalSwiper(end) : (Swiper)new BottomVerticalSwiper(end);
            mCurrentSwiper = null;
        }

        public bool IsSwipeEnable()
        {
            return swipeEnable;
        }

        public void SetSwipeEnable(bool swipeEnable)
        {
            this.swipeEnable = swipeEnable;
        }

        public void SetSwipeListener(object swipeSwitchListener)
        {
            mSwipeSwitchListener = swipeSwitchListener;
        }

        public void SetSwipeFractionListener(object swipeFractionListener)
        {
            mSwipeFractionListener = swipeFractionListener;
        }

        // ---- queries on the current side ----

        public bool IsMenuOpened()
        {
            return mCurrentSwiper != null && mCurrentSwiper.IsMenuOpened(Scroll);
        }

        public bool IsMenuOpenedNotEqual()
        {
            return mCurrentSwiper != null && mCurrentSwiper.IsMenuOpenedNotEqual(Scroll);
        }

        public bool IsNotInPlace()
        {
            return mCurrentSwiper != null && mCurrentSwiper.IsNotInPlace(Scroll);
        }

        public bool IsSwiping()
        {
            return mCurrentSwiper != null && mCurrentSwiper.IsSwiping(Scroll);
        }

        // ---- open and close ----

        public void SmoothOpenBeginMenu()
        {
            Smooth(true, true);
        }

        public void SmoothOpenEndMenu()
        {
            Smooth(false, true);
        }

        public void SmoothCloseBeginMenu()
        {
            Smooth(true, false);
        }

        public void SmoothCloseEndMenu()
        {
            Smooth(false, false);
        }

        public void SmoothOpenMenu()
        {
            Call(this, "smoothOpenMenu.(I)V", mScrollerDuration);
        }

        public void SmoothCloseMenu()
        {
            Call(this, "smoothCloseMenu.(I)V", mScrollerDuration);
        }

        void Smooth(bool begin, bool open)
        {
            if (Switch(begin, open))
            {
                Call(this, open ? "smoothOpenMenu.(I)V" : "smoothCloseMenu.(I)V", mScrollerDuration);
            }
        }

        public void SmoothOpenMenu(int duration)
        {
            FindMenus();
            if (mCurrentSwiper != null)
            {
                mCurrentSwiper.AutoOpenMenu(mScroller, Scroll, duration);
                Animate();
            }
        }

        public void SmoothCloseMenu(int duration)
        {
            FindMenus();
            if (mCurrentSwiper != null)
            {
                mCurrentSwiper.AutoCloseMenu(mScroller, Scroll, duration);
                Animate();
            }
        }

        public void OpenBeginMenuWithoutAnimation()
        {
            Jump(true, true);
        }

        public void OpenEndMenuWithoutAnimation()
        {
            Jump(false, true);
        }

        public void CloseBeginMenuWithoutAnimation()
        {
            Jump(true, false);
        }

        public void CloseEndMenuWithoutAnimation()
        {
            Jump(false, false);
        }

        void Jump(bool begin, bool open)
        {
            if (Switch(begin, open))
            {
                mScroller.AbortAnimation();
                ScrollAlong(open ? mCurrentSwiper.OpenPosition : 0);
            }
        }

        /// <summary>Makes a side the current one to open it, or to close it if it shows or is already current.</summary>
        bool Switch(bool begin, bool open)
        {
            FindMenus();
            Swiper side = begin ? mBeginSwiper : mEndSwiper;
            if (side == null || (!open && side != mCurrentSwiper && !side.IsNotInPlace(Scroll)))
            {
                return false;
            }
            mCurrentSwiper = side;
            return true;
        }

        void Animate()
        {
            if (animating)
            {
                return;
            }
            animating = true;
            handler = handler ?? new Handler(Looper.MainLooper);
            handler.Post(Step);
        }

        void Step()
        {
            if (!mScroller.ComputeScrollOffset())
            {
                animating = false;
                return;
            }
            ScrollAlong(horizontal ? mScroller.CurrX : mScroller.CurrY);
            handler.PostDelayed(Step, FrameMillis);
        }

        // ---- touch ----

        bool OnTouch(MotionEvent e)
        {
            if (!swipeEnable)
            {
                return false;
            }
            FindMenus();
            int x = (int)e.GetX();
            int y = (int)e.GetY();
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    mScroller.AbortAnimation();
                    mDownX = mLastX = x;
                    mDownY = mLastY = y;
                    mDragging = false;
                    return false;
                case MotionEventActions.Move:
                    int along = horizontal ? x - mDownX : y - mDownY;
                    int across = horizontal ? y - mDownY : x - mDownX;
                    if (!mDragging && Math.Abs(along) > mScaledTouchSlop && Math.Abs(along) > Math.Abs(across))
                    {
                        mDragging = true;
                        mLastX = mDownX;
                        mLastY = mDownY;
                    }
                    if (mDragging)
                    {
                        Drag(horizontal ? mLastX - x : mLastY - y);
                    }
                    mLastX = x;
                    mLastY = y;
                    return mDragging;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    if (mDragging)
                    {
                        mDragging = false;
                        Release();
                        return true;
                    }
                    return (bool)Call(this, "handleActionUpOfIntercept.(F)Z", (float)(horizontal ? x : y));
            }
            return false;
        }

        /// <summary>Moves the scroll position by delta within the current side's range, switching sides at the closed position.</summary>
        void Drag(int delta)
        {
            int target = Scroll + delta;
            if (mCurrentSwiper == null || shouldResetSwiper)
            {
                mCurrentSwiper = target < 0 ? mBeginSwiper : mEndSwiper;
            }
            if (mCurrentSwiper == null)
            {
                return;
            }
            Swiper.Checker checker = mCurrentSwiper.CheckXY(horizontal ? target : PeerView.ScrollX, horizontal ? PeerView.ScrollY : target);
            shouldResetSwiper = checker.shouldResetSwiper;
            ScrollAlong(horizontal ? checker.x : checker.y);
        }

        void Release()
        {
            if (mCurrentSwiper == null)
            {
                return;
            }
            float shown = mCurrentSwiper.Fraction(Scroll);
            Call(this, shown > 0 && shown >= mAutoOpenPercent ? "smoothOpenMenu.(I)V" : "smoothCloseMenu.(I)V", mScrollerDuration);
        }

        /// <summary>A tap that ends on the content view while a menu is open closes the menu.</summary>
        public bool HandleActionUpOfIntercept(float mv)
        {
            if (mCurrentSwiper == null || !mCurrentSwiper.IsMenuOpened(Scroll) || !mCurrentSwiper.IsClickOnContentView(mContentView, mv))
            {
                return false;
            }
            SmoothCloseMenu();
            return true;
        }

        // ---- scrolling and listeners ----

        void ScrollAlong(int position)
        {
            PeerView.ScrollTo(horizontal ? position : PeerView.ScrollX, horizontal ? PeerView.ScrollY : position);
            OnScrolled();
        }

        protected abstract void OnScrolled();

        /// <summary>Tells the listeners about a scroll change; the subclass keeps the last values it reported.</summary>
        protected void Report(ref int preScroll, ref float preBeginFraction, ref float preEndFraction)
        {
            int scroll = Scroll;
            if (scroll == preScroll)
            {
                return;
            }
            preScroll = scroll;
            preBeginFraction = Report(mBeginSwiper, preBeginFraction, ref beginOpened, "begin");
            preEndFraction = Report(mEndSwiper, preEndFraction, ref endOpened, "end");
        }

        float Report(Swiper side, float previous, ref bool opened, string prefix)
        {
            if (side == null)
            {
                return previous;
            }
            float fraction = side.Fraction(Scroll);
            if (fraction != previous && mSwipeFractionListener != null)
            {
                Call(mSwipeFractionListener, prefix + "MenuSwipeFraction." + LayoutFractionArguments, this, fraction);
            }
            if (opened != fraction >= 1f && (fraction >= 1f || fraction <= 0f))
            {
                opened = fraction >= 1f;
                if (mSwipeSwitchListener != null)
                {
                    Call(mSwipeSwitchListener, prefix + (opened ? "MenuOpened." : "MenuClosed.") + LayoutArgument, this);
                }
            }
            return fraction;
        }
    }

    [JavaClass("com/teldazo/smrv/SwipeHorizontalMenuLayout")]
    internal class SwipeHorizontalMenuLayout : SwipeMenuLayout
    {
        protected int mPreScrollX;
        protected float mPreLeftMenuFraction;
        protected float mPreRightMenuFraction;

        public SwipeHorizontalMenuLayout(Context context) : base(context, true)
        {
        }

        public SwipeHorizontalMenuLayout(Context context, IAttributeSet attrs) : base(context, true)
        {
        }

        public SwipeHorizontalMenuLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, true)
        {
        }

        protected override void OnScrolled()
        {
            Report(ref mPreScrollX, ref mPreLeftMenuFraction, ref mPreRightMenuFraction);
        }
    }

    [JavaClass("com/teldazo/smrv/SwipeVerticalMenuLayout")]
    internal class SwipeVerticalMenuLayout : SwipeMenuLayout
    {
        protected int mPreScrollY;
        protected float mPreTopMenuFraction;
        protected float mPreBottomMenuFraction;

        public SwipeVerticalMenuLayout(Context context) : base(context, false)
        {
        }

        public SwipeVerticalMenuLayout(Context context, IAttributeSet attrs) : base(context, false)
        {
        }

        public SwipeVerticalMenuLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, false)
        {
        }

        protected override void OnScrolled()
        {
            Report(ref mPreScrollY, ref mPreTopMenuFraction, ref mPreBottomMenuFraction);
        }
    }
}
