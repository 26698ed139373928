/*
 * Lists call roles, with None as the zero default beside Caller and Callee.
 */
namespace Drasatix.Mobil.Common.Models.Signaling
{
    public enum CallerStates
    {
        None,
        Caller,
        Callee
    }
}
