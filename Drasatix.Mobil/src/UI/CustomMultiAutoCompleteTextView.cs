/*
 * Turns a MultiAutoCompleteTextView into a tap-to-toggle picker. Each item click adds or removes
 * that adapter position in SelectedItems, and the whole text is then rebuilt from the selected
 * items in the order they were picked. The list opens on focus and on touch with no minimum text
 * length, and opening it always hides the soft keyboard. Clear resets only the stored positions.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Drasatix.Mobil.UI
{
    [Register("com.simplex.CustomMultiAutoCompleteTextView")]
    public class CustomMultiAutoCompleteTextView : MultiAutoCompleteTextView
    {
        /// <summary>
        /// Holds adapter positions rather than items, in the order they were first selected; each
        /// position appears at most once.
        /// </summary>
        private List<int> SelectedItems = new List<int>();

        public CustomMultiAutoCompleteTextView(Context context) : base(context)
        {
            Initialize();
        }

        public CustomMultiAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public CustomMultiAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public CustomMultiAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        protected CustomMultiAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public override bool EnoughToFilter()
        {
            return true;
        }

        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
            if (gainFocus && Adapter != null)
            {
                PerformFiltering(Text, 0);
                ShowDropDown();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (IsFocused && Adapter != null)
            {
                ShowDropDown();
            }
            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Every caller, including focus and touch handling, goes through this override, so the
        /// keyboard is hidden whenever the list opens.
        /// </summary>
        public override void ShowDropDown()
        {
            base.ShowDropDown();
            InputMethodManager imm = (InputMethodManager)base.Context.GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(ApplicationWindowToken, HideSoftInputFlags.None);
        }

        private void Initialize()
        {
            // Makes the text selectable, so it can be selected and copied.
            SetTextIsSelectable(true);
            ItemClick += (s, e) =>
            {
                // Toggles the position, so a second click on the same item removes it from the
                // selection.
                if (!SelectedItems.Contains(e.Position))
                {
                    SelectedItems.Add(e.Position);
                }
                else
                {
                    SelectedItems.Remove(e.Position);
                }

                string selectedText = "";
                // Rebuilds the text from scratch, so removing a selection also removes its text.
                // For example, picking position 2 and then position 0 gives "item2, item0, " with
                // a trailing separator, where item2 and item0 are the adapter items at those
                // positions.
                foreach (int selectedItem in SelectedItems)
                    selectedText = selectedText + Adapter.GetItem(selectedItem) + ", ";

                // Replaces whatever the user typed with the list built above.
                this.Text = selectedText;

                InputMethodManager imm = (InputMethodManager)base.Context.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(e.View.ApplicationWindowToken, HideSoftInputFlags.None);
            };
        }

        public void Clear()
        {
            // A new empty list is used; the text already shown is left as it is until the next
            // item click rebuilds it.
            SelectedItems = new List<int>();
        }
    }
}
