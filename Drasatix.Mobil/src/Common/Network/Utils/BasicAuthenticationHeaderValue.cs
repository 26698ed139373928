/*
 * Builds an HTTP Basic Authorization header value by joining user name and password with a colon,
 * encoding the text as UTF-8 and then as base64.
 */
using System;
using System.Net.Http.Headers;
using System.Text;

namespace Drasatix.Mobil.Common.Network.Utils
{
    public class BasicAuthenticationHeaderValue : AuthenticationHeaderValue
    {
        public BasicAuthenticationHeaderValue(string userName, string password) : base("Basic", EncodeCredential(userName, password)) { }
        private static string EncodeCredential(string userName, string password)
        {
            var encoding = Encoding.UTF8;
            // A null name or password becomes an empty string here; user a with password b gives
            // a:b, encoded as YTpi.
            var credential = $"{userName}:{password}";
            return Convert.ToBase64String(encoding.GetBytes(credential));
        }
    }
}
