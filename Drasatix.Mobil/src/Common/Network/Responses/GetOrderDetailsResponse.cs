/*
 * Extends the common Response status fields with one order's details and its list of thumbnails.
 */
using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Network.Responses
{
    public class GetOrderDetailsResponse : Response
    {
        public OrderDetail Details { get; set; }
        public List<OrderThumbnail> Thumbnails { get; set; }
    }
}
