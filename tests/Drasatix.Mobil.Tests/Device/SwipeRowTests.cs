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

        private static bool IsOpen(string screen, int row)
        {
            return Regex.IsMatch(screen, @"\[" + row + @"\] SwipeHorizontalMenuLayout layoutSwipe scrolled [1-9]");
        }

        [Fact]
        public void SwipingARowOpensItsMenuAndClosesTheOpenOne()
        {
            StartTests.SignIn(App);
            App.Phone.Run("tap fragment_main[0]");
            App.Phone.Run("tap AutoCompleteTextViewPool");
            App.Phone.Run("item AutoCompleteTextViewPool 0");
            App.Phone.Run("tap ButtonSearch");
            App.Phone.WaitFor("[1] SwipeHorizontalMenuLayout", AppFixture.Patience);

            App.Phone.Run("swipe RecyclerViewOrders[0]/layoutSwipe left");
            string first = App.Phone.Run("screen");
            App.Phone.Run("swipe RecyclerViewOrders[1]/layoutSwipe left");
            App.Phone.Run("wait 600");
            string second = App.Phone.Run("screen");

            Assert.True(IsOpen(first, 0), first);
            Assert.False(IsOpen(second, 0), second);
            Assert.True(IsOpen(second, 1), second);
            App.Phone.Run("tap RecyclerViewOrders[1]/imageButtonListDetails");
            App.Phone.WaitFor("buttons: Tamam", AppFixture.Patience);
            App.Phone.Run("dialog positive");
        }
    }
}
