/*
 * Binds the snake_case keys access_token, expires_in and token_type of a token reply; ExpiresIn is
 * an int, so a missing key gives 0.
 */
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Remote
{
    public class DrasatixToken
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}
