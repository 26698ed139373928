using Android.App;

namespace GalaSoft.MvvmLight.Views
{
    /// <summary>
    /// The activity in front, set by AppCompatActivityBase.
    /// </summary>
    public static class CurrentActivityHolder
    {
        /// <summary>The last activity created or resumed; null once it is destroyed with no other in front.</summary>
        public static Activity CurrentActivity { get; internal set; }
    }
}
