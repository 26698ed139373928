/*
 * Holds the single Error string of a login error reply.
 */
namespace Drasatix.Mobil.Common.Remote.Responses
{
    public class DrasatixLoginErrorResponse
    {
        public string Error { get; set; }
    }
}
