using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.MVVM.Utils;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.Common.Models.Signaling;


namespace Drasatix.Mobil.ClientCommon.MVVM.ViewModels
{
    public class ContainerViewModel : INotifyPropertyChanged
    {
        public delegate void NavigatedToViewerHandler(string orderId, int studyId, bool reopen);
        public delegate void NavigatedToViewerFromTeleconHandler(List<DicomStudy> studies);
        public delegate void NavigatedToMainHandler();
        public delegate void ReceivedAlertHandler(String message, bool isCall);
        public delegate void ScreenStateHandler();
        public NavigatedToViewerHandler NavigatedToViewer;
        public NavigatedToViewerFromTeleconHandler NavigatedToViewerFromTelecon;
        public NavigatedToMainHandler NavigatedToMain;
        public ReceivedAlertHandler ReceivedAlert;
        public ScreenStateHandler SaveState;
        public ScreenStateHandler RestoreState;

        protected INavigationService NavigationService;
        protected APIHandler APIHandler;
        protected UserInformation UserInformation;
        protected PlatformDetailsRetriever PlatformDetailsRetriever;
        protected PlatformDetails PlatformDetails;

        public ViewerViewModel ViewerVM;

        protected HubConnection HubConnection;
        protected IHubProxy TeleconHubProxy;

        public event PropertyChangedEventHandler PropertyChanged;

        private int _UserId;
        public int UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                if (_UserId == value)
                {
                    return;
                }
                _UserId = value;
                RaisePropertyChanged(() => UserId);
            }
        }

        private string _ActiveCallId;
        public string ActiveCallId
        {
            get
            {
                return _ActiveCallId;
            }
            set
            {
                if (String.Equals(_ActiveCallId, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ActiveCallId = value;
                RaisePropertyChanged(() => CloseTeleconCommand);
                RaisePropertyChanged(() => ShareScreenCommand);
                RaisePropertyChanged(() => ActiveCallId);
            }
        }

        private string _RTCURL;
        public string RTCURL
        {
            get
            {
                return _RTCURL;
            }
            set
            {
                if (String.Equals(_RTCURL, value, StringComparison.Ordinal))
                {
                    return;
                }

                _RTCURL = value;
                RaisePropertyChanged(() => RTCURL);
            }
        }

        public DispatcherObservableCollection<SignalingSpeciality> Specialities { get; set; }

        public GalaSoft.MvvmLight.Command.RelayCommand CloseTeleconCommand
        {
            get
            {
                return new GalaSoft.MvvmLight.Command.RelayCommand(CloseTelecon);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand MinimizeTeleconCommand
        {
            get
            {
                return new GalaSoft.MvvmLight.Command.RelayCommand(MinimizeTelecon);
            }
        }
        public GalaSoft.MvvmLight.Command.RelayCommand MaximizeTeleconCommand
        {
            get
            {
                return new GalaSoft.MvvmLight.Command.RelayCommand(MaximizeTelecon);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ShareScreenCommand
        {
            get
            {
                return new GalaSoft.MvvmLight.Command.RelayCommand(ShareScreen);
            }
        }
        
        private bool _IsThereConnection;
        public bool IsThereConnection
        {
            get
            {
                return _IsThereConnection;
            }
            set
            {
                if (_IsThereConnection == value)
                {
                    return;
                }
                _IsThereConnection = value;
                RaisePropertyChanged(() => CloseTeleconCommand);
                RaisePropertyChanged(() => MinimizeTeleconCommand);
                RaisePropertyChanged(() => MaximizeTeleconCommand);
                RaisePropertyChanged(() => IsThereConnection);
            }
        }

        private bool _IsEverOpened;
        public bool IsEverOpened
        {
            get
            {
                return _IsEverOpened;
            }
            set
            {
                if (_IsEverOpened == value)
                {
                    return;
                }
                _IsEverOpened = value;
                RaisePropertyChanged(() => CloseTeleconCommand);
                RaisePropertyChanged(() => MinimizeTeleconCommand);
                RaisePropertyChanged(() => MaximizeTeleconCommand);
                RaisePropertyChanged(() => IsEverOpened);
            }
        }

        private bool _IsMinimized;
        public bool IsMinimized
        {
            get
            {
                return _IsMinimized;
            }
            set
            {
                if (_IsMinimized == value)
                {
                    return;
                }
                _IsMinimized = value;
                RaisePropertyChanged(() => CloseTeleconCommand);
                RaisePropertyChanged(() => MinimizeTeleconCommand);
                RaisePropertyChanged(() => MaximizeTeleconCommand);
                RaisePropertyChanged(() => IsMinimized);
            }
        }

        private bool _ISRTCWindowEnabled;
        public bool ISRTCWindowEnabled
        {
            get
            {
                return _ISRTCWindowEnabled;
            }
            set
            {
                if (_ISRTCWindowEnabled == value)
                {
                    return;
                }
                _ISRTCWindowEnabled = value;
                RaisePropertyChanged(() => CloseTeleconCommand);
                RaisePropertyChanged(() => ISRTCWindowEnabled);
            }
        }

        private bool _IsConnecting;
        public bool IsConnecting
        {
            get
            {
                return _IsConnecting;
            }
            set
            {
                if (_IsConnecting == value)
                {
                    return;
                }
                _IsConnecting = value;
                RaisePropertyChanged(() => IsConnecting);
            }
        }

        private bool _CanShowMessage;
        public bool CanShowMessage
        {
            get
            {
                return _CanShowMessage;
            }
            set
            {
                if (_CanShowMessage == value)
                {
                    return;
                }
                _CanShowMessage = value;
                RaisePropertyChanged(() => CanShowMessage);
            }
        }

        private string _TeleconMessage;
        public string TeleconMessage
        {
            get
            {
                return _TeleconMessage;
            }
            set
            {
                if (String.Equals(_TeleconMessage, value, StringComparison.Ordinal))
                {
                    return;
                }

                _TeleconMessage = value;
                RaisePropertyChanged(() => TeleconMessage);
            }
        }

        private UserStatus _UserStatus;
        public UserStatus UserStatus
        {
            get
            {
                return _UserStatus;
            }
            set
            {
                if (_UserStatus == value)
                {
                    return;
                }
                _UserStatus = value;
                RaisePropertyChanged(() => CloseTeleconCommand);
                RaisePropertyChanged(() => UserStatus);
            }
        }

        private CallerStates _CallerState;
        public CallerStates CallerState
        {
            get
            {
                return _CallerState;
            }
            set
            {
                if (_CallerState == value)
                {
                    return;
                }
                _CallerState = value;
                RaisePropertyChanged(() => CallerState);
            }
        }

        private bool _IsInViewer;
        public bool IsInViewer
        {
            get
            {
                return _IsInViewer;
            }
            set
            {
                if (_IsInViewer == value)
                {
                    return;
                }
                _IsInViewer = value;
                RaisePropertyChanged(() => CloseTeleconCommand);
                RaisePropertyChanged(() => MinimizeTeleconCommand);
                RaisePropertyChanged(() => MaximizeTeleconCommand);
                RaisePropertyChanged(() => IsInViewer);
            }
        }

        private bool _StateIsMinimized;
        private bool StateIsMinimized
        {
            get
            {
                return _StateIsMinimized;
            }
            set
            {
                if (_StateIsMinimized == value)
                {
                    return;
                }
                _StateIsMinimized = value;
                RaisePropertyChanged(() => StateIsMinimized);
            }
        }

        private bool _CanShowMaximizeButton;
        public bool CanShowMaximizeButton
        {
            get
            {
                return _CanShowMaximizeButton;
            }
            set
            {
                if (_CanShowMaximizeButton == value)
                {
                    return;
                }
                _CanShowMaximizeButton = value;
                RaisePropertyChanged(() => CanShowMaximizeButton);
            }
        }

        public ContainerViewModel(INavigationService navigationService, APIHandler apiHandler, UserInformation userInformation, PlatformDetailsRetriever platformDetailsRetriever)
        {            
            NavigationService = navigationService;
            APIHandler = apiHandler;
            UserInformation = userInformation;
            PlatformDetailsRetriever = platformDetailsRetriever;
            Specialities = new DispatcherObservableCollection<SignalingSpeciality>();
            IsMinimized = true;
            CallerState = CallerStates.None;
            UserStatus = UserStatus.Offline;
            IsEverOpened = false;
            IsThereConnection = false;
        }

        public void StartTelecon()
        {  
            string DeviceType = "";
            
            #if __ANDROID__
            DeviceType = "android";
            #elif __WINDOWS_PHONE__
            DeviceType = "windows";
            #endif

            PlatformDetails = PlatformDetailsRetriever.GetPlatformDetails();
            if (HubConnection == null)
            {
                if (UserInformation.UserToken != null && (DateTime.UtcNow - UserInformation.LastSigninTime).TotalSeconds > UserInformation.UserToken.ExpiresIn)
                {
                    APIHandler.AutoLogin().Wait();
                    HubConnection = new HubConnection(DrasatixConstants.URLConstants.SignalingURL);
                    HubConnection.Headers.Add("Authorization", UserInformation.UserToken.AccessToken);
                    HubConnection.Headers.Add("DeviceType", DeviceType);
                    HubConnection.Headers.Add("MyDevice", PlatformDetails.UniqueID);
                }
                else
                {
                    HubConnection = new HubConnection(DrasatixConstants.URLConstants.SignalingURL);
                    if (UserInformation.UserToken != null)
                        HubConnection.Headers.Add("Authorization", UserInformation.UserToken.AccessToken);
                    HubConnection.Headers.Add("DeviceType", DeviceType);
                    HubConnection.Headers.Add("MyDevice", PlatformDetails.UniqueID);
                }
            }

            if (TeleconHubProxy == null)
            {
                TeleconHubProxy = HubConnection.CreateHubProxy("TeleconsultationServerHub");
                TeleconHubProxy.On<OnlineUserListResponse>("onGetOnlineUserList", OnGetOnlineUserList);
                TeleconHubProxy.On<CallResponse>("onCallResponse", OnCallResponse);
                TeleconHubProxy.On<MessageResponse>("onMessageResponse", OnMessageResponse);
                TeleconHubProxy.On("onForceDisconnect", OnForceDisconnect);
                TeleconHubProxy.On<int>("onConnectSuccess", OnConnectSuccess);
            }
        }

        public void OpenTelecon()
        {
            MaximizeTelecon();
            StartConnection();
        }

        private void StartConnection()
        {
            try
            {
                if (HubConnection.State != ConnectionState.Connected)
                {
                    CanShowMessage = true;
                    TeleconMessage = "Bağlantı Kuruluyor";
                    HubConnection.Start().ContinueWith(task =>
                    {
                        // A start that fails (no connection, or the sign-in refused) ends the
                        // connecting message.
                        if (task.IsFaulted)
                            TeleconMessage = "Bağlantı Kurulamadı.";
                    });
                    HubConnection.Error += (Exception e) =>
                    {

                    };
                    
                }
                else
                {
                    GetOnlineUserList();
                }
                
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void OnGetOnlineUserList(OnlineUserListResponse response)
        {
            List<SignalingSpeciality> specialities = new List<SignalingSpeciality>();
            foreach (var responseItem in response.OnlineUserDictionary)
            {
                var activeUsers = responseItem.Value.Where(x => x.Id != UserId).ToList();

                SignalingSpeciality speciality = new SignalingSpeciality();
                speciality.Speciality = responseItem.Key;
                speciality.Users = activeUsers;
                specialities.Add(speciality);
            }
            specialities.RemoveAll(x => x.Users.Count == 0);
            ClientUtilities.CopyListToObservableCollection<SignalingSpeciality>(specialities, Specialities);
            Specialities.NotifyChanged();

            if (specialities.Count == 0)
            {
                CanShowMessage = true;
                TeleconMessage = "Aktif kullanıcı bulunmadı.";
            }
            else
            {
                CanShowMessage = false;
                TeleconMessage = "";
            }
        }
        private void OnCallResponse(CallResponse response)
        {
            if(response.Status == CallStatus.Ringing)
            {
                CallerState = CallerStates.Callee;
                ActiveCallId = response.CallId;
                if (ReceivedAlert != null)
                    ReceivedAlert(response.Message, true);
            }

            if (response.Status == CallStatus.Initiating)
            {
                CallerState = CallerStates.Caller;
                ActiveCallId = response.CallId;
                CanShowMessage = true;
                TeleconMessage = response.Message;
            }

            if (response.Status == CallStatus.Rejected)
            {
                CanShowMessage = false;
                TeleconMessage = "";
                ActiveCallId = "";
                if (ReceivedAlert != null)
                    ReceivedAlert(response.Message, false);
            }

            if (response.Status == CallStatus.HangedUp)
            {
                MaximizeTelecon();
                CanShowMessage = false;
                ISRTCWindowEnabled = false;
                IsInViewer = false;

                ActiveCallId = "";
                RestoreScreenState();
                if (ReceivedAlert != null)
                    ReceivedAlert(response.Message, false);
                if(ViewerVM != null)
                {
                    ViewerVM.UnLoadStudy();
                    ViewerVM.CanShowRightSurface = true;
                }
            }

            if (response.Status == CallStatus.Established)
            {
                SaveScreenState();
                IsMinimized = false;
                CanShowMaximizeButton = IsInViewer && IsMinimized && IsEverOpened && IsThereConnection;
                ActiveCallId = response.CallId;
                RTCURL = response.RoomUrl;
                ISRTCWindowEnabled = true;
                if (ViewerVM != null) ViewerVM.CanShowRightSurface = false;
            }
        }

        public void RejectCall()
        {
            CallActionRequest request = new CallActionRequest()
            {
                CallId = ActiveCallId,
                CallActionType = CallActionType.RejectCall,
                Message = ""
            };
            CallAction(request);
        }

        public void AcceptCall()
        {
            CallActionRequest request = new CallActionRequest()
            {
                CallId = ActiveCallId,
                CallActionType = CallActionType.AnswerCall,
                Message = ""
            };
            CallAction(request);
        }

        public void HangupCall()
        {
            CallActionRequest request = new CallActionRequest()
            {
                CallId = ActiveCallId,
                CallActionType = CallActionType.HangUp,
                Message = ""
            };
            CallAction(request);
        }

        private void OnMessageResponse(MessageResponse response)
        {
            if (response.MessageType == MessageType.Data && response.SenderUserId != UserId)
            {
                ReceivedData(response.Message);
            }
        }

        private void OnForceDisconnect()
        {
            ISRTCWindowEnabled = false;
            CanShowMessage = true;
            TeleconMessage = "Bağlantı Kurulamadı.";
            CloseConnection();
        }

        private void OnConnectSuccess(int userId)
        {
            ISRTCWindowEnabled = false;
            UserId = userId;
            IsThereConnection = true;
        }

        public void ChangeStatus(UserStatus status)
        {
            UserStatus = status;
            StatusUpdateRequest request = new StatusUpdateRequest()
            {
                Status = status
            };
            StatusUpdate(request);
        }

        // Request
        private void StatusUpdate(StatusUpdateRequest request)
        {
            if (HubConnection.State == ConnectionState.Connected)
            {
                TeleconHubProxy.Invoke<StatusUpdateRequest>("StatusUpdate", request);
            }
        }

        public void InitiateCall(int userId, string speciality)
        {
            if (HubConnection.State == ConnectionState.Connected)
            {
                InitiateCallRequest request = new InitiateCallRequest();
                request.UserId = userId;
                request.Speciality = speciality;
                TeleconHubProxy.Invoke<InitiateCallRequest>("InitiateCall", request);
            }
        }

        private void CallAction(CallActionRequest request)
        {
            if (HubConnection.State == ConnectionState.Connected)
            {
                TeleconHubProxy.Invoke<CallActionRequest>("CallAction", request);
            }
        }

        private void SendData(string message)
        {
            if (!String.IsNullOrEmpty(ActiveCallId))
            {
                CallActionRequest request = new CallActionRequest()
                {
                    CallActionType = CallActionType.SendData,
                    CallId = ActiveCallId,
                    Message = message
                };
                CallAction(request);
            }
        }
        // Request
        private void GetOnlineUserList()
        {
            if (HubConnection.State == ConnectionState.Connected)
            {
                TeleconHubProxy.Invoke("GetOnlineUserList");
            }
        }

        // Handler Callbacks
        public void NavigateToViewer(string OrderID, int StudyID, bool reopen = false)
        {
            IsInViewer = true;
            CanShowMaximizeButton = IsInViewer && IsMinimized && IsEverOpened && IsThereConnection;
            if (NavigatedToViewer != null) NavigatedToViewer(OrderID, StudyID, reopen);
        }

        public void NavigateToMain()
        {
            IsInViewer = false;
            CanShowMaximizeButton = IsInViewer && IsMinimized && IsEverOpened && IsThereConnection;
            if (NavigatedToMain != null) NavigatedToMain();
        }

        public void NavigateToSplash()
        {
            NavigationService.NavigateTo("SplashViewModel", true, false);
        }

        public Task CloseConnection()
        {
            return Task.Run(() =>
            {
                IsThereConnection = false;
                HubConnection.Stop();
            });
        }

        private void CloseTelecon()
        {
            if (ISRTCWindowEnabled)
            {
                ISRTCWindowEnabled = false;
                HangupCall();
            }
            else
            {
                MinimizeTelecon();
                if(UserStatus == UserStatus.Offline)
                {
                    CloseConnection();
                    CanShowMaximizeButton = false;
                }              
            }
        }

        private void MinimizeTelecon()
        {
            IsMinimized = true;
            CanShowMaximizeButton = IsInViewer && IsMinimized && IsEverOpened && IsThereConnection;
        }

        private void MaximizeTelecon()
        {
            IsEverOpened = true;
            IsMinimized = false;
            CanShowMaximizeButton = IsInViewer && IsMinimized && IsEverOpened && IsThereConnection;
        }

        private void SaveScreenState()
        {
            if (ViewerVM != null) ViewerVM.SaveState();
            if (SaveState != null) SaveState();
        }

        private void RestoreScreenState()
        {
            if (ViewerVM != null) ViewerVM.RestoreState();
            if (RestoreState != null) RestoreState();
        }

        private void ReceivedData(string message)
        {
            message = Base64Decode(message);
            try
            {
                JObject messageJson = JsonConvert.DeserializeObject<JObject>(message);
                string method = messageJson["method"].ToString();
                if (method == "loadStudy")
                {
                    JObject jsonStudy = JsonConvert.DeserializeObject<JObject>(messageJson["data"].ToString());
                    string jsonStudyString = jsonStudy["StudyJson"].ToString();
                    List<DicomStudy> studies = JsonConvert.DeserializeObject<List<DicomStudy>>(jsonStudyString);

                    IsInViewer = true;
                    CanShowMaximizeButton = IsInViewer && IsMinimized && IsEverOpened && IsThereConnection;
                    if (NavigatedToViewerFromTelecon != null) NavigatedToViewerFromTelecon(studies);
                }
                else if (method == "unloadStudy")
                {
                    IsInViewer = false;
                    CanShowMaximizeButton = IsInViewer && IsMinimized && IsEverOpened && IsThereConnection;
                    if (NavigatedToMain != null) NavigatedToMain();
                    if(ViewerVM != null)
                    {
                        ViewerVM.UnLoadStudy();
                        ViewerVM.CanShowRightSurface = true;
                    }
                }
                else if (method == "updateImage")
                {
                    var element = messageJson["content"];
                    object temp = JsonConvert.DeserializeObject<object>(element.ToString());
                    ReceivedUpdateImage receivedUpdateImage = JsonConvert.DeserializeObject<ReceivedUpdateImage>(temp.ToString());
                    if (ViewerVM != null) ViewerVM.UpdateImage(receivedUpdateImage);
                }
                else if (method == "useItemStack")
                {
                    int StackIndex = (int)messageJson["stack"];
                    if (ViewerVM != null) ViewerVM.ChangeSeries(StackIndex);
                }
                else if (method == "addMeasurement")
                {
                }
                else if (method == "modifyMeasurement")
                {
                    var element = messageJson["content"];
                    object temp = JsonConvert.DeserializeObject<object>(element.ToString());
                    ReceivedAddMeasurement receivedAddMeasurement = JsonConvert.DeserializeObject<ReceivedAddMeasurement>(temp.ToString());
                    if (ViewerVM != null) ViewerVM.AddMeasurement(receivedAddMeasurement);
                }
            }
            catch (Exception)
            {
            }
        }

        public string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        public string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        private void ShareScreen()
        {
            if (!String.IsNullOrEmpty(ViewerVM.OpenedOrderID) && ViewerVM.OpenedOrderID != "0" && ViewerVM.Studies.Count > 0)
            {
                LoadStudyData data = new LoadStudyData
                {
                    StudyJson = ViewerVM.Studies.ToList()
                };
                SendLoadStudy sendLoadStudy = new SendLoadStudy
                {
                    orderid = ViewerVM.OpenedOrderID,
                    data = JsonConvert.SerializeObject(data)
                };
                SendData(Base64Encode(JsonConvert.SerializeObject(sendLoadStudy)));

                System.Timers.Timer timer = new System.Timers.Timer(2000);
                timer.Start();
                timer.Elapsed += delegate
                {
                    int StackIndex = ViewerVM.GenerateStackIndexFromSeries(ViewerVM.ActiveSurfaceViewVM.FirstDicomSeries);
                    SendItemStack(StackIndex);
                    timer.Stop();
                    timer.Dispose();
                };
            }
        }

        public void SendUpdateImage (ReceivedUpdateImage receivedupdateImage)
        {
            SendUpdateImage updateImage = new SendUpdateImage();
            updateImage.content = JsonConvert.SerializeObject(JsonConvert.SerializeObject(receivedupdateImage));
            SendData(Base64Encode(JsonConvert.SerializeObject(updateImage)));
        }

        public void SendItemStack(int stackIndex)
        {
            SendItemStack itemStack = new SendItemStack();
            itemStack.stack = stackIndex;
            SendData(Base64Encode(JsonConvert.SerializeObject(itemStack)));
        }

        public void SendAddMeasurement(int imageIndex, int seriesIndex, int id, float firstX, float firstY, float lastX, float lastY, string toolType)
        {
            SendAddMeasurement sendAddMeasurement = new SendAddMeasurement();
            ReceivedAddMeasurement data = new ReceivedAddMeasurement();
            MeasurementData measurementData = new MeasurementData
            {
                active = true,
                toolid = id,
                visible = true
            };
            Handles handles = new Handles();
            Start start = new Start();
            start.highlight = true;
            start.x = firstX;
            start.y = firstY;
            End end = new End();
            end.highlight = true;
            end.x = lastX;
            end.y = lastY;
            TextBox textBox = new TextBox
            {
                active = false,
                allowedOutsideImage = true,
                drawnIndependently = true,
                hasBoundingBox = true,
                hasMoved = false,
                movesIndependently = false
            };
            handles.start = start;
            handles.end = end;
            handles.textBox = textBox;
            measurementData.handles = handles;
            data.measurementData = measurementData;
            data.imageId = "";
            data.imageIndex = imageIndex;
            data.toolType = toolType;
            data.seriesIndex = seriesIndex;

            sendAddMeasurement.method = "modifyMeasurement";
            sendAddMeasurement.content = JsonConvert.SerializeObject(data);
            SendData(Base64Encode(JsonConvert.SerializeObject(sendAddMeasurement)));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                return;
            }
            RaisePropertyChanged(new PropertyChangedEventArgs(memberExpression.Member.Name));
        }

        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }
    }
}
