/*
 * Wraps an Android Context so shared code can pass it around as an IPlatformContext, which the
 * Android platform classes then unwrap.
 */
using Android.Content;
using Drasatix.Mobil.ClientCommon.Platform;

namespace Drasatix.Mobil.Platform
{
    public class AndroidContext : IPlatformContext
    {
        public Context Context;
        public AndroidContext(Context context)
        {
            Context = context;
        }
    }
}
