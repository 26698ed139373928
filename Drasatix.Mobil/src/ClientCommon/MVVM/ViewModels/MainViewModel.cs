/*
 * Drives the main search screen: it loads the pool and worklist choices, turns the free-text
 * search fields into an order-list request, and holds the returned orders for sorting, detail and
 * report lookups and viewer navigation. Property setters raise PropertyChanged only on a real
 * change, and several also re-announce a command so bound views fetch a fresh instance. Each
 * server call follows the same shape: set a progress flag, send the request, then in the
 * continuation either store the result and invoke a delegate such as DetailsReceived, or post an
 * error through MessageDisplayer, and finally clear the flag. Search resolves pool and worklist
 * names against the lists Start fills, so until those requests finish a typed name matches
 * nothing.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.Managers;
using Drasatix.Mobil.ClientCommon.MVVM.Utils;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.Common.Network.Responses;
using Drasatix.Mobil.Common.Remote.Requests;

namespace Drasatix.Mobil.ClientCommon.MVVM.ViewModels
{
    public class MainViewModel : INotifyPropertyChanged
    {
        public delegate void InformationReceivedHandler();
        public delegate void SpotlightNeededHandler(int id);
        /// <summary>
        /// Plain delegate fields, not events: assigning one replaces any earlier handler, and each
        /// is invoked with ?. so an unassigned one is skipped. DetailsReceived and ReportReceived
        /// fire after the selected order has been filled in, Cleared at the end of Clear, and
        /// Searched after every Search command, whether or not a request was sent.
        /// </summary>
        public InformationReceivedHandler DetailsReceived, ReportReceived, Cleared, Searched;
        /// <summary>
        /// Invoked only by StartSpotLight, first with 1 and then with 2.
        /// </summary>
        public SpotlightNeededHandler SpotlightNeeded;
        protected ContainerViewModel ContainerVM;
        protected APIHandler APIHandler;
        protected ClientCommon.Platform.PlatformMessageDisplayer MessageDisplayer;
        protected ClientInformationManager InformationManager;
        protected CacheHandler CacheHandler;

        #region Public Properties
        /// <summary>
        /// Each of these getters builds a new RelayCommand on every read. Setters that raise
        /// PropertyChanged for SearchCommand or ReOpenCommand therefore make a bound view read the
        /// property again and receive a fresh command.
        /// </summary>
        public RelayCommand ClearSearchParametersCommand => new RelayCommand(Clear);
        public RelayCommand SearchCommand => new RelayCommand(Search);
        public RelayCommand ReOpenCommand => new RelayCommand(ReOpen);
        private DispatcherObservableCollection<Common.Models.Setting> settings;
        public DispatcherObservableCollection<Common.Models.Setting> Settings
        {
            get { return settings; }
            set
            {
                if (Equals(settings, value))
                { 
                    return; 
                }
                settings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        string searchParameterName;
        public string SearchParameterName
        {
            get { return searchParameterName; }
            set
            {
                // Ordinal comparison, so a change of case alone, such as "ct" to "CT", still
                // counts as a change and notifies. All seven search fields follow this pattern and
                // also re-announce SearchCommand.
                if (string.Equals(searchParameterName, value, StringComparison.Ordinal))
                { return; }
                searchParameterName = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SearchParameterName));
            }
        }
        string searchParameterTCKN;
        public string SearchParameterTCKN
        {
            get { return searchParameterTCKN; }
            set
            {
                if (string.Equals(searchParameterTCKN, value, StringComparison.Ordinal))
                { return; }
                searchParameterTCKN = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SearchParameterTCKN));
            }
        }
        string searchParameterPool;
        public string SearchParameterPool
        {
            get { return searchParameterPool; }
            set
            {
                if (string.Equals(searchParameterPool, value, StringComparison.Ordinal))
                { return; }
                searchParameterPool = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SearchParameterPool));
            }
        }
        string searchParameterWorklist;
        public string SearchParameterWorklist
        {
            get { return searchParameterWorklist; }
            set
            {
                if (string.Equals(searchParameterWorklist, value, StringComparison.Ordinal))
                { return; }
                searchParameterWorklist = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SearchParameterWorklist));
            }
        }
        string searchParameterModality;
        public string SearchParameterModality
        {
            get { return searchParameterModality; }
            set
            {
                if (string.Equals(searchParameterModality, value, StringComparison.Ordinal))
                { return; }
                searchParameterModality = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SearchParameterModality));
            }
        }
        string searchParameterStartDate;
        public string SearchParameterStartDate
        {
            get { return searchParameterStartDate; }
            set
            {
                if (string.Equals(searchParameterStartDate, value, StringComparison.Ordinal))
                { return; }
                searchParameterStartDate = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SearchParameterStartDate));
            }
        }
        string searchParameterEndDate;
        public string SearchParameterEndDate
        {
            get { return searchParameterEndDate; }
            set
            {
                if (string.Equals(searchParameterEndDate, value, StringComparison.Ordinal))
                { return; }
                searchParameterEndDate = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SearchParameterEndDate));
            }
        }

        /// <summary>
        /// A public field, so assigning it raises no PropertyChanged. Search and SortOrders pass
        /// this instance to ClientUtilities.CopyListToObservableCollection and then call
        /// NotifyChanged, while Logout replaces it with a new instance.
        /// </summary>
        public DispatcherObservableCollection<Order> Orders;

        bool isSearchInProgress;
        public bool IsSearchInProgress
        {
            get
            {
                return isSearchInProgress;
            }
            set
            {
                if (isSearchInProgress == value)
                {
                    return;
                }
                isSearchInProgress = value;
                OnPropertyChanged(nameof(IsSearchInProgress));
            }
        }

        /// <summary>
        /// Set to false when a search request is sent and back to true once its response, success
        /// or error, has been handled. It stays false from construction until the first search
        /// completes.
        /// </summary>
        bool isSearchFinished;
        public bool IsSearchFinished
        {
            get
            {
                return isSearchFinished;
            }
            set
            {
                if(isSearchFinished == value)
                {
                    return;
                }
                isSearchFinished = value;
                OnPropertyChanged(nameof(IsSearchFinished));
            }
        }

        bool isSortInProgress;
        public bool IsSortInProgress
        {
            get
            {
                return isSortInProgress;
            }
            set
            {
                if (isSortInProgress == value)
                {
                    return;
                }
                isSortInProgress = value;
                OnPropertyChanged(nameof(IsSortInProgress));
            }
        }

        bool isGettingOrderDetailsInProgress;
        public bool IsGettingOrderDetailsInProgress
        {
            get
            {
                return isGettingOrderDetailsInProgress;
            }
            set
            {
                if (isGettingOrderDetailsInProgress == value)
                {
                    return;
                }
                isGettingOrderDetailsInProgress = value;
                OnPropertyChanged(nameof(IsGettingOrderDetailsInProgress));
            }
        }

        bool isGettingOrderReportInProgress;
        public bool IsGettingOrderReportInProgress
        {
            get
            {
                return isGettingOrderReportInProgress;
            }
            set
            {
                if (isGettingOrderReportInProgress == value)
                {
                    return;
                }
                isGettingOrderReportInProgress = value;
                OnPropertyChanged(nameof(IsGettingOrderReportInProgress));
            }
        }

        /// <summary>
        /// The order last picked by ShowOrderDetails or ShowReportDetails. The response handlers
        /// write details, thumbnails or the report onto this object, so a view reading it after
        /// DetailsReceived or ReportReceived sees the fetched data.
        /// </summary>
        Order selectedWorkFlow;
        public Order SelectedWorkFlow
        {
            get
            {
                return selectedWorkFlow;
            }
            set
            {
                if (Equals(selectedWorkFlow, value))
                { return; }
                selectedWorkFlow = value;
                OnPropertyChanged(nameof(SelectedWorkFlow));
            }
        }

        /// <summary>
        /// The order last sent to the viewer by ShowOrder. The next ShowOrder call compares against
        /// it to choose between a fresh open and a reopen, and ReOpen reads its ID and StudyID.
        /// </summary>
        Order openedOrder;
        public Order OpenedOrder
        {
            get
            {
                return openedOrder;
            }
            set
            {
                if (Equals(openedOrder, value))
                { return; }
                openedOrder = value;
                OnPropertyChanged(nameof(ReOpenCommand));
                OnPropertyChanged(nameof(OpenedOrder));
            }
        }

        /// <summary>
        /// Display texts whose positions 0 to 7 are the sortTypePosition values SortOrders switches
        /// on. Reordering this list without changing that switch would sort by the wrong key.
        /// </summary>
        List<string> sortTypes;
        public List<string> SortTypes
        {
            get
            {
                return sortTypes;
            }
            set
            {
                if (Equals(sortTypes, value))
                { return; }
                sortTypes = value;
                OnPropertyChanged(nameof(SortTypes));
            }
        }

        List<string> modalities;
        public List<string> Modalities
        {
            get
            {
                return modalities;
            }
            set
            {
                if (Equals(modalities, value))
                { return; }
                modalities = value;
                OnPropertyChanged(nameof(Modalities));
            }
        }

        List<Pool> pools;
        public List<Pool> Pools
        {
            get
            {
                return pools;
            }
            set
            {
                if (Equals(pools, value))
                { return; }
                pools = value;
                // SearchCommand is re-announced because Search resolves the selected pool name
                // against this list.
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(Pools));
            }
        }

        List<Worklist> worklists;
        public List<Worklist> Worklists
        {
            get
            {
                return worklists;
            }
            set
            {
                if (Equals(worklists, value))
                { return; }
                worklists = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(Worklists));
            }
        }

        /// <summary>
        /// Pending-request flags for the two loads in Start. IsInProgress is derived from them.
        /// </summary>
        private bool IsPoolInProgress, IsWorklistInProgress;
        private bool PrivateIsInProgress;
        public bool IsInProgress
        {
            get { return PrivateIsInProgress; }
            // The assigned value only decides whether to return early. What gets stored is the OR
            // of the two flags, so callers update the flags first. Example: when the pool request
            // finishes first, Start assigns false || true, and the stored value stays true until
            // the worklist request also finishes.
            set
            {
                if (PrivateIsInProgress == value)
                { return; }
                PrivateIsInProgress = IsPoolInProgress || IsWorklistInProgress;
                OnPropertyChanged(nameof(IsInProgress));
            }
        }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// Stores the collaborators and fills the fixed lists. No request is sent here; loading
        /// begins with Start.
        /// </summary>
        public MainViewModel(APIHandler apiHandler, ClientCommon.Platform.PlatformMessageDisplayer messageDisplayer, ClientInformationManager informationManager, CacheHandler cacheHandler, ContainerViewModel containerViewModel)
        {
            APIHandler = apiHandler;
            MessageDisplayer = messageDisplayer;
            InformationManager = informationManager;
            CacheHandler = cacheHandler;
            ContainerVM = containerViewModel;

            // Fixed modality codes offered to the user. Search does not check typed modalities
            // against this list.
            Modalities = new List<string>()
            {
                "CT",
                "MR",
                "US",
                "DG"
            };

            SortTypes = new List<string>
            {
                "Hasta ismine göre (A-Z)",
                "Hasta ismine göre (Z-A)",
                "Hastane ismine göre (A-Z)",
                "Hastane ismine göre (Z-A)",
                "Çekim tarihine göre (Önce en yeni çekim)",
                "Çekim tarihine göre (Önce en eski çekim)",
                "Tektik açıklamasına göre (A-Z)",
                "Tektik açıklamasına göre (Z-A)"
            };

            Pools = new List<Pool>();
            Worklists = new List<Worklist>();
            Orders = new DispatcherObservableCollection<Order>();
            // Sets all seven search fields to empty strings, so they start out empty rather than
            // null. No handler can be assigned yet, so the Cleared invocation inside does nothing
            // here.
            Clear();
            // Items are added in display order, not ID order (1, 2, 5, 6, 3, 4). Code reacting to
            // a chosen setting has to go by ID, not by position.
            Settings = new DispatcherObservableCollection<Common.Models.Setting>();
            Settings.Add(new Common.Models.Setting()
            {
                ID = 1,
                Text = "Telekonsültasyon"
            });
            Settings.Add(new Common.Models.Setting()
            {
                ID = 2,
                Text = "Şartlar ve Hükümler"
            });
            Settings.Add(new Common.Models.Setting()
            {
                ID = 5,
                Text = "Hakkında"
            });
            Settings.Add(new Common.Models.Setting()
            {
                ID = 6,
                Text = "Lisanslar"
            });
            Settings.Add(new Common.Models.Setting()
            {
                ID = 3,
                Text = "Önbelleği temizle"
            });
            Settings.Add(new Common.Models.Setting()
            {
                ID = 4,
                Text = "Çıkış yap"
            });
            // One change notification after all six additions.
            Settings.NotifyChanged();
        }
        #endregion Constructors

        #region Public Methods
        public void Start()
        {
            // The two loads run at the same time. Each flag is set before its request goes out, so
            // IsInProgress is true from the first request until both handlers have cleared their
            // flags.
            IsPoolInProgress = true;
            IsInProgress = IsPoolInProgress || IsWorklistInProgress;
            APIHandler.GetPools().ContinueWith(response =>
            {
                if (response.Result.Status == ResponseStatus.Ok)
                {
                    // On success the list is replaced as a whole, which also re-announces
                    // SearchCommand. On failure the previous list is kept, and it is empty at
                    // first.
                    Pools = response.Result.Pools;
                }
                else
                {
                    MessageDisplayer.UIMessage = new UIMessage()
                    {
                        Level = MessageLevel.Error,
                        Message = response.Result.Message
                    };
                }
                IsPoolInProgress = false;
                IsInProgress = IsPoolInProgress || IsWorklistInProgress;
            });
            IsWorklistInProgress = true;
            IsInProgress = IsPoolInProgress || IsWorklistInProgress;
            APIHandler.GetWorklists().ContinueWith(response => 
            {
                if (response.Result.Status == ResponseStatus.Ok)
                {
                    // Only worklists with IDs 10, 11, 12 or 17 are kept. Every other worklist the
                    // server returns is dropped before it reaches the list.
                    Worklists = response.Result.Worklists.Where(x => x.ID == 11 || x.ID == 12 || x.ID == 10 || x.ID == 17).ToList();
                }
                else
                {
                    MessageDisplayer.UIMessage = new UIMessage()
                    {
                        Level = MessageLevel.Error,
                        Message = response.Result.Message
                    };
                }
                IsWorklistInProgress = false;
                IsInProgress = IsPoolInProgress || IsWorklistInProgress;
            });
        }

        /// <summary>
        /// Target of SearchCommand. It turns the text fields into typed criteria and shows a
        /// warning instead of sending a request when none of them is set.
        /// </summary>
        void Search()
        {
            // The first pool whose Name equals the typed text exactly is used. An unmatched name,
            // usually an empty one, gives null, which means no pool criterion; the worklist lookup
            // below works the same way.
            var pool = Pools.Where(x => x.Name == SearchParameterPool).FirstOrDefault();
            var worklist = Worklists.Where(x => x.Name == SearchParameterWorklist).FirstOrDefault();
            // Spaces are stripped before splitting, so " CT, MR " becomes ["CT", "MR"].
            var modalitylist = SearchParameterModality.Replace(" ", "").Split(',').ToList();
            // Removes every empty entry, so "CT,,MR," gives ["CT", "MR"]. An empty field gives
            // [""], which this turns into an empty list so it counts as no criterion.
            modalitylist.RemoveAll(string.IsNullOrEmpty);
            // Dates are parsed with DateTime.TryParse under the current culture. Text that fails
            // to parse, including an empty field, is treated as no date.
            DateTime? startDate = null, endDate = null;
            if (DateTime.TryParse(SearchParameterStartDate, out DateTime tempStartDate))
            {
                startDate = tempStartDate;
            }
            if (DateTime.TryParse(SearchParameterEndDate, out DateTime tempEndDate))
            {
                endDate = tempEndDate;
            }
            // A start date alone gets today's date at 00:00:00 as its end date. An end date alone
            // is sent unchanged with no start date.
            if (startDate.HasValue && endDate == null)
            {
                endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            }
            // A warning replaces the request only when every criterion is empty. Because of the
            // defaulting above, endDate can be null here only when startDate is null too.
            if (string.IsNullOrEmpty(SearchParameterName) && string.IsNullOrEmpty(SearchParameterTCKN) && pool == null && worklist == null && modalitylist.Count == 0 && startDate == null && endDate == null)
            {
                MessageDisplayer.UIMessage = new UIMessage()
                {
                    Level = MessageLevel.Warning,
                    Message = "En az bir arama kriteri eklemeniz gerekir."
                };
            }
            else
            {
                Search(SearchParameterName, SearchParameterTCKN, pool, worklist, modalitylist, startDate, endDate);
            }
            // Invoked in both branches, so listeners run even when only the warning was shown.
            Searched?.Invoke();
        }

        /// <summary>
        /// Builds the request from the resolved criteria. Empty strings and an empty modality list
        /// become null, so an unused criterion is sent without a value rather than as an empty one.
        /// </summary>
        void Search(string name, string TCKN, Pool pool, Worklist worklist, List<string> modalities, DateTime? startDate, DateTime? endDate)
        {
            IsSearchInProgress = true;
            IsSearchFinished = false;

            var searchParams = new AdvancedSearchParameters()
            {
                PatientName = name == "" ? null : name,
                PatientTCKN = TCKN == "" ? null : TCKN,
                PoolId = pool?.ID,
                WorkListOptionId = worklist?.ID,
                Modality = modalities.Count == 0 ? null : modalities,
                EndDate = endDate,
                StartDate = startDate
            };
            // The continuation runs after the request task completes. On success the results go
            // into Orders and the spotlight sequence starts. On either outcome the two search
            // flags are flipped back.
            APIHandler.GetOrderList(searchParams).ContinueWith(response =>
            {
                if(response.Result.Status == ResponseStatus.Ok)
                {
                    ClientUtilities.CopyListToObservableCollection(response.Result.Orders, Orders);
                    Orders.NotifyChanged();
                    StartSpotLight();
                }
                else
                {
                    MessageDisplayer.UIMessage = new UIMessage()
                    {
                        Level = MessageLevel.Error,
                        Message = response.Result.Message
                    };
                }
                IsSearchInProgress = false;
                IsSearchFinished = true;
            });
        }

        /// <summary>
        /// Only the text fields are reset; Orders, Pools and Worklists keep their contents. Each
        /// setter notifies only for a field that was not already empty.
        /// </summary>
        void Clear()
        {
            SearchParameterEndDate = string.Empty;
            SearchParameterModality = string.Empty;
            SearchParameterName = string.Empty;
            SearchParameterPool = string.Empty;
            SearchParameterStartDate = string.Empty;
            SearchParameterTCKN = string.Empty;
            SearchParameterWorklist = string.Empty;
            Cleared?.Invoke();
        }

        /// <summary>
        /// Platform özelliklerinden yararlanarak kullanıcıya MessageDisplayer ile uyarı gösterir.
        /// </summary>
        /// <param name="message">Kullanıcıya gösterilecek mesaj</param>
        /// <param name="level">Mesajın seviyesi. Info/Warning/Error</param>
        public void ShowAlert(string message, MessageLevel level)
        {
            MessageDisplayer.UIMessage = new UIMessage()
            {
                Level = level,
                Message = message
            };
        }

        /// <summary>
        /// sortTypePosition is an index into SortTypes. Positions 4 and 5 reverse the usual
        /// pairing: 4 sorts PerformedDate descending, so the newest comes first, and 5 sorts it
        /// ascending. A position outside 0 to 7 leaves sortedOrders null, so Orders is untouched. A
        /// null or empty Orders skips everything, including the progress flag.
        /// </summary>
        public void SortOrders(int sortTypePosition)
        {
            if (Orders != null && Orders.Count > 0)
            {
                IsSortInProgress = true;
                List<Order> sortedOrders = null;
                switch (sortTypePosition)
                {
                    case 0:
                        sortedOrders = Orders.OrderBy(x => x.PatientName).ToList();
                        break;
                    case 1:
                        sortedOrders = Orders.OrderByDescending(x => x.PatientName).ToList();
                        break;
                    case 2:
                        sortedOrders = Orders.OrderBy(x => x.InstitutionName).ToList();
                        break;
                    case 3:
                        sortedOrders = Orders.OrderByDescending(x => x.InstitutionName).ToList();
                        break;
                    case 4:
                        sortedOrders = Orders.OrderByDescending(x => x.PerformedDate).ToList();
                        break;
                    case 5:
                        sortedOrders = Orders.OrderBy(x => x.PerformedDate).ToList();
                        break;
                    case 6:
                        sortedOrders = Orders.OrderBy(x => x.RequestedProcedureDescription).ToList();
                        break;
                    case 7:
                        sortedOrders = Orders.OrderByDescending(x => x.RequestedProcedureDescription).ToList();
                        break;
                    default:
                        break;
                }
                // OrderBy does not sort Orders in place. The sorted list is therefore copied back
                // into the same collection the views use.
                if (sortedOrders != null)
                {
                    ClientUtilities.CopyListToObservableCollection(sortedOrders, Orders);
                    Orders.NotifyChanged();
                }
                IsSortInProgress = false;
            }
        }

        /// <summary>
        /// orderId must match an order in Orders, because the first match is dereferenced at once
        /// to send its patient ID and order ID.
        /// </summary>
        public void ShowOrderDetails(string orderId)
        {
            SelectedWorkFlow = Orders.Where(x => x.ID == orderId).FirstOrDefault();
            IsGettingOrderDetailsInProgress = true;
            APIHandler.GetOrderDetails(SelectedWorkFlow.PatientID, SelectedWorkFlow.ID).ContinueWith(response =>
            {
                if (response.Result.Status == ResponseStatus.Ok)
                {
                    // Details and thumbnails are written onto the Order object itself, so the same
                    // entry in Orders carries them afterwards. DetailsReceived is invoked only
                    // after both are set.
                    SelectedWorkFlow.Details = response.Result.Details;
                    SelectedWorkFlow.Thumbnails = response.Result.Thumbnails;
                    DetailsReceived?.Invoke();
                }
                else
                {
                    MessageDisplayer.UIMessage = new UIMessage
                    {
                        Level = MessageLevel.Error,
                        Message = response.Result.Message
                    };
                }
                // Cleared after success and error alike.
                IsGettingOrderDetailsInProgress = false;
            });
        }

        /// <summary>
        /// Requests a report only when the order has an active workflow task, that is, when
        /// ActiveWorkFlowTaskId is neither empty nor the text "0". Otherwise the user sees a
        /// warning and no request is sent. As in ShowOrderDetails, workflowId must match an order
        /// in Orders.
        /// </summary>
        public void ShowReportDetails(string workflowId)
        {
            SelectedWorkFlow = Orders.Where(x => x.ID == workflowId).FirstOrDefault();
            if (!String.IsNullOrEmpty(SelectedWorkFlow.ActiveWorkFlowTaskId) && SelectedWorkFlow.ActiveWorkFlowTaskId != "0")
            {
                IsGettingOrderReportInProgress = true;
                APIHandler.GetReport(SelectedWorkFlow.ID).ContinueWith(response =>
                {
                    if (response.Result.Status == ResponseStatus.Ok)
                    {
                        SelectedWorkFlow.Report = response.Result.Report;

                        // When the server sends no format, it is guessed from the text, the HTML
                        // marker in any case. The RTF check runs second, so a text containing both
                        // markers ends up as "RTF". A report without text keeps no format.
                        if (SelectedWorkFlow.Report.ApprovedTextFormat == null && SelectedWorkFlow.Report.ApprovedText != null)
                        {
                            if (SelectedWorkFlow.Report.ApprovedText.Contains("HTML", StringComparison.OrdinalIgnoreCase))
                                SelectedWorkFlow.Report.ApprovedTextFormat = "HTML";
                            // Unlike the HTML check, this one is case-sensitive: "rtf" matches,
                            // but text containing only "RTF" does not.
                            if (SelectedWorkFlow.Report.ApprovedText.Contains("rtf"))
                                SelectedWorkFlow.Report.ApprovedTextFormat = "RTF";
                        }

                        ReportReceived?.Invoke();
                    }
                    else
                    {
                        MessageDisplayer.UIMessage = new UIMessage
                        {
                            Level = MessageLevel.Error,
                            Message = response.Result.Message
                        };
                    }
                    IsGettingOrderReportInProgress = false;
                });
            }
            else
            {
                MessageDisplayer.UIMessage = new UIMessage
                {
                    Level = MessageLevel.Warning,
                    Message = "İsteme ait rapor bulunmamaktadır."
                };
            }
        }

        /// <summary>
        /// A different order is sent to the viewer with false as the last argument and recorded as
        /// OpenedOrder. Asking again for the order that is already open goes through ReOpen, which
        /// passes true for that same order.
        /// </summary>
        public void ShowOrder(string orderId)
        {
            var order = Orders.Where(x => x.ID == orderId).FirstOrDefault();
            if (order != OpenedOrder)
            {
                OpenedOrder = order;
                ContainerVM.NavigateToViewer(order.ID, order.StudyID, false);
            }
            else
            {
                ReOpen();
            }
        }
        /// <summary>
        /// Target of ReOpenCommand. It needs OpenedOrder, which is first set by ShowOrder.
        /// </summary>
        void ReOpen()
        {
            ContainerVM.NavigateToViewer(OpenedOrder.ID, OpenedOrder.StudyID, true);
        }

        /// <summary>
        /// Empties the lists and search fields and replaces Orders with a new, empty instance. It
        /// then nulls the user token and saves that before navigating to the splash screen.
        /// </summary>
        public void Logout()
        {
            Pools = new List<Pool>();
            Worklists = new List<Worklist>();
            Orders = new DispatcherObservableCollection<Order>();
            Clear();
            InformationManager.UserInformation.UserToken = null;
            InformationManager.UserInformation.Save();
            ContainerVM.NavigateToSplash();
        }

        /// <summary>
        /// The info message follows the deletion, so it appears only if DeleteAllFiles returns
        /// without throwing.
        /// </summary>
        public void DeleteAllCaches()
        {
            CacheHandler.DeleteAllFiles();
            MessageDisplayer.UIMessage = new UIMessage
            {
                Level = MessageLevel.Info,
                Message = "Önbellek temizleme işlemi tamamlanmıştır."
            };
        }

        public void OpenTelecon()
        {
            ContainerVM.OpenTelecon();
        }

        /// <summary>
        /// Each successful search creates two new timers that run one after the other. Each Elapsed
        /// handler stops its own timer because System.Timers.Timer repeats by default; without
        /// those stops, both delegates would keep firing every interval. The handlers run on a
        /// thread-pool thread, not on the caller's thread.
        /// </summary>
        void StartSpotLight()
        {
            var t1 = new System.Timers.Timer(1000); //after 1 second, make a spotlight
            var t2 = new System.Timers.Timer(750); //0.75 seconds after the spotlight, clear all spotlights
            t1.Elapsed += (s, e) => { SpotlightNeeded?.Invoke(1); t2.Start(); t1.Stop(); };
            t2.Elapsed += (s2, e2) => { SpotlightNeeded?.Invoke(2); t2.Stop(); };
            t1.Start();
        }
        #endregion Public Methods

        #region Events
        /// <summary>
        /// The attribute targets the event's backing delegate field, so subscribers are left out if
        /// the view model is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Every property setter above uses this overload, which wraps the name in new event args
        /// on each call.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #endregion Events

    }
}
