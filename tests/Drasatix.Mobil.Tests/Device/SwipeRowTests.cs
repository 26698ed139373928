using System.Text.RegularExpressions;
using Xunit;

namespace Drasatix.Mobil.Tests.Device
{
    /// <summary>
    /// The order rows of the main screen are swipe layouts of the 001 binding, run through the JNI
    /// stand-in on its Java-side replacement.
    /// </summary>
    [Collection("App")]
    public class SwipeRowTests
    {
        private readonly AppFixture App;

        public SwipeRowTests(AppFixture app)
        {
            App = app;
        }

        internal static bool IsOpen(string screen, int row)
        {
            return Regex.IsMatch(screen, @"\[" + row + @"\] SwipeHorizontalMenuLayout layoutSwipe scrolled [1-9]");
        }

        /// <summary>
        /// Searches the first pool; after the rows show, the first row's menu opens and closes by
        /// itself to show that rows can be swiped.
        /// </summary>
        internal static void SearchAndWatchTheSpotlight(AppFixture app)
        {
            StartTests.SearchFirstPool(app);
            app.Phone.WaitFor("[1] SwipeHorizontalMenuLayout", AppFixture.Patience);
            AppFixture.WaitUntil(() => IsOpen(app.Phone.Run("screen"), 0), "the spotlight opens the first row");
            AppFixture.WaitUntil(() => !IsOpen(app.Phone.Run("screen"), 0), "the spotlight closes the first row");
        }

        [Fact]
        public void SwipingARowOpensItsMenuAndClosesTheOpenOne()
        {
            SearchAndWatchTheSpotlight(App);

            App.Phone.Run("swipe RecyclerViewOrders[0]/layoutSwipe left");
            string first = App.Phone.Run("screen");
            App.Phone.Run("swipe RecyclerViewOrders[1]/layoutSwipe left");
            App.Phone.Run("wait 600");
            string second = App.Phone.Run("screen");

            Assert.True(IsOpen(first, 0), first);
            Assert.False(IsOpen(second, 0), second);
            Assert.True(IsOpen(second, 1), second);
        }
    }
}
