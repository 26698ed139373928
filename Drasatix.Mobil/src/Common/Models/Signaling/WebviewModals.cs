/*
 * Defines the JSON message shapes exchanged with a web view: the Send classes carry a fixed method
 * name plus an item or payload, while ReceivedUpdateImage and ReceivedAddMeasurement, with their
 * nested stack, viewport and handle types, describe data read back. The lower-case property names
 * have no JsonProperty, so Newtonsoft writes and matches them exactly as declared, which means
 * renaming a property changes the wire key. LoadStudyData wraps a list of DicomStudy objects.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Drasatix.Mobil.Common.Models.Signaling
{
    /// <summary>
    /// Holds the studies under the key StudyJson as a list of DicomStudy objects.
    /// </summary>
    public class LoadStudyData
    {
        public List<DicomStudy> StudyJson { get; set; }
    }

    /// <summary>
    /// Each Send class sets method through an initializer, so a new instance already names its
    /// command; callers fill the remaining fields before serializing.
    /// </summary>
    public class SendLoadStudy
    {
        /// <summary>
        /// Initial values are method loadStudy and pluginid 1; orderid and data start null, and
        /// data is a string, so a nested payload has to be serialized to text before it is
        /// assigned.
        /// </summary>
        public string method { get; set; } = "loadStudy";
        public int pluginid { get; set; } = 1;
        public string orderid { get; set; }
        public string data { get; set; }
    }

    public class SendUpdateImage
    {
        /// <summary>
        /// The updateImage command is addressed by the int item, and content is a string payload.
        /// </summary>
        public string method { get; set; } = "updateImage";
        public int item { get; set; }
        public string content { get; set; }
    }

    public class SendItemStack
    {
        /// <summary>
        /// useItemStack carries two ints, item and stack, and no text content.
        /// </summary>
        public string method { get; set; } = "useItemStack";
        public int item { get; set; }
        public int stack { get; set; }
    }

    public class SendAddMeasurement
    {
        /// <summary>
        /// addMeasurement takes the same item and string content shape as updateImage.
        /// </summary>
        public string method { get; set; } = "addMeasurement";
        public int item { get; set; }
        public string content { get; set; }
    }

    /// <summary>
    /// Stack state read back with an image update; all of its members are ints.
    /// </summary>
    public class Stackparameters
    {
        public int currentImageIndex { get; set; }
        public int imagecount { get; set; }
        public int mprmode { get; set; }
        public int mprtech { get; set; }
        public int mprtthickness { get; set; }
        public int seriesIndex { get; set; }
        public int uid { get; set; }
    }

    public class Translation
    {
        public double x { get; set; }
        public double y { get; set; }
    }

    /// <summary>
    /// defaultwc and defaultww are ints while windowCenter and windowWidth are doubles, so only the
    /// latter pair can hold fractional values.
    /// </summary>
    public class Voi
    {
        public int defaultwc { get; set; }
        public int defaultww { get; set; }
        public double windowCenter { get; set; }
        public double windowWidth { get; set; }
    }

    /// <summary>
    /// Viewport state: client height and width, flip and invert flags, pixel replication, rotation,
    /// scale, the x and y offset in translation and the window values in voi.
    /// </summary>
    public class Viewport
    {
        public int clientHeight { get; set; }
        public int clientWidth { get; set; }
        public bool definvert { get; set; }
        public bool hflip { get; set; }
        public bool invert { get; set; }
        public bool pixelReplication { get; set; }
        public int rotation { get; set; }
        public double scale { get; set; }
        public Translation translation { get; set; }
        public bool vflip { get; set; }
        public Voi voi { get; set; }
    }

    /// <summary>
    /// Top-level shape read back for an image update, pairing stack parameters with viewport state.
    /// </summary>
    public class ReceivedUpdateImage
    {
        public Stackparameters stackparameters { get; set; }
        public Viewport viewport { get; set; }
    }

    /// <summary>
    /// End and Start have the same four members but stay separate types, one per handle of a
    /// measurement.
    /// </summary>
    public class End
    {
        public bool active { get; set; }
        public bool highlight { get; set; }
        public double x { get; set; }
        public double y { get; set; }
    }

    public class Start
    {
        public bool active { get; set; }
        public bool highlight { get; set; }
        public double x { get; set; }
        public double y { get; set; }
    }

    public class TextBox
    {
        public bool active { get; set; }
        public bool allowedOutsideImage { get; set; }
        public bool drawnIndependently { get; set; }
        public bool hasBoundingBox { get; set; }
        public bool hasMoved { get; set; }
        public bool movesIndependently { get; set; }
    }

    /// <summary>
    /// Groups the end point, start point and text box of a measurement.
    /// </summary>
    public class Handles
    {
        public End end { get; set; }
        public Start start { get; set; }
        public TextBox textBox { get; set; }
    }

    public class MeasurementData
    {
        public bool active { get; set; }
        public Handles handles { get; set; }
        public int toolid { get; set; }
        public bool visible { get; set; }
    }

    /// <summary>
    /// Top-level shape read back when a measurement is added, naming the image and series by index
    /// and the tool by type.
    /// </summary>
    public class ReceivedAddMeasurement
    {
        public int imageIndex { get; set; }
        public MeasurementData measurementData { get; set; }
        public int seriesIndex { get; set; }
        public string toolType { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so it stays non-null when the incoming JSON
        /// omits the key.
        /// </summary>
        public string imageId { get; set; } = string.Empty;
    }
}
