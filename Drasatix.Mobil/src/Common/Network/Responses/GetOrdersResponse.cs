/*
 * Adds the list of orders to the common Response status fields.
 */
using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Network.Responses
{
    public class GetOrdersResponse : Response
    {
        public List<Order> Orders;
    }
}
