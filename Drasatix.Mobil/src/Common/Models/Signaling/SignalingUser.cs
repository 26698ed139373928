/*
 * Describes one user in the signaling data, holding an id, user name, key, expertises, current
 * connection id and status.
 */
using System;
using System.Collections.Generic;

namespace Drasatix.Mobil.Common.Models.Signaling
{
    public class SignalingUser
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Nullable Guid, so a user may carry no key at all; Expertises holds several strings per
        /// user.
        /// </summary>
        public Guid? UserKey { get; set; }
        public List<string> Expertises { get; set; }
        public string ActiveConnectionId { get; set; }
        public UserStatus Status { get; set; }
    }
}
