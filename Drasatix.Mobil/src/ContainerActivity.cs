/*
 * Hosts the main screen and the study viewer as two children of a view switcher. It also holds a
 * teleconsultation panel whose state comes from a resolved ContainerViewModel, and a separate peer
 * list driven by a WebSocket. OnCreate looks up the views and wires the list, switch and close
 * button; BindMVVM binds the panel to the view model and subscribes to its navigation, alert and
 * state events, which OnDestroy detaches again. Turning the status switch on runs EchoClient,
 * which connects, loops in ReceiveMessage and dispatches each JSON message by its ResponseType to
 * update LoginUsers, the list and the conference web view. Tapping a listed user sends a
 * conference request over the same socket, and the receiving side answers it from a dialog.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Drasatix.Mobil;
using Drasatix.Mobil.Adapters;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.Common.Models.Signaling;
using Drasatix.Mobil.Platform;
using Drasatix.Mobil.UI;

namespace Drasatix.Mobil
{
    /// <summary>
    /// Screen size changes do not recreate the activity; they reach OnConfigurationChanged instead.
    /// OnCreate replaces the locked orientation with landscape on tablets and portrait otherwise.
    /// </summary>
    [Activity(Label = "",ConfigurationChanges =Android.Content.PM.ConfigChanges.ScreenSize,ScreenOrientation =Android.Content.PM.ScreenOrientation.Locked)]
    public class ContainerActivity : AppCompatActivityBase
    {
        private ContainerViewModel ContainerVM;
        private ViewSwitcher ViewSwitcherMain;
        private MainFragment MainScreen;
        private ViewerFragment ViewerScreen;
        private ViewGroup TeleconLayout;
        private ViewGroup TeleconLayoutToolbar;
        private View CloseTeleconButton;
        private View MinimizeTeleconButton;
        private View ShareScreenButton;
        private SXKWebView WebViewTelecon;
        private ImageView RefreshButton;
        private Button CloseJitsi;
        private RecyclerView RecyclerViewSpecialities;
        private ViewGroup ListLayout;
        private Switch StatusSwitch;
        private ViewGroup MessageLayout;
        private TextView TextViewSignalingMessage;
        private FloatingActionButton TeleconMaximizeButton;
        private ListView TeleconcultationList;
        private WebView TeleconcultationWebView;
        /// <summary>
        /// Index of the view switcher child saved by SaveState and put back by RestoreState; it
        /// stays 0 until the first save.
        /// </summary>
        private int StateScreenId;
        /// <summary>
        /// Backing field of ISRTCWindowEnabled; assigning it directly skips the layout changes that
        /// the property setter makes.
        /// </summary>
        private bool PrivateISRTCWindowEnabled;

        /// <summary>
        /// Users shown in the teleconsultation list, in the same order as its rows, so a row's
        /// position indexes this list.
        /// </summary>
        private List<UserSocketResponse> LoginUsers = new List<UserSocketResponse>();
        /// <summary>
        /// Replaced by a new instance on every EchoClient call, since a ClientWebSocket can be
        /// connected only once. The list click and dialog handlers send on whichever instance is
        /// current.
        /// </summary>
        ClientWebSocket socket = new ClientWebSocket();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Resources.GetBoolean(Resource.Boolean.isTablet))
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            SetContentView(Resource.Layout.layout_container_activity);

            ViewSwitcherMain = FindViewById<ViewSwitcher>(Resource.Id.viewSwitcher_main);

            MainScreen = SupportFragmentManager.FindFragmentById(Resource.Id.fragment_main) as MainFragment;

            ViewerScreen = SupportFragmentManager.FindFragmentById(Resource.Id.fragment_viewer) as ViewerFragment;

            TeleconLayout = FindViewById<ViewGroup>(Resource.Id.layout_telecon);
            TeleconLayoutToolbar = FindViewById<ViewGroup>(Resource.Id.layout_teleconToolbar);

            CloseTeleconButton = FindViewById(Resource.Id.button_close_telecon);
            MinimizeTeleconButton = FindViewById(Resource.Id.button_minimize_telecon);
            ShareScreenButton = FindViewById(Resource.Id.button_share_screen);
            WebViewTelecon = FindViewById<SXKWebView>(Resource.Id.webview_telecon);

            RecyclerViewSpecialities = FindViewById<RecyclerView>(Resource.Id.recyclerView_specialities);

            ListLayout = FindViewById<ViewGroup>(Resource.Id.layout_telecon_list);

            StatusSwitch = FindViewById<Switch>(Resource.Id.status_switch);

            MessageLayout = FindViewById<ViewGroup>(Resource.Id.layout_telecon_message);

            TextViewSignalingMessage = FindViewById<TextView>(Resource.Id.textView_signaling_message);

            TeleconMaximizeButton = FindViewById<FloatingActionButton>(Resource.Id.button_maximize_telecon);

            CloseJitsi = FindViewById<Button>(Resource.Id.button_closejitsi);
            // Undoes the onAcceptConferanceRequest case: shows the message layout again, hides
            // this button and blanks the conference web view.
            CloseJitsi.Click += async delegate
            {
                MessageLayout.Visibility = ViewStates.Visible;
                CloseJitsi.Visibility = ViewStates.Gone;
                TeleconcultationWebView.LoadUrl("about:blank");
            };

            TeleconcultationWebView = FindViewById<WebView>(Resource.Id.webview_teleconsultation);
            TeleconcultationWebView.SetWebChromeClient(new ExtendWebChromeClient(this));
            TeleconcultationWebView.Settings.JavaScriptEnabled = true;

            TeleconcultationList = FindViewById<ListView>(Resource.Id.lst_telecon);
            TeleconcultationList.ItemClick += async delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                // An ArrayAdapter reports a row's position as its id, so this picks the user that
                // fillListView put in that row.
                var item = LoginUsers[(int)e.Id];

                // The peer gets this as an onConferanceRequest message, and its dialog replies
                // with From and To swapped.
                SocketModel sendMessage = new SocketModel()
                {
                    From = CurrentUser.GetUserName(),
                    To = item.Username,
                    ResponseType = "onConferanceRequest"
                };

                await socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(sendMessage))), WebSocketMessageType.Text, true, System.Threading.CancellationToken.None); 
            };
            StatusSwitch.CheckedChange += async delegate (object s, CompoundButton.CheckedChangeEventArgs e)
            {
                if (e.IsChecked)
                {
                    try
                    {
                        // EchoClient returns only when its receive loop ends, so this await lasts
                        // the whole connection. A failed connect or receive is only written to the
                        // console.
                        await EchoClient();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
                else
                {
                    // Switching off empties the visible list at once; LoginUsers keeps its entries
                    // until the next login message replaces them.
                    TeleconcultationList.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, new List<string>());
                    try
                    {
                        // Sends a close frame; the receive loop stops once the socket leaves the
                        // Open state.
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, System.Threading.CancellationToken.None);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            };
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private void fillListView()
        {
            List<string> userLines = new List<string>();

            foreach (var item in LoginUsers)
            {
                // Each row reads the user name, a colon, then the expertises joined by commas, or
                // a dash when the list is empty. For example, expertises [a, b] give "name: a, b".
                userLines.Add(item.Username + ": " + (item.Expertises.Count > 0 ? string.Join(", ", item.Expertises) : "-"));

            }

            TeleconcultationList.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, userLines);
        }

        public async Task EchoClient()
        {
            // Disposes the previous socket, connected or not, before a fresh one is made for this
            // connection.
            socket.Dispose();
            socket = new ClientWebSocket();
            // The user name is appended directly to the configured socket URL, with no separator
            // or escaping added here.
            Uri connectionUri = new Uri(DrasatixConstants.URLConstants.TeleconsultationSocketURL + CurrentUser.GetUserName());
            await socket.ConnectAsync(connectionUri, CancellationToken.None);

            Console.WriteLine(socket.State.ToString());
            // The switch handler runs on the UI thread and no await here drops the captured
            // context, so the handler below resumes there and can change views directly.
            await ReceiveMessage(socket, async (result, buffer) =>
              {
                  // Only the first result.Count bytes hold this message; past that point the
                  // shared buffer can still hold leftovers of an earlier, longer one.
                  var response = Encoding.UTF8.GetString(
                      buffer, 0, result.Count);

                  if (result.MessageType == System.Net.WebSockets.WebSocketMessageType.Text)
                  {
                      Console.WriteLine(response);
                      // Read first as a SocketModel just to learn its ResponseType and addressing.
                      // The branches below deserialize the same text again into the shape they
                      // need, and unknown types are ignored.
                      var routeOb = JsonConvert.DeserializeObject<SocketModel>(response);

                      if (routeOb.ResponseType == "onUserLogin")
                      {

                          // Replaces the whole list with the server's current one.
                          LoginUsers = JsonConvert.DeserializeObject<UserSocketLoginResponse>(response).LoginUsers;
                          fillListView();
                      }
                      else if (routeOb.ResponseType == "onLogoutUser")
                      {

                          // Same replacement, but the current user's own name is filtered out.
                          LoginUsers = JsonConvert.DeserializeObject<UserSocketLoginResponse>(response).LoginUsers.Where(p => p.Username != CurrentUser.GetUserName()).ToList();
                          fillListView();

                      }
                      else if (routeOb.ResponseType == "onAcceptConferanceRequest")
                      {
                          // The accepting side's message carries the page address in Message. It
                          // is opened in the conference web view, and the close button takes the
                          // place of the message layout.
                          TeleconcultationWebView.LoadUrl(routeOb.Message);
                          MessageLayout.Visibility = ViewStates.Gone;
                          CloseJitsi.Visibility = ViewStates.Visible;
                      }
                      else if (routeOb.ResponseType == "onNewUserLogin")
                      {
                          var newRouteOb = JsonConvert.DeserializeObject<UserSocketResponse>(response);

                          // Users are matched by Username, so a repeated login announcement does
                          // not add a second row.
                          var checkModel = LoginUsers.FirstOrDefault(p => p.Username == newRouteOb.Username);

                          if (checkModel == null)
                          {
                              LoginUsers.Add(newRouteOb);
                          }

                          fillListView();

                      }
                      else if (routeOb.ResponseType == "onConferanceRequest")
                      {
                          // Incoming request: the dialog's two buttons send
                          // onAcceptConferanceRequest or onRejectConferanceRequest back to the
                          // requester, with From and To swapped.
                          Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);

                          alert.SetTitle("Dikkat");
                          alert.SetMessage(routeOb.From + " adlı kullanıcı sizinle görüşmek istiyor.");

                          alert.SetNeutralButton("Kabul Et", (senderAlert, args) =>
                          {
                              alert.Dispose();
                              SocketModel sendMessage = new SocketModel()
                              {
                                  From = routeOb.To,
                                  To = routeOb.From,
                                  ResponseType = "onAcceptConferanceRequest"
                              }; 
                              
                              socket.SendAsync(
                                  new ArraySegment<byte>(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(sendMessage))),
                                      WebSocketMessageType.Text, true, System.Threading.CancellationToken.None);
                          });

                          alert.SetNegativeButton("Reddet", (senderAlert, args) =>
                          {
                              alert.Dispose();

                              SocketModel sendMessage = new SocketModel()
                              {
                                  From = routeOb.To,
                                  To = routeOb.From,
                                  ResponseType = "onRejectConferanceRequest"
                              }; socket.SendAsync(
                                                              new ArraySegment<byte>(
                          Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(sendMessage))),
                                      WebSocketMessageType.Text, true, System.Threading.CancellationToken.None);
                          });


                          alert.Show();
                      }
                  }
                  else if (result.MessageType ==
                        WebSocketMessageType.Close)
                  {
                      // After a close frame the socket is no longer Open, so the receive loop
                      // exits once this call returns.
                      Console.WriteLine(response);
                  }
              });
        }



        /// <summary>
        /// Runs until the socket leaves the Open state, calling handleMessage once per complete
        /// message. The handler is not awaited, so the next receive starts as soon as it returns.
        /// </summary>
        private async Task ReceiveMessage(ClientWebSocket socket, Action<WebSocketReceiveResult, byte[]> handleMessage)
        {
            var buffer = new byte[1024 * 4];
            while (socket.State == WebSocketState.Open)
            {
                // A message longer than the buffer comes in parts: they are gathered, the buffer
                // growing as needed, and the whole message is handed on.
                var count = 0;
                WebSocketReceiveResult result;
                do
                {
                    // Grows only when the buffer is full. A 10000-byte message fills 4096 bytes,
                    // the buffer doubles to 8192 for the next 4096, then to 16384 for the last
                    // 1808, leaving count at 10000.
                    if (count == buffer.Length)
                        Array.Resize(ref buffer, buffer.Length * 2);
                    result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer, count, buffer.Length - count),
                        CancellationToken.None);
                    count += result.Count;
                }
                while (!result.EndOfMessage);
                // The merged result reports the total byte count and EndOfMessage true. The buffer
                // is passed as is, so the handler must read only Count bytes.
                handleMessage(new WebSocketReceiveResult(count, result.MessageType, true), buffer);
            }


        }




        protected override void BindMVVM()
        {
            // The null check makes the bindings and event subscriptions happen once, however often
            // BindMVVM is called.
            if (ContainerVM == null)
            {
                ContainerVM = DrasatixApplication.Resolve<ContainerViewModel>();

                // The telecon panel is gone while minimized and shown otherwise; the maximize
                // button's visibility follows its own flag.
                MVVMView.Bind(() => ContainerVM.IsMinimized, () => TeleconLayout.Visibility, BindingMode.OneWay, null, AndroidConverters.ReverseBoolGoneViewStateConverter);
                MVVMView.Bind(() => ContainerVM.CanShowMessage, () => MessageLayout.Visibility, BindingMode.OneWay, null, AndroidConverters.BoolToGoneViewStateConverter);
                MVVMView.Bind(() => ContainerVM.TeleconMessage, () => TextViewSignalingMessage.Text, BindingMode.OneWay, null, null);
                // Routes the view model's flag into the ISRTCWindowEnabled property below, whose
                // setter resizes the panel.
                MVVMView.Bind(() => ContainerVM.ISRTCWindowEnabled, () => ISRTCWindowEnabled);
                MVVMView.Bind(() => ContainerVM.UserId, () => StatusSwitch.Visibility, BindingMode.OneWay, null, AndroidDrasatixConverters.UserIdToViewStatesConverter, 0);
                MVVMView.Bind(() => ContainerVM.CanShowMaximizeButton, () => TeleconMaximizeButton.Visibility, BindingMode.OneWay, null, AndroidConverters.BoolToGoneViewStateConverter);


                // Each speciality row is filled by SpecialitiesBindViewHolder.
                MVVMView.BindList(RecyclerViewSpecialities, ContainerVM.Specialities, SpecialitiesBindViewHolder, Resource.Layout.layout_telecon_specialities);

                MVVMView.BindClick(MinimizeTeleconButton, ContainerVM.MinimizeTeleconCommand);
                MVVMView.BindClick(CloseTeleconButton, ContainerVM.CloseTeleconCommand);
                MVVMView.BindClick(ShareScreenButton, ContainerVM.ShareScreenCommand);

                MVVMView.BindClick(TeleconMaximizeButton, ContainerVM.MaximizeTeleconCommand);

                ContainerVM.NavigatedToViewer += NavigatedToViewer;
                ContainerVM.NavigatedToMain += NavigatedToMain;

                ContainerVM.ReceivedAlert += ReceivedAlert;

                ContainerVM.SaveState += SaveState;
                ContainerVM.RestoreState += RestoreState;
                ContainerVM.NavigatedToViewerFromTelecon += NavigatedToViewerFromTelecon;

                // Started only after every handler above is attached, so events it raises reach
                // this activity.
                ContainerVM.StartTelecon();
            }
        }

        /// <summary>
        /// Child 1 of the switcher is the viewer. With reopen true the switch only brings it back
        /// and does not restart its study. The work is posted to the UI thread, so the event can
        /// come from any thread.
        /// </summary>
        private void NavigatedToViewer(string orderId, int studyId, bool reopen)
        {
            RunOnUiThread(() =>
            {
                ViewSwitcherMain.DisplayedChild = 1;
                if (!reopen)
                    ViewerScreen.StartViewer(orderId, studyId);
            });
        }

        private void NavigatedToMain()
        {
            RunOnUiThread(() =>
            {
                ViewSwitcherMain.DisplayedChild = 0;
            });
        }

        private void ReceivedAlert(string message, bool isCall)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    // Not cancelable, so it closes only through a button. A call offers reject and
                    // accept, which go to the view model; anything else gets a single button that
                    // only closes the dialog. Any exception while building or showing it is
                    // dropped, and no dialog appears.
                    AlertDialog.Builder _alert = new AlertDialog.Builder(this, Resource.Style.DialogStyle)
                        .SetMessage(message)
                        .SetCancelable(false);

                    if (isCall)
                    {
                        _alert
                            .SetNegativeButton("Reddet", (s, e) =>
                            {
                                ContainerVM.RejectCall();
                            })
                            .SetPositiveButton("Kabul et", (s, e) =>
                            {
                                ContainerVM.AcceptCall();
                            });
                    }
                    else
                    {
                        _alert
                            .SetPositiveButton("Tamam", (s, e) =>
                            {
                            });
                    }

                    _alert.Show();
                }
                catch { }
            });
        }

        private void SaveState()
        {
            RunOnUiThread(() =>
            {
                StateScreenId = ViewSwitcherMain.DisplayedChild;
            });
        }

        private void RestoreState()
        {
            RunOnUiThread(() =>
            {
                ViewSwitcherMain.DisplayedChild = StateScreenId;
            });
        }

        /// <summary>
        /// Like NavigatedToViewer, but it always starts the viewer on the given studies.
        /// </summary>
        private void NavigatedToViewerFromTelecon(List<DicomStudy> studies)
        {
            RunOnUiThread(() =>
            {
                ViewSwitcherMain.DisplayedChild = 1;
                ViewerScreen.StartViewer(studies);
            });
        }

        /// <summary>
        /// Each bind builds a new UserAdapter for the nested list; when Users is null, the nested
        /// list keeps whatever adapter a recycled row had.
        /// </summary>
        private void SpecialitiesBindViewHolder(CachingViewHolder viewHolder, SignalingSpeciality speciality, int position)
        {
            viewHolder.FindCachedViewById<TextView>(Resource.Id.specialityName).Text = speciality.Speciality;
            RecyclerView userList = viewHolder.FindCachedViewById<RecyclerView>(Resource.Id.user_list);
            if (speciality.Users != null)
            {
                UserAdapter userAdapter = new UserAdapter(speciality.Speciality, speciality.Users);
                userList.SetAdapter(userAdapter);
                // The tag keeps the click handler from being attached twice to the same adapter. A
                // click's index selects from that adapter's Users and starts a call under its
                // speciality.
                if (!userAdapter.ViewEventTag.HasValue)
                {
                    userAdapter.ViewEventTag = 1;
                    userAdapter.ItemClick += (s, e) =>
                    {
                        SignalingUser user = userAdapter.Users[e];
                        ContainerVM.InitiateCall(user.Id, userAdapter.Speciality);
                    };
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Disposes the socket and closes the view model's connection. It then detaches every
            // handler BindMVVM attached, so the view model keeps no reference to this activity.
            socket.Dispose();
            ContainerVM.CloseConnection();
            ContainerVM.NavigatedToViewer -= NavigatedToViewer;
            ContainerVM.NavigatedToMain -= NavigatedToMain;

            ContainerVM.ReceivedAlert -= ReceivedAlert;

            ContainerVM.SaveState -= SaveState;
            ContainerVM.RestoreState -= RestoreState;
            ContainerVM.NavigatedToViewerFromTelecon -= NavigatedToViewerFromTelecon;
        }

        /// <summary>
        /// Setting it acts only while the telecon panel is visible; otherwise only the stored value
        /// changes.
        /// </summary>
        public bool ISRTCWindowEnabled
        {
            get
            {
                return PrivateISRTCWindowEnabled;
            }

            set
            {
                PrivateISRTCWindowEnabled = value;

                if (TeleconLayout.Visibility == ViewStates.Visible)
                {
                    if (PrivateISRTCWindowEnabled)
                    {
                        ListLayout.Visibility = ViewStates.Gone;
                        WebViewTelecon.Visibility = ViewStates.Visible;

                        // Only the caller sees the share-screen button; Invisible, unlike Gone,
                        // keeps its place in the toolbar.
                        if (ContainerVM.CallerState == CallerStates.Caller)
                        {
                            ShareScreenButton.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            ShareScreenButton.Visibility = ViewStates.Invisible;
                        }

                        // Shrinks the panel into the bottom-right corner. On a 1600 by 900 tablet
                        // panel the width becomes 400 at x 1200, and the height 450 at y 450; a
                        // phone panel takes half the width. X and Y come from the size the panel
                        // has now, before the new parameters apply.
                        if (Resources.GetBoolean(Resource.Boolean.isTablet))
                        {
                            TeleconLayout.LayoutParameters.Width = TeleconLayout.Width / 4;
                            TeleconLayout.SetX(TeleconLayout.Width * 3 / 4);
                        }
                        else
                        {
                            TeleconLayout.LayoutParameters.Width = TeleconLayout.Width / 2;
                            TeleconLayout.SetX(TeleconLayout.Width / 2);
                        }

                        TeleconLayout.LayoutParameters.Height = TeleconLayout.Height / 2;
                        TeleconLayout.SetY(TeleconLayout.Height / 2);

                        WebViewTelecon.LoadUrl(ContainerVM.RTCURL);
                    }
                    else
                    {
                        ListLayout.Visibility = ViewStates.Visible;
                        WebViewTelecon.Visibility = ViewStates.Gone;
                        ShareScreenButton.Visibility = ViewStates.Invisible;

                        // Multiplies the current size back up and returns the panel to the
                        // top-left, so the full size comes back only when this follows a shrink of
                        // the same panel. The RTC page is then unloaded.
                        if (Resources.GetBoolean(Resource.Boolean.isTablet))
                        {
                            TeleconLayout.LayoutParameters.Width = TeleconLayout.Width * 4;
                        }
                        else
                        {
                            TeleconLayout.LayoutParameters.Width = TeleconLayout.Width * 2;
                        }

                        TeleconLayout.LayoutParameters.Height = TeleconLayout.Height * 2;
                        TeleconLayout.SetX(0);
                        TeleconLayout.SetY(0);

                        WebViewTelecon.LoadUrl("about:blank");
                    }
                }
            }
        }

        public override void OnBackPressed()
        {
            // Back steps out one level at a time: viewer to main, then the open telecon panel is
            // closed, then a tab other than the first returns to the first. Only after that does
            // the default behaviour run.
            if (ViewSwitcherMain.DisplayedChild == 1)
            {
                ContainerVM.NavigateToMain();
                return;
            }
            if (TeleconLayout.Visibility == ViewStates.Visible)
            {
                ContainerVM.CloseTeleconCommand.Execute(null);
                return;
            }
            if (MainScreen.TabHost != null && MainScreen.TabHost.CurrentTab != 0)
            {
                MainScreen.TabHost.CurrentTab = 0;
                return;
            }

            base.OnBackPressed();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // Because of ConfigChanges.ScreenSize this runs instead of recreation, so the
            // orientation rule from OnCreate is applied again. The viewer fragment is then told to
            // adjust.
            if (Resources.GetBoolean(Resource.Boolean.isTablet))
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;

            }
            else
            {

                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            ViewerScreen.ConfigureScreen();
        }

        /// <summary>
        /// A page's camera or microphone request is asked of the user as in the telecon view.
        /// </summary>
        internal class ExtendWebChromeClient : SXKWebChromeClient
        {
            public ExtendWebChromeClient(Activity context) : base(context)
            {
            }
        }

        internal class ExtendWebViewClient : WebViewClient
        {
            /// <summary>
            /// Returning true after loading the URL itself keeps every link inside this WebView
            /// instead of handing it to another app.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                view.LoadUrl(url);
                return true;
            }
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }
        }

        /// <summary>
        /// Shape of every socket message, sent and received. Json.NET uses these property names as
        /// the JSON keys, and Message carries the conference address in accept messages.
        /// </summary>
        public class SocketModel
        {
            public string To { get; set; }
            public string From { get; set; }
            public string ResponseType { get; set; }
            public string Message { get; set; }
        }

        public class UserSocketLoginResponse
        {
            public string Username { get; set; }
            public List<string> Expertises { get; set; }
            public string ResponseType { get; set; }
            /// <summary>
            /// Left as an empty list when the JSON has no LoginUsers key.
            /// </summary>
            public List<UserSocketResponse> LoginUsers { get; set; } = new List<UserSocketResponse>();
        }

        /// <summary>
        /// One entry of the user list, also read directly from an onNewUserLogin message.
        /// </summary>
        public class UserSocketResponse
        {
            public string Username { get; set; }
            public List<string> Expertises { get; set; }
            public string ResponseType { get; set; }
        }
    }
}
