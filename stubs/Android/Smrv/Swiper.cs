// Stands in for the Java classes com.teldazo.smrv.swiper.* (Swiper, Swiper$Checker, the four sides), written from the binding's names only.
using System;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace JavaSide.Smrv
{
    /// <summary>
    /// One side's menu of a swipe layout. The layout's scroll position along the axis ("scrollDis")
    /// shows the begin menu (left/top) when negative and the end menu (right/bottom) when positive,
    /// so this side's shown part is -direction * scrollDis and its open position is -direction * menu size.
    /// </summary>
    [JavaClass("com/teldazo/smrv/swiper/Swiper")]
    internal abstract class Swiper : JavaObject
    {
        internal const int BeginDirection = 1;
        internal const int EndDirection = -1;

        protected Checker mChecker;
        readonly int direction;
        readonly View menuView;
        readonly bool horizontal;

        protected Swiper(int direction, View menuView, bool horizontal)
        {
            this.direction = direction;
            this.menuView = menuView;
            this.horizontal = horizontal;
            mChecker = new Checker();
        }

        public int GetDirection()
        {
            return direction;
        }

        public View GetMenuView()
        {
            return menuView;
        }

        public int GetMenuWidth()
        {
            return menuView.Width;
        }

        public int GetMenuHeight()
        {
            return menuView.Height;
        }

        internal int MenuSize
        {
            get { return horizontal ? GetMenuWidth() : GetMenuHeight(); }
        }

        /// <summary>The scroll position at which this side's menu is fully shown.</summary>
        internal int OpenPosition
        {
            get { return -direction * MenuSize; }
        }

        /// <summary>How much of this side's menu the scroll position shows.</summary>
        internal int Shown(int scrollDis)
        {
            return Math.Max(0, -direction * scrollDis);
        }

        /// <summary>The shown part of the menu, 0..1.</summary>
        internal float Fraction(int scrollDis)
        {
            int size = MenuSize;
            return size <= 0 ? 0f : Math.Min(1f, (float)Shown(scrollDis) / size);
        }

        public bool IsMenuOpened(int scrollDis)
        {
            return MenuSize > 0 && Shown(scrollDis) >= MenuSize;
        }

        /// <summary>The strict form of IsMenuOpened: shown beyond the menu's size.</summary>
        public bool IsMenuOpenedNotEqual(int scrollDis)
        {
            return MenuSize > 0 && Shown(scrollDis) > MenuSize;
        }

        /// <summary>The content is moved off its place toward this menu.</summary>
        public bool IsNotInPlace(int scrollDis)
        {
            return Shown(scrollDis) > 0;
        }

        /// <summary>The menu is partly shown: between closed and open.</summary>
        public bool IsSwiping(int scrollDis)
        {
            return Shown(scrollDis) > 0 && Shown(scrollDis) < MenuSize;
        }

        public void AutoOpenMenu(OverScroller scroller, int scrollDis, int duration)
        {
            ScrollAlong(scroller, scrollDis, OpenPosition, duration);
        }

        public void AutoCloseMenu(OverScroller scroller, int scrollDis, int duration)
        {
            ScrollAlong(scroller, scrollDis, 0, duration);
        }

        void ScrollAlong(OverScroller scroller, int from, int to, int duration)
        {
            if (horizontal)
            {
                scroller.StartScroll(from, 0, to - from, 0, duration);
            }
            else
            {
                scroller.StartScroll(0, from, 0, to - from, duration);
            }
        }

        /// <summary>
        /// Clamps a wanted scroll position into this side's range (closed..open). A position on the
        /// other side's range is clamped to closed and asks the layout to reset its current swiper.
        /// </summary>
        public Checker CheckXY(int x, int y)
        {
            int along = horizontal ? x : y;
            mChecker.shouldResetSwiper = along * direction > 0;
            along = Math.Max(Math.Min(0, OpenPosition), Math.Min(Math.Max(0, OpenPosition), along));
            mChecker.x = horizontal ? along : x;
            mChecker.y = horizontal ? y : along;
            return mChecker;
        }

        /// <summary>With this menu open, whether a tap at pos (along the axis, in the layout) lands on the content view.</summary>
        public bool IsClickOnContentView(View contentView, float pos)
        {
            int contentSize = horizontal ? contentView.Width : contentView.Height;
            return direction == BeginDirection ? pos >= MenuSize : pos <= contentSize - MenuSize;
        }

        [JavaClass("com/teldazo/smrv/swiper/Swiper$Checker")]
        internal sealed class Checker : JavaObject
        {
            public bool shouldResetSwiper;
            public int x;
            public int y;
        }
    }

    [JavaClass("com/teldazo/smrv/swiper/LeftHorizontalSwiper")]
    internal class LeftHorizontalSwiper : Swiper
    {
        public LeftHorizontalSwiper(View menuView) : base(BeginDirection, menuView, true)
        {
        }
    }

    [JavaClass("com/teldazo/smrv/swiper/RightHorizontalSwiper")]
    internal class RightHorizontalSwiper : Swiper
    {
        public RightHorizontalSwiper(View menuView) : base(EndDirection, menuView, true)
        {
        }
    }

    [JavaClass("com/teldazo/smrv/swiper/TopVerticalSwiper")]
    internal class TopVerticalSwiper : Swiper
    {
        public TopVerticalSwiper(View menuView) : base(BeginDirection, menuView, false)
        {
        }
    }

    [JavaClass("com/teldazo/smrv/swiper/BottomVerticalSwiper")]
    internal class BottomVerticalSwiper : Swiper
    {
        public BottomVerticalSwiper(View menuView) : base(EndDirection, menuView, false)
        {
        }
    }
}
