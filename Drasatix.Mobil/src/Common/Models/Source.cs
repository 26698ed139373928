namespace Drasatix.Mobil.Common.Models
{
    /// <summary>
    /// Implicit values run from Mobile as zero to Sec as three; stored or sent numbers depend on
    /// this order.
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// Source is Mobile.
        /// </summary>
        Mobile,
        /// <summary>
        /// Source is External API .
        /// </summary>
        Api,
        /// <summary>
        /// Source is  UI HUB
        /// </summary>
        UI,
        /// <summary>
        /// Source is  Mobile Security .
        /// </summary>
        Sec
    }
}
