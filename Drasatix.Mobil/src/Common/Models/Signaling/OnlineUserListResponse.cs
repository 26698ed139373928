/*
 * Lists online users in a dictionary whose string keys each map to a list of SignalingUser.
 */
using System.Collections.Generic;

namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class OnlineUserListResponse
    {
        public Dictionary<string, List<SignalingUser>> OnlineUserDictionary { get; set; }
    }
}
