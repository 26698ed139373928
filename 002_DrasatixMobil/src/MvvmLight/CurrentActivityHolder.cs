// The app's fork of MVVM Light's Android layer: the activity in front, set by AppCompatActivityBase.
using Android.App;

namespace GalaSoft.MvvmLight.Views
{
    public static class CurrentActivityHolder
    {
        /// <summary>The last activity created or resumed; null once it is destroyed with no other in front.</summary>
        public static Activity CurrentActivity { get; internal set; }
    }
}
