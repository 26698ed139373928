/*
 * Drives a view that shows one DICOM study: it holds the current study, series and image, turns
 * commands into series and image steps, and feeds the chosen image to a platform renderer.
 * Selecting a series through SetStudy, SetSeries or the series commands clears earlier results and
 * queues one download item per instance. DownloadFile then works through the queue one item at a
 * time, from the cache or the network, deserializes each JSON image into DownloadResults and shows
 * the first one at once. Image stepping, the play timer and ChangeImageIndex read DownloadResults
 * by index under the ThreadSafe lock, because results are added from background tasks. The five
 * tool flags exclude one another and are mirrored into the renderer, and the property setters
 * raise PropertyChanged only when a value really changes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Drasatix.Mobil.ClientCommon.GLES;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.Models;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Common;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.ClientCommon.MVVM.ViewModels
{
    public class SurfaceViewViewModel : global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Signature of ChangedSeries, which ChangeSeries invokes with the series it has just
        /// switched to.
        /// </summary>
        public delegate void ChangedSeriesHandler(DicomSeries series);
        /// <summary>
        /// Each command getter builds a new RelayCommand on every read, so two reads give two
        /// instances that wrap the same call. The series commands step through the study's series
        /// list and wrap around at both ends.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand PreviousSeriesCommand { get { return new RelayCommand(() => ChangeSeries(false)); } }

        public GalaSoft.MvvmLight.Command.RelayCommand NextSeriesCommand { get { return new RelayCommand(() => ChangeSeries(true)); } }

        /// <summary>
        /// Steps one image back or forward through the downloaded results, wrapping at both ends.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand PreviousImageCommand { get { return new RelayCommand(() => ChangeImage(false)); } }

        public GalaSoft.MvvmLight.Command.RelayCommand NextImageCommand { get { return new RelayCommand(() => ChangeImage(true)); } }
        /// <summary>
        /// Toggles the play timer. ClearCommand and ResetCommand act only while the renderer holds
        /// an image.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand PlayImageCommand { get { return new RelayCommand(PlayImage); } }
        public GalaSoft.MvvmLight.Command.RelayCommand ClearCommand { get { return new RelayCommand(ClearAnnotations); } }
        public GalaSoft.MvvmLight.Command.RelayCommand ResetCommand { get { return new RelayCommand(ResetImage); } }
        /// <summary>
        /// Turned on only when a download fails, together with StateText. Clear and the start of
        /// each download reset it to false.
        /// </summary>
        public bool CanShowStateText
        {
            get
            {
                return this.canShowStateText;
            }

            set
            {
                if (this.canShowStateText == value)
                {
                    return;
                }

                this.canShowStateText = value;
                this.RaisePropertyChanged(InfoArgs.CanShowStateText);
            }
        }

        /// <summary>
        /// The ordinal comparison counts a change in case alone as a change, and raises it.
        /// </summary>
        public string StateText
        {
            get
            {
                return this.stateText;
            }

            set
            {
                if (string.Equals(this.stateText, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                this.stateText = value;
                this.RaisePropertyChanged(InfoArgs.StateText);
            }
        }

        /// <summary>
        /// Tracks whether PlayTimer is running. PlayImage and SetSeries keep it in step with Start
        /// and Stop.
        /// </summary>
        public bool IsPlayingSeries
        {
            get
            {
                return this.isPlayingSeries;
            }

            set
            {
                if (this.isPlayingSeries == value)
                {
                    return;
                }

                this.isPlayingSeries = value;
                this.RaisePropertyChanged(InfoArgs.IsPlayingSeries);
            }
        }

        /// <summary>
        /// Lock object shared by every reader and writer of DownloadResults and DicomImageIndex:
        /// the UI thread, the play timer's thread-pool callback and the download continuations.
        /// </summary>
        public object ThreadSafe = new object();
        /// <summary>
        /// Pending downloads for the current series. A concurrent queue lets DownloadFile dequeue
        /// on a background thread while Clear or DownloadAllInstances empty it elsewhere.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<Models.DicomDownloadItem> DownloadableItems = new ConcurrentQueue<DicomDownloadItem>();
        /// <summary>
        /// Decoded images of the current series, appended as each item finishes. DicomImageIndex
        /// indexes this list, not the series' Instances, and ThreadSafe guards it.
        /// </summary>
        private List<DicomDownloadResult> DownloadResults = new List<DicomDownloadResult>();

        /// <summary>
        /// Subscribers are combined in a compare-and-swap loop instead of a lock. If another thread
        /// replaced the handler between the read and the exchange, CompareExchange returns that
        /// newer delegate and the combine is retried on it, so no concurrent add or remove is lost.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                var initialValue = this.propertyChangedHandler;
                global::System.ComponentModel.PropertyChangedEventHandler newValue;

                do
                {
                    newValue = initialValue;

                    var step = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(newValue, value);

                    initialValue = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, step, newValue);
                }
                while (!global::System.Object.ReferenceEquals(initialValue, newValue));
            }

            // The same retry loop as add, using Delegate.Remove. Removing a handler that was never
            // added leaves the chain unchanged, and the loop ends after one pass.
            remove
            {
                var initialValue = this.propertyChangedHandler;
                global::System.ComponentModel.PropertyChangedEventHandler newValue;

                do
                {
                    newValue = initialValue;

                    var step = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(newValue, value);

                    initialValue = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, step, newValue);
                }
                while (!global::System.Object.ReferenceEquals(initialValue, newValue));
            }
        }

        /// <summary>
        /// Its Elapsed handler steps to the next image, so a running timer plays the downloaded
        /// images in a loop.
        /// </summary>
        private System.Timers.Timer PlayTimer
        {
            get
            {
                return this.playTimer;
            }

            set
            {
                if (object.Equals(this.playTimer, value))
                {
                    return;
                }

                this.playTimer = value;
                this.RaisePropertyChanged(InfoArgs.PreviousSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.NextSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.PlayImageCommand);
                this.RaisePropertyChanged(InfoArgs.PlayTimer);
            }
        }

        /// <summary>
        /// A new renderer also invalidates the image, series, clear and reset commands so that
        /// bindings read them again. The renderer does not get the current tool flags here; a flag
        /// is pushed to it only when a Can property changes.
        /// </summary>
        public global::Drasatix.Mobil.ClientCommon.GLES.PlatformDicomRenderer DicomRenderer
        {
            get
            {
                return this.dicomRenderer;
            }

            set
            {
                if (object.Equals(this.dicomRenderer, value))
                {
                    return;
                }

                this.dicomRenderer = value;
                this.RaisePropertyChanged(InfoArgs.PreviousSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.NextSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.PreviousImageCommand);
                this.RaisePropertyChanged(InfoArgs.NextImageCommand);
                this.RaisePropertyChanged(InfoArgs.ClearCommand);
                this.RaisePropertyChanged(InfoArgs.ResetCommand);
                this.RaisePropertyChanged(InfoArgs.DicomRenderer);
            }
        }

        /// <summary>
        /// The setter is private, so only SetStudy and Clear change the study. Download
        /// continuations compare each result's StudyInstanceUID against it to drop stale results.
        /// </summary>
        public DicomStudy FirstDicomStudy
        {
            get
            {
                return this.firstDicomStudy;
            }

            private set
            {
                if (object.Equals(this.firstDicomStudy, value))
                {
                    return;
                }

                this.firstDicomStudy = value;
                this.RaisePropertyChanged(InfoArgs.PreviousSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.NextSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.FirstDicomStudy);
            }
        }

        /// <summary>
        /// Changed by SetSeries and Clear. Together with FirstDicomStudy, it is the key that
        /// DownloadFile checks to decide whether a finished download still belongs on screen.
        /// </summary>
        public DicomSeries FirstDicomSeries
        {
            get
            {
                return this.firstDicomSeries;
            }

            private set
            {
                if (object.Equals(this.firstDicomSeries, value))
                {
                    return;
                }

                this.firstDicomSeries = value;
                this.RaisePropertyChanged(InfoArgs.PreviousSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.NextSeriesCommand);
                this.RaisePropertyChanged(InfoArgs.PreviousImageCommand);
                this.RaisePropertyChanged(InfoArgs.NextImageCommand);
                this.RaisePropertyChanged(InfoArgs.FirstDicomSeries);
            }
        }

        /// <summary>
        /// The image last passed to SetImage. Clear sets it to null.
        /// </summary>
        public global::Drasatix.Mobil.ClientCommon.GLES.DicomImage FirstDicomImage
        {
            get
            {
                return this.firstDicomImage;
            }

            set
            {
                if (object.Equals(this.firstDicomImage, value))
                {
                    return;
                }

                this.firstDicomImage = value;
                this.RaisePropertyChanged(InfoArgs.FirstDicomImage);
            }
        }

        /// <summary>
        /// Text built in SetImage from the zero-based DicomImageIndex plus one and the series'
        /// instance count, for example "Image # 3/10".
        /// </summary>
        public string FirstImageIndexString
        {
            get
            {
                return this.firstImageIndexString;
            }

            set
            {
                if (string.Equals(this.firstImageIndexString, value, global::System.StringComparison.Ordinal))
                {
                    return;
                }

                this.firstImageIndexString = value;
                this.RaisePropertyChanged(InfoArgs.FirstImageIndexString);
            }
        }

        /// <summary>
        /// True from the start of DownloadAllInstances until the queue is found empty, a download
        /// returns no data, or a step faults.
        /// </summary>
        public bool IsDownLoadingInProgress
        {
            get
            {
                return this.isDownLoadingInProgress;
            }

            set
            {
                if (this.isDownLoadingInProgress == value)
                {
                    return;
                }

                this.isDownLoadingInProgress = value;
                this.RaisePropertyChanged(InfoArgs.IsDownLoadingInProgress);
            }
        }

        /// <summary>
        /// Percentage of the series' instances already decoded, from 0 to 100 and truncated: 2 of 3
        /// results gives 66.67, stored as 66.
        /// </summary>
        public int DownloadingProgress
        {
            get
            {
                return this.downloadingProgress;
            }

            set
            {
                if (this.downloadingProgress == value)
                {
                    return;
                }

                this.downloadingProgress = value;
                this.RaisePropertyChanged(InfoArgs.DownloadingProgress);
            }
        }

        /// <summary>
        /// Set while GetJPEGFromCurrentImage waits for the server. Its continuation clears it
        /// before the status is checked.
        /// </summary>
        public bool IsDownLoadingJPEGInProgress
        {
            get
            {
                return this.isDownLoadingJPEGInProgress;
            }

            set
            {
                if (this.isDownLoadingJPEGInProgress == value)
                {
                    return;
                }

                this.isDownLoadingJPEGInProgress = value;
                this.RaisePropertyChanged(InfoArgs.IsDownLoadingJPEGInProgress);
            }
        }

        /// <summary>
        /// The five tool flags exclude one another: setting one true sets the other four false.
        /// Those nested setters receive false, which never cascades, so the recursion stops after
        /// one level. Each flag is then copied to the renderer when one exists. For example, with
        /// CanZoom true, setting CanMeasure true raises CanMeasure, sets CanZoom false (raising it
        /// and clearing it in the renderer), then pushes CanMeasure to the renderer.
        /// </summary>
        public bool CanZoom
        {
            get
            {
                return this.PrivateCanZoom;
            }

            set
            {
                if (this.PrivateCanZoom == value)
                {
                    return;
                }

                this.PrivateCanZoom = value;
                this.RaisePropertyChanged(InfoArgs.CanZoom);

                // Turning zoom off turns no other tool on.
                if (PrivateCanZoom)
                {
                    CanChangeWL = false;
                    CanMeasure = false;
                    CanROI = false;
                    CanDensity = false;
                }

                if (DicomRenderer != null)
                {
                    DicomRenderer.CanZoom = PrivateCanZoom;
                }
            }
        }

        /// <summary>
        /// Follows the same exclusion rule as CanZoom.
        /// </summary>
        public bool CanChangeWL
        {
            get
            {
                return this.PrivateCanChangeWL;
            }

            set
            {
                if (this.PrivateCanChangeWL == value)
                {
                    return;
                }

                this.PrivateCanChangeWL = value;
                this.RaisePropertyChanged(InfoArgs.CanChangeWL);

                if (PrivateCanChangeWL)
                {
                    CanZoom = false;
                    CanMeasure = false;
                    CanROI = false;
                    CanDensity = false;
                }

                if (DicomRenderer != null)
                {
                    DicomRenderer.CanChangeWL = PrivateCanChangeWL;
                }
            }
        }

        /// <summary>
        /// Follows the same exclusion rule as CanZoom.
        /// </summary>
        public bool CanMeasure
        {
            get
            {
                return this.PrivateCanMeasure;
            }

            set
            {
                if (this.PrivateCanMeasure == value)
                {
                    return;
                }

                this.PrivateCanMeasure = value;
                this.RaisePropertyChanged(InfoArgs.CanMeasure);

                if (PrivateCanMeasure)
                {
                    CanZoom = false;
                    CanChangeWL = false;
                    CanROI = false;
                    CanDensity = false;
                }

                if (DicomRenderer != null)
                {
                    DicomRenderer.CanMeasure = PrivateCanMeasure;
                }
            }
        }

        /// <summary>
        /// Follows the same exclusion rule as CanZoom.
        /// </summary>
        public bool CanROI
        {
            get
            {
                return this.PrivateCanROI;
            }

            set
            {
                if (this.PrivateCanROI == value)
                {
                    return;
                }

                this.PrivateCanROI = value;
                this.RaisePropertyChanged(InfoArgs.CanROI);

                if (PrivateCanROI)
                {
                    CanZoom = false;
                    CanChangeWL = false;
                    CanMeasure = false;
                    CanDensity = false;
                }

                if (DicomRenderer != null)
                {
                    DicomRenderer.CanROI = PrivateCanROI;
                }
            }
        }

        /// <summary>
        /// Follows the same exclusion rule as CanZoom.
        /// </summary>
        public bool CanDensity
        {
            get
            {
                return this.PrivateCanDensity;
            }

            set
            {
                if (this.PrivateCanDensity == value)
                {
                    return;
                }

                this.PrivateCanDensity = value;
                this.RaisePropertyChanged(InfoArgs.CanDensity);

                if (PrivateCanDensity)
                {
                    CanZoom = false;
                    CanChangeWL = false;
                    CanMeasure = false;
                    CanROI = false;
                }

                if (DicomRenderer != null)
                {
                    DicomRenderer.CanDensity = PrivateCanDensity;
                }
            }
        }

        /// <summary>
        /// A public delegate field, not an event. ChangeSeries calls it after starting the newly
        /// selected series, and it may be null.
        /// </summary>
        public ChangedSeriesHandler ChangedSeries;
        /// <summary>
        /// Services passed in by the constructor. APIHandler fetches instance data and JPEGs,
        /// MessageDisplayer shows the JPEG error, and CacheHandler stores and loads downloaded
        /// instance text by file name.
        /// </summary>
        protected APIHandler APIHandler;
        protected PlatformMessageDisplayer MessageDisplayer;
        protected CacheHandler CacheHandler;
        private bool canShowStateText;
        private string stateText;
        private bool isPlayingSeries;
        private System.Timers.Timer playTimer;

        /// <summary>
        /// NonSerialized keeps the subscriber list out of field-based serialization of the view
        /// model.
        /// </summary>
        [global::System.NonSerialized]
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;

        /// <summary>
        /// Position in FirstDicomStudy.SeriesList. It survives Clear(false), so series stepping
        /// continues from it.
        /// </summary>
        private int DicomSeriesIndex = 0;
        /// <summary>
        /// Position in DownloadResults of the image shown. It is reset to 0 whenever a series is
        /// set or cleared.
        /// </summary>
        private int DicomImageIndex = 0;
        private global::Drasatix.Mobil.ClientCommon.GLES.PlatformDicomRenderer dicomRenderer;
        private global::Drasatix.Mobil.Common.Models.DicomStudy firstDicomStudy;
        private global::Drasatix.Mobil.Common.Models.DicomSeries firstDicomSeries;
        private global::Drasatix.Mobil.ClientCommon.GLES.DicomImage firstDicomImage;
        private string firstImageIndexString;
        private bool isDownLoadingInProgress;
        private int downloadingProgress;
        private bool isDownLoadingJPEGInProgress;
        /// <summary>
        /// Backing fields for the tool flags. All tools start off.
        /// </summary>
        private bool PrivateCanZoom = false;
        private bool PrivateCanChangeWL = false;
        private bool PrivateCanMeasure = false;
        private bool PrivateCanROI = false;
        private bool PrivateCanDensity = false;

        /// <summary>
        /// The renderer goes through the property setter, so the command change events fire during
        /// construction, before anyone can subscribe. The timer interval of 41.67 ms is 1000/24,
        /// about 24 ticks a second. Each tick calls ChangeImage(true) on a thread-pool thread,
        /// which is why ChangeImage takes the lock.
        /// </summary>
        public SurfaceViewViewModel(APIHandler apiHandler, PlatformMessageDisplayer messageDisplayer, CacheHandler cacheHandler, PlatformDicomRenderer dicomRenderer)
        {
            this.APIHandler = apiHandler;
            this.MessageDisplayer = messageDisplayer;
            this.CacheHandler = cacheHandler;
            this.DicomRenderer = dicomRenderer;
            // Sets the assembly that DrasatixResourceLoader reads resources from. It is a static
            // member, so the most recently constructed view model sets it for the whole process.
            DrasatixResourceLoader.ResourceAssembly = System.Reflection.Assembly.GetAssembly(typeof(DrasatixResources.DrasatixResourcesReference));

            PlayTimer = new System.Timers.Timer(41.666666666666666);
            PlayTimer.Elapsed += (s, e) => { ChangeImage(true); };
        }

        /// <summary>
        /// With deleteStudy false, the study and DicomSeriesIndex survive, and ChangeSeries relies
        /// on this to keep stepping from the same position. The image fields, state text, queue and
        /// results are always reset, and null is passed to DicomRenderer.Load.
        /// </summary>
        public void Clear(bool deleteStudy = true)
        {
            if (deleteStudy)
            {
                FirstDicomStudy = null;
                DicomSeriesIndex = 0;
            }
            
            FirstDicomSeries = null;
            FirstDicomImage = null;
            FirstImageIndexString = "";
            DicomImageIndex = 0;

            CanShowStateText = false;
            StateText = "";
            // Both collections are cleared under the lock, so a continuation that holds the lock
            // cannot add to DownloadResults halfway through the reset.
            lock (ThreadSafe)
            {
                DownloadResults.Clear();
                DownloadableItems.Clear();
            }
            DicomRenderer.Load(null);
        }

        /// <summary>
        /// Needs FirstDicomSeries set, because it reads the series' UID and instance count. The
        /// total in the text is the series' instance count, not the number downloaded so far: index
        /// 2 of a 10-instance series shows "Image # 3/10" even with only 3 results. SetImage takes
        /// no lock itself; ChangeImage, ChangeImageIndex and the download continuations call it
        /// while they hold ThreadSafe.
        /// </summary>
        public void SetImage(DicomImage image)
        {
            FirstDicomImage = image;
            image.SeriesID = FirstDicomSeries.SeriesIntanceUID;
            FirstImageIndexString = String.Format("Image # {0}/{1}", DicomImageIndex + 1, FirstDicomSeries.Instances.Count);
            DicomRenderer.Load(image);
            DicomRenderer.CurrentImageIndex = DicomImageIndex;
            DicomRenderer.CurrentSeriesIndex = DicomSeriesIndex;
        }

        /// <summary>
        /// Always clears everything first, including the series index. With setFirstSeries true and
        /// a non-empty series list, series 0 is selected, which starts its download; otherwise no
        /// series is set and nothing downloads.
        /// </summary>
        public void SetStudy(DicomStudy study, bool setFirstSeries = false)
        {
            Clear(true);

            FirstDicomStudy = study;

            if (setFirstSeries)
            {
                if (FirstDicomStudy.SeriesList != null && FirstDicomStudy.SeriesList.Count > 0)
                {
                    SetSeries(FirstDicomStudy.SeriesList[0]);
                }
            }
        }

        /// <summary>
        /// Stops playback first, so the timer does not keep stepping while the results are
        /// replaced.
        /// </summary>
        public void SetSeries(DicomSeries series)
        {
            if (PlayTimer.Enabled)
            {
                PlayTimer.Stop();
                IsPlayingSeries = false;
            }

            FirstDicomSeries = series;
            // Only the image position is reset here. DownloadAllInstances clears the results, and
            // it is reached only when the study is set, the series has instances and the study has
            // at least one retrieve location.
            DicomImageIndex = 0;

            if (FirstDicomStudy != null)
            {
                if (FirstDicomSeries.Instances != null && FirstDicomSeries.Instances.Count > 0)
                {
                    if (FirstDicomStudy.RetrieveLocationUIDList != null && FirstDicomStudy.RetrieveLocationUIDList.Count > 0)
                    {
                        // The first retrieve location serves as the base address for every
                        // instance URL.
                        DownloadAllInstances(FirstDicomStudy.RetrieveLocationUIDList[0], FirstDicomStudy.StudyInstanceUID, FirstDicomSeries.SeriesIntanceUID, FirstDicomSeries.Instances);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps around at both ends. With 3 series, stepping forward from index 2 gives 3, which
        /// equals the count and becomes 0; stepping back from 0 gives -1, which becomes 2. A null
        /// entry at the new index restores the old index, and nothing else changes.
        /// </summary>
        private void ChangeSeries(bool IsTowardsNext)
        {
            if (FirstDicomStudy.SeriesList != null && FirstDicomStudy.SeriesList.Count > 0)
            {
                var PrevIndex = DicomSeriesIndex;
                if (IsTowardsNext)
                {
                    DicomSeriesIndex++;
                    if (DicomSeriesIndex == FirstDicomStudy.SeriesList.Count) { DicomSeriesIndex = 0; }
                }
                else
                {
                    DicomSeriesIndex--;
                    if (DicomSeriesIndex == -1) { DicomSeriesIndex = FirstDicomStudy.SeriesList.Count - 1; }
                }

                var NewElement = FirstDicomStudy.SeriesList.ElementAtOrDefault(DicomSeriesIndex);

                if (NewElement != null)
                {
                    // Clear(false) keeps the study and the new index but drops the old series'
                    // image and results before the new series loads.
                    Clear(false);

                    DicomRenderer.CurrentSeriesIndex = DicomSeriesIndex;
                    DicomRenderer.CurrentImageIndex = 0;

                    var series = FirstDicomStudy.SeriesList[DicomSeriesIndex];
                    SetSeries(series);

                    // Subscribers hear of the change only after SetSeries has started the new
                    // download.
                    ChangedSeries?.Invoke(series);
                }
                else
                {
                    DicomSeriesIndex = PrevIndex;
                }
            }
        }

        /// <summary>
        /// Resets progress, state text and earlier results under the lock, marks the download as
        /// running, queues one item per instance and starts the chain. Each item carries the study
        /// and series UIDs, so a finished download can be matched against what is on screen. An
        /// empty instance list leaves the queue empty, and the first DownloadFile call then only
        /// clears IsDownLoadingInProgress.
        /// </summary>
        public void DownloadAllInstances(string baseAdress, string studyUID, string seriesUID, List<DicomInstance> instances)
        {
            CanShowStateText = false;
            StateText = "";
            DownloadingProgress = 0;
            lock (ThreadSafe)
            {
                DownloadResults.Clear();
                DownloadableItems.Clear();
            }
            IsDownLoadingInProgress = true;
            // The query string below is appended straight onto baseAdress with no separator added,
            // so baseAdress must already end in one.
            baseAdress = baseAdress.Replace("GetStudyInstances", "GetStudyInstancesAsJson");
            foreach (var instance in instances)
            {
                var FinalDicomAddress = $"{baseAdress}requestType=WADO&studyUID={studyUID}&seriesUID={seriesUID}&objectUID={instance.SOPInstanceUID}&contentType=application/dicom";
                // The SOP instance UID doubles as the cache file name, so a later visit finds the
                // same instance in the cache.
                var diItem= new Models.DicomDownloadItem
                {
                    Filename = instance.SOPInstanceUID,
                    URL = FinalDicomAddress,
                    InstanceNumber = instance.InstanceNumber.Value,
                    StudyInstanceUID = studyUID,
                    SeriesInstanceUID = seriesUID
                };
                DownloadableItems.Enqueue(diItem);
            }
            DownloadFile();
        }

        /// <summary>
        /// Handles at most one queued item per call, on a thread-pool task. After an item is
        /// decoded and stored, or dropped by the inner lock check, the method calls itself again,
        /// so items are fetched one after another rather than in parallel. The chain ends when the
        /// queue is empty, when a result no longer matches the shown series, when a download
        /// returns no data, or when a step faults. Task.Run unwraps the async lambda, so a fault
        /// inside an awaited continuation faults the task that the OnlyOnFaulted handler watches.
        /// </summary>
        private void DownloadFile()
        {
            Task.Run(async () =>
            {
                if (DownloadableItems.Any())
                {
                    DicomDownloadItem item;

                    if (DownloadableItems.TryDequeue(out item))
                    {
                        // A cached instance skips the network and is not written to the cache
                        // again.
                        if (CacheHandler.CachedFileExists(item.Filename))
                        {
                            await CacheHandler.LoadCachedFileAsync(item).ContinueWith((response) =>
                            {
                                // response.Result rethrows if the cache load faulted. That fault
                                // reaches the OnlyOnFaulted handler through the awaited
                                // continuation.
                                var CachedDicom = response.Result;

                                // This skips results that belong to a study or series other than the
                                // one now shown, and ends their chain. A switch during the async load
                                // would otherwise mix images from two series.
                                if (FirstDicomSeries?.SeriesIntanceUID == CachedDicom.Item.SeriesInstanceUID && FirstDicomStudy.StudyInstanceUID == CachedDicom.Item.StudyInstanceUID)
                                {
                                    string CachedFileContent = CachedDicom.Data;

                                    if (!string.IsNullOrEmpty(CachedFileContent))
                                    {
                                        var deserialized = JsonConvert.DeserializeObject<DicomImage>(CachedFileContent);
                                        // An image with no ID takes the instance UID that serves
                                        // as its file name.
                                        if (string.IsNullOrEmpty(deserialized.ID))
                                        {
                                            deserialized.ID = CachedDicom.Item.Filename;
                                        }
                                        deserialized.CheckData();

                                        // The study and series are checked again after
                                        // deserializing, because SetStudy may have run on another
                                        // thread while the JSON was parsed.
                                        lock (ThreadSafe)
                                        {
                                            if (FirstDicomSeries?.SeriesIntanceUID == CachedDicom.Item.SeriesInstanceUID && FirstDicomStudy.StudyInstanceUID == CachedDicom.Item.StudyInstanceUID)
                                            {
                                                DownloadResults.Add(new DicomDownloadResult() { InstanceNumber = CachedDicom.Item.InstanceNumber, Image = deserialized });
                                                // Progress counts decoded results against the
                                                // series' full instance count: 4 of 8 gives 50.
                                                DownloadingProgress = (int)(((double)DownloadResults.Count / FirstDicomSeries.Instances.Count) * 100);
                                                // Only the first result is shown automatically.
                                                // Later ones wait for image stepping or the play
                                                // timer.
                                                if (DownloadResults.Count == 1)
                                                {
                                                    SetImage(DownloadResults[0].Image);
                                                }
                                            }
                                        }
                                        // Called outside the lock, so the next item starts even
                                        // when the inner check dropped this result.
                                        DownloadFile();
                                    }
                                }
                            });
                        }
                        else
                        {
                            // On this network path the empty-data check comes before the study and
                            // series guard. An empty answer therefore ends the download with the
                            // error even if the series has changed since the request.
                            await APIHandler.DownloadDicomAsync(item).ContinueWith((response) =>
                            {
                                var dicomResponse = response.Result;
                                string fileContent = dicomResponse.Data;

                                if (!string.IsNullOrEmpty(fileContent))
                                {
                                    // The same study and series guard as the cached path. A
                                    // response for a series that is no longer loaded is dropped,
                                    // and the chain does not continue.
                                    if (FirstDicomSeries?.SeriesIntanceUID == dicomResponse.Item.SeriesInstanceUID && FirstDicomStudy.StudyInstanceUID == dicomResponse.Item.StudyInstanceUID)
                                    {
                                        var deserialized = JsonConvert.DeserializeObject<DicomImage>(fileContent);
                                        if (string.IsNullOrEmpty(deserialized.ID))
                                        {
                                            deserialized.ID = dicomResponse.Item.Filename;
                                        }
                                        deserialized.CheckData();

                                        lock (ThreadSafe)
                                        {
                                            if (FirstDicomSeries?.SeriesIntanceUID == dicomResponse.Item.SeriesInstanceUID && FirstDicomStudy.StudyInstanceUID == dicomResponse.Item.StudyInstanceUID)
                                            {
                                                // The raw text is cached only after the match check
                                                // inside the lock, so a response for a series that
                                                // has been left is not stored.
                                                CacheHandler.CacheFile(dicomResponse.Item.Filename, dicomResponse.Data);
                                                DownloadResults.Add(new DicomDownloadResult() { InstanceNumber = dicomResponse.Item.InstanceNumber, Image = deserialized });
                                                DownloadingProgress = (int)(((double)DownloadResults.Count / FirstDicomSeries.Instances.Count) * 100);
                                                if (DownloadResults.Count == 1)
                                                {
                                                    SetImage(DownloadResults[0].Image);
                                                }
                                            }
                                        }
                                        DownloadFile();
                                    }
                                }
                                else
                                {
                                    // An empty answer stops the whole series: pending items are
                                    // dropped, progress is forced to 100 and the fixed error text
                                    // is shown.
                                    lock (ThreadSafe)
                                    {
                                        DownloadResults.Clear();
                                        DownloadableItems.Clear();
                                    }
                                    DownloadingProgress = 100;
                                    CanShowStateText = true;
                                    StateText = "Hastane WADO sunucusunda hata oluştu. Lütfen daha sonra tekrar deneyiniz.";
                                    IsDownLoadingInProgress = false;
                                }
                            });
                        }
                    }
                }
                else
                {
                    // Reached when the queue is already empty at the start of a call, which is how
                    // a successful chain finishes.
                    IsDownLoadingInProgress = false;
                }
            }).ContinueWith(failed =>
            {
                // A step that fails (an answer or a cached file that is no image) ends the
                // download with the error text too, so the progress does not stay on.
                DownloadableItems.Clear();
                CanShowStateText = true;
                StateText = "Hastane WADO sunucusunda hata oluştu. Lütfen daha sonra tekrar deneyiniz.";
                IsDownLoadingInProgress = false;
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Steps through DownloadResults, not the series' instances, so only images downloaded so
        /// far are reachable, and the wrap point moves as more arrive. With 5 results, forward from
        /// 4 gives 5, which wraps to 0; back from 0 gives -1, which becomes 4. With no results,
        /// forward gives 1 and back gives -1; ElementAtOrDefault returns null for both, so the old
        /// index is restored.
        /// </summary>
        private void ChangeImage(bool IsTowardsNext)
        {
            lock (ThreadSafe)
            {
                var PrevIndex = DicomImageIndex;
                if (IsTowardsNext)
                {
                    DicomImageIndex++;
                    if (DicomImageIndex == DownloadResults.Count) { DicomImageIndex = 0; }
                }
                else
                {
                    DicomImageIndex--;
                    if (DicomImageIndex == -1) { DicomImageIndex = DownloadResults.Count - 1; }
                }

                var NewElement = DownloadResults.ElementAtOrDefault(DicomImageIndex);

                if (NewElement != null)
                {
                    SetImage(DownloadResults[DicomImageIndex].Image);
                    // After the image is loaded, the renderer is told to refresh its image data.
                    // ChangeImageIndex does not make this call.
                    DicomRenderer.SendUpdateImageData();
                }
                else
                {
                    DicomImageIndex = PrevIndex;
                }
            }
        }

        /// <summary>
        /// The index is assigned before the lookup. An out-of-range index throws inside the try,
        /// and that is swallowed, so nothing is shown and DicomImageIndex goes back to its old value.
        /// </summary>
        public void ChangeImageIndex(int imageIndex)
        {
            lock (ThreadSafe)
            {
                var PrevIndex = DicomImageIndex;
                try
                {
                    DicomImageIndex = imageIndex;
                    SetImage(DownloadResults[DicomImageIndex].Image);
                }
                catch (Exception)
                {
                    DicomImageIndex = PrevIndex;
                }
            }
        }

        /// <summary>
        /// Toggles playback. While the timer runs, each tick moves one image forward and wraps at
        /// the end, so the downloaded images loop until playback stops.
        /// </summary>
        private void PlayImage()
        {
            if (PlayTimer.Enabled)
            {
                PlayTimer.Stop();
                IsPlayingSeries = false;
            }
            else
            {
                PlayTimer.Start();
                IsPlayingSeries = true;
            }
        }

        /// <summary>
        /// Does nothing when the renderer holds no image.
        /// </summary>
        private void ClearAnnotations()
        {
            if (DicomRenderer.Image != null)
            {
                DicomRenderer.ClearAnnotations();
            }
        }

        /// <summary>
        /// Does nothing when the renderer holds no image.
        /// </summary>
        private void ResetImage()
        {
            if (DicomRenderer.Image != null)
            {
                DicomRenderer.ResetImage();
            }
        }

        /// <summary>
        /// Builds a WADO request for the instance at DicomImageIndex in the series' Instances list
        /// and asks for image/jpeg. It uses the first retrieve location as given, without the
        /// rewrite that DownloadAllInstances applies. The study, a retrieve location and the
        /// current series must be set.
        /// </summary>
        public async Task<byte[]> GetJPEGFromCurrentImage()
        {
            IsDownLoadingJPEGInProgress = true;

            var BaseAdress = FirstDicomStudy.RetrieveLocationUIDList[0];
            var StudyUID = FirstDicomStudy.StudyInstanceUID;
            var SeriesUID = FirstDicomSeries.SeriesIntanceUID;
            var instance = FirstDicomSeries.Instances[DicomImageIndex];
            var FinalDicomAddress = $"{BaseAdress}requestType=WADO&studyUID={StudyUID}&seriesUID={SeriesUID}&objectUID={instance.SOPInstanceUID}&contentType=image/jpeg";

            // The continuation returns the byte-reading task on a 200 answer, or null after
            // posting an error message. Awaiting the outer task yields that inner Task<byte[]>,
            // and .Result below waits for its bytes. Any other status makes the method return
            // null.
            var jpegTask = await APIHandler.DownloadDicomAsync(FinalDicomAddress).ContinueWith(response =>
            {
                // Cleared before the status check, so the flag goes off on both success and
                // failure.
                IsDownLoadingJPEGInProgress = false;
                var result = response.Result;
                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return result.Content.ReadAsByteArrayAsync();
                }

                MessageDisplayer.UIMessage = new UIMessage { Level = MessageLevel.Error, Message = "Resim oluşturulumadı." };
                return null;

            });

            return jpegTask?.Result;
        }

        /// <summary>
        /// Copies the handler to a local first, so a subscriber removed on another thread between
        /// the null check and the call cannot leave a null delegate to invoke. Handlers run on the
        /// calling thread, which on the download and timer paths is a thread-pool thread.
        /// </summary>
        protected void RaisePropertyChanged(global::System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            var eventHandler = this.propertyChangedHandler;
            if (eventHandler != null)
            {
                eventHandler(this, eventArgs);
            }
        }
    }
}
