/*
 * Saves sign-in details to "user.json" through ClientData and, after each load, also records the
 * username in the static CurrentUser holder.
 */
using System;
using Newtonsoft.Json;
using Drasatix.Mobil.Common.Remote;
using Drasatix.Mobil.ClientCommon.Platform;

namespace Drasatix.Mobil.ClientCommon.IO
{
    public class UserInformation : ClientData
    {
        public DrasatixToken UserToken { get; set; }
        public string Username { get; set; }
        /// <summary>Kept in memory for AutoLogin and never written to the data file.</summary>
        [JsonIgnore]
        public string Password { get; set; }
        public bool KeepSignin { get; set; }
        public DateTime FirstSigninTime { get; set; }
        public DateTime LastSigninTime { get; set; }

        public UserInformation(PlatformStorage storage) : base(storage)
        {
            DataFileName = "user.json";
        }

        protected override void PopulateFromJsonWithTempCopy()
        {
            // A null storage is enough here because the temporary object is only filled and copied
            // from; the copy covers public members only, so this object's Storage stays unchanged.
            var temp = new UserInformation(null);
            Storage.PopulateObjectFromJsonFile(temp, DataFileName);
            CopyJsonFieldsFrom(temp);

            // Runs only if the populate and copy steps did not throw, keeping CurrentUser in line
            // with the last successful load.
            CurrentUser.SetUserName(temp.Username);
        }
    }

    /// <summary>
    /// Process-wide holder for the username; the property and the two methods read and write the
    /// same value.
    /// </summary>
    public static class CurrentUser
    {
        public static string Username { get; set; }

        public static void SetUserName(string str)
        {
            Username = str;
        }

        public static string GetUserName()
        {
            return Username;
        }
    }
}
