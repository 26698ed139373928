/*
 * Adds one OrderReport to the common Response status fields.
 */
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Network.Responses
{
    public class GetReportResponse : Response
    {
        public OrderReport Report;
    }

}
