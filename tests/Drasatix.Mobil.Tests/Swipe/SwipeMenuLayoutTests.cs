/*
 * Builds a SwipeVerticalMenuLayout on the UI thread with three children (100 high, 400 high, 100
 * high) and records its menu events and begin-menu swipe fractions in lists. The tests read scroll
 * positions through OnUi and check them against the menu height: -100 when the begin menu is open,
 * +100 for the end menu, 0 when closed. The last test takes a real order row from the search list
 * and drags it with phone commands to check the open threshold and SwipeEnable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Support.V7.Widget;
using Android.Views;
using Com.Teldazo.Smrv;
using GalaSoft.MvvmLight.Views;
using Drasatix.Mobil.Tests.Device;
using Xunit;

namespace Drasatix.Mobil.Tests.Swipe
{
    /// <summary>
    /// The swipe-menu library's own rules, through its public classes on the JNI stand-in.
    /// </summary>
    [Collection("App")]
    public class SwipeMenuLayoutTests
    {
        private readonly AppFixture App;
        /// <summary>
        /// Null until BuildVerticalLayout runs; every test that uses it calls that first.
        /// </summary>
        private SwipeVerticalMenuLayout Layout;
        /// <summary>
        /// xUnit makes a new instance for each test, so both lists start empty for each test.
        /// </summary>
        private readonly List<string> Events = new List<string>();
        private readonly List<float> Fractions = new List<float>();

        public SwipeMenuLayoutTests(AppFixture app)
        {
            App = app;
        }

        /// <summary>A 300x400 layout with a 100 high menu above its content and one below.</summary>
        private void BuildVerticalLayout()
        {
            App.OnUi(() =>
            {
                var context = CurrentActivityHolder.CurrentActivity;
                // The assertions treat the first child as the begin menu (open at ScrollY -100)
                // and the last as the end menu (open at +100), so the order of the AddView calls
                // matters.
                Layout = new SwipeVerticalMenuLayout(context) { LayoutParameters = new ViewGroup.LayoutParams(300, 400) };
                Layout.AddView(new View(context) { LayoutParameters = new ViewGroup.LayoutParams(300, 100) });
                Layout.AddView(new View(context) { LayoutParameters = new ViewGroup.LayoutParams(300, 400) });
                Layout.AddView(new View(context) { LayoutParameters = new ViewGroup.LayoutParams(300, 100) });
                Layout.BeginMenuOpened += (s, e) => Events.Add("begin opened");
                Layout.BeginMenuClosed += (s, e) => Events.Add("begin closed");
                Layout.EndMenuOpened += (s, e) => Events.Add("end opened");
                Layout.EndMenuClosed += (s, e) => Events.Add("end closed");
                // Only begin-menu fractions are recorded; the end-menu test checks events alone.
                Layout.BeginMenuSwipeFraction += (s, e) => Fractions.Add(e.P1);
            });
        }

        private int ScrollY()
        {
            int scrollY = 0;
            // The value is read after OnUi returns, so the lambda must have run on the UI thread
            // by then.
            App.OnUi(() => scrollY = Layout.ScrollY);
            return scrollY;
        }

        [Fact]
        public void SmoothOpenAndCloseAnimateTheBeginMenuAndTellTheListeners()
        {
            BuildVerticalLayout();

            App.OnUi(() => Layout.SmoothOpenBeginMenu());
            // Straight after the call the animation has not moved yet, so ScrollY is still 0; the
            // 500 ms sleeps let each animation finish.
            Assert.Equal(0, ScrollY());
            Thread.Sleep(500);
            int opened = ScrollY();
            App.OnUi(() => Layout.SmoothCloseBeginMenu());
            Thread.Sleep(500);

            Assert.Equal(-100, opened);
            Assert.Equal(0, ScrollY());
            Assert.Equal(new[] { "begin opened", "begin closed" }, Events);
            // Fractions run between 0 and 1 during the animation, reach 1 when fully open and end
            // at 0 after the close.
            Assert.Contains(Fractions, f => f > 0 && f < 1);
            Assert.Equal(1, Fractions.Max());
            Assert.Equal(0, Fractions.Last());
        }

        [Fact]
        public void WithoutAnimationTheEndMenuJumpsOpenAndShut()
        {
            BuildVerticalLayout();
            int opened = 0;

            App.OnUi(() =>
            {
                // Open, read and close run in one UI call with no frame between them, so the jump
                // itself must set ScrollY and raise the event.
                Layout.OpenEndMenuWithoutAnimation();
                opened = Layout.ScrollY;
                Layout.CloseEndMenuWithoutAnimation();
            });

            Assert.Equal(100, opened);
            Assert.Equal(0, ScrollY());
            Assert.Equal(new[] { "end opened", "end closed" }, Events);
        }

        [Fact]
        public void ARowOpensOnlyWhenDraggedPastHalfAndNotWhenSwipeIsOff()
        {
            // Row 0 of RecyclerViewOrders must exist after this call, since FindViewByPosition(0)
            // is used without a check.
            SwipeRowTests.SearchAndWatchTheSpotlight(App);
            SwipeHorizontalMenuLayout row = null;
            App.OnUi(() =>
            {
                var orders = CurrentActivityHolder.CurrentActivity.FindViewById<RecyclerView>(Resource.Id.RecyclerViewOrders);
                row = orders.GetLayoutManager().FindViewByPosition(0).FindViewById<SwipeHorizontalMenuLayout>(Resource.Id.layoutSwipe);
            });
            int RowScrollX()
            {
                int scrollX = 0;
                App.OnUi(() => scrollX = row.ScrollX);
                return scrollX;
            }

            // A 300 px drag (x 1000 to 700) stays under half and snaps back to 0; the 700 px drag
            // (1000 to 300) passes half and leaves the row open at ScrollX 1080.
            App.Phone.Run("drag RecyclerViewOrders[0]/layoutSwipe 1000 50 700 50");
            App.Phone.Run("wait 500");
            int shortDrag = RowScrollX();
            App.Phone.Run("drag RecyclerViewOrders[0]/layoutSwipe 1000 50 300 50");
            App.Phone.Run("wait 500");
            int longDrag = RowScrollX();
            App.OnUi(() =>
            {
                // The row is shut first, so a reading of 0 after the swipe shows the swipe did
                // nothing rather than an old position.
                row.CloseEndMenuWithoutAnimation();
                row.SwipeEnable = false;
            });
            // With swipe off the row takes the gesture as a tap, which opens the order in the viewer.
            App.Phone.Run("swipe RecyclerViewOrders[0]/layoutSwipe left");
            int disabled = RowScrollX();
            App.OnUi(() => row.SwipeEnable = true);
            // Back leaves the viewer that the tap opened, returning to the orders list.
            App.Phone.Run("back");

            Assert.Equal(0, shortDrag);
            Assert.Equal(1080, longDrag);
            Assert.Equal(0, disabled);
        }
    }
}
