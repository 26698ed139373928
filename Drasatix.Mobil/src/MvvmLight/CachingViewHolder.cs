using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>
    /// A RecyclerView row holder that remembers the views looked up in its row.
    /// </summary>
    public class CachingViewHolder : RecyclerView.ViewHolder
    {
        private readonly Dictionary<int, View> Views = new Dictionary<int, View>();

        public CachingViewHolder(View itemView) : base(itemView)
        {
        }

        /// <summary>The row's view with this id (the row itself included), looked up once.</summary>
        public T FindCachedViewById<T>(int id) where T : View
        {
            if (!Views.TryGetValue(id, out View view))
            {
                view = ItemView.FindViewById<T>(id);
                Views[id] = view;
            }
            return (T)view;
        }
    }
}
