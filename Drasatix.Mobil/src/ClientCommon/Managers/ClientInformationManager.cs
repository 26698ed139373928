/*
 * Holds the user information, the crash manager and the cache handler as public fields. Initialize
 * loads the user information, then the crash logs, then sets up the cache, and it must run before
 * the crash manager sends anything. Reset resets only the user information.
 */
using Drasatix.Mobil.ClientCommon.IO;

namespace Drasatix.Mobil.ClientCommon.Managers
{
    public class ClientInformationManager
    {
        public UserInformation UserInformation;
        public ClientCrashManager CrashManager;
        public CacheHandler CacheHandler;
        public ClientInformationManager(UserInformation userInformation, ClientCrashManager crashManager, CacheHandler cacheHandler)
        {
            UserInformation = userInformation;
            CrashManager = crashManager;
            CacheHandler = cacheHandler;
        }

        public void Initialize()
        {
            UserInformation.Load();
            CrashManager.Load();
            CacheHandler.Initialize();
          
        }

        public void Reset()
        {
            UserInformation.Reset();
        }
    }
}
