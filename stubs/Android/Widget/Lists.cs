// Stands in for Android.Widget's lists: AdapterView, IListAdapter, ArrayAdapter (with the prefix filter) and ListView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IListAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    internal interface IFilterableAdapter
    {
        void Filter(string prefix);
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(View view, int position, long id)
            {
                View = view;
                Position = position;
                Id = id;
            }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    public class ArrayAdapter<T> : Java.Lang.Object, IListAdapter, IFilterableAdapter
    {
        readonly Context context;
        readonly int resource;
        readonly IList<T> objects;
        List<T> filtered;

        public ArrayAdapter(Context context, int resource, IList<T> objects)
        {
            this.context = context;
            this.resource = resource;
            this.objects = objects;
        }

        IList<T> Items
        {
            get { return filtered ?? objects; }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public Java.Lang.Object GetItem(int position)
        {
            object item = Items[position];
            return item as Java.Lang.Object ?? (Java.Lang.Object)item?.ToString();
        }

        public long GetItemId(int position)
        {
            return position;
        }

        /// <summary>The resource's root must be a TextView, as the framework's ArrayAdapter requires; it shows the item's text.</summary>
        public View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            var text = view as TextView;
            if (text == null)
            {
                throw new Java.Lang.Exception("java.lang.IllegalStateException: ArrayAdapter requires the resource ID to be a TextView");
            }
            text.Text = Items[position]?.ToString();
            return view;
        }

        /// <summary>Keeps the items whose text, or a word of it, starts with the prefix (ignoring case); an empty prefix keeps all.</summary>
        void IFilterableAdapter.Filter(string prefix)
        {
            string lower = prefix.ToLowerInvariant();
            // The list changes at once here and no observer is told; Android's ArrayAdapter
            // filters on a worker thread and then notifies its observers.
            filtered = prefix.Length == 0 ? null : objects.Where(item =>
            {
                string value = (item?.ToString() ?? "").ToLowerInvariant();
                return value.StartsWith(lower) || value.Split(' ').Any(word => word.StartsWith(lower));
            }).ToList();
        }
    }

    public class ListView : AdapterView
    {
        IListAdapter adapter;

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>Setting an adapter lays out a row for each of its items.</summary>
        public IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                CheckThread("ListView.Adapter");
                adapter = value;
                RemoveAllViews();
                // Rows are built all at once and without a convertView; Android's ListView builds
                // rows only for the positions on screen and reuses them.
                for (int i = 0; adapter != null && i < adapter.Count; i++)
                {
                    AddView(adapter.GetView(i, null, this));
                }
            }
        }

        internal void PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(GetChildAt(position), position, adapter.GetItemId(position)));
        }
    }
}
