// Stands in for Android.App.AlertDialog (and its Builder) and DatePickerDialog: dialogs the device shows as text and answers by command.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using View = Android.Views.View;

namespace Android.App
{
    public class AlertDialog : Java.Lang.Object
    {
        internal const int Positive = -1;
        internal const int Negative = -2;
        internal const int Neutral = -3;

        internal AlertDialog(Context context)
        {
            Owner = context as Activity;
        }

        internal Activity Owner { get; }

        internal string Title { get; set; }

        internal string Message { get; set; }

        internal bool Cancelable { get; set; } = true;

        internal View CustomView { get; set; }

        internal string[] Items { get; set; }

        internal int CheckedItem { get; set; } = -1;

        internal EventHandler<DialogClickEventArgs> ItemHandler { get; set; }

        internal Dictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons { get; } = new Dictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        /// <summary>The dialog's window frame, holding the custom view while the dialog shows.</summary>
        internal FrameLayout Window { get; private set; }

        public void Show()
        {
            if (Owner == null || Owner.State == LifeState.Destroyed)
            {
                throw new Java.Lang.Exception("android.view.WindowManager$BadTokenException: Unable to add window -- token is not valid; is your activity running?");
            }
            ActivityThread.CheckThread("Dialog.Show");
            if (Window == null)
            {
                Window = new FrameLayout(Owner, null);
                if (CustomView != null)
                {
                    Window.AddView(CustomView);
                }
            }
            Window.WindowOwner = Owner;
            if (!Owner.Dialogs.Contains(this))
            {
                Owner.Dialogs.Add(this);
                ActivityThread.Print("dialog: " + Summary);
            }
        }

        public void Hide()
        {
            ActivityThread.CheckThread("Dialog.Hide");
            Owner?.Dialogs.Remove(this);
            if (Window != null)
            {
                Window.WindowOwner = null;
            }
        }

        public void Dismiss()
        {
            // Dismiss goes through Hide and so throws off the UI thread, while Android's
            // Dialog.dismiss may be called from any thread and posts its work to the dialog's
            // handler.
            Hide();
        }

        internal virtual string Summary
        {
            get
            {
                var parts = new List<string>();
                if (Title != null)
                {
                    parts.Add("\"" + Title + "\"");
                }
                if (Message != null)
                {
                    parts.Add(Message);
                }
                if (Items != null)
                {
                    parts.Add("items: " + string.Join(", ", Items.Select((item, i) => "[" + i + "]" + (i == CheckedItem ? "* " : " ") + item)));
                }
                if (CustomView != null)
                {
                    parts.Add(string.Join(" ", CustomView.Texts()));
                }
                if (Buttons.Count > 0)
                {
                    parts.Add("buttons: " + string.Join(", ", Buttons.OrderBy(b => -b.Key).Select(b => b.Value.Key)));
                }
                return string.Join(" | ", parts);
            }
        }

        /// <summary>A button (Positive, Negative, Neutral) or a list item, chosen on the device; buttons close the dialog after their handler.</summary>
        internal void Click(int which)
        {
            if (which >= 0)
            {
                CheckedItem = which;
                ItemHandler?.Invoke(this, new DialogClickEventArgs(which));
                return;
            }
            Buttons[which].Value?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly AlertDialog parameters;

            public Builder(Context context)
            {
                this.context = context;
                parameters = new AlertDialog(context);
            }

            /// <summary>Themes only change how a dialog looks; the device shows text.</summary>
            public Builder(Context context, int themeResId) : this(context)
            {
            }

            public Builder SetTitle(string title)
            {
                parameters.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                parameters.Message = message;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                parameters.Cancelable = cancelable;
                return this;
            }

            public Builder SetView(View view)
            {
                parameters.CustomView = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(Positive, text, handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(Negative, text, handler);
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(Neutral, text, handler);
            }

            Builder SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                parameters.Buttons[which] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
                return this;
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                parameters.Items = items;
                parameters.CheckedItem = checkedItem;
                parameters.ItemHandler = handler;
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context)
                {
                    Title = parameters.Title,
                    Message = parameters.Message,
                    Cancelable = parameters.Cancelable,
                    CustomView = parameters.CustomView,
                    Items = parameters.Items,
                    CheckedItem = parameters.CheckedItem,
                    ItemHandler = parameters.ItemHandler,
                };
                foreach (var button in parameters.Buttons)
                {
                    dialog.Buttons[button.Key] = button.Value;
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                AlertDialog dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            Buttons[Positive] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>("OK", (s, e) => callBack?.Invoke(this, new DateSetEventArgs(Date)));
            // The button labels are fixed English text here, where Android takes them from its own
            // localized strings.
            Buttons[Negative] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>("Cancel", null);
        }

        internal DateTime Date { get; set; }

        internal override string Summary
        {
            get { return "date picker " + Date.ToString("yyyy-MM-dd") + " | buttons: OK, Cancel"; }
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; }
        }
    }
}
