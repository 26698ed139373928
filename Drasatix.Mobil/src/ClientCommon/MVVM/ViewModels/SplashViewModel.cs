/*
 * View model whose Navigate runs startup work on a thread-pool task and then navigates to the page
 * keyed "LoginViewModel". It keeps no observable state, and nothing here raises PropertyChanged.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Views;
using Drasatix.Mobil.ClientCommon.Managers;
using Drasatix.Mobil.ClientCommon.Network;

namespace Drasatix.Mobil.ClientCommon.MVVM.ViewModels
{
    public class SplashViewModel : INotifyPropertyChanged
    {
        private INavigationService NavigationService;
        private ClientInformationManager InformationManager;

        public event PropertyChangedEventHandler PropertyChanged;

        public SplashViewModel(INavigationService navigationService, ClientInformationManager clientInformationManager)
        {
            NavigationService = navigationService;
            InformationManager = clientInformationManager;
        }

        public void Navigate(object parameter = null)
        {
            Task.Run(() =>
            {
                // Initialize must come first because it loads the crash logs that SendCrashes
                // uploads. SendCrashes only starts the upload, so navigation does not wait for it.
                InformationManager.Initialize();
                InformationManager.CrashManager.SendCrashes();
                NavigationService.NavigateTo("LoginViewModel", false, false);
            });
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
