/*
 * Shows a study's orders as a RecyclerView list of report cells and turns a tap on a cell into an
 * ItemClick event carrying that cell's adapter position. The adapter builds each holder with its
 * own OnClick callback, so the holder only has to report a position.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.Views;
using Android.Widget;
using Drasatix.Mobil.Common;
using Drasatix.Mobil.Common.Models;

namespace Drasatix.Mobil.Adapters
{
    public class ReportAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        public int? ViewEventTag;
        public List<Order> Orders = new List<Order>();

        public DicomStudy Study;
        public event EventHandler<int> ItemClick;

        public ReportAdapter(DicomStudy study)
        {
            Study = study;
            // Orders refers to the study's own list object, so ItemCount follows that list as it
            // changes.
            Orders = study.OrderList;
        }

        public override int ItemCount => Orders.Count;

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // The cell is not bound.
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.report_cell, parent, false);
            // Giving the holder OnClick rather than the event means subscribers added after the
            // holder is built still get its taps.
            return new ReportViewHolder(itemView, OnClick);
        }

        void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }
    }

    public class ReportViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {

        public ReportViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            // LayoutPosition is read when the tap happens, not when the holder is created, so a
            // recycled holder reports the row it shows at that moment.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
