/*
 * Pairs a pool id with its name, read from the JSON key PoolName.
 */
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    public class Pool
    {
        public int ID { get; set; }
        [JsonProperty("PoolName")]
        public string Name { get; set; }
    }
}
