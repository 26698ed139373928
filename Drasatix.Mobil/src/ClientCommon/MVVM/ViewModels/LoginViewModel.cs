/*
 * Drives a login screen by holding the entered username, password and keep-signed-in flag, and
 * raising property-change notifications so bound views refresh. Sign-in takes one of three routes.
 * Login sends credentials through APIHandler. NewLoginSSO pulls a code and state out of a redirect
 * URL and sends those instead. TokenReceieved takes a ready JWT, checks its role claim and stores
 * it in the shared ClientInformationManager. The request routes finish in task continuations that
 * clear IsLoginInProgress, then either navigate to "ContainerViewModel" or put the response
 * message into PlatformMessageDisplayer.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using GalaSoft.MvvmLight;

using Newtonsoft.Json.Linq;
using Drasatix.Mobil.ClientCommon.Managers;

namespace Drasatix.Mobil.ClientCommon.MVVM.ViewModels
{
    using ClientCommon.Network;
    using ClientCommon.Platform;
    using Common.Network.Responses;
    using Common.Remote;

    public class LoginViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Get's fired when a request for loging in is made.
        /// </summary>
        public delegate void ButtonClickedHandler();
        /// <summary>
        /// Public delegate field invoked at the very start of Login, before validation, so
        /// subscribers run even when the username or password is empty.
        /// </summary>
        public ButtonClickedHandler LoginClicked;

        protected APIHandler APIHandler;
        protected INavigationService NavigationService;

        protected PlatformMessageDisplayer MessageDisplayer;
        protected ClientInformationManager InformationManager;

        /// <summary>
        /// A new RelayCommand wrapping Login is built on every read and has no can-execute check,
        /// so raising PropertyChanged for LoginCommand makes bindings fetch a fresh instance.
        /// </summary>
        public RelayCommand LoginCommand => new RelayCommand(Login);

        private bool _isLoginInProgress;
        public bool IsLoginInProgress
        {
            get => _isLoginInProgress;
            set
            {
                // Equal-value guard, so no notification is raised when the value is unchanged.
                if (_isLoginInProgress == value) return;

                _isLoginInProgress = value;
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(IsLoginInProgress)));
            }
        }

        private string _username;
        public string Username
        {
            get => _username;
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal, so assigning
                // null over null raises nothing.
                if (string.Equals(_username, value)) return;

                _username = value;
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(LoginCommand)));
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(Username)));
            }
        }

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                if (string.Equals(_password, value)) return;

                _password = value;
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(LoginCommand)));
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(Password)));
            }
        }

        private bool _keepSignin;
        public bool KeepSignin
        {
            get => _keepSignin;
            set
            {
                if (_keepSignin == value) return;

                _keepSignin = value;
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(LoginCommand)));
                RaisePropertyChanged(new PropertyChangedEventArgs(nameof(KeepSignin)));
            }
        }

        public LoginViewModel(APIHandler apiHandler, INavigationService navigationService, ClientInformationManager informationManager, PlatformMessageDisplayer messageDisplayer)
        {
            APIHandler = apiHandler;
            NavigationService = navigationService;
            MessageDisplayer = messageDisplayer;
            InformationManager = informationManager;

        }

        public void Reset()
        {
            IsLoginInProgress = false;
            MessageDisplayer.UIMessage = null;

            // Username is only overwritten when a stored one exists; otherwise whatever the user
            // typed is kept.
            if (!string.IsNullOrEmpty(InformationManager.UserInformation.Username))
                Username = InformationManager.UserInformation.Username;
        }
         public void TokenReceieved(string token)
        {
            var handler = new JwtSecurityTokenHandler();

            var jsonToken = handler.ReadJwtToken(token);

            // Matches a claim whose type is exactly "role" and whose value is exactly "TRUXRole".
            // A string that is not a well-formed JWT makes ReadJwtToken throw, and nothing here
            // catches it.
            var role = jsonToken.Claims.Where(x => x.Type == "role" && x.Value == "TRUXRole").FirstOrDefault();

            if (role != null)
            {
                // Store the information in the singleton manager, and save.
                InformationManager.UserInformation.Username = "";
                // Stored credentials are blanked so only the token is kept from this sign-in.
                InformationManager.UserInformation.Password = "";
                // ExpiresIn is fixed at 7200 rather than read from the token's own claims.
                InformationManager.UserInformation.UserToken = new DrasatixToken { AccessToken = token, TokenType = "Bearer", ExpiresIn = 7200 };
                InformationManager.UserInformation.FirstSigninTime = DateTime.UtcNow;
                InformationManager.UserInformation.KeepSignin = false;
                InformationManager.UserInformation.LastSigninTime = DateTime.UtcNow;
                // Save runs after every field is set, so the persisted record holds the whole
                // sign-in at once.
                InformationManager.UserInformation.Save();

                // Navigate to the next page in the application.
                NavigationService.NavigateTo("ContainerViewModel", true, false);
            }
            else
                MessageDisplayer.UIMessage = new UIMessage { Level = MessageLevel.Error, Message = "Bu uygulamayı kullanmaya yetkiniz bulunmamaktadır." };

        }

        public void SendLoginSSOMessage()
        {
            // Only sets an informational message and changes no other state.
            MessageDisplayer.UIMessage = new UIMessage { Level = MessageLevel.Info, Message = "Oturum açma için \"Ortak Giriş Noktası'nın\" yüklenmesini bekleyiniz. İnternet hızınıza göre işlem uzun sürebilir." };
        }

        public void NewLoginSSO(string url)
        {
            var valuePairs = new Dictionary<string,string>();
            // Everything after the marker is split on "&", and each piece is split on "=". For
            // example, "...viewer/#/loginsso?code=ab&state=xy" yields code=ab and state=xy. A
            // piece without "=" throws an index error, a repeated key throws from Dictionary.Add,
            // and a value containing "=" is cut at its second "=".
            if (url.Contains("viewer/#/loginsso?"))
            {
                var args = url.Split("viewer/#/loginsso?");
                var subArgs = args[1].Split("&");
                foreach (var arg in subArgs)
                {
                    valuePairs.Add(arg.Split("=")[0], arg.Split("=")[1]);
                }
            }

            // If the marker, code or state is missing, the method does nothing, with no message
            // and no flag change.
            if (valuePairs.ContainsKey("code") && valuePairs.ContainsKey("state"))
            {
                APIHandler.NewLoginSSO(valuePairs["code"], valuePairs["state"]).ContinueWith(task =>
                {
                    IsLoginInProgress = false;

                    // task.Result rethrows, wrapped in an AggregateException, if the request
                    // faulted.
                    var response = task.Result;

                    // Passes false as the second navigation argument, whereas Login and
                    // TokenReceieved pass true.
                    if (response.Status == ResponseStatus.Ok)
                        NavigationService.NavigateTo("ContainerViewModel", false, false);
                    else
                        MessageDisplayer.UIMessage = new UIMessage { Level = MessageLevel.Error, Message = response.Message };

                });
            }
                       
        }
        /// <summary>
        /// Gets fired when the Login button gets clicked.
        /// </summary>
        protected void Login()
        {
            LoginClicked?.Invoke();

            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
            {
                MessageDisplayer.UIMessage = new UIMessage { Level = MessageLevel.Info, Message = "E-Posta Adresi ve Şifre bilgisi girilmelidir." };
                return;
            }

            // Set before the request starts so bound views can show progress while it runs.
            IsLoginInProgress = true;

            APIHandler.Login(Username, Password, KeepSignin).ContinueWith(task =>
            {
                // Cleared before task.Result is read, so the busy flag drops even when the request
                // faulted and Result throws.
                IsLoginInProgress = false;

                var response = task.Result;

                if (response.Status == ResponseStatus.Ok)
                    NavigationService.NavigateTo("ContainerViewModel", true, false);
                else
                    MessageDisplayer.UIMessage = new UIMessage { Level = MessageLevel.Error, Message = response.Message };

            });
        }

     

        #region INotifyPropertyChanged implementation
        /// <summary>
        ///     Event de signaling a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Notifies that a property has changed.
        /// </summary>				
        /// <param name="eventArgs">Event arguments for the PropertyChanged event</param>		
        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The null-conditional call makes raising with no subscribers a no-op.
            PropertyChanged?.Invoke(this, eventArgs);
        }
        #endregion
    }

}
