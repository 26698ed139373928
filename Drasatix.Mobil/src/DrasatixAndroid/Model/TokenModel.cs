/*
 * Maps a token payload to C# properties. JsonProperty attributes bind the camelCase keys idToken,
 * accessToken and refreshToken to the nested TokenModel.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace DrasatixAndroid.Model
{
    public class TokenModel
    {
        [JsonProperty("idToken")]
        public string IdToken { get; set; }

        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }
    }

    /// <summary>
    /// Wraps the token object under the "token" key, alongside an "email" field, at one level above
    /// TokenModel.
    /// </summary>
    public class TokenParent
    {
        [JsonProperty("token")]
        public TokenModel Token { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
