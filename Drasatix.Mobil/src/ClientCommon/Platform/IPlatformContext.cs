namespace Drasatix.Mobil.ClientCommon.Platform
{
    /// <summary>
    /// Marker for the platform's context; each platform casts it to its own implementation.
    /// </summary>
    public interface IPlatformContext
    {
    }
}
