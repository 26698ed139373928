/*
 * Maps a patient record from the JSON keys patId, name and otherPatId onto ID, Name and
 * PatientTCKN, with no change notification.
 */
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    public class Patient
    {
        [JsonProperty("patId")]
        public string ID { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("otherPatId")]
        public string PatientTCKN { get; set; }
    }
}
