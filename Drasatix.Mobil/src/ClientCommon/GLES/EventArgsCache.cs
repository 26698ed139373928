/*
 * Holds one ready-made PropertyChangedEventArgs per property name, so raising a change notice
 * allocates nothing. Each instance's PropertyName comes from nameof on its own field, so the field
 * name is the exact text listeners see. Binding's handlers, for example, act only when that text
 * equals the member they follow or is empty. The instances are created once by static
 * initialization and never change, so they can be shared across notifiers and threads.
 */
using System.ComponentModel;

namespace Drasatix.Mobil.ClientCommon.GLES
{
    /// <summary>
    /// One PropertyChangedEventArgs per property, made once and shared by every change notice.
    /// </summary>
    public static class EventArgsCache
    {
        /// <summary>
        /// nameof yields "ActiveDensity" here. Renaming this field changes the name every listener
        /// receives, so it must keep matching the property it announces.
        /// </summary>
        public static readonly PropertyChangedEventArgs ActiveDensity = new PropertyChangedEventArgs(nameof(ActiveDensity));
        public static readonly PropertyChangedEventArgs ActiveMeasurement = new PropertyChangedEventArgs(nameof(ActiveMeasurement));
        public static readonly PropertyChangedEventArgs ActiveROI = new PropertyChangedEventArgs(nameof(ActiveROI));
        public static readonly PropertyChangedEventArgs BitsAllocated = new PropertyChangedEventArgs(nameof(BitsAllocated));
        public static readonly PropertyChangedEventArgs BitsStored = new PropertyChangedEventArgs(nameof(BitsStored));
        /// <summary>
        /// CanChangeWL to CanZoom also appear in InfoArgs with the same names; a listener that
        /// compares PropertyName cannot tell which class's instance was raised.
        /// </summary>
        public static readonly PropertyChangedEventArgs CanChangeWL = new PropertyChangedEventArgs(nameof(CanChangeWL));
        public static readonly PropertyChangedEventArgs CanDensity = new PropertyChangedEventArgs(nameof(CanDensity));
        public static readonly PropertyChangedEventArgs CanMeasure = new PropertyChangedEventArgs(nameof(CanMeasure));
        public static readonly PropertyChangedEventArgs CanROI = new PropertyChangedEventArgs(nameof(CanROI));
        public static readonly PropertyChangedEventArgs CanZoom = new PropertyChangedEventArgs(nameof(CanZoom));
        public static readonly PropertyChangedEventArgs Data = new PropertyChangedEventArgs(nameof(Data));
        public static readonly PropertyChangedEventArgs Densities = new PropertyChangedEventArgs(nameof(Densities));
        public static readonly PropertyChangedEventArgs Height = new PropertyChangedEventArgs(nameof(Height));
        /// <summary>
        /// ID keeps its capitals: names are compared exactly, so a property spelled "Id" would not
        /// match.
        /// </summary>
        public static readonly PropertyChangedEventArgs ID = new PropertyChangedEventArgs(nameof(ID));
        public static readonly PropertyChangedEventArgs Image = new PropertyChangedEventArgs(nameof(Image));
        public static readonly PropertyChangedEventArgs Intercept = new PropertyChangedEventArgs(nameof(Intercept));
        public static readonly PropertyChangedEventArgs IsScaling = new PropertyChangedEventArgs(nameof(IsScaling));
        public static readonly PropertyChangedEventArgs Measurements = new PropertyChangedEventArgs(nameof(Measurements));
        public static readonly PropertyChangedEventArgs NewImage = new PropertyChangedEventArgs(nameof(NewImage));
        public static readonly PropertyChangedEventArgs PhotometricInterpretation = new PropertyChangedEventArgs(nameof(PhotometricInterpretation));
        public static readonly PropertyChangedEventArgs PixelRepresentation = new PropertyChangedEventArgs(nameof(PixelRepresentation));
        public static readonly PropertyChangedEventArgs PixelSpacing = new PropertyChangedEventArgs(nameof(PixelSpacing));
        public static readonly PropertyChangedEventArgs ROIs = new PropertyChangedEventArgs(nameof(ROIs));
        public static readonly PropertyChangedEventArgs SeriesID = new PropertyChangedEventArgs(nameof(SeriesID));
        public static readonly PropertyChangedEventArgs Slope = new PropertyChangedEventArgs(nameof(Slope));
        public static readonly PropertyChangedEventArgs Width = new PropertyChangedEventArgs(nameof(Width));
        public static readonly PropertyChangedEventArgs WindowCenter = new PropertyChangedEventArgs(nameof(WindowCenter));
        /// <summary>
        /// The fields are in alphabetical order, which has no effect on their use.
        /// </summary>
        public static readonly PropertyChangedEventArgs WindowWidth = new PropertyChangedEventArgs(nameof(WindowWidth));
    }
}
