/*
 * Adds a list of Pool items to the common Response status fields.
 */
using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Network.Responses
{
    public class GetPoolsResponse : Response
    {
        public List<Pool> Pools { get; set; }
    }
}
