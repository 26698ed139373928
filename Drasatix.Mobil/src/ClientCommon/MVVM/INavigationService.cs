namespace GalaSoft.MvvmLight.Views
{
    /// <summary>
    /// Opens the page mapped to the key. clearHistory closes the pages opened before it, as after
    /// sign-in and on logout.
    /// </summary>
    public interface INavigationService
    {
        void NavigateTo(string pageKey, bool clearHistory, bool animated);
    }
}
