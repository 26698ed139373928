/*
 * Shows signaling users in a list, each cell with the user name and a coloured status label.
 * OnCreateViewHolder inflates user_cell and hands each holder OnClick, so a tap raises ItemClick
 * with the tapped position, which indexes Users. OnBindViewHolder reads Users at the bound
 * position and sets the name and status.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.Views;
using Android.Widget;
using Drasatix.Mobil.Common;
using Drasatix.Mobil.Common.Models.Signaling;

namespace Drasatix.Mobil.Adapters
{
    public class UserAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        public int? ViewEventTag;
        public string Speciality;
        public List<SignalingUser> Users = new List<SignalingUser>();
        public event EventHandler<int> ItemClick;

        /// <summary>
        /// The list is held by reference, so the caller must call a notify method after changing
        /// it.
        /// </summary>
        public UserAdapter(string speciality, List<SignalingUser> users)
        {
            Speciality = speciality;
            Users = users;
        }

        public override int ItemCount => Users.Count;

        public override void OnBindViewHolder(Android.Support.V7.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // Holders are only created by OnCreateViewHolder below, so the cast yields a
            // UserViewHolder. Another holder type would give null and throw on first use.
            var typedHolder = holder as UserViewHolder;
            var user = Users[position];
            typedHolder.Username.Text = user.UserName;

            // Online and Busy set the text; any other status clears what a reused holder showed
            // before.
            if (user.Status == UserStatus.Online)
            {
                typedHolder.State.Text = "Çevrimiçi";
                typedHolder.State.SetTextColor(Color.Green);
            }
            else if (user.Status == UserStatus.Busy)
            {
                typedHolder.State.Text = "Meşgul";
                typedHolder.State.SetTextColor(Color.Orange);
            }
            else
            {
                // Only the text is cleared here. The colour set by an earlier bind stays on the
                // view, but nothing shows while the text is empty.
                typedHolder.State.Text = "";
            }
        }

        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.user_cell, parent, false);
            return new UserViewHolder(itemView, OnClick);
        }

        void OnClick(int position)
        {
            // Subscribers get only the position. They look the user up in Users, which must still
            // match what the list shows.
            ItemClick?.Invoke(this, position);
        }
    }

    public class UserViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        public TextView Username { get; private set; }
        public TextView State { get; private set; }

        public UserViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            // Both text views are found once per holder, not on every bind.
            Username = itemView.FindViewById<TextView>(Resource.Id.user_username);
            State = itemView.FindViewById<TextView>(Resource.Id.user_state);
            // LayoutPosition is resolved at click time, so the index matches the list as currently
            // shown.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
