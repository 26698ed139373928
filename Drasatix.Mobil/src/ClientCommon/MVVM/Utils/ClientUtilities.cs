using System.Collections.Generic;

namespace Drasatix.Mobil.ClientCommon.MVVM.Utils
{
    public static class ClientUtilities
    {
        /// <summary>
        /// Clears the destination observable collection and copies from the source list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceList"></param>
        /// <param name="destinationObservableCollection"></param>
        public static void CopyListToObservableCollection<T>(IEnumerable<T> sourceList, DispatcherObservableCollection<T> destinationObservableCollection)
        {
            destinationObservableCollection.Clear();
            foreach (var item in sourceList)
            {
                destinationObservableCollection.Add(item);
            }
            destinationObservableCollection.NotifyChanged();
        }
    }
}
