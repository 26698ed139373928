/*
 * Lets a RecyclerView show an ObservableCollection: each row is inflated from RowLayout and filled
 * by BindRow with the item at its position in Items, and a click on a row is reported to RowClick
 * together with the row clicked before it. Items starts as a copy of the collection and is
 * replaced, never edited, only by the UI-thread action that each CollectionChanged posts. Detach
 * unsubscribes from the collection and stops any replacement still queued.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Android.Support.V7.Widget;
using Android.Views;
using GalaSoft.MvvmLight.Threading;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>
    /// Shows a copy of the collection taken whenever it raises CollectionChanged (on whatever
    /// thread changed it); the copy replaces the shown rows on the UI thread, so the RecyclerView
    /// never reads the collection while a worker thread refills it.
    /// </summary>
    internal sealed class ObservableRecyclerAdapter<T> : RecyclerView.Adapter, IBinding
    {
        private readonly ObservableCollection<T> Collection;
        private readonly Action<CachingViewHolder, T, int> BindRow;
        private readonly int RowLayout;
        private readonly Action<int, View, int, View> RowClick;
        private List<T> Items;
        private bool Detached;
        /// <summary>
        /// -1 with a null SelectedView means no row has been clicked yet, so the first click passes
        /// (-1, null, position, row).
        /// </summary>
        private int SelectedPosition = -1;
        private View SelectedView;

        public ObservableRecyclerAdapter(ObservableCollection<T> collection, Action<CachingViewHolder, T, int> bindRow, int rowLayout, Action<int, View, int, View> rowClick)
        {
            Collection = collection;
            BindRow = bindRow;
            RowLayout = rowLayout;
            RowClick = rowClick;
            Items = new List<T>(collection);
            collection.CollectionChanged += CollectionChanged;
        }

        public override int ItemCount => Items.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var row = LayoutInflater.From(parent.Context).Inflate(RowLayout, parent, false);
            var holder = new CachingViewHolder(row);
            if (RowClick != null)
            {
                // The position is read at click time rather than captured here, because
                // RecyclerView reuses the holder for other items as the list scrolls.
                row.Click += (s, e) => RowClicked(holder.LayoutPosition, row);
            }
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            BindRow((CachingViewHolder)holder, Items[position], position);
        }

        public void Detach()
        {
            Detached = true;
            Collection.CollectionChanged -= CollectionChanged;
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The copy is taken at once, on the thread that raised the event, so the UI thread
            // shows the collection as it was at this change.
            var snapshot = new List<T>(Collection);
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // An action posted before Detach can still run after it; this check keeps it from
                // touching the adapter.
                if (!Detached)
                {
                    Items = snapshot;
                    NotifyDataSetChanged();
                }
            });
        }

        /// <summary>The click handler gets the previously clicked row and the clicked one.</summary>
        private void RowClicked(int position, View row)
        {
            // LayoutPosition is -1 while the row has no laid-out position, and it may point past a
            // shorter Items; such clicks are ignored and keep the selection.
            if (position < 0 || position >= Items.Count)
            {
                return;
            }
            int previousPosition = SelectedPosition;
            View previousView = SelectedView;
            SelectedPosition = position;
            SelectedView = row;
            RowClick(previousPosition, previousView, position, row);
        }
    }
}
