// Stands in for Android.Widget's text widgets: TextView, EditText, buttons, check boxes and switches, and the auto-complete fields with their drop-down.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// TextView holds a plain string and, on every assignment, raises TextChanged and then the
    /// AfterTextChanged hook. AutoCompleteTextView uses that hook, while focused, to filter its
    /// adapter and to open or close its drop-down. PickItem writes the chosen item back with the
    /// hook switched off. MultiAutoCompleteTextView narrows both filtering and completion to the
    /// last token through its tokenizer.
    /// </summary>
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : this(context, null)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public enum BufferType
        {
            Spannable = 1,
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        internal Color? TextColor { get; private set; }

        public string Text
        {
            get { return text; }
            set
            {
                CheckThread("TextView.Text");
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs());
                AfterTextChanged();
            }
        }

        internal virtual void AfterTextChanged()
        {
        }

        public void SetText(Java.Lang.ICharSequence text, BufferType type)
        {
            // The buffer type is ignored and only the string form is kept, so any spans are
            // dropped; Android keeps a spannable copy when asked for BufferType.Spannable.
            Text = text?.ToString();
        }

        public void SetTextColor(Color color)
        {
            CheckThread("TextView.SetTextColor");
            TextColor = color;
        }

        /// <summary>Selectable text takes focus when touched, as an editable field does.</summary>
        public void SetTextIsSelectable(bool selectable)
        {
            Focusable = selectable || this is EditText;
        }

        internal override IEnumerable<string> Texts()
        {
            return text.Length > 0 ? new[] { text } : Enumerable.Empty<string>();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : this(context, null)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Focusable = true;
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                CheckThread("CompoundButton.Checked");
                if (isChecked != value)
                {
                    isChecked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        /// <summary>A tap toggles the button, then click listeners run.</summary>
        internal override bool PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : this(context, null)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AutoCompleteTextView : EditText
    {
        IListAdapter adapter;
        bool replacing;

        public AutoCompleteTextView(Context context) : this(context, null)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs)
        {
        }

        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        internal bool DropDownShowing { get; private set; }

        public IListAdapter Adapter
        {
            get { return adapter; }
            set
            {
                CheckThread("AutoCompleteTextView.Adapter");
                adapter = value;
            }
        }

        /// <summary>The framework's default threshold: two characters.</summary>
        public virtual bool EnoughToFilter()
        {
            return Text.Length >= 2;
        }

        public virtual void ShowDropDown()
        {
            CheckThread("AutoCompleteTextView.ShowDropDown");
            if (adapter == null)
            {
                return;
            }
            DropDownShowing = true;
            ActivityThread.Print("drop-down " + Context.Resources.NameOf(Id) + ": " + string.Join(", ", Enumerable.Range(0, adapter.Count).Select(i => "[" + i + "] " + adapter.GetItem(i))));
        }

        internal void DismissDropDown()
        {
            DropDownShowing = false;
        }

        /// <summary>
        /// Filtering finishes before this returns, so the adapter count is final when
        /// AfterTextChanged reads it; Android's Filter runs on a worker thread and publishes its
        /// results later.
        /// </summary>
        protected void PerformFiltering(string text, int keyCode)
        {
            (adapter as IFilterableAdapter)?.Filter(FilterPrefix(text ?? ""));
        }

        internal virtual string FilterPrefix(string text)
        {
            return text;
        }

        internal virtual string Completed(string item)
        {
            return item;
        }

        /// <summary>Typing into the focused field filters the adapter and shows what matches.</summary>
        internal override void AfterTextChanged()
        {
            if (replacing || !IsFocused || adapter == null)
            {
                return;
            }
            if (EnoughToFilter())
            {
                PerformFiltering(Text, 0);
                if (adapter.Count > 0)
                {
                    ShowDropDown();
                    return;
                }
            }
            DismissDropDown();
        }

        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
            if (!gainFocus)
            {
                DismissDropDown();
            }
        }

        /// <summary>Picking a drop-down row: the text becomes the item, ItemClick is raised, the drop-down closes.</summary>
        internal void PickItem(int position)
        {
            View row = adapter.GetView(position, null, null);
            replacing = true;
            try
            {
                Text = Completed(adapter.GetItem(position).ToString());
            }
            finally
            {
                replacing = false;
            }
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(row, position, adapter.GetItemId(position)));
            DismissDropDown();
        }
    }

    public class MultiAutoCompleteTextView : AutoCompleteTextView
    {
        ITokenizer tokenizer;

        public MultiAutoCompleteTextView(Context context) : base(context)
        {
        }

        public MultiAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MultiAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public MultiAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected MultiAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public interface ITokenizer : IJavaObject
        {
            int FindTokenStart(string text, int cursor);

            string TerminateToken(string text);
        }

        public void SetTokenizer(ITokenizer t)
        {
            tokenizer = t;
        }

        /// <summary>Only the token being typed (after the last separator) is filtered on.</summary>
        internal override string FilterPrefix(string text)
        {
            return tokenizer == null ? text : text.Substring(tokenizer.FindTokenStart(text, text.Length));
        }

        internal override string Completed(string item)
        {
            // The cursor is taken to be the end of the text, so the last token is the one
            // replaced; Android replaces the token ending at the selection and keeps any text
            // after it.
            return tokenizer == null ? item : Text.Substring(0, tokenizer.FindTokenStart(Text, Text.Length)) + tokenizer.TerminateToken(item);
        }

        public class CommaTokenizer : Java.Lang.Object, ITokenizer
        {
            public int FindTokenStart(string text, int cursor)
            {
                int start = cursor;
                while (start > 0 && text[start - 1] != ',')
                {
                    start--;
                }
                while (start < cursor && text[start] == ' ')
                {
                    start++;
                }
                return start;
            }

            public string TerminateToken(string text)
            {
                // An item that already ends in a comma gets a space appended here; Android's
                // CommaTokenizer returns such text unchanged.
                return text.TrimEnd().EndsWith(",") ? text + " " : text + ", ";
            }
        }
    }
}
