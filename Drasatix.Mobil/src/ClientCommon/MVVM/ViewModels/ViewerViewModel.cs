/*
 * Holds the image viewer's state for a left and a right surface view and drives them. Studies come
 * either from APIHandler.LoadStudy or from a caller's list and are copied into Studies, and the
 * first study goes to the active surface. In tablet mode the right surface can show a second
 * series at the same time. ActiveSurfaceViewVM receives the study, series, image and tool calls,
 * and the five tool flags are kept mutually exclusive and mirrored onto it. A series is also
 * addressed by a flat stack index that counts every series of every study in Studies order,
 * converted both ways by GenerateStackIndexFromSeries and RetrieveSeriesFromStack.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.MVVM.Utils;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.Common.Network.Responses;
using Drasatix.Mobil.Common.Models.Signaling;

namespace Drasatix.Mobil.ClientCommon.MVVM.ViewModels
{
    public class ViewerViewModel : INotifyPropertyChanged
    {
        public delegate void InformationReceivedHandler(Order order);
        /// <summary>
        /// Raised by ShowReportDetails after a successful fetch, with the same Order instance whose
        /// Report has just been filled in.
        /// </summary>
        public InformationReceivedHandler ReportReceived;

        public delegate void StudyUnloadedHandler();

        public delegate void ActiveChangedHandler(bool isleft);
        /// <summary>
        /// Invoked with true when the left surface becomes active and false for the right, by Start
        /// and SetStudy. ChangeActiveVM switches surfaces without invoking it.
        /// </summary>
        public ActiveChangedHandler ActiveChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Internal members
        protected APIHandler APIHandler;
        protected PlatformMessageDisplayer MessageDisplayer;
        protected CacheHandler CacheHandler;
        #endregion

        #region Current viewer values
        /// <summary>
        /// Snapshot written by SaveState and read back by RestoreState. It is kept apart from
        /// OpenedOrderID and OpenedStudyID so that a later Start can overwrite those without losing
        /// the saved pair.
        /// </summary>
        private string stateOpenedOrderID;
        public string StateOpenedOrderID
        {
            get { return stateOpenedOrderID; }
            set
            {
                // Like every setter in this class, it returns early on an equal value, so
                // PropertyChanged fires only on a real change.
                if (string.Equals(stateOpenedOrderID, value)) return;
                stateOpenedOrderID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(StateOpenedOrderID)));
            }
        }

        private int stateOpenedStudyID;
        public int StateOpenedStudyID
        {
            get { return stateOpenedStudyID; }
            set
            {
                if (stateOpenedStudyID == value) return;
                stateOpenedStudyID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(StateOpenedStudyID)));
            }
        }

        private string openedOrderID;
        public string OpenedOrderID
        {
            get { return openedOrderID; }
            set
            {
                if (string.Equals(openedOrderID, value)) return;
                openedOrderID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(OpenedOrderID)));
            }
        }

        private int openedStudyID;
        public int OpenedStudyID
        {
            get { return openedStudyID; }
            set
            {
                if (openedStudyID == value) return;
                openedStudyID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(OpenedStudyID)));
            }
        }

        /// <summary>
        /// Set true by Start(string, int) before the request and false in its continuation on both
        /// the Ok and the error path. Start(List) leaves it alone.
        /// </summary>
        private bool isLoadingInProgress;
        public bool IsLoadingInProgress
        {
            get { return isLoadingInProgress; }
            set
            {
                if (isLoadingInProgress == value) return;
                isLoadingInProgress = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsLoadingInProgress)));
            }
        }

        /// <summary>
        /// Covers the report request in ShowReportDetails the same way. It is not set when the
        /// order has no workflow task.
        /// </summary>
        private bool isGettingOrderReportInProgress;
        public bool IsGettingOrderReportInProgress
        {
            get { return isGettingOrderReportInProgress; }
            set
            {
                if (isGettingOrderReportInProgress == value) return;
                isGettingOrderReportInProgress = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsGettingOrderReportInProgress)));
            }
        }

        private bool isInTabletMode;
        public bool IsInTabletMode
        {
            get { return isInTabletMode; }
            set
            {
                if (isInTabletMode == value) return;
                isInTabletMode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsInTabletMode)));
            }
        }

        /// <summary>
        /// The order of the studies and of their SeriesList entries defines the flat stack index
        /// used by GenerateStackIndexFromSeries and RetrieveSeriesFromStack.
        /// </summary>
        public DispatcherObservableCollection<DicomStudy> Studies;

        private SurfaceViewViewModel leftSurfaceViewVM;
        public SurfaceViewViewModel LeftSurfaceViewVM
        {
            get { return leftSurfaceViewVM; }
            set
            {
                if (Object.Equals(leftSurfaceViewVM, value)) return;
                leftSurfaceViewVM = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LeftSurfaceViewVM)));
            }
        }

        private SurfaceViewViewModel rightSurfaceViewVM;
        public SurfaceViewViewModel RightSurfaceViewVM
        {
            get { return rightSurfaceViewVM; }
            set
            {
                if (Object.Equals(rightSurfaceViewVM, value)) return;
                rightSurfaceViewVM = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(RightSurfaceViewVM)));
            }
        }

        /// <summary>
        /// Receives SetStudy, SetSeries, UpdateImage, AddMeasurement and every tool flag. This
        /// class only ever assigns it LeftSurfaceViewVM or RightSurfaceViewVM.
        /// </summary>
        private SurfaceViewViewModel activeSurfaceViewVM;
        public SurfaceViewViewModel ActiveSurfaceViewVM
        {
            get { return activeSurfaceViewVM; }
            set
            {
                if (Object.Equals(activeSurfaceViewVM, value)) return;
                activeSurfaceViewVM = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ActiveSurfaceViewVM)));
            }
        }

        private bool canShowRightSurface;
        public bool CanShowRightSurface
        {
            get { return canShowRightSurface; }
            set
            {
                if (canShowRightSurface == value) return;
                canShowRightSurface = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanShowRightSurface)));
            }
        }
        #endregion

        #region Constructor
        public ViewerViewModel(APIHandler apiHandler, PlatformMessageDisplayer messageDisplayer, CacheHandler cacheHandler,
             SurfaceViewViewModel LeftVM, SurfaceViewViewModel RightVM, bool TabletMode)
        {
            APIHandler = apiHandler;
            MessageDisplayer = messageDisplayer;
            CacheHandler = cacheHandler;

            LeftSurfaceViewVM = LeftVM;
            RightSurfaceViewVM = RightVM;
            IsInTabletMode = TabletMode;

            Studies = new DispatcherObservableCollection<DicomStudy>();

            // Must follow the assignment of LeftSurfaceViewVM above and come before CanChangeWL
            // below, because every tool-flag setter writes through ActiveSurfaceViewVM.
            ActiveSurfaceViewVM = LeftSurfaceViewVM;

            // Only the left surface reports series changes. The resulting stack index is sent
            // through whichever surface is active at that moment, which may be the right one.
            LeftSurfaceViewVM.ChangedSeries = (series) =>
            {
                var foundIndex = GenerateStackIndexFromSeries(series);

                ActiveSurfaceViewVM.DicomRenderer.ContainerVM.SendItemStack(foundIndex);
            };

            // Window/level is the starting tool. The other four flags are still false, so their
            // setters return early and only CanChangeWL reaches the active surface.
            CanChangeWL = true;

            CanShowRightSurface = true;
        }
        #endregion

        #region Viewing image methods
        /// <summary>
        /// Starts viewing a study.
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="StudyID"></param>
        public void Start(string OrderID, int StudyID)
        {
            #region Clear previous values
            // Empties Studies and both surfaces so that nothing from the previous study remains
            // while the request runs.
            Clear();
            #endregion
            IsLoadingInProgress = true;

            // A new study always opens on the left surface, and listeners are told through
            // ActiveChanged(true).
            if (ActiveSurfaceViewVM == RightSurfaceViewVM)
            {
                ActiveSurfaceViewVM = LeftSurfaceViewVM;
                ActiveChanged?.Invoke(true);
            }

            OpenedOrderID = OrderID;
            OpenedStudyID = StudyID;

            #region Send request
            // The continuation runs when the request finishes. On Ok the returned studies replace
            // Studies; otherwise the server's message is shown as an error. In both cases
            // IsLoadingInProgress is cleared.
            APIHandler.LoadStudy(OrderID, StudyID).ContinueWith(response =>
            {
                if (response.Result.Status == ResponseStatus.Ok)
                {
                    #region Set values
                    ClientUtilities.CopyListToObservableCollection(response.Result.DicomSource, Studies);

                    // CopyListToObservableCollection has already raised a Reset, so this raises a
                    // second one.
                    Studies.NotifyChanged();

                    #region Set Image
                    if (Studies != null && Studies.Count > 0)
                    {
                        ActiveSurfaceViewVM.SetStudy(Studies[0], true);

                        if (IsInTabletMode)
                        {
                            // In tablet mode both surfaces are filled when the first study has at
                            // least two series. The left surface gets the study with
                            // setFirstSeries true, and the right gets SeriesList[1]; with series
                            // A, B and C, the right surface shows B.
                            if (Studies[0].SeriesList.Count > 1)
                            {
                                RightSurfaceViewVM.SetStudy(Studies[0], false);
                                RightSurfaceViewVM.SetSeries(Studies[0].SeriesList[1]);
                            }
                        }
                    }
                    #endregion
                    #endregion
                }
                else
                {
                    #region Display error
                    MessageDisplayer.UIMessage = new UIMessage()
                    {
                        Level = MessageLevel.Error,
                        Message = response.Result.Message,
                    };
                    #endregion
                }
                IsLoadingInProgress = false;
            });
            #endregion
        }

        /// <summary>
        /// Synchronous variant that shows studies the caller already holds. It makes no API call,
        /// does not change IsLoadingInProgress and puts no second series on the right in tablet
        /// mode. OpenedOrderID and OpenedStudyID keep their previous values.
        /// </summary>
        public void Start(List<DicomStudy> studies)
        {
            #region Clear previous values
            Clear();

            if (ActiveSurfaceViewVM == RightSurfaceViewVM)
            {
                ActiveSurfaceViewVM = LeftSurfaceViewVM;
                ActiveChanged?.Invoke(true);
            }
            #endregion
            #region Set values
            ClientUtilities.CopyListToObservableCollection(studies, Studies);
            Studies.NotifyChanged();

            #region Set Image
            if (Studies != null && Studies.Count > 0)
            {
                ActiveSurfaceViewVM.SetStudy(Studies[0], true);
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// Empties both surfaces and Studies. OpenedOrderID and OpenedStudyID stay as they were.
        /// </summary>
        public void UnLoadStudy()
        {
            LeftSurfaceViewVM.Clear(true);
            RightSurfaceViewVM.Clear(true);

            Studies.Clear();
        }
        #endregion

        #region State methods
        /// <summary>
        /// Saves the state of the current image.
        /// </summary>
        public void SaveState()
        {
            StateOpenedOrderID = OpenedOrderID;
            StateOpenedStudyID = OpenedStudyID;
        }

        /// <summary>
        /// Restore the state of the last image.
        /// </summary>
        public void RestoreState()
        {
            OpenedOrderID = StateOpenedOrderID;
            OpenedStudyID = StateOpenedStudyID;

            // Restarts only with a usable pair: a non-empty order ID other than "0" and a nonzero
            // study ID. For a saved pair ("0", 5), the opened IDs are still overwritten but
            // nothing loads.
            if (!string.IsNullOrEmpty(OpenedOrderID) && OpenedOrderID != "0" && OpenedStudyID != 0)
                Start(OpenedOrderID, OpenedStudyID);
        }
        #endregion

        #region Report
        /// <summary>
        /// Show the report window.
        /// </summary>
        public void ShowReportDetails(Order order)
        {
            // The report is requested only for an order whose active workflow task ID is neither
            // empty nor "0". Otherwise a fixed warning is shown and no request is sent.
            if (!string.IsNullOrEmpty(order.ActiveWorkFlowTaskId) && order.ActiveWorkFlowTaskId != "0")
            {
                IsGettingOrderReportInProgress = true;
                APIHandler.GetReport(order.ID).ContinueWith(response =>
                {
                    if (response.Result.Status == ResponseStatus.Ok)
                    {
                        order.Report = response.Result.Report;
                        // When the server gives no format, it is inferred from the text with
                        // case-sensitive checks: "HTML" sets HTML, then "rtf" sets RTF. Text
                        // holding both therefore ends as RTF, and text holding neither keeps null.
                        if (order.Report.ApprovedTextFormat == null)
                        {
                            if (order.Report.ApprovedText.Contains("HTML"))
                                order.Report.ApprovedTextFormat = "HTML";
                            if (order.Report.ApprovedText.Contains("rtf"))
                                order.Report.ApprovedTextFormat = "RTF";
                        }
                        ReportReceived?.Invoke(order);
                    }
                    else
                    {
                        MessageDisplayer.UIMessage = new UIMessage()
                        {
                            Level = MessageLevel.Error,
                            Message = response.Result.Message,
                        };
                    }
                    // Cleared on both paths, so the busy flag does not stay set after an error
                    // status.
                    IsGettingOrderReportInProgress = false;
                });
            }
            else
            {
                MessageDisplayer.UIMessage = new UIMessage()
                {
                    Level = MessageLevel.Warning,
                    Message = "İsteme ait rapor bulunmamaktadır.",
                };
            }
        }
        #endregion

        public void Clear()
        {
            Studies.Clear();
            LeftSurfaceViewVM.Clear(true);
            RightSurfaceViewVM.Clear(true);
        }

        public void SetStudy(DicomStudy study, bool setFirstSeries = false)
        {
            #region If is in tablet mode, change the active surface view VM
            // This runs only in tablet mode and only while the active surface's container has no
            // ActiveCallId; it sends the study to the empty surface. If the left shows an image
            // and the right is empty and not downloading, the right becomes active; the mirror
            // case makes the left active. If both or neither show an image, the active surface
            // stays as it is.
            if (IsInTabletMode && string.IsNullOrEmpty(ActiveSurfaceViewVM.DicomRenderer.ContainerVM.ActiveCallId))
            {
                if (LeftSurfaceViewVM.FirstDicomImage != null && RightSurfaceViewVM.FirstDicomImage == null)
                {
                    if (!RightSurfaceViewVM.IsDownLoadingInProgress)
                    {
                        ActiveSurfaceViewVM = RightSurfaceViewVM;
                        ActiveChanged?.Invoke(false);
                    }
                }
                if (LeftSurfaceViewVM.FirstDicomImage == null && RightSurfaceViewVM.FirstDicomImage != null)
                {
                    if (!LeftSurfaceViewVM.IsDownLoadingInProgress)
                    {
                        ActiveSurfaceViewVM = LeftSurfaceViewVM;
                        ActiveChanged?.Invoke(true);
                    }
                }
            }
            #endregion
            ActiveSurfaceViewVM.SetStudy(study, setFirstSeries);

        }
        public void SetSeries(DicomSeries series)
        {
            ActiveSurfaceViewVM.SetSeries(series);
            // After the active surface switches series, its flat stack index is sent through the
            // container, the same step the left surface's ChangedSeries callback performs.
            var foundIndex = GenerateStackIndexFromSeries(series);

            ActiveSurfaceViewVM.DicomRenderer.ContainerVM.SendItemStack(foundIndex);
        }
        #region Current surface action values
        private bool canZoom;
        public bool CanZoom
        {
            get { return canZoom; }
            set
            {
                if (canZoom == value) return;
                canZoom = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanZoom)));
                // Setting any of the five tool flags true clears the other four through their
                // setters, so at most one is true. Setting one false enables none, so all may be
                // false. PropertyChanged for the new flag fires before the others are cleared, and
                // each setter writes only to the surface active at that time.
                if (canZoom)
                {
                    CanChangeWL = false;
                    CanMeasure = false;
                    CanROI = false;
                    CanDensity = false;
                }
                ActiveSurfaceViewVM.CanZoom = canZoom;
            }
        }
        private bool canChangeWL;
        public bool CanChangeWL
        {
            get { return canChangeWL; }
            set
            {
                if (canChangeWL == value) return;
                canChangeWL = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanChangeWL)));
                if (canChangeWL)
                {
                    CanZoom = false;
                    CanMeasure = false;
                    CanROI = false;
                    CanDensity = false;
                }
                ActiveSurfaceViewVM.CanChangeWL = canChangeWL;
            }
        }
        private bool canMeasure;
        public bool CanMeasure
        {
            get { return canMeasure; }
            set
            {
                if (canMeasure == value) return;
                canMeasure = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanMeasure)));
                if (canMeasure)
                {
                    CanZoom = false;
                    CanChangeWL = false;
                    CanROI = false;
                    CanDensity = false;
                }
                ActiveSurfaceViewVM.CanMeasure = canMeasure;
            }
        }
        private bool canROI;
        public bool CanROI
        {
            get { return canROI; }
            set
            {
                if (canROI == value) return;
                canROI = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanROI)));
                if (canROI)
                {
                    CanZoom = false;
                    CanChangeWL = false;
                    CanMeasure = false;
                    CanDensity = false;
                }
                ActiveSurfaceViewVM.CanROI = canROI;
            }
        }

        private bool canDensity;
        public bool CanDensity
        {
            get { return canDensity; }
            set
            {
                if (canDensity == value) return;
                canDensity = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanDensity)));
                if (canDensity)
                {
                    CanZoom = false;
                    CanChangeWL = false;
                    CanMeasure = false;
                    CanROI = false;
                }
                ActiveSurfaceViewVM.CanDensity = canDensity;
            }
        }
        #endregion

        #region Update image vm stack index
        public void ChangeActiveVM(bool isLeft)
        {
            // Switching is refused while the active surface's container has an ActiveCallId.
            // Afterwards all five tool flags are copied to the active surface, even when it did
            // not change, because the flag setters only updated whichever surface was active when
            // they ran.
            if (string.IsNullOrEmpty(ActiveSurfaceViewVM.DicomRenderer.ContainerVM.ActiveCallId))
            {
                if (isLeft)
                {
                    if (ActiveSurfaceViewVM != LeftSurfaceViewVM)
                    {
                        ActiveSurfaceViewVM = LeftSurfaceViewVM;
                    }
                }
                else
                {
                    if (ActiveSurfaceViewVM != RightSurfaceViewVM)
                    {
                        ActiveSurfaceViewVM = RightSurfaceViewVM;
                    }
                }

                ActiveSurfaceViewVM.CanZoom = CanZoom;
                ActiveSurfaceViewVM.CanMeasure = canMeasure;
                ActiveSurfaceViewVM.CanChangeWL = CanChangeWL;
                ActiveSurfaceViewVM.CanDensity = CanDensity;
                ActiveSurfaceViewVM.CanROI = CanROI;
            }
        }

        public void UpdateImage(ReceivedUpdateImage updateImage)
        {
            // Applies a received viewport to the active surface in this order: image index, window
            // center and width, pan with the x translation negated and y as given, then scale with
            // the sender's client width and height.
            ActiveSurfaceViewVM.ChangeImageIndex(updateImage.stackparameters.currentImageIndex);
            ActiveSurfaceViewVM.DicomRenderer.ChangeWL((float)updateImage.viewport.voi.windowCenter, (float)updateImage.viewport.voi.windowWidth);
            ActiveSurfaceViewVM.DicomRenderer.PanViewInMM(-((float)updateImage.viewport.translation.x), ((float)updateImage.viewport.translation.y));
            ActiveSurfaceViewVM.DicomRenderer.ScaleViewForTelecon((float)updateImage.viewport.scale, updateImage.viewport.clientWidth, updateImage.viewport.clientHeight);
        }

        public void ChangeSeries(int stackIndex)
        {
            // Maps the flat index back to its series and owning study. The study is set without
            // selecting its first series, and then the found series is selected.
            var foundSeries = RetrieveSeriesFromStack(stackIndex);


            ActiveSurfaceViewVM.SetStudy(foundSeries.Item2, false);
            ActiveSurfaceViewVM.SetSeries(foundSeries.Item1);
        }

        private (DicomSeries, DicomStudy) RetrieveSeriesFromStack(int stackIndex)
        {
            var studyStackNumber = 0;
            var seriesStackNumber = 0;
            DicomSeries foundSeries;
            DicomStudy foundStudy;
            foreach (var item in Studies)
            {
                // Walks Studies and subtracts each study's series count while the index lies past
                // that study. With studies of 3 and 2 series and index 4: 2 < 4, so the index
                // becomes 1 and the study counter 1; in the second study 1 < 1 fails, which gives
                // Studies[1].SeriesList[1]. A study whose SeriesList is null is taken as the
                // match.
                if (item.SeriesList != null && (item.SeriesList.Count - 1) < stackIndex)
                {
                    stackIndex -= item.SeriesList.Count;
                    studyStackNumber++;
                    continue;
                }
                else
                {
                    seriesStackNumber = stackIndex;
                    break;
                }
            }

            // An index at or past the total series count leaves the study counter equal to
            // Studies.Count, so this indexer throws ArgumentOutOfRangeException. An empty Studies
            // throws the same way.
            foundStudy = Studies[studyStackNumber];
            foundSeries = foundStudy.SeriesList[seriesStackNumber];

            return (foundSeries, foundStudy);
        }



        public int GenerateStackIndexFromSeries(DicomSeries series)
        {
            var foundIndex = 0;
            bool found = false;
            // Counts the series that come before the first one whose SeriesIntanceUID matches,
            // going through the studies in order. For the studies above, the second series of the
            // second study gives 3 + 1 = 4. Without a match the result equals the total series
            // count, one past the last valid index.
            foreach (var item in Studies)
            {
                // The inner break exits only the series loop, so this flag stops the study loop on
                // its next pass.
                if (found)
                    break;

                foreach (var studySeries in item.SeriesList)
                {
                    if (studySeries.SeriesIntanceUID != series.SeriesIntanceUID)
                    {
                        foundIndex++;
                        continue;
                    }
                    else
                    {
                        found = true;
                        break;
                    }
                }
            }

            return foundIndex;
        }
        #endregion

        public void AddMeasurement(ReceivedAddMeasurement addMeasurement)
        {
            ActiveSurfaceViewVM.DicomRenderer.AddMeasurement(addMeasurement);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Raised on whichever thread ran the setter, including the request continuations in
            // Start and ShowReportDetails.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
