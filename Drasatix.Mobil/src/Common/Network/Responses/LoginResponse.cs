/*
 * Adds the DrasatixToken received at login to the common Response fields.
 */
namespace Drasatix.Mobil.Common.Network.Responses
{
    public class LoginResponse : Response
    {
        public Remote.DrasatixToken Token;
    }
}
