/*
 * Supplies the shared storage class with the app's private files directory as its root path.
 */
using Android.Content;
using Drasatix.Mobil.ClientCommon.Platform;

namespace Drasatix.Mobil.Platform
{
    public class AndroidStorage : PlatformStorage
    {
        Context Context;

        /// <summary>
        /// This constructor leaves Context null, so GetStoragePath throws if it is ever called on
        /// such an instance.
        /// </summary>
        public AndroidStorage() : base()
        {
        }

        public AndroidStorage(Context context, string folderPrefix, string folderSuffix)
            : base(folderPrefix, folderSuffix)
        {
            Context = context;
        }

        protected override string GetStoragePath()
        {
            return Context.FilesDir.AbsolutePath;
        }
    }
}
