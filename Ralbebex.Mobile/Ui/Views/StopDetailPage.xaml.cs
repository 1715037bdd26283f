/*
 * Builds the detail page for the stop selected in a StopDetailViewModel, together with its info
 * bar and button bar. BuildDetailSections stacks a set of optional grids into one info view, and
 * can also build an ADR view; both are shown through one ContentView bound to DetailView, and
 * SetADRVisible swaps between them. When time-based alerts or projected distance are configured,
 * colours and distance text are refreshed each minute by PeriodicTask loops. OnDisappearing
 * cancels those loops through their CancellationTokenSource properties, and OnAppearing restarts
 * any loop it finds cancelled.
 */
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Xamarin.Forms.Xaml;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Models;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.XamlControls;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// Stop detail view.
    /// </summary>
    #region Class StopDetailPage
    public partial class StopDetailPage : DetailViewBase
    {
        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        #region Prop ViewModel
        public StopDetailViewModel ViewModel
        {
            get
            {
                // Casts the base view model to StopDetailViewModel, so this page only works with
                // that type.
                return (StopDetailViewModel)XViewModel;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the page.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        #region Constructor StopDetailPage
        public StopDetailPage(StopDetailViewModel viewModel)
            : base(viewModel)
        {
            Title = Localization.GetString("StopCarouselPage_Heading");
            // The page binds to the view model, so bindings with no explicit source, such as the
            // projected distance label and the "Parent.*" paths in the info bar, resolve against
            // it.
            BindingContext = viewModel;
            BuildDetailPageToolbar();
        }
        #endregion
        #endregion

        /// <summary>
        /// The info view.
        /// </summary>
        private View _infoView;

        /// <summary>
        /// The ADR view.
        /// </summary>
        private View _ADRView;

        /// <summary>
        /// The detail view.
        /// </summary>
        private View _detailView;

        /// <summary>
        /// Gets or sets the detail view.
        /// </summary>
        /// <value>The detail view.</value>
        #region Prop DetailView
        public View DetailView
        {
            get
            {
                return _detailView;
            }
            set
            {
                // The change notification is what makes the bound ContentView from
                // BuildDetailSections show the new view; setting only the field would leave the
                // old content on screen.
                _detailView = value;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Builds the detail sections.
        /// </summary>
        /// <returns>The detail sections.</returns>
        #region Method BuildDetailSections
        protected override IEnumerable<View> BuildDetailSections()
        {
            // The info view is kept in _infoView so SetADRVisible(false) can return to it after
            // the ADR view has been shown.
            DetailView = _infoView = BuildInfoView();

            if (Config.ADR)
            {
                // _ADRView stays null when ADR is disabled or when the builder returns null, and
                // BuildButtonBar then adds no ADR or Details buttons.
                _ADRView = ADRUtil.BuildADRView(ViewModel.SelectedStop);
                if (_ADRView != null)
                {
                    _ADRView.Margin = new Thickness(-35, 0, 10, 0);
                }
            }

            var frame = new ContentView();
            // Only one section is returned: a frame whose content follows DetailView, so swapping
            // between the info view and the ADR view does not rebuild the page's sections.
            frame.SetBinding(ContentView.ContentProperty, new Binding(nameof(DetailView), source: this));

            return new[] { frame };
        }
        #endregion

        #region Method BuildInfoView
        /// <summary>
        /// Builds the info view from all available grids.
        /// </summary>
        /// <returns>The info view.</returns>
        private View BuildInfoView()
        {
            var stackLayout = new VerticalStackLayout();

            // Every builder is called, and any builder that returns null is dropped. The array
            // order is the top-to-bottom order on screen; for example, a voided stop shows its
            // void message above the stop info.
            new View[]
            {
                BuildVoidInfoGrid(),
                BuildStopInfoGrid(),
                BuildPhoneNumberGrid(),
                BuildProjectedDistanceGrid(),
                BuildCommentGrid(),
                BuildTimeInfoGrid(),
                BuildJobSummaryGrid(),
                BuildConfigurableRowGrid(),
                BuildDependencyGrid()
            }.Where(v => v != null).ToList().ForEach(v => stackLayout.Children.Add(v));

            return stackLayout;
        }
        #endregion

        #region Method BuildDependencyGrid
        /// <summary>
        /// Builds the dependency grid
        /// </summary>
        /// <returns>The dependency grid.</returns>
        private View BuildDependencyGrid()
        {
            try
            {
                // If there is no selected stop, the next line throws, and the catch below makes
                // the method return null, so no dependency section is shown.
                var stop = ViewModel?.SelectedStop;

                if (stop.HasDependentStops && stop.HasJobs)
                {
                    // Each DependencyInfo becomes one header row, such as the delivery or pickup
                    // count with its jobs and items, followed by a counterpart caption and two
                    // rows for each dependent stop.
                    List<DependencyInfo> dependencyInfos = ViewModel.Route.getStopDependency(stop);

                    var detailGrid = new DetailGrid
                    {
                        TextSize = LabelTextSize,
                    };

                    foreach (DependencyInfo info in dependencyInfos)
                    {

                        // Check if delivery or pickup
                        bool delivery = info.delivery;

                        // Build header
                        string dependency = delivery ? Localization.GetString("Common_Delivery") : Localization.GetString("Common_Pickup");
                        string jobs = Localization.GetString("ItemCountSummary_JobLabel");
                        string items = Localization.GetString("Common_Items");
                        var row = detailGrid.AddHeaderRow(Localization.Format("StopCarouselPage_DependencyHeader", dependency, jobs, info.jobCount, items, info.itemCount));

                        detailGrid.SetAutomationId(row, "Detail_Dependency_Heading");

                        // Build counter part info
                        string counterpart = delivery ? Localization.GetString("StopDetail_DeliverFrom") : Localization.GetString("StopDetail_PickupFor");

                        var counterRow = detailGrid.AddDataRow(counterpart);
                        detailGrid.SetAutomationId(counterRow, "Detail_Dependency_Counterparts_Heading");

                        foreach (DepStopInfo depStopInfo in info.depStopInfo)
                        {
                            // Items are counted across all jobs of the dependent stop; for
                            // example, jobs with 2 and 3 items give 5, shown next to the job count
                            // 2.
                            int totalItemCount = 0;

                            foreach (Job job in depStopInfo.jobList)
                            {
                                totalItemCount += job.Items.Count;
                            }

                            // Check which stops
                            string status = Localization.GetString("Common_Status");
                            string stop_caption = Localization.GetString("RouteDetail_Stops");

                            var stopNameRow = new Label()
                            {
                                FormattedText = Localization.Format("StopCarouselPage_DependencyStopName", stop_caption, Decrypter.Decrypt(depStopInfo.stopName)),
                                LineBreakMode = LineBreakMode.TailTruncation,
                                HorizontalOptions = LayoutOptions.Start,
                                AutomationId = "Detail_Dependency_Counterparts_Stop_StopName"
                            };
                            detailGrid.AddDataRow(stopNameRow);
                            // The status text comes from the resource key "RoutingStatus_" plus
                            // the stop status, so each status value needs a matching resource.
                            var depRow = detailGrid.AddDataRow(
                                Localization.Format("StopCarouselPage_DependencyStopInfo",
                                    status, Localization.GetString(
                                        "RoutingStatus_" + depStopInfo.stopStatus),
                                    jobs, depStopInfo.jobList.Count,
                                    items, totalItemCount));

                            detailGrid.SetAutomationId(depRow, "Detail_Dependency_Counterparts_Stop_Info");
                        }
                    }

                    return detailGrid;
                }
            }
            catch { }
            // Any exception while building dependencies is swallowed here, so the section is left
            // out instead of the page failing.
            return null;
        }
        #endregion

        #region Method OnDisappearing
        protected override void OnDisappearing()
        {
            // Cancelling stops the periodic refreshes; OnAppearing creates new sources and starts
            // them again.
            TBATokenSource?.Cancel();
            // Only the refresh loops are cancelled here; the token sources are kept so OnAppearing
            // can see IsCancellationRequested and restart them.
            DistanceTokenSource?.Cancel();

            // When the page is actually leaving rather than being covered, the view model is
            // cleaned up and unbound so bindings no longer reach it.
            if (IsLeaving)
            {
                ViewModel?.Cleanup();
                BindingContext = null;
            }

            base.OnDisappearing();
        }
        #endregion

        #region Method OnAppearing
        protected override void OnAppearing()
        {
            // On the first appearance both sources are still null, or have just been started while
            // building sections, so nothing is restarted here; this applies only after a disappear
            // cancelled them.
            base.OnAppearing();
            // SetTimeBaseAlerts with no labels only refreshes the colours and restarts the timer.
            if (TBATokenSource?.IsCancellationRequested == true)
            {
                // Passing null labels skips the binding steps and only recolours and restarts the
                // one-minute loop; when TimeBasedAlert is NONE it does nothing.
                SetTimeBaseAlerts(null, null);
            }
            if (DistanceTokenSource?.IsCancellationRequested == true)
            {
                // Restarts the one-minute ProjectedDistance notifications that OnDisappearing
                // stopped.
                StartDistanceRefresh();
            }
        }
        #endregion

        #region Prop TBATokenSource
        /// <summary>
        /// Owned by this page: replaced with a new source each time the alert loop starts, and
        /// cancelled in OnDisappearing.
        /// </summary>
        public CancellationTokenSource TBATokenSource { get; set; }
        #endregion

        #region Prop DistanceTokenSource
        /// <summary>
        /// Owned by this page in the same way as TBATokenSource, but for the projected distance
        /// loop.
        /// </summary>
        public CancellationTokenSource DistanceTokenSource { get; set; }
        #endregion

        #region Method SetTimeBaseAlerts
        protected override void SetTimeBaseAlerts(Label lowerBoundLabel, Label upperBoundLabel)
        {
            if (Config.TimeBasedAlert != TimeBaseAlert.NONE)
            {
                // Colours are set at once so the labels are correct before the first periodic
                // tick, one minute later.
                SetAlertColors();
                // A new periodic refresh is started only when none is active, so repeated calls do
                // not stack timers. PeriodicTask.Run is given the source's token so the refresh
                // stops when the page disappears.
                if (TBATokenSource == null || TBATokenSource.IsCancellationRequested)
                {
                    TBATokenSource = new CancellationTokenSource();
                    PeriodicTask.Run(SetAlertColors, TimeSpan.FromMinutes(1), TBATokenSource.Token);
                }

                // The bound labels read the colour and font values that SetAlertColors writes into
                // the view model, and the property notifications from SetAlertColors refresh them.
                if (lowerBoundLabel != null)
                {
                    // Bindings use the Low properties for the lower bound label and the High
                    // properties for the upper bound label; the label's BindingContext is set to
                    // the view model explicitly.
                    lowerBoundLabel.SetBinding(VisualElement.BackgroundColorProperty, nameof(ViewModel.BackgroundLow));
                    lowerBoundLabel.SetBinding(Label.TextColorProperty, nameof(ViewModel.TextLow));
                    lowerBoundLabel.SetBinding(Label.FontAttributesProperty, nameof(ViewModel.AttrLow));
                    lowerBoundLabel.BindingContext = ViewModel;
                }

                if (upperBoundLabel != null)
                {
                    upperBoundLabel.SetBinding(VisualElement.BackgroundColorProperty, nameof(ViewModel.BackgroundHigh));
                    upperBoundLabel.SetBinding(Label.TextColorProperty, nameof(ViewModel.TextHigh));
                    upperBoundLabel.SetBinding(Label.FontAttributesProperty, nameof(ViewModel.AttrHigh));
                    upperBoundLabel.BindingContext = ViewModel;
                }
            }
        }

        private void SetAlertColors()
        {
            // Checked again because this runs every minute from the periodic task as well as from
            // SetTimeBaseAlerts.
            if (Config.TimeBasedAlert == TimeBaseAlert.NONE)
            {
                return;
            }

            // Default alert colors
            ViewModel.BackgroundLow = ViewModel.BackgroundHigh = XScannableView.App.GetDefaultBackgroundColor();
            ViewModel.TextLow = ViewModel.TextHigh = XScannableView.App.GetDefaultTextColor();
            ViewModel.AttrLow = ViewModel.AttrHigh = FontAttributes.None;

            // Only a completed stop gets alert colours; any other status keeps the defaults just
            // set.
            if (ViewModel.SelectedStop.Status == Routing.Model.Enums.RoutingStatus.COMPLETE)
            {
                ViewModel.TextLow = ViewModel.TextHigh = XScannableView.App.GetResourceColor("TimeAlertTextColor");

                // Change alert colors
                switch (Config.TimeBasedAlert)
                {
                    // Border modes colour the backgrounds with the stop's low and high
                    // confirmation colours, while inline modes use its arrive and depart colours.
                    // Any other mode keeps the default backgrounds but still gets the alert text
                    // colour.
                    case TimeBaseAlert.BORDER_CHANGE:
                    case TimeBaseAlert.BORDER_BOLD_CHANGE:
                        ViewModel.BackgroundLow = Formatter.GetStopConfLowColor(ViewModel.SelectedStop, true);
                        ViewModel.BackgroundHigh = Formatter.GetStopConfHighColor(ViewModel.SelectedStop, true);
                        break;
                    case TimeBaseAlert.INLINE:
                    case TimeBaseAlert.INLINE_BOLD:
                        ViewModel.BackgroundLow = Formatter.GetArriveColor(ViewModel.SelectedStop, true);
                        ViewModel.BackgroundHigh = Formatter.GetDepartColor(ViewModel.SelectedStop, true);
                        break;
                }
            }

            // All six properties are raised on each run, so bound labels refresh even when the
            // values were assigned without notification.
            ViewModel.OnPropertyChanged(nameof(ViewModel.BackgroundLow));
            ViewModel.OnPropertyChanged(nameof(ViewModel.BackgroundHigh));
            ViewModel.OnPropertyChanged(nameof(ViewModel.TextLow));
            ViewModel.OnPropertyChanged(nameof(ViewModel.TextHigh));
            ViewModel.OnPropertyChanged(nameof(ViewModel.AttrLow));
            ViewModel.OnPropertyChanged(nameof(ViewModel.AttrHigh));
        }
        #endregion
        #region Method BuildVoidInfoGrid
        /// <summary>
        /// Builds the void info grid.
        /// </summary>
        /// <returns>The void info grid.</returns>
        private View BuildVoidInfoGrid()
        {
            if (ViewModel?.SelectedStop?.StopVoided != true)
            {
                return null;
            }

            var detailGrid = new DetailGrid
            {
                TextSize = LabelTextSize,
            };

            var row = detailGrid.AddHeaderRow("StopDetail_VoidedStopMessage");
            detailGrid.SetAutomationId(row, "Detail_VoidedMessage");
            return detailGrid;
        }
        #endregion

        #region Method BuildProjectedDistanceGrid
        /// <summary>
        /// Builds a projected distance grid.
        /// </summary>
        /// <returns>The projected distance grid.</returns>
        private View BuildProjectedDistanceGrid()
        {
            // The section is left out entirely when projected distance is switched off, or below
            // when there is no distance text yet.
            if (Config.StopShowProjectedDistance == ShowProjectDistance.NONE)
            {
                return null;
            }

            var distanceText = ViewModel.SelectedModel.ProjectedDistance;
            if (string.IsNullOrEmpty(distanceText))
            {
                return null;
            }

            // DataLocalizationFilter is cleared for this grid, whose data row holds a distance
            // text rather than a resource key.
            var detailGrid = new DetailGrid
            {
                TextSize = LabelTextSize,
                DataLocalizationFilter = null
            };

            //Header
            var rowIndex = detailGrid.AddHeaderRow("StopCarouselPage_ProjectedDistanceHeader");

            detailGrid.SetAutomationId(rowIndex, "Detail_ProjectedDistance_Heading");

            //Label
            const int columnIndex = 0;
            // The row is tagged for automation, then its label in column 0 is fetched so it can be
            // bound below.
            int dataRowIndex = detailGrid.SetAutomationId(detailGrid.AddDataRow(distanceText), "Detail_ProjectedDistance");
            IndexedLabel projectDistance = detailGrid.GetLabelAt(columnIndex, dataRowIndex);


            if (projectDistance != null && ViewModel.SelectedModel != null)
            {
                // After the first display the label follows ViewModel.ProjectedDistance, and the
                // refresh started next raises its change every minute so the text is re-read.
                projectDistance.SetBinding(Label.TextProperty, nameof(ViewModel.ProjectedDistance));
                StartDistanceRefresh();
            }

            return detailGrid;
        }

        /// <summary>
        /// Starts the periodic refresh of the projected distance when none is active.
        /// </summary>
        private void StartDistanceRefresh()
        {
            // A new loop starts only when none is running, so repeated calls, such as from the
            // builder and OnAppearing, do not stack timers.
            if (DistanceTokenSource == null || DistanceTokenSource.IsCancellationRequested)
            {
                DistanceTokenSource = new CancellationTokenSource();
                PeriodicTask.Run(() =>
                {
                    // Only the change notification is raised; the bound label then reads the
                    // current ProjectedDistance value from the view model.
                    ViewModel.OnPropertyChanged(nameof(ViewModel.ProjectedDistance));
                }, TimeSpan.FromMinutes(1), DistanceTokenSource.Token);
            }
        }
        #endregion

        #region Method BuildJobSummaryGrid
        /// <summary>
        /// Builds the job summary grid.
        /// </summary>
        /// <returns>The job summary grid.</returns>
        private View BuildJobSummaryGrid()
        {
            // In this mode the summary is an ItemCountSummaryGrid over the stop's jobs. If
            // BuildGrid returns false, the method falls through to return null and does not try
            // the DetailGrid path.
            if (Config.Is2020Mode)
            {
                var summaryGrid = new ItemCountSummaryGrid(12);
                if (summaryGrid.BuildGrid(ViewModel.SelectedStop.Jobs))
                {
                    return summaryGrid;
                }
            }
            else if (ViewModel.SelectedModel.JobSummaryList.Count > 0)
            {
                var detailGrid = new DetailGrid
                {
                    TextSize = LabelTextSize
                };

                var heading = "StopCarouselPage_JobSummaryHeader";
                detailGrid.SetAutomationId(detailGrid.AddHeaderRow(heading), "Detail_Jobs_Heading");

                // Iterate through Job summary
                string formatKey;
                foreach (var summary in ViewModel.SelectedModel.JobSummaryList)
                {
                    // Builds the resource key from the two counts; for example, JobCount 2 and
                    // ItemCount 1 give "StopCarouselPage_JobsItemCount", which must exist for each
                    // of the four combinations.
                    formatKey = string.Format("StopCarouselPage_Job{0}Item{1}Count", plural(summary.JobCount), plural(summary.ItemCount));

                    var jobSummInfo = Localization.Format(formatKey, summary.JobCount, summary.ItemCount);
                    // Each row is labelled with the resource key "Common_Label" plus the job type,
                    // and carries the formatted counts as its value.
                    detailGrid.SetAutomationId(
                        detailGrid.AddDataRow("Common_Label" + summary.JobType, jobSummInfo),
                        "Detail_Jobs_Job_JobType", "Detail_Jobs_Job_JobType_Count");
                }

                return detailGrid;
            }

            return null;
        }
        #endregion

        #region Method plural
        /// <summary>
        /// Plurals of the specified count.
        /// </summary>
        /// <param name="count">The count.</param>
        /// <returns>System.String.</returns>
        private string plural(int count)
        {
            // Only counts above one are plural, so both 0 and 1 give an empty suffix; for example,
            // plural(0) returns "".
            return count > 1 ? "s" : "";
        }
        #endregion
        #region Method BuildInfoBar
        /// <summary>
        /// Builds the info bar.
        /// </summary>
        /// <returns>The info bar.</returns>
        protected override PageInfoBar BuildInfoBar()
        {
            var stopTierModel = ViewModel.SelectedModel;
            var pageInfoBar = new PageInfoBar();

            // Stop count
            var stopInfoLabel = pageInfoBar.GetChildAt(0);
            // The total comes from the serviced trip's stop list; any null along that chain passes
            // null to the formatter in place of a count.
            stopInfoLabel.Text = Localization.Format("StopCarouselPage_StopNumber", stopTierModel.StopNumber, ViewModel.Parent.Route?.ServicedTrip?.Stops?.Count);
            stopInfoLabel.SetBinding(IsVisibleProperty, "Parent.InfoLabelsVisible");

            // Scan Info
            var rightLabel = pageInfoBar.GetChildAt(1);
            rightLabel.Text = StopUtil.GetTripCountInfo(ViewModel.Parent.Route.ServicedTrip, Localization);
            // The text set above is only the first value, shown until the binding to
            // Parent.InfoLabelRight supplies its own.
            rightLabel.SetBinding(Label.TextProperty, "Parent.InfoLabelRight");
            rightLabel.SetBinding(IsVisibleProperty, "Parent.InfoLabelsVisible");

            var progressBar = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                AutomationId = "PageInfoBar_Progress"
            };
            progressBar.SetBinding(Label.TextProperty, "Parent.ProgressBarText");
            XScannableView.App.BindDefaultBackgroundColor(progressBar);

            // Progress bar fill
            var activeProgressBar = new XSeparator(progressBar.HeightRequest, "InfoBarBackgroundColor");
            // The fill width is bound to Progress and also constrained below to parent width times
            // Progress; for example, a 300-wide bar with Progress 0.4 gives a fill 120 wide.
            activeProgressBar.SetBinding(WidthRequestProperty, "Parent.Progress");

            // Progress bar
            var progress = new RelativeLayout()
            {
                BackgroundColor = Color.Transparent,
                IsClippedToBounds = true,
                Children =
                    {
                        {
                            activeProgressBar,
                            Constraint.RelativeToParent(p => p.X),
                            Constraint.RelativeToParent(p => p.Y),
                            Constraint.RelativeToParent(p=>p.Width * ViewModel.Parent.Progress)
                        },
                        {
                            progressBar,
                            Constraint.RelativeToParent(p => p.X + 5),
                            Constraint.RelativeToParent(p => p.Y + 5)
                        }
                    }
            };

            progress.SetBinding(IsVisibleProperty, "Parent.ProgressIsVisible");

            // The progress bar is inserted at index 0 so it comes before the stop count and trip
            // count labels.
            pageInfoBar.Children.Insert(0, progress);
            pageInfoBar.SetBinding(Xamarin.Forms.Layout.PaddingProperty, "Parent.InfoPadding");
            // Background color
            pageInfoBar.SetBinding(VisualElement.BackgroundColorProperty, "Parent.InfoBackColor");
            pageInfoBar.IsClippedToBounds = true;
            return pageInfoBar;
        }
        #endregion
        #region Method BuildButtonBar
        /// <summary>
        /// Builds the button bar.
        /// </summary>
        /// <returns>The button bar.</returns>
        protected override PageButtonBar BuildButtonBar()
        {
            var buttonBar = new PageButtonBar();

            // The call button is added only when the selected stop has a phone number.
            if (!string.IsNullOrEmpty(ViewModel.SelectedStop?.PhoneNumber))
            {
                buttonBar.AddButton("PageButtonBar_Call", "Common_CallTitle",
                    "Phone_call.png", ViewModel.Parent.PhoneCall, "CallPhoneVisible");
            }

            buttonBar.AddButton("Common_List", "List.png", BackToListView, null);

            // The ADR and Details buttons appear only when BuildDetailSections produced an ADR
            // view before this bar is built. Their visibility is bound inversely and directly to
            // ADRVisible, so exactly one of the two shows at a time.
            if (Config.ADR && _ADRView != null)
            {
                var adrButton = buttonBar.AddButton("Common_ADR", "exception.png", () => SetADRVisible(true), null);
                Binding binding = new Binding("ADRVisible", BindingMode.Default, new InverseBoolConverter(), null, null, ViewModel);
                adrButton.SetBinding(IsVisibleProperty, binding);

                buttonBar.AddButton("Common_Details", "MainMenu_About.png", () => SetADRVisible(false), "ADRVisible");
            }
            // The sub-list button caption depends on the stop's completion mode: item-level
            // completion shows the item list caption, and any other mode shows the job list
            // caption.
            buttonBar.AddButton("PageButtonBar_SubList", ViewModel.SelectedStop.CompleteOperation == CompleteOperation.ITEM ? "Common_ItemList" : "Common_JobList", "List.png", OnTierClick, null);

            return buttonBar;
        }
        #endregion
        #region Method GetTierModel
        /// <summary>
        /// Gets the tier model.
        /// </summary>
        /// <returns>The tier model.</returns>
        protected override SwipeTierModelBase GetTierModel()
        {
            // The base class gets the selected stop's tier model from here, and GetTierModelLayout
            // pairs it with a StopTierLayout.
            return ViewModel.SelectedModel;
        }
        #endregion
        #region Method GetTierModelLayout
        /// <summary>
        /// Gets the tier model layout.
        /// </summary>
        /// <returns>The tier model layout.</returns>
        protected override TierLayoutBase GetTierModelLayout()
        {
            return new StopTierLayout();
        }
        #endregion
        #region Method OnTierClick
        /// <summary>
        /// Called when [tier click].
        /// </summary>
        protected void OnTierClick()
        {
            // Navigation is posted to the main thread, and the async lambda opens the page for the
            // selected tier ID on the current route.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Resolver.Resolve<StopUtil>().NavigateToPage(ViewModel.Parent.Route, ViewModel.SelectedModel.TierId);
            });
        }
        #endregion
        #region Method SetADRVisible
        private void SetADRVisible(bool visible)
        {
            // The flag drives the ADR and Details button visibility, and DetailView swaps the
            // content shown; both must change together so the buttons match the view on screen.
            ViewModel.ADRVisible = visible;
            DetailView = visible ? _ADRView : _infoView;
        }
        #endregion
    }
    #endregion
}
