namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>
    /// The binding directions the views use.
    /// </summary>
    public enum BindingMode
    {
        /// <summary>Source to target only.</summary>
        OneWay,
        /// <summary>Source to target, and the target's changes back to the source.</summary>
        TwoWay
    }
}
