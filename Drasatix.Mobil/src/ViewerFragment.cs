/*
 * Shows a study in one or two image panes and keeps them, the tool switches, the progress dialog,
 * the thumbnail list and the report list in step with a ViewerViewModel. OnCreateView finds the
 * views, builds that view model from the two surfaces' view models and hands it to the
 * ContainerViewModel. BindMVVM then ties each surface's state and buttons to its layout and the
 * switches two-way to the tool flags, so it needs OnCreateView to have run first. Study changes
 * rebuild both lists, and a received report opens a dialog. StartViewer passes the order or
 * studies on to the view model, and resume and pause are forwarded to both surface layouts.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using Drasatix.Mobil.Adapters;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.GLES;
using Drasatix.Mobil.Platform;

namespace Drasatix.Mobil
{
    /// <summary>
    /// The container's second screen: one image pane, or two on a tablet, the tool switches, the
    /// series thumbnails and the study's orders whose reports can be opened.
    /// </summary>
    [Register("com.simplex.ViewerFragment")]
    public class ViewerFragment : UI.SXKFragment
    {
        /// <summary>
        /// Null until OnCreateView runs; BindMVVM, StartViewer and the event handlers all
        /// dereference it.
        /// </summary>
        private ViewerViewModel ViewerVM;
        private SXKSurfaceLayout SurfaceLayoutLeft;
        private SXKSurfaceLayout SurfaceLayoutRight;
        private Switch SwitchZoom, SwitchWL, SwitchMeasure, SwitchROI, SwitchDensity;
        private RecyclerView RecyclerViewThumbnails;
        private RecyclerView RecyclerViewReports;
        private ProgressDialogDisplayer ProgressDisplayer;
        /// <summary>
        /// Read once from a resource; it decides both whether the right pane is shown and whether
        /// the active pane gets a frame.
        /// </summary>
        private bool IsTablet;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.viewer_fragment, container, false);
            // One dialog serves both loading flags bound in BindMVVM.
            ProgressDisplayer = new ProgressDialogDisplayer(Activity, Resources.GetString(Resource.String.order_reloading_wait));

            SurfaceLayoutLeft = view.FindViewById<SXKSurfaceLayout>(Resource.Id.SurfaceLayoutLeft);
            SurfaceLayoutRight = view.FindViewById<SXKSurfaceLayout>(Resource.Id.SurfaceLayoutRight);
            SwitchZoom = view.FindViewById<Switch>(Resource.Id.SwitchZoom);
            SwitchWL = view.FindViewById<Switch>(Resource.Id.SwitchWL);
            SwitchMeasure = view.FindViewById<Switch>(Resource.Id.SwitchMeasure);
            SwitchROI = view.FindViewById<Switch>(Resource.Id.SwitchROI);
            SwitchDensity = view.FindViewById<Switch>(Resource.Id.SwitchDensity);
            RecyclerViewThumbnails = view.FindViewById<RecyclerView>(Resource.Id.RecyclerViewThumbnails);
            RecyclerViewReports = view.FindViewById<RecyclerView>(Resource.Id.RecyclerViewReports);

            // The viewer model works on the view models of the two surfaces, so it is built here,
            // where they exist, and handed to the container model that relays calls to it. It is
            // made anew, not resolved: the container keeps one instance, which would stay tied to
            // the surfaces of the first container screen after signing in again.
            IsTablet = Resources.GetBoolean(Resource.Boolean.isTablet);
            ViewerVM = new ViewerViewModel(DrasatixApplication.Resolve<APIHandler>(), DrasatixApplication.Resolve<PlatformMessageDisplayer>(),
                DrasatixApplication.Resolve<CacheHandler>(), SurfaceLayoutLeft.SurfaceView.SurfaceViewVM, SurfaceLayoutRight.SurfaceView.SurfaceViewVM, IsTablet);
            DrasatixApplication.Resolve<ContainerViewModel>().ViewerVM = ViewerVM;

            // Must follow the IsTablet assignment above, which it reads.
            ConfigureScreen();
            return view;
        }

        protected override void BindMVVM()
        {
            // The right pane is bound even on a phone, where ConfigureScreen hides it.
            BindSurface(SurfaceLayoutLeft);
            BindSurface(SurfaceLayoutRight);

            MVVMView.Bind(() => ViewerVM.CanZoom, () => SwitchZoom.Checked, BindingMode.TwoWay);
            MVVMView.Bind(() => ViewerVM.CanChangeWL, () => SwitchWL.Checked, BindingMode.TwoWay);
            MVVMView.Bind(() => ViewerVM.CanMeasure, () => SwitchMeasure.Checked, BindingMode.TwoWay);
            MVVMView.Bind(() => ViewerVM.CanROI, () => SwitchROI.Checked, BindingMode.TwoWay);
            MVVMView.Bind(() => ViewerVM.CanDensity, () => SwitchDensity.Checked, BindingMode.TwoWay);
            // This line and the next write the same IsVisible, so the dialog follows whichever of
            // the two flags changed last; at bind time that is the next line.
            MVVMView.Bind(() => ViewerVM.IsLoadingInProgress, () => ProgressDisplayer.IsVisible, BindingMode.TwoWay);
            MVVMView.Bind(() => ViewerVM.IsGettingOrderReportInProgress, () => ProgressDisplayer.IsVisible, BindingMode.TwoWay);

            // ShowActive touches views, so the callback is moved onto the UI thread.
            ViewerVM.ActiveChanged = isLeft => Activity.RunOnUiThread(() => ShowActive(isLeft));
            ViewerVM.ReportReceived = ReportReceived;
            ViewerVM.Studies.CollectionChanged += StudiesChanged;
            // Sets the frames once at bind time; afterwards ActiveChanged and pane touches update
            // them.
            ShowActive(ViewerVM.ActiveSurfaceViewVM == ViewerVM.LeftSurfaceViewVM);
        }

        private void BindSurface(SXKSurfaceLayout layout)
        {
            // Each binding lambda reads through a captured local, so MemberChain roots it at the
            // closure object and follows vm or layout from there.
            var vm = layout.SurfaceView.SurfaceViewVM;
            MVVMView.Bind(() => vm.StateText, () => layout.TextViewState.Text);
            // The null is converterBack, not used by a OneWay binding; the fifth argument turns
            // the bool into a ViewStates.
            MVVMView.Bind(() => vm.CanShowStateText, () => layout.TextViewState.Visibility, BindingMode.OneWay, null, AndroidConverters.BoolToGoneViewStateConverter);
            MVVMView.Bind(() => vm.IsDownLoadingInProgress, () => layout.DownloadingLayout.Visibility, BindingMode.OneWay, null, AndroidConverters.BoolToGoneViewStateConverter);
            MVVMView.Bind(() => vm.DownloadingProgress, () => layout.CircularProgressBar.Progress);
            // The same progress value drives the bar above and, through the converter, whether the
            // loading text is visible.
            MVVMView.Bind(() => vm.DownloadingProgress, () => layout.TextViewLoading.Visibility, BindingMode.OneWay, null, AndroidDrasatixConverters.PercentageToViewStatesConverter);
            MVVMView.Bind(() => vm.FirstImageIndexString, () => layout.TextViewImageIndex.Text);
            // Inverted: IsPlayingSeries true gives PlayButtonChanged false, and false gives true.
            MVVMView.Bind(() => vm.IsPlayingSeries, () => layout.PlayButtonChanged, BindingMode.OneWay, null, playing => !playing);
            MVVMView.Bind(() => vm.IsDownLoadingJPEGInProgress, () => layout.DownLoadingJPEGProgressDisplayer.IsVisible);

            MVVMView.BindClick(layout.ButtonPreviousSeries, vm.PreviousSeriesCommand);
            MVVMView.BindClick(layout.ButtonNextSeries, vm.NextSeriesCommand);
            MVVMView.BindClick(layout.ButtonPreviousImage, vm.PreviousImageCommand);
            MVVMView.BindClick(layout.ButtonNextImage, vm.NextImageCommand);
            MVVMView.BindClick(layout.ButtonPlay, vm.PlayImageCommand);
            MVVMView.BindClick(layout.ButtonClear, vm.ClearCommand);
            MVVMView.BindClick(layout.ButtonReset, vm.ResetCommand);

            // A touch makes that pane the active one; the frames are then drawn from the view
            // model's resulting active surface, not from the touched side.
            layout.OnLayoutTouched += (s, e) =>
            {
                ViewerVM.ChangeActiveVM(layout == SurfaceLayoutLeft);
                ShowActive(ViewerVM.ActiveSurfaceViewVM == ViewerVM.LeftSurfaceViewVM);
            };
        }

        /// <summary>
        /// The frame marks the active pane; with one pane there is nothing to tell apart.
        /// </summary>
        private void ShowActive(bool isLeft)
        {
            // Phone: both false whatever isLeft is. Tablet with isLeft true: left framed, right
            // not; with false, the reverse.
            SurfaceLayoutLeft.IsActive = IsTablet && isLeft;
            SurfaceLayoutRight.IsActive = IsTablet && !isLeft;
        }

        /// <summary>
        /// The first study's series become the thumbnails and its orders the report list.
        /// </summary>
        private void StudiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The handler does its own move to the UI thread, since it rebuilds adapters.
            Activity.RunOnUiThread(() =>
            {
                // With no studies both lists are emptied, so no rows of an earlier study stay
                // visible.
                if (ViewerVM.Studies.Count == 0)
                {
                    RecyclerViewThumbnails.SetAdapter(null);
                    RecyclerViewReports.SetAdapter(null);
                    return;
                }

                // Any kind of change rebuilds both adapters from the first study only; later
                // studies are not listed.
                var thumbnails = new ThumbnailAdapter(ViewerVM.Studies[0]);
                // The position indexes the adapter's own Series, captured with it, so a click maps
                // to the series that adapter shows.
                thumbnails.ItemClick += (s, position) => ViewerVM.SetSeries(thumbnails.Series[position]);
                RecyclerViewThumbnails.SetAdapter(thumbnails);

                var reports = new ReportAdapter(ViewerVM.Studies[0]);
                reports.ItemClick += (s, position) => ViewerVM.ShowReportDetails(reports.Orders[position]);
                RecyclerViewReports.SetAdapter(reports);
            });
        }

        private void ReportReceived(Order order)
        {
            Activity.RunOnUiThread(() =>
            {
                // Inflated with no parent, since the dialog's window becomes its parent.
                var view = LayoutInflater.Inflate(Resource.Layout.dialog_report_details, null);
                TextView TextViewReport = view.FindViewById<TextView>(Resource.Id.TextViewReport);
                // The format check is an exact, case-sensitive match; any other value, including
                // other casings, is shown as plain text.
                if (order.Report.ApprovedTextFormat == "HTML")
                {
                    // Html.FromHtml turns the markup into styled text; ModeLegacy separates block
                    // elements with blank lines.
                    TextViewReport.SetText(Html.FromHtml(order.Report.ApprovedText, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                }
                else
                {
                    TextViewReport.Text = order.Report.ApprovedText;
                }

                // The empty handler makes the button only close the dialog, which AlertDialog does
                // after any button click.
                new AlertDialog.Builder(Activity, Resource.Style.AlertDialogTheme)
                    .SetView(view)
                    .SetPositiveButton("Tamam", (s, e) => { })
                    .Show();
            });
        }

        public void StartViewer(string orderId, int studyId)
        {
            // Needs OnCreateView to have run, since ViewerVM is created there.
            ViewerVM.Start(orderId, studyId);
        }

        public void StartViewer(List<DicomStudy> studies)
        {
            ViewerVM.Start(studies);
        }

        /// <summary>
        /// A tablet shows the second pane beside the first; a phone shows one pane.
        /// </summary>
        public void ConfigureScreen()
        {
            // Reads IsTablet, so it must run after OnCreateView has set it.
            SurfaceLayoutRight.Visibility = IsTablet ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The surface layouts get the fragment's resume and pause so that they follow its
            // lifecycle.
            SurfaceLayoutLeft.OnResume();
            SurfaceLayoutRight.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            SurfaceLayoutLeft.OnPause();
            SurfaceLayoutRight.OnPause();
        }
    }
}
