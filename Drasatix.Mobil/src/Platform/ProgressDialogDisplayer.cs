/*
 * Shows a modal progress dialog with a fixed message while IsVisible is true. The dialog is built
 * lazily on first show and destroyed on hide, so each show after a hide inflates a fresh one.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Drasatix.Mobil.Platform
{
    public class ProgressDialogDisplayer
    {
        protected AlertDialog ProgressDialog;
        protected Context Context;
        protected String Content;
        protected bool isVisible;

        public ProgressDialogDisplayer(Context context, String content)
        {
            this.Context = context;
            this.Content = content;
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                if (value)
                {
                    if (ProgressDialog == null)
                    {
                        View progressView = LayoutInflater.FromContext(this.Context).Inflate(Resource.Layout.progress_dialog, null);
                        TextView progress = progressView.FindViewById<TextView>(Resource.Id.lbl_progress);
                        progress.Text = this.Content;
                        // SetCancelable(false) stops the back button and outside taps from closing
                        // it, so only setting IsVisible to false or calling Dismiss removes it.
                        ProgressDialog = new AlertDialog.Builder(Context, Resource.Style.MaterialDialogSheet)
                                .SetCancelable(false)
                                .SetView(progressView)
                                .Create();
                    }
                    // Setting true while already visible calls Show again on the same dialog
                    // instead of creating a second one.
                    ProgressDialog.Show();
                }
                else if (ProgressDialog != null)
                {
                    ProgressDialog.Hide();
                    // Dismissing after hiding releases the dialog and nulls the field, which
                    // forces the next show to rebuild it.
                    Dismiss();
                }
                // isVisible records the requested value even when false arrives with no dialog to
                // hide.
                isVisible = value;
            }
        }

        /// <summary>
        /// Can be called directly; it does not clear isVisible, so IsVisible may still read true
        /// afterwards.
        /// </summary>
        public void Dismiss()
        {
            ProgressDialog?.Dismiss();
            ProgressDialog = null;
        }
    }
}
