/*
 * Pairs a worklist id with its name, read from the JSON key WorklistOptionName.
 */
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    public class Worklist
    {
        public int ID { get; set; }
        [JsonProperty("WorklistOptionName")]
        public string Name { get; set; }
    }
}
