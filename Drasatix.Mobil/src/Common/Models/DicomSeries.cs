/*
 * Describes one DICOM series as sent in JSON, each property mapped to an explicit camelCase key,
 * with its list of DicomInstance images and a thumbnail.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    public class DicomSeries
    {
        [JsonProperty("id")]
		public string ID { get; set; }
        [JsonProperty("seriesIuid")]
        public string SeriesIntanceUID { get; set; }
        [JsonProperty("seriesNumber")]
        public int SeriesNumber { get; set; }
        [JsonProperty("modality")]
        public string Modality { get; set; }
        [JsonProperty("seriesDescription")]
        public string SeriesDescription { get; set; }
        /// <summary>
        /// Nullable, so a missing or null date stays null rather than DateTime.MinValue.
        /// </summary>
        [JsonProperty("seriesDateTime")]
        public DateTime? SeriesDatetime { get; set; }
        [JsonProperty("station")]
        public string Station { get; set; }
        [JsonProperty("instances")]
		public List<DicomInstance> Instances { get; set; }
        /// <summary>
        /// Newtonsoft.Json reads and writes a byte array as a base64 string, so the thumbnail
        /// travels as text.
        /// </summary>
        [JsonProperty("thumbnailImage")]
        public byte[] ThumbnailImage { get; set; }
        [JsonProperty("bodyPart")]
        public string BodyPart { get; set; }
        /// <summary>
        /// SeriesNumber is a plain int, so a missing key leaves 0.
        /// </summary>
        [JsonProperty("seriesCuid")]
        public string SeriesCuid { get; set; }
    }
}
