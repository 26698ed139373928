/*
 * Holds the metadata of one DICOM instance: identifiers, numbering, pixel spacing, slice thickness
 * and location, frame count, and orientation and position kept as raw strings.
 */
using OpenTK;
using Newtonsoft.Json;

namespace Drasatix.Mobil.Common.Models
{
    public class DicomInstance
    {
		public string ID { get; set; }
        /// <summary>
        /// Only this property has an explicit JSON key, sopIuid; the others bind by their own
        /// names.
        /// </summary>
        [JsonProperty("sopIuid")]
        public string SOPInstanceUID { get; set; }
		public int? InstanceNumber { get; set; }
        public string AcquisitionNumber { get; set; }
        public string ImageComment { get; set; }
        public float PixelSpacingX { get; set; }
        public float PixelSpacingY { get; set; }
        public float SliceThickness { get; set; }
        public float SliceLocation { get; set; }
		public int FrameCount { get; set; }
        public string ImageOrientitationPatient { get; set; }
        public string ImagePositionPatient { get; set; }
    }
}
