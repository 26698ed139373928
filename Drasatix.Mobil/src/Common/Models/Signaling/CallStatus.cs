using System.Linq;

namespace Drasatix.Mobil.Common.Models.Signaling
{
    /// <summary>
    /// Values are implicit, so the zero default reads as WaitingForResponseFromCallee. Ringing
    /// comes last so the others keep their values.
    /// </summary>
    public enum CallStatus
    {
        /*
         * Caller is waiting for Callee to respond 
         */
        WaitingForResponseFromCallee,
        /*
         * Callee has established a peer to peer connection with Caller 
         */
        Initiating,
        /*
         * Callee has rejected call from Caller
         */
        Rejected,
        /*
         * Caller has received connection changed states for both Caller and Callee
         */
        Established,
        /*
         * Either Caller or Callee has hanged up and disconnected
         */
        HangedUp,
        /*
         * Callee is told that Caller is waiting for its answer
         */
        Ringing

    }
}
