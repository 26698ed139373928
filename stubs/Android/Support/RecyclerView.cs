// Stands in for Android.Support.V7.Widget.RecyclerView: a row per adapter item, created and bound through the adapter and rebound after each change notice.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly LayoutManager layout;
        Adapter adapter;
        bool layoutPending;

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // A layout manager is made here, so GetLayoutManager never gives null, unlike
            // RecyclerView, which has none until one is set and skips layout without one.
            layout = new LayoutManager(holders);
        }

        public void SetAdapter(Adapter adapter)
        {
            CheckThread("RecyclerView.SetAdapter");
            if (this.adapter != null)
            {
                this.adapter.Views.Remove(this);
            }
            this.adapter = adapter;
            adapter?.Views.Add(this);
            holders.Clear();
            RemoveAllViews();
            RequestLayout();
        }

        public LayoutManager GetLayoutManager()
        {
            return layout;
        }

        /// <summary>Rows are laid out on the UI thread's next turn, as after a layout request.</summary>
        internal void RequestLayout()
        {
            if (layoutPending || Looper.MainLooper == null)
            {
                return;
            }
            layoutPending = true;
            Looper.MainLooper.Post(Layout, 0);
        }

        /// <summary>Keeps a holder per item (reusing the rows there are, as recycling does) and binds each to its position.</summary>
        void Layout()
        {
            layoutPending = false;
            int count = adapter == null ? 0 : adapter.ItemCount;
            // Unlike RecyclerView, which creates and binds only the rows that fit on screen and
            // recycles them as they scroll, this stub keeps and rebinds a row for every item on
            // each layout.
            while (holders.Count > count)
            {
                holders.RemoveAt(holders.Count - 1);
                RemoveViewAt(holders.Count);
            }
            for (int position = 0; position < count; position++)
            {
                if (position == holders.Count)
                {
                    ViewHolder holder = adapter.OnCreateViewHolder(this, 0);
                    holders.Add(holder);
                    AddView(holder.ItemView);
                }
                holders[position].LayoutPosition = position;
                adapter.OnBindViewHolder(holders[position], position);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal List<RecyclerView> Views { get; } = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public void NotifyDataSetChanged()
            {
                Views.ForEach(view => view.RequestLayout());
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
            }

            public View ItemView { get; }

            public int LayoutPosition { get; internal set; } = -1;
        }

        public class LayoutManager : Java.Lang.Object
        {
            readonly List<ViewHolder> holders;

            internal LayoutManager(List<ViewHolder> holders)
            {
                this.holders = holders;
            }

            public View FindViewByPosition(int position)
            {
                return position >= 0 && position < holders.Count ? holders[position].ItemView : null;
            }
        }
    }
}
