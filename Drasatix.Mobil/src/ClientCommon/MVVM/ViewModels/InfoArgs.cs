/*
 * Shares one PropertyChangedEventArgs per property name among the notices about those properties,
 * built once at static initialization. Each PropertyName is the field's own name via nameof. A
 * notice therefore reaches a name-matching listener only when the property it stands for has
 * exactly that name.
 */
using System.ComponentModel;

namespace Drasatix.Mobil.ClientCommon.MVVM.ViewModels
{
    /// <summary>
    /// One PropertyChangedEventArgs per property, made once and shared by every change notice.
    /// </summary>
    public static class InfoArgs
    {
        /// <summary>
        /// Also found, with the same name, in EventArgsCache; the two instances carry equal
        /// PropertyName text.
        /// </summary>
        public static readonly PropertyChangedEventArgs CanChangeWL = new PropertyChangedEventArgs(nameof(CanChangeWL));
        public static readonly PropertyChangedEventArgs CanDensity = new PropertyChangedEventArgs(nameof(CanDensity));
        public static readonly PropertyChangedEventArgs CanMeasure = new PropertyChangedEventArgs(nameof(CanMeasure));
        public static readonly PropertyChangedEventArgs CanROI = new PropertyChangedEventArgs(nameof(CanROI));
        public static readonly PropertyChangedEventArgs CanShowStateText = new PropertyChangedEventArgs(nameof(CanShowStateText));
        public static readonly PropertyChangedEventArgs CanZoom = new PropertyChangedEventArgs(nameof(CanZoom));
        /// <summary>
        /// A notice with this instance tells listeners to read ClearCommand again; nothing here
        /// checks that the object really changed.
        /// </summary>
        public static readonly PropertyChangedEventArgs ClearCommand = new PropertyChangedEventArgs(nameof(ClearCommand));
        public static readonly PropertyChangedEventArgs DicomRenderer = new PropertyChangedEventArgs(nameof(DicomRenderer));
        public static readonly PropertyChangedEventArgs DownloadingProgress = new PropertyChangedEventArgs(nameof(DownloadingProgress));
        public static readonly PropertyChangedEventArgs FirstDicomImage = new PropertyChangedEventArgs(nameof(FirstDicomImage));
        public static readonly PropertyChangedEventArgs FirstDicomSeries = new PropertyChangedEventArgs(nameof(FirstDicomSeries));
        public static readonly PropertyChangedEventArgs FirstDicomStudy = new PropertyChangedEventArgs(nameof(FirstDicomStudy));
        public static readonly PropertyChangedEventArgs FirstImageIndexString = new PropertyChangedEventArgs(nameof(FirstImageIndexString));
        /// <summary>
        /// The capital L is part of the compared text, so the property raised with this must be
        /// spelled the same way.
        /// </summary>
        public static readonly PropertyChangedEventArgs IsDownLoadingInProgress = new PropertyChangedEventArgs(nameof(IsDownLoadingInProgress));
        public static readonly PropertyChangedEventArgs IsDownLoadingJPEGInProgress = new PropertyChangedEventArgs(nameof(IsDownLoadingJPEGInProgress));
        public static readonly PropertyChangedEventArgs IsPlayingSeries = new PropertyChangedEventArgs(nameof(IsPlayingSeries));
        public static readonly PropertyChangedEventArgs NextImageCommand = new PropertyChangedEventArgs(nameof(NextImageCommand));
        public static readonly PropertyChangedEventArgs NextSeriesCommand = new PropertyChangedEventArgs(nameof(NextSeriesCommand));
        public static readonly PropertyChangedEventArgs PlayImageCommand = new PropertyChangedEventArgs(nameof(PlayImageCommand));
        /// <summary>
        /// PlayTimer is announced like any other property; this class holds only the name, not the
        /// timer.
        /// </summary>
        public static readonly PropertyChangedEventArgs PlayTimer = new PropertyChangedEventArgs(nameof(PlayTimer));
        public static readonly PropertyChangedEventArgs PreviousImageCommand = new PropertyChangedEventArgs(nameof(PreviousImageCommand));
        public static readonly PropertyChangedEventArgs PreviousSeriesCommand = new PropertyChangedEventArgs(nameof(PreviousSeriesCommand));
        public static readonly PropertyChangedEventArgs ResetCommand = new PropertyChangedEventArgs(nameof(ResetCommand));
        /// <summary>
        /// Raising a null or empty name instead of one of these would make a Binding handler treat
        /// every followed property as changed.
        /// </summary>
        public static readonly PropertyChangedEventArgs StateText = new PropertyChangedEventArgs(nameof(StateText));
    }
}
