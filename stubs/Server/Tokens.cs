// Stands in for the service's backend: issues and checks its access tokens (JWT, HS256).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Server
{
    public static class Tokens
    {
        private static readonly byte[] Key = RandomNumberGenerator.GetBytes(32);

        /// <summary>
        /// A JWT with sub, role (array) and exp = now + lifetime seconds, rounded up so
        /// the token never ends before the client's own expires_in count does.
        /// </summary>
        public static string Issue(User user, int lifetime)
        {
            long now = (long)Math.Ceiling(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0);
            var payload = new Dictionary<string, object>
            {
                ["sub"] = user.Id.ToString(),
                ["role"] = user.Roles,
                ["exp"] = now + lifetime
            };
            string body = Encode(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + Encode(JsonSerializer.SerializeToUtf8Bytes(payload));
            return body + "." + Encode(HMACSHA256.HashData(Key, Encoding.ASCII.GetBytes(body)));
        }

        /// <summary>
        /// The user of a valid, unexpired token; the value may carry a "Bearer " prefix. Null
        /// otherwise.
        /// </summary>
        public static User Validate(string value, Data data)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            if (value.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(7).Trim();
            }
            string[] parts = value.Split('.');
            if (parts.Length != 3)
            {
                return null;
            }
            byte[] signature = HMACSHA256.HashData(Key, Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]));
            if (!CryptographicOperations.FixedTimeEquals(signature, Decode(parts[2])))
            {
                return null;
            }
            using JsonDocument payload = JsonDocument.Parse(Decode(parts[1]));
            if (payload.RootElement.GetProperty("exp").GetInt64() * 1000 < DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
            {
                return null;
            }
            int id = int.Parse(payload.RootElement.GetProperty("sub").GetString());
            return data.Users.FirstOrDefault(u => u.Id == id);
        }

        private static string Encode(byte[] bytes) =>
            Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static byte[] Decode(string text)
        {
            try
            {
                string padded = text.Replace('-', '+').Replace('_', '/');
                return Convert.FromBase64String(padded + new string('=', (4 - padded.Length % 4) % 4));
            }
            catch (FormatException)
            {
                return Array.Empty<byte>();
            }
        }
    }
}
