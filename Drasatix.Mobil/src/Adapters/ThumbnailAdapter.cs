/*
 * Shows a study's series as cells, each with a thumbnail decoded from the series' bytes and the
 * series description as its caption. OnCreateViewHolder inflates thumbnail_cell and gives each
 * holder the adapter's OnClick, so a tap raises ItemClick with the tapped position.
 * OnBindViewHolder then fills a holder from Series at that position. Because Series is the study's
 * own list, ItemCount and binding follow its current contents.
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
    public class ThumbnailAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        public int? ViewEventTag;
        public List<DicomSeries> Series = new List<DicomSeries>();

        public DicomStudy Study;
        public event EventHandler<int> ItemClick;

        public ThumbnailAdapter(DicomStudy study)
        {
            Study = study;
            // Shares the study's series list. Positions passed to ItemClick index into it.
            Series = study.SeriesList;
        }

        public override int ItemCount => Series.Count;

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // Every holder here comes from OnCreateViewHolder, so the cast yields a
            // ThumbnailViewHolder. Any other holder type would make it null and fail on first use.
            var typedHolder = holder as ThumbnailViewHolder;
            var thumb = Series[position];
            

            // Null or undecodable thumbnails fall back to an empty image. Setting this every time
            // keeps a reused cell from showing another series' picture.
            if (thumb.ThumbnailImage != null)
            {
                try
                {
                    // Decodes the whole byte array in one call. An exception from the decoder
                    // lands in the catch below.
                    var bitmap = BitmapFactory.DecodeByteArray(thumb.ThumbnailImage, 0, thumb.ThumbnailImage.Length);
                    typedHolder.Image.SetImageBitmap(bitmap);
                }
                catch {
                    typedHolder.Image.SetImageResource(0);
                }
            }
            else
                typedHolder.Image.SetImageResource(0);

            // Set on every bind, like the image, so a recycled cell never keeps the previous
            // series' caption.
            typedHolder.Caption.Text = thumb.SeriesDescription;
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.thumbnail_cell, parent, false);
            return new ThumbnailViewHolder(itemView, OnClick);
        }

        void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }
    }

    public class ThumbnailViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        /// <summary>
        /// Both views are looked up once, when the holder is built, and then reused across binds.
        /// </summary>
        public ImageView Image { get; private set; }
        public TextView Caption { get; private set; }

        public ThumbnailViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            Image = itemView.FindViewById<ImageView>(Resource.Id.thumbnail_image);
            Caption = itemView.FindViewById<TextView>(Resource.Id.thumb_caption);
            // The position is read when the click happens, not when the holder is bound.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
