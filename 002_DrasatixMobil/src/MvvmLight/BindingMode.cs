// The app's fork of MVVM Light's Android layer: the binding directions the views use.
namespace GalaSoft.MvvmLight.Helpers
{
    public enum BindingMode
    {
        /// <summary>Source to target only.</summary>
        OneWay,
        /// <summary>Source to target, and the target's changes back to the source.</summary>
        TwoWay
    }
}
