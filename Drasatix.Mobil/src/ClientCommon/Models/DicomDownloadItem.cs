/*
 * Data holders with no behavior. An item names one instance by study and series UID, file name,
 * URL and instance number; a result pairs an instance number with a DicomImage; a response pairs
 * an item with string data.
 */
using Drasatix.Mobil.ClientCommon.GLES;

namespace Drasatix.Mobil.ClientCommon.Models
{
    public class DicomDownloadItem
    {
        public string StudyInstanceUID { get; set; }
        public string SeriesInstanceUID { get; set; }
        public string Filename { get; set; }
        public string URL { get; set; }
        public int InstanceNumber { get; set; }
    }

    public class DicomDownloadResult
    {
        public int InstanceNumber { get; set; }
        public DicomImage Image { get; set; }
    }

    public class DicomResponse
    {
        public DicomDownloadItem Item { get; set; }
        public string Data { get; set; }
    }
}
