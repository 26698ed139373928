/*
 * Adds the list of Worklist entries to the common Response status fields.
 */
using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Network.Responses
{
    public class GetWorkListResponse : Response
    {
        public List<Worklist> Worklists;
    }
}
