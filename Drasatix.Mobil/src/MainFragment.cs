/*
 * Drives a three-tab main screen: a search form, a list of orders and a settings menu, all wired
 * to a MainViewModel. OnCreateView inflates the layout, builds the tabs and the local click
 * handlers, and stores each view in a field. BindMVVM then resolves the view model once and binds
 * its properties, lists and commands to those fields. It also starts the view model and subscribes
 * to four of its events, which OnDestroy detaches again. Search results reach the order list
 * through OrdersBindViewHolder, and setting IsSearchFinished switches to the result tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Button;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Teldazo.Smrv;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Views;
using Drasatix.Mobil.ClientCommon.MVVM.ViewModels;
using Drasatix.Mobil.Common.Models;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Platform;

namespace Drasatix.Mobil
{
    /// <summary>
    /// Register gives this managed class the Java class name shown, so Android layouts and
    /// manifests can refer to it by that name.
    /// </summary>
    [Register("com.simplex.MainFragment")]
    public class MainFragment : UI.SXKFragment
    {
        #region Views

        /// <summary>
        /// Stays null until the first BindMVVM call; that null check is what keeps bindings and
        /// event subscriptions from being added twice.
        /// </summary>
        private MainViewModel MainVM;
        /// <summary>
        /// One dialog per kind of wait, each with its own message; ProgressDisplayer is shared by
        /// three view-model flags (general, order details and order report progress).
        /// </summary>
        private ProgressDialogDisplayer ProgressDisplayer, SearchProgressDisplayer, SortProgressDisplayer;

        /// <summary>
        /// Public and possibly null; every use in this class checks for null first, so layouts
        /// without a TabHost still work.
        /// </summary>
        public TabHost TabHost;
        private View SearchLayout;
        private EditText EditTextName;
        private EditText EditTextTCKN;
        private UI.CustomAutoCompleteTextView AutoCompleteTextViewWorklist;
        private UI.CustomAutoCompleteTextView AutoCompleteTextViewPool;
        private UI.CustomMultiAutoCompleteTextView MultiAutoCompleteTextViewModality;
        private EditText EditTextStartDate;
        private EditText EditTextEndDate;
        private MaterialButton ButtonClear;
        private MaterialButton ButtonSearch;
        private View ResultLayout;
        private RecyclerView RecyclerViewOrders;
        private View EmptyView;
        private View ListSettingsLayout;
        private MaterialButton ButtonSortOrders;
        private SwipeMenuLayout CurrentSwipeMenuLayout;
        private View MenuLayout;
        private RecyclerView RecyclerViewMenu;
        private MaterialButton ButtonSettings;
        private Android.Support.V7.Widget.Toolbar MenuToolbar;
        private FloatingActionButton FABPicture;
        private MaterialButton ButtonTelecon;
        #endregion

        /// <summary>
        /// Only finds the views, sets up the tabs and attaches handlers that need no view model;
        /// the bindings that depend on these fields are made later in BindMVVM.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.main_fragment, container, false);
            // The dialogs take their wait messages from string resources, so their text changes
            // with the app's localisation.
            ProgressDisplayer = new ProgressDialogDisplayer(Activity, Resources.GetString(Resource.String.order_reloading_wait));
            SearchProgressDisplayer = new ProgressDialogDisplayer(Activity, Resources.GetString(Resource.String.search_wait));
            SortProgressDisplayer = new ProgressDialogDisplayer(Activity, Resources.GetString(Resource.String.sort_wait));

            TabHost = view.FindViewById<TabHost>(Resource.Id.TabHost);
            if (TabHost != null)
            {
                // Setup must run before any tab is added when the TabHost is found in an inflated
                // layout rather than hosted by a TabActivity.
                TabHost.Setup();
                // The icons are tinted white with SrcIn, which keeps each icon's shape but
                // replaces its colour.
                var menuIcon = ContextCompat.GetDrawable(Activity, Resource.Drawable.pause_circle_outline);
                menuIcon.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcIn);
                var searchIcon = ContextCompat.GetDrawable(Activity, Resource.Drawable.magnify);
                searchIcon.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcIn);
                var resultIcon = ContextCompat.GetDrawable(Activity, Resource.Drawable.file_image);
                resultIcon.SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcIn);

                TabHost.TabSpec spec;

                // Tab order sets the indices used elsewhere: 0 is the search form, 1 is the
                // results list and 2 is the menu; ClearedClicked and IsSearchFinished switch to
                // these indices.
                spec = TabHost.NewTabSpec("SearchLayout");
                spec.SetContent(Resource.Id.SearchLayout);
                spec.SetIndicator("", searchIcon);
                TabHost.AddTab(spec);

                spec = TabHost.NewTabSpec("ResultLayout");
                spec.SetContent(Resource.Id.ResultLayout);
                spec.SetIndicator("", resultIcon);
                TabHost.AddTab(spec);

                spec = TabHost.NewTabSpec("MenuLayout");
                spec.SetContent(Resource.Id.MenuLayout);
                spec.SetIndicator("", menuIcon);
                TabHost.AddTab(spec);

                // Highlights the tab that starts selected, because TabChanged does not fire for
                // the initial tab.
                TabHost.TabWidget.GetChildAt(TabHost.CurrentTab).SetBackgroundColor(Android.Graphics.Color.ParseColor("#566472"));
                // On every change, all tab indicators are reset to the base colour and then only
                // the current one is given the highlight colour, so at most one tab is highlighted
                // at a time.
                TabHost.TabChanged += (s,e) => {
                    for (int i = 0; i < TabHost.TabWidget.ChildCount; i++)
                    {
                        TabHost.TabWidget.GetChildAt(i).SetBackgroundColor(Android.Graphics.Color.ParseColor("#2c3e50"));
                    }
                    TabHost.TabWidget.GetChildAt(TabHost.CurrentTab).SetBackgroundColor(Android.Graphics.Color.ParseColor("#566472"));
                };
            }

            SearchLayout = view.FindViewById(Resource.Id.SearchLayout);
            ResultLayout = view.FindViewById(Resource.Id.ResultLayout);
            MenuLayout = view.FindViewById(Resource.Id.MenuLayout);

            EditTextName = view.FindViewById<EditText>(Resource.Id.EditTextName);
            EditTextTCKN = view.FindViewById<EditText>(Resource.Id.EditTextTCKN);
            AutoCompleteTextViewWorklist = view.FindViewById<UI.CustomAutoCompleteTextView>(Resource.Id.AutoCompleteTextViewWorklist);
            AutoCompleteTextViewPool = view.FindViewById<UI.CustomAutoCompleteTextView>(Resource.Id.AutoCompleteTextViewPool);
            MultiAutoCompleteTextViewModality = view.FindViewById<UI.CustomMultiAutoCompleteTextView>(Resource.Id.MultiAutoCompleteTextViewModality);
            // With a comma tokenizer, each suggestion picked is appended to the text followed by a
            // comma, so the modality field can hold several values.
            MultiAutoCompleteTextViewModality.SetTokenizer(new MultiAutoCompleteTextView.CommaTokenizer());
            EditTextStartDate = view.FindViewById<EditText>(Resource.Id.EditTextStartDate);
            EditTextEndDate = view.FindViewById<EditText>(Resource.Id.EditTextEndDate);
            ButtonClear = view.FindViewById<MaterialButton>(Resource.Id.ButtonClear);
            ButtonSearch = view.FindViewById<MaterialButton>(Resource.Id.ButtonSearch);

            EditTextStartDate.Click += (s, e) =>
            {
                // DatePickerDialog takes a zero-based month, hence Month - 1; the dialog opens on
                // today's date, and the chosen date is checked in DateSetStartDate.
                var dialog = new DatePickerDialog(Activity, DateSetStartDate, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                dialog.Show();
            };

            EditTextEndDate.Click += (s, e) =>
            {
                // Same as the start date picker, but the result goes through DateSetEndDate, which
                // checks it against the start date.
                var dialog = new DatePickerDialog(Activity, DateSetEndDate, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                dialog.Show();
            };

            RecyclerViewOrders = view.FindViewById<RecyclerView>(Resource.Id.RecyclerViewOrders);
            EmptyView = view.FindViewById(Resource.Id.EmptyView);
            ListSettingsLayout = view.FindViewById(Resource.Id.ListSettingsLayout);
            ButtonSortOrders = view.FindViewById<MaterialButton>(Resource.Id.ButtonSortOrders);
            // Builds the sort dialog each time it is tapped, so it always lists the view model's
            // current SortTypes.
            ButtonSortOrders.Click += (s, e) =>
            {
                var builder = new AlertDialog.Builder(Activity, Resource.Style.AlertDialogTheme);
                builder.SetTitle("Sırala");
                builder.SetNegativeButton("İptal", (s2, e2) => { });
                // A checked item of -1 means no entry is preselected; the tapped index is passed
                // to SortOrders as is, so it must match the order of SortTypes.
                builder.SetSingleChoiceItems(MainVM.SortTypes.ToArray(), -1, (s2, e2) =>
                {
                    (s2 as AlertDialog).Dismiss();
                    MainVM.SortOrders(e2.Which);
                });
                builder.Create().Show();
            };

            RecyclerViewMenu = view.FindViewById<RecyclerView>(Resource.Id.RecyclerViewMenu);
            ButtonSettings = view.FindViewById<MaterialButton>(Resource.Id.ButtonSettings);
            MenuToolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.MenuToolbar);

            // The settings menu is shown and hidden only by changing MenuLayout's visibility,
            // without moving to another tab.
            if (ButtonSettings != null)
            {
                ButtonSettings.Click += (s, e) =>
                {
                    MenuLayout.Visibility = ViewStates.Visible;
                };
            }

            ButtonTelecon = view.FindViewById<MaterialButton>(Resource.Id.ButtonTelecon);
            if (ButtonTelecon != null)
            {
                ButtonTelecon.Click += (s, e) =>
                {
                    MainVM.OpenTelecon();
                };
            }

            if (MenuToolbar != null)
            {
                MenuToolbar.SetNavigationIcon(Resource.Drawable.arrow_right);
                // The toolbar's navigation arrow hides the menu layout again; it uses Invisible,
                // not Gone, so the layout keeps its space.
                MenuToolbar.NavigationClick += (s, e) =>
                {
                    MenuLayout.Visibility = ViewStates.Invisible;
                };
            }

            FABPicture = view.FindViewById<FloatingActionButton>(Resource.Id.FABPicture);

            // Asks for camera and microphone together if either one is not yet granted; the 134 is
            // the request code passed back with the result.
            if (PermissionChecker.CheckSelfPermission(Activity, Android.Manifest.Permission.Camera) != PermissionChecker.PermissionGranted ||
                PermissionChecker.CheckSelfPermission(Activity, Android.Manifest.Permission.RecordAudio) != PermissionChecker.PermissionGranted)
            {
                ActivityCompat.RequestPermissions(Activity, new string[] { Android.Manifest.Permission.Camera, Android.Manifest.Permission.RecordAudio }, 134);
            }

            return view;
        }

        /// <summary>
        /// Uses fields set in OnCreateView, so it must run after the view exists; the null check on
        /// MainVM makes every later call do nothing.
        /// </summary>
        protected override void BindMVVM()
        {
            if (MainVM == null)
            {
                MainVM = DrasatixApplication.Resolve<MainViewModel>();
                // Pools and Worklists are bound one way into the fragment's own properties, whose
                // setters rebuild the autocomplete adapters.
                MVVMView.Bind(() => MainVM.IsInProgress, () => ProgressDisplayer.IsVisible, BindingMode.OneWay);
                MVVMView.Bind(() => MainVM.Pools, () => Pools, BindingMode.OneWay);
                MVVMView.Bind(() => MainVM.Worklists, () => Worklists, BindingMode.OneWay);

                // The seven search fields are bound two way, so what the user types and what the
                // view model sets, for example after a clear command, stay in step.
                MVVMView.Bind(() => MainVM.SearchParameterName, () => EditTextName.Text, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.SearchParameterTCKN, () => EditTextTCKN.Text, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.SearchParameterPool, () => AutoCompleteTextViewPool.Text, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.SearchParameterModality, () => MultiAutoCompleteTextViewModality.Text, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.SearchParameterWorklist, () => AutoCompleteTextViewWorklist.Text, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.SearchParameterStartDate, () => EditTextStartDate.Text, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.SearchParameterEndDate, () => EditTextEndDate.Text, BindingMode.TwoWay);

                MVVMView.Bind(() => MainVM.IsSearchInProgress, () => SearchProgressDisplayer.IsVisible, BindingMode.TwoWay);
                // IsSearchFinished is bound into this fragment's property, whose setter shows the
                // empty view or the list and switches to the results tab.
                MVVMView.Bind(() => MainVM.IsSearchFinished, () => IsSearchFinished, BindingMode.OneWay);

                // Rows of the order list use the row_simple_order layout; OrdersBindViewHolder
                // fills each row and OrderItemClick handles taps on a whole row.
                MVVMView.BindList(RecyclerViewOrders, MainVM.Orders, OrdersBindViewHolder, Resource.Layout.row_simple_order, OrderItemClick);

                MVVMView.Bind(() => MainVM.IsSortInProgress, () => SortProgressDisplayer.IsVisible, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.IsGettingOrderDetailsInProgress, () => ProgressDisplayer.IsVisible, BindingMode.TwoWay);
                MVVMView.Bind(() => MainVM.IsGettingOrderReportInProgress, () => ProgressDisplayer.IsVisible, BindingMode.TwoWay);
                // The picture button's visibility follows whether an order is open, converted from
                // the object to a view state by ObjectToViewStatesConverter.
                MVVMView.Bind(() => MainVM.OpenedOrder, () => FABPicture.Visibility, BindingMode.TwoWay, null, Platform.AndroidDrasatixConverters.ObjectToViewStatesConverter);

                MVVMView.BindClick(ButtonClear, MainVM.ClearSearchParametersCommand);
                MVVMView.BindClick(ButtonSearch, MainVM.SearchCommand);
                MVVMView.BindClick(FABPicture, MainVM.ReOpenCommand);

                MVVMView.BindList(RecyclerViewMenu, MainVM.Settings, SettingsBindViewHolder, Resource.Layout.row_simple_settings, SettingsItemClick);
                
                // The view model is started only after all bindings exist, so values it sets from
                // the start already reach the views.
                MainVM.Start();

                // The modality adapter is built from MainVM.Modalities as it is right after Start.
                var adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, MainVM.Modalities);
                MultiAutoCompleteTextViewModality.Adapter = adapter;

                // These subscriptions are made only once, inside the null check, and are removed
                // in OnDestroy.
                MainVM.DetailsReceived += DetailsReceived;
                MainVM.ReportReceived += ReportReceived;
                MainVM.Cleared += ClearedClicked;
                MainVM.SpotlightNeeded += SpotlightNeeded;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes so the view model, which may live longer than the fragment, stops
            // calling into a destroyed fragment.
            MainVM.DetailsReceived -= DetailsReceived;
            MainVM.ReportReceived -= ReportReceived;
            MainVM.Cleared -= ClearedClicked;
            MainVM.SpotlightNeeded -= SpotlightNeeded;
        }

        /// <summary>
        /// Accepts the picked start date only if it is not after a parseable end date; if the end
        /// field does not parse, for example when empty, any date is accepted. Picking a day after
        /// the current end date leaves the field unchanged and shows a warning.
        /// </summary>
        private void DateSetStartDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            DateTime end;
            if(DateTime.TryParse(EditTextEndDate.Text, out end))
            {
                if(end >= e.Date)
                {
                    // Written with the culture's short date pattern "d"; DateTime.TryParse on the
                    // other field uses the same culture, so the two fields can be compared.
                    EditTextStartDate.Text = e.Date.ToString("d");
                }
                else
                {
                    MainVM.ShowAlert("Başlangıç tarihi, bitiş tarihinden sonra olamaz.", MessageLevel.Warning);
                }
            }
            else
            {
                EditTextStartDate.Text = e.Date.ToString("d");
            }
        }

        /// <summary>
        /// Mirror of DateSetStartDate: an end date equal to the start date is allowed, and one
        /// earlier than a parseable start date is rejected with a warning.
        /// </summary>
        private void DateSetEndDate(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            DateTime start;
            if (DateTime.TryParse(EditTextStartDate.Text, out start))
            {
                if(start <= e.Date)
                {
                    EditTextEndDate.Text = e.Date.ToString("d");
                }
                else
                {
                    MainVM.ShowAlert("Bitiş tarihi, başlangıç tarihinden önce olamaz.", MessageLevel.Warning);
                }
            }
            else
            {
                EditTextEndDate.Text = e.Date.ToString("d");
            }
        }

        /// <summary>
        /// Runs when the view model reports its search parameters were cleared; clears the modality
        /// field directly and returns to the search tab at index 0.
        /// </summary>
        private void ClearedClicked()
        {
            MultiAutoCompleteTextViewModality.Clear();
            if(TabHost != null)
            {
                if(TabHost.CurrentTab != 0)
                {
                    TabHost.CurrentTab = 0;
                }
            }
        }

        /// <summary>
        /// Inflates and shows views, so the work is posted to the UI thread through RunOnUiThread.
        /// </summary>
        private void DetailsReceived()
        {
            Activity.RunOnUiThread(() => 
            {
                var view = LayoutInflater.Inflate(Resource.Layout.dialog_order_details, null);

                TextView TextViewInstitutionName = view.FindViewById<TextView>(Resource.Id.TextViewInstitutionName);
                TextView TextViewRequestedProcedureDescription = view.FindViewById<TextView>(Resource.Id.TextViewRequestedProcedureDescription);
                TextView TextViewPatientICD = view.FindViewById<TextView>(Resource.Id.TextViewPatientICD);
                TextView TextViewPatientName = view.FindViewById<TextView>(Resource.Id.TextViewPatientName);
                TextView TextViewPatientDateOfBirth = view.FindViewById<TextView>(Resource.Id.TextViewPatientDateOfBirth);
                TextView TextViewPatientGender = view.FindViewById<TextView>(Resource.Id.TextViewPatientGender);
                TextView TextViewPreliminaryDiagnosis = view.FindViewById<TextView>(Resource.Id.TextViewPreliminaryDiagnosis);
                TextView TextViewRequestedDepartment = view.FindViewById<TextView>(Resource.Id.TextViewRequestedDepartment);           
                TextView TextViewSchedulingDate = view.FindViewById<TextView>(Resource.Id.TextViewSchedulingDate);              
                TextView TextViewRequestDate = view.FindViewById<TextView>(Resource.Id.TextViewRequestDate);             
                TextView TextViewUpdatedDate = view.FindViewById<TextView>(Resource.Id.TextViewUpdatedDate);               
                TextView TextViewPatientComplaint = view.FindViewById<TextView>(Resource.Id.TextViewPatientComplaint);               
                TextView TextViewPatientHistory = view.FindViewById<TextView>(Resource.Id.TextViewPatientHistory);

                // All values come from MainVM.SelectedWorkFlow, which must already hold Details
                // when this event is raised.
                TextViewInstitutionName.Text = MainVM.SelectedWorkFlow.Details.InstitutionName;
                TextViewRequestedProcedureDescription.Text = MainVM.SelectedWorkFlow.RequestedProcedureDescription;
                TextViewPatientICD.Text = MainVM.SelectedWorkFlow.Details.PatientICD10;
                TextViewPatientName.Text = MainVM.SelectedWorkFlow.PatientName;
                // Nullable dates use ?., so a missing date gives null text and an empty field
                // instead of an error.
                TextViewPatientDateOfBirth.Text = MainVM.SelectedWorkFlow.Details.PatientDateOfBirth?.ToString("d");

                // Only the exact codes "F" and "M" get their own label; null, other letters or
                // other casing fall through to the third label.
                if(MainVM.SelectedWorkFlow.Details.PatientGender == "F")
                {
                    TextViewPatientGender.Text = "Kad\u0131n";
                }
                else if(MainVM.SelectedWorkFlow.Details.PatientGender == "M")
                {
                    TextViewPatientGender.Text = "Erkek";
                }
                else
                {
                    TextViewPatientGender.Text = "Bilinmiyor";
                }
                TextViewPreliminaryDiagnosis.Text = MainVM.SelectedWorkFlow.Details.Prediagnosis;
                TextViewRequestedDepartment.Text = MainVM.SelectedWorkFlow.Details.RequestingDepartment;                
                // "g" is the culture's short date plus short time pattern, while the birth date
                // above uses the date-only "d".
                TextViewSchedulingDate.Text = MainVM.SelectedWorkFlow.Details.ScheduleDate?.ToString("g");                
                TextViewRequestDate.Text = MainVM.SelectedWorkFlow.Details.RequestDate?.ToString("g");                
                TextViewUpdatedDate.Text = MainVM.SelectedWorkFlow.Details.UpdatedDate?.ToString("g");                
                TextViewPatientComplaint.Text = MainVM.SelectedWorkFlow.Details.PatientComplaints;                
                TextViewPatientHistory.Text = MainVM.SelectedWorkFlow.Details.PatientHistory;

                // The dialog has a single button that only closes it.
                new AlertDialog.Builder(Activity, Resource.Style.AlertDialogTheme)
                    .SetView(view)
                    .SetPositiveButton("Tamam", (s, e) => { })
                    .Show();
            });
        }

        /// <summary>
        /// Marshalled to the UI thread like DetailsReceived; an exception while building or
        /// showing the report shows an error message instead of the dialog.
        /// </summary>
        private void ReportReceived()
        {
            Activity.RunOnUiThread(() => 
            {
                try
                {
                    // Every step, from inflating to showing the dialog, is inside the try block,
                    // so any failure here goes to the catch below.
                    var view = LayoutInflater.Inflate(Resource.Layout.dialog_report_details, null);
                    TextView TextViewReport = view.FindViewById<TextView>(Resource.Id.TextViewReport);
                    // The format string is compared exactly, so only "HTML" is rendered as markup;
                    // any other value is shown as plain text.
                    if (MainVM.SelectedWorkFlow.Report.ApprovedTextFormat == "HTML")
                    {
                        // Html.FromHtml with a flags argument exists from API 24 on; ModeLegacy
                        // keeps the older spacing between blocks, and older devices use the
                        // one-argument overload.
                        if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
                        {
                            // BufferType.Spannable stores the text so that the styles parsed from
                            // the HTML are kept on it.
                            TextViewReport.SetText(Html.FromHtml(MainVM.SelectedWorkFlow.Report.ApprovedText, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                        }
                        else
                        {
                            TextViewReport.SetText(Html.FromHtml(MainVM.SelectedWorkFlow.Report.ApprovedText), TextView.BufferType.Spannable);
                        }
                    }
                    else
                    {
                        TextViewReport.Text = MainVM.SelectedWorkFlow.Report.ApprovedText;
                    }

                    new AlertDialog.Builder(Activity, Resource.Style.AlertDialogTheme)
                        .SetView(view)
                        .SetPositiveButton("Tamam", (s, e) => { })
                        .Show();
                }
                catch
                {
                    // The error message is shown by setting UIMessage on the application's
                    // PlatformMessageDisplayer, not by a dialog.
                    DrasatixApplication.Resolve<PlatformMessageDisplayer>().UIMessage = new UIMessage { Level = MessageLevel.Error, Message = "Rapor getirilemedi." };
                }
            });
        }

        /// <summary>
        /// Fills one menu row with the setting's text; the view is looked up through the holder's
        /// cache, so each row looks it up only once.
        /// </summary>
        private void SettingsBindViewHolder(CachingViewHolder cachingViewHolder, Setting setting, int position)
        {
            var TextViewDescription = cachingViewHolder.FindCachedViewById<TextView>(Resource.Id.TextViewDescription);
            TextViewDescription.Text = setting.Text;       
        }

        /// <summary>
        /// Decides by the setting's ID, not its position, so reordering MainVM.Settings does not
        /// change what a row does. IDs outside 1 to 6 do nothing.
        /// </summary>
        private void SettingsItemClick(int previousPosition, View previousView, int position, View view)
        {
            var id = MainVM.Settings[position].ID;

            switch(id)
            {
                case 1:
                    MainVM.OpenTelecon();
                    break;
                case 2:
                    // Settings 2, 5 and 6 each open a fixed URL in a Custom Tab with default
                    // settings; only the URL constant differs.
                    var tabsTermsBuilder = new Android.Support.CustomTabs.CustomTabsIntent.Builder();
                    var tabsTerms = tabsTermsBuilder.Build();
                    tabsTerms.LaunchUrl(Activity, Android.Net.Uri.Parse(DrasatixConstants.URLConstants.TermsURL));
                    break;
                case 3:
                    // Cache clearing and logout (cases 3 and 4) first ask for confirmation; only
                    // the positive button calls the view model.
                    new AlertDialog.Builder(Activity, Resource.Style.AlertDialogTheme)
                        .SetMessage("Önbelleği temizlemek emin misiniz? Önbelleği temizlemek daha sonra kullanım için indirilen verileri temizler.")
                        .SetPositiveButton("Tamam", (s, e) => { MainVM.DeleteAllCaches(); })
                        .SetNegativeButton("İptal", (s, e) => { })
                        .Show();
                    break;
                case 4:
                    new AlertDialog.Builder(Activity, Resource.Style.AlertDialogTheme)
                        .SetMessage("Çıkış yapmak istediğinizden emin misiniz?")
                        .SetPositiveButton("Tamam", (s, e) => { MainVM.Logout(); })
                        .SetNegativeButton("İptal", (s, e) => { })
                        .Show();
                    break;
                case 5:
                    var tabsAboutBuilder = new Android.Support.CustomTabs.CustomTabsIntent.Builder();
                    var tabsAbout = tabsAboutBuilder.Build();
                    tabsAbout.LaunchUrl(Activity, Android.Net.Uri.Parse(DrasatixConstants.URLConstants.AboutURL));
                    break;
                case 6:
                    var tabsLicensesBuilder = new Android.Support.CustomTabs.CustomTabsIntent.Builder();
                    var tabsLicenses = tabsLicensesBuilder.Build();
                    tabsLicenses.LaunchUrl(Activity, Android.Net.Uri.Parse(DrasatixConstants.URLConstants.LicensesAndroidURL));
                    break;
            }
        }

        /// <summary>
        /// A tap on a whole row opens the order through ShowOrder, the same call the row's remap
        /// button makes.
        /// </summary>
        private void OrderItemClick(int previousPosition, View previousView, int position, View view)
        {
            var orderID = MainVM.Orders[position].ID;
            MainVM.ShowOrder(orderID);
        }

        /// <summary>
        /// Rows are recycled, so everything about a row is reset or set again on each bind. Click
        /// handlers are attached once per view, and the current order ID is stored in a tag for
        /// them to read.
        /// </summary>
        private void OrdersBindViewHolder(CachingViewHolder cachingViewHolder, Order order, int position)
        {
            var swipeMenuLayout = cachingViewHolder.FindCachedViewById<SwipeHorizontalMenuLayout>(Resource.Id.layoutSwipe);
            // Closes the swipe menu left open by whichever order this recycled row showed before.
            swipeMenuLayout.CloseEndMenuWithoutAnimation();

            var LinearLayoutBackground = cachingViewHolder.FindCachedViewById<LinearLayout>(Resource.Id.LinearLayoutBackground);
            var TextViewPerformedDateText = cachingViewHolder.FindCachedViewById<TextView>(Resource.Id.TextViewPerformedDateText);
            var TextViewPatientNameText = cachingViewHolder.FindCachedViewById<TextView>(Resource.Id.TextViewPatientNameText);
            var TextViewInstitutionNameText = cachingViewHolder.FindCachedViewById<TextView>(Resource.Id.TextViewInstitutionNameText);
            var TextViewModalityText = cachingViewHolder.FindCachedViewById<TextView>(Resource.Id.TextViewModalityText);
            var TextViewStateText = cachingViewHolder.FindCachedViewById<TextView>(Resource.Id.TextViewStateText);
            var TextViewProcedureDescriptionText = cachingViewHolder.FindCachedViewById<TextView>(Resource.Id.TextViewProcedureDescriptionText);
            
            var imageButtonListDetails = cachingViewHolder.FindCachedViewById<ImageButton>(Resource.Id.imageButtonListDetails);
            var imageButtonListReport = cachingViewHolder.FindCachedViewById<ImageButton>(Resource.Id.imageButtonListReport);
            var imageButtonListRemap = cachingViewHolder.FindCachedViewById<ImageButton>(Resource.Id.imageButtonListRemap);

            TextViewPerformedDateText.Text = order.PerformedDate?.ToString("g");
            TextViewPatientNameText.Text = order.PatientName;
            TextViewInstitutionNameText.Text = order.InstitutionName;
            TextViewModalityText.Text = order.Modality;
            TextViewStateText.Text = order.StateName;
            TextViewProcedureDescriptionText.Text = order.RequestedProcedureDescription;

            // The colour comes from a table keyed by state ID. A null StateID, an ID missing from
            // the table or an empty entry gives a white background; otherwise the string is parsed
            // as a colour.
            string stateColor = null;
            if(order.StateID != null)
            {
                DrasatixConstants.StateColorConstants.Colors.TryGetValue((int)order.StateID, out stateColor);
            }
            if (string.IsNullOrEmpty(stateColor))
            {
                LinearLayoutBackground.SetBackgroundColor(Android.Graphics.Color.White);
            }
            else
            {
                LinearLayoutBackground.SetBackgroundColor(Android.Graphics.Color.ParseColor(stateColor));
            }

            // The layoutSwipe tag marks that this button already has its handler; without the
            // mark, every rebind would add one more handler and a tap would fire several times.
            if (imageButtonListDetails.GetTag(Resource.Id.layoutSwipe) == null)
            {
                imageButtonListDetails.SetTag(Resource.Id.layoutSwipe, 1);
                imageButtonListDetails.Click += (s, e) =>
                {
                    // Reads the ID stored at click time instead of capturing order, since this
                    // handler was attached for whichever order the view first showed.
                    var id = (string)(s as View).GetTag(Resource.Id.item_layout);
                    MainVM.ShowOrderDetails(id);
                };
            }
            // Set on every bind, outside the check, so the tag always holds the ID of the order
            // now shown in this row.
            imageButtonListDetails.SetTag(Resource.Id.item_layout, order.ID);

            if (imageButtonListReport.GetTag(Resource.Id.layoutSwipe) == null)
            {
                imageButtonListReport.SetTag(Resource.Id.layoutSwipe, 1);
                imageButtonListReport.Click += (s, e) =>
                {
                    var id = (string)(s as View).GetTag(Resource.Id.item_layout);
                    MainVM.ShowReportDetails(id);
                };
            }
            imageButtonListReport.SetTag(Resource.Id.item_layout, order.ID);

            if (imageButtonListRemap.GetTag(Resource.Id.layoutSwipe) == null)
            {
                imageButtonListRemap.SetTag(Resource.Id.layoutSwipe, 1);
                imageButtonListRemap.Click += (s, e) =>
                {
                    var id = (string)(s as View).GetTag(Resource.Id.item_layout);
                    MainVM.ShowOrder(id);
                };
            }
            imageButtonListRemap.SetTag(Resource.Id.item_layout, order.ID);

            // The same tag check, so the swipe view's open handler is attached only once per view.
            if (swipeMenuLayout.GetTag(Resource.Id.layoutSwipe) == null)
            {
                swipeMenuLayout.SetTag(Resource.Id.layoutSwipe, 1);
                swipeMenuLayout.EndMenuOpened += (s, e) => 
                {
                    // Keeps only one row's menu open: opening a menu closes the one recorded
                    // before, then records the new one. Reopening the same row's menu closes
                    // nothing.
                    if (CurrentSwipeMenuLayout != null && CurrentSwipeMenuLayout != e.P0)
                    {
                        CurrentSwipeMenuLayout?.SmoothCloseEndMenu();
                    }
                    CurrentSwipeMenuLayout = e.P0;
                };
            }
            swipeMenuLayout.SetTag(Resource.Id.item_layout, order.ID);
        }

        /// <summary>
        /// The backing list keeps what was set, even when the setter below does not rebuild the
        /// adapter.
        /// </summary>
        List<Pool> PrivatePools;
        public List<Pool> Pools
        {
            get 
            {
                return PrivatePools;
            }
            // Only a non-empty list replaces the pool adapter. Null or an empty list is stored but
            // leaves the old suggestions in place, so setting an empty list after three pools
            // still suggests those three.
            set
            {
                PrivatePools = value;
                if(PrivatePools != null && PrivatePools.Count > 0)
                {
                    var poolAdapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, PrivatePools.Select(x => x.Name).ToList());
                    AutoCompleteTextViewPool.Adapter = poolAdapter;
                }
            }
        }

        List<Worklist> PrivateWorklists;
        public List<Worklist> Worklists
        {
            get
            {
                return PrivateWorklists;
            }
            // Same rule as Pools, for the worklist autocomplete field.
            set
            {
                PrivateWorklists = value;
                if(PrivateWorklists != null && PrivateWorklists.Count > 0)
                {
                    var worklistAdapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleDropDownItem1Line, PrivateWorklists.Select(x => x.Name).ToList());
                    AutoCompleteTextViewWorklist.Adapter = worklistAdapter;
                }
            }
        }

        /// <summary>
        /// Backing field for IsSearchFinished; its setter carries the logic.
        /// </summary>
        private bool PrivateIsSearchFinished;
        public bool IsSearchFinished
        {
            get
            {
                return PrivateIsSearchFinished;
            }
            // When true, shows the empty view for zero orders or the list settings bar otherwise,
            // then moves to the results tab at index 1. On any value, it also tries to close the
            // soft keyboard.
            set
            {
                PrivateIsSearchFinished = value;
                if(PrivateIsSearchFinished)
                {
                    if (MainVM.Orders.Count == 0)
                    {
                        EmptyView.Visibility = ViewStates.Visible;
                        // Gone removes the sort bar from the layout when there are no results,
                        // while the empty view is switched with Invisible and keeps its space.
                        ListSettingsLayout.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        ListSettingsLayout.Visibility = ViewStates.Visible;
                        EmptyView.Visibility = ViewStates.Invisible;
                    }

                    if (TabHost != null)
                    {
                        TabHost.CurrentTab = 1;
                    }
                }
                
                // Hiding the keyboard needs a focused view for its window token; when nothing has
                // focus nothing is hidden, and any exception is swallowed.
                try
                {
                    var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                    if (Activity.CurrentFocus != null)
                    {
                        inputMethodManager.HideSoftInputFromWindow(Activity.CurrentFocus.ApplicationWindowToken, HideSoftInputFlags.None);
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Opens (ID 1) or closes (ID 2) the swipe menu of the order row at position 0, on the UI
        /// thread. Other IDs do nothing.
        /// </summary>
        private void SpotlightNeeded(int id)
        {
            switch (id)
            {
                case 1:
                    Activity.RunOnUiThread(() =>
                    {
                        try
                        {

                            // FindViewByPosition returns null when position 0 is not currently
                            // laid out, for example when scrolled away or the list is empty, so
                            // nothing happens then.
                            var view = RecyclerViewOrders.GetLayoutManager().FindViewByPosition(0);
                            if (view != null)
                            {
                                var swipeMenuLayout = view.FindViewById<SwipeHorizontalMenuLayout>(Resource.Id.layoutSwipe);
                                swipeMenuLayout.SmoothOpenEndMenu();
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    });
                    break;
                case 2:
                    Activity.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Same lookup as case 1, but closes the first row's menu instead of
                            // opening it.
                            var view = RecyclerViewOrders.GetLayoutManager().FindViewByPosition(0);

                            if (view != null)
                            {
                                var swipeMenuLayout = view.FindViewById<SwipeHorizontalMenuLayout>(Resource.Id.layoutSwipe);
                                swipeMenuLayout.SmoothCloseEndMenu();
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    });
                    break;
                default:
                    break;
            }
        }
    }
}
