/*
 * Each platform implements this abstract check to report whether a network connection is
 * available.
 */
namespace Drasatix.Mobil.ClientCommon.Platform
{
    public abstract class PlatformConnectivityChecker
    {
        public abstract bool IsConnectionAvailable();
    }
}
