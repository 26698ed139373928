/*
 * Reads the keys orderResult and thumbnailResult into the details and thumbnail list that
 * GetOrderDetailsResponse also exposes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Common.Remote.Responses
{
    public class DrasatixOrderDetailsResponse
    {
        [JsonProperty("orderResult")]
        public OrderDetail Details { get; set; }
        [JsonProperty("thumbnailResult")]
        public List<OrderThumbnail> Thumbnails { get; set; }
    }
}
