/*
 * Describes one DICOM study as received in JSON, each property bound to an explicit key. It heads
 * a tree: a study holds its Patient, its orders and a SeriesList of DicomSeries, each of which
 * holds DicomInstance entries. Every value-type property is nullable, so an absent key leaves null
 * rather than zero.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
	public class DicomStudy
	{
		[JsonProperty("id")]
		public string ID { get; set; }
        [JsonProperty("studyIuid")]
        public string StudyInstanceUID { get; set; }
        [JsonProperty("studyId")]
        public string StudyID { get; set; }
        [JsonProperty("studyDateTime")]
        public DateTime? StudyDatetime { get; set; }
        [JsonProperty("accessionNumber")]
        public string AccessionNumber { get; set; }
        [JsonProperty("physicianOfRecord")]
        public string PhysicianOfRecord { get; set; }
        /// <summary>
        /// The key is matched exactly as spelled here, so renaming the property does not change the
        /// wire name.
        /// </summary>
        [JsonProperty("refPhysicianIName")]
        public string RefPhysicianIName { get; set; }
        [JsonProperty("studyDescription")]
        public string StudyDescription { get; set; }
        [JsonProperty("patient")]
        public Patient Patient { get; set; }
        [JsonProperty("seriesList")]
        public List<DicomSeries> SeriesList { get; set; }
        [JsonProperty("retrieveLocationUIDList")]
        public List<string> RetrieveLocationUIDList { get; set; }
        /// <summary>
        /// One string for the whole study, unlike the per-series Modality values.
        /// </summary>
        [JsonProperty("modalitiesInStudy")]
        public string ModalitiesInStudy { get; set; }
        /// <summary>
        /// Kept as the raw string sent, with no date parsing.
        /// </summary>
        [JsonProperty("timeStamp")]
		public string Timestamp { get; set; }
        [JsonProperty("orderList")]
        public List<Order> OrderList { get; set; }
        [JsonProperty("orderStudyId")]
        public int? OrderStudyId { get; set; }
        [JsonProperty("studyReceivedDate")]
        public DateTime? StudyReceivedDate { get; set; }
        [JsonProperty("studyReceivedTime")]
        public int? StudyReceivedTime { get; set; }
        [JsonProperty("studyProcessTime")]
        public int? StudyProcessTime { get; set; }
        [JsonProperty("bodyRegion")]
        public string BodyRegion { get; set; }
        /// <summary>
        /// Decimal holds dose values exactly as written in decimal form, without binary
        /// floating-point rounding.
        /// </summary>
        [JsonProperty("totalDlp")]
        public decimal? TotalDLP { get; set; }
        [JsonProperty("effectiveDose")]
        public decimal? EffectiveDose { get; set; }
        [JsonProperty("imageSize")]
        public long? ImageSize { get; set; }
        [JsonProperty("deviceSerialNumber")]
        public string DeviceSerialNumber { get; set; }
    }
}
