/*
 * Extends ObservableCollection with NotifyChanged, which raises a single Reset event so bound
 * views reload the whole list. The hiding Add, Remove, Clear and RemoveAt only forward to the base
 * methods, which still raise their own per-item events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Drasatix.Mobil.ClientCommon.MVVM.Utils
{
    public class DispatcherObservableCollection<T> : ObservableCollection<T>
    {
        public new void Add(T item)
        {
            base.Add(item);
        }
        public new void Remove(T item)
        {
            base.Remove(item);
        }
        public new void Clear()
        {
            base.Clear();
        }
        public new void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public void NotifyChanged()
        {
            base.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
