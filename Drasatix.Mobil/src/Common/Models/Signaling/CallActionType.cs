namespace Drasatix.Mobil.Common.Models.Signaling
{
    /// <summary>
    /// Values follow declaration order from zero, so RejectCall is the default and reordering
    /// changes any numbers already sent.
    /// </summary>
    public enum CallActionType
    {
        /*
         * Sent by: 
         * Callee, Incoming
         */
        RejectCall,
        /*
         * Sent by: 
         * Callee, Incoming
         */
        AnswerCall,
        /*
         * Sent by: 
         * Caller, Outgoing
         */
        HangUp,
        /*
         * Sent by: 
         * Caller, Outgoing
         * Callee, Incoming
         */
        SendMessage,
        /*
         * Sent by: 
         * Caller, Outgoing
         * Callee, Incoming
         */
        SendData
    }
}
