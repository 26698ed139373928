/*
 * Makes an AutoCompleteTextView offer its suggestions without typing. The list is filtered and
 * opened when the field gains focus and reopened on each touch while focused. The soft keyboard is
 * hidden once an item is picked. Every constructor, including the one used when wrapping an
 * existing Java instance, runs the same setup.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Drasatix.Mobil.UI
{
    [Register("com.simplex.CustomAutoCompleteTextView")]
    public class CustomAutoCompleteTextView : AutoCompleteTextView
    {
        public CustomAutoCompleteTextView(Context context) : base(context)
        {
            Initialize();
        }

        public CustomAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public CustomAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public CustomAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        protected CustomAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize(); 
       }

        private void Initialize()
        {
            // Hides the keyboard after a pick so the chosen value is not covered. The token comes
            // from the clicked item's view.
            ItemClick += (s, e) =>
            {
                InputMethodManager imm = (InputMethodManager)base.Context.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(e.View.ApplicationWindowToken, HideSoftInputFlags.None);
            };
        }

        public override bool EnoughToFilter()
        {
            // Always true, so filtering runs even with empty text and the drop-down threshold
            // never applies.
            return true;
        }

        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
            if (gainFocus && Adapter != null)
            {
                // Filtering on the current text first makes the list match what is already in the
                // field before it opens. An empty field shows every item, because EnoughToFilter
                // always allows it.
                PerformFiltering(Text, 0);
                ShowDropDown();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (IsFocused && Adapter != null)
            {
                // Reopens the list when the user taps a focused field; the touch is still passed
                // on to the base class.
                ShowDropDown();
            }
            return base.OnTouchEvent(e);
        }
    }
}
