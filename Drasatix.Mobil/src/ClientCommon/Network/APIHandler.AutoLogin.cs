using System.Threading.Tasks;

namespace Drasatix.Mobil.ClientCommon.Network
{
    public partial class APIHandler
    {
        /// <summary>
        /// Signs in again with the saved credentials; Login saves the new token and sign-in time.
        /// Callers wait on it synchronously, so it runs on the thread pool and never resumes on a
        /// captured UI context.
        /// </summary>
        public Task AutoLogin()
        {
            return Task.Run(() => Login(UserInformation.Username, UserInformation.Password, UserInformation.KeepSignin));
        }
    }
}
