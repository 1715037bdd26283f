/*
 * Backs the job list for the route's selected stop: it builds one JobTierModel row per job of
 * Route.SelectedStop, filters the rows through CurrentFilter, and drives status changes, restores,
 * draft and form actions, and measure editing for those jobs. Single-row buttons, multi-select
 * menus, the Begin and Done buttons and scans all funnel into the SetJobStatus overloads. These
 * first ask MultipleJobsHaveFdForms whether to block the change, then hand MISSED and SKIP to the
 * skip/miss helpers and every other status to JobStatusUtil. After a status change,
 * JobStatusUpdated raises change notices and reapplies the filter. Visibility properties are
 * recomputed on each read from Route, Config and the checked rows, so the code raises
 * PropertyChanged by name to refresh the bindings. Route-level events are acted on only while this
 * page is current.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Newtonsoft.Json;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Exceptions;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.FieldData;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Ralbebex.Mobile.UiControls.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Ralbebex.Mobile.UiControls.Events;
using static Ralbebex.Mobile.UiControls.Events.ClickEventArgs;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class JobListViewModel : ListViewModelBase
    {
        /// <summary>
        /// Created on first read of JobStatusUtil with this view model's Container and reused after
        /// that.
        /// </summary>
        private Helpers.JobStatusUtil _jobStatusUtil;
        private Helpers.RestoreUtil _restoreUtil;
        /// <summary>
        /// Backing field for HideDoneButton; OnDoneClicked sets it to true before completing all
        /// jobs.
        /// </summary>
        private bool _hideDone;
        /// <summary>
        /// Holds the measure rows; CreateMeasureLayout creates it, and CreateMeasureChilds clears
        /// and refills it, so CreateMeasureLayout must run before any rebuild.
        /// </summary>
        private StackLayout _measureLayout;


        /// <summary>
        /// Injected by the Unity container; here it is used only to stamp LastUserActionTimeStamp
        /// when a row action button is pressed.
        /// </summary>
        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        [Unity.Dependency]
        public IOdometerService OdometerService { get; set; }

        /// <summary>
        /// Used by ProcessMeasuresUpdate to show the On_MeasureChange forms before changed measure
        /// values are stored.
        /// </summary>
        [Unity.Dependency]
        public Mobile.FieldData.Interfaces.IFieldDataUiService FieldDataService { get; set; }

        [Unity.Dependency]
        public ISummaryFormsUiService SummaryService { get; set; }


        /// <summary>
        /// Resolved from the container on every access rather than kept in a field.
        /// </summary>
        public FieldDataUtil FDUtil => Container.Resolve<FieldDataUtil>();

        protected JobStatusUtil JobStatusUtil
        {
            get
            {
                return _jobStatusUtil ?? (_jobStatusUtil = new JobStatusUtil(Container));
            }
        }

        /// <summary>
        /// Same lazy pattern as JobStatusUtil: built once with Container on first use.
        /// </summary>
        protected RestoreUtil RestoreUtil => _restoreUtil ?? (_restoreUtil = new RestoreUtil(Container));

        /// <summary>
        /// Starts the base item manager; the argument true is passed straight to
        /// InitializeItemManager.
        /// </summary>
        internal void InitManager()
        {
            InitializeItemManager(true);
        }

        /// <summary>
        /// The stop timer values come from TimeSpentAtStopUtil for the selected stop; the Route?.
        /// guard hands null to the util when no route resolves.
        /// </summary>
        public override bool ShowTimerForPage => TimeSpentAtStopUtil.ShowTimeForStop(Config, Route?.SelectedStop);
        public override string CurrentTimeForPage => TimeSpentAtStopUtil.FormatStopTime(Route?.SelectedStop);
        public override bool UpdateTimeForPage => TimeSpentAtStopUtil.UpdateTimeForStop(Route?.SelectedStop);
        public bool ShowSwipeButtons => true;

        /// <summary>
        /// False when no job is selected, so the measure layout stays hidden.
        /// </summary>
        public bool HasMeasures { get { return Route.SelectedJob != null && Route.SelectedJob.HasMeasures; } }

        /// <summary>
        /// Resolved from Resolver on every access, so every member reads the current IRoute
        /// registration rather than a stored copy.
        /// </summary>
        public IRoute Route => Resolver.Resolve<IRoute>();
        public string JobStatus => JobStatusUtil.GetJobStatusLabel(Route.SelectedJob);

        /// <summary>
        /// Fills the tier manager with rows for the selected stop's jobs and installs JobListFilter
        /// as its filter; nothing is added when no stop is selected. Rows are keyed by job Id, and
        /// jobs whose Id is already present are skipped, so calling this again on a filled manager
        /// adds only new jobs.
        /// </summary>
        public override void LoadItems(TierModelCollectionManager tmcMgr)
        {
            tmcMgr.OwnerInfo = this.GetType().Name;
            tmcMgr.Filter = JobListFilter;
            
            if (Route != null && Route.SelectedStop != null)
            {
                // The default PENDINGANDBEGIN filter drops MISSED jobs, so a skipped or missed
                // stop switches to ALL and shows every non-hidden job; the new filter stays in
                // effect for later loads.
                if (Route.SelectedStop.Status == RoutingStatus.SKIP || Route.SelectedStop.Status == RoutingStatus.MISSED)
                {
                    CurrentFilter = JobMenuFilter.ALL;
                }

                SetHighlight(RouteLevel.Job);
                List<JobTierModel> jtmList = new List<JobTierModel>();
                Route.SelectedStop.Jobs?.ForEach(job =>
                {
                    if (!tmcMgr.Contains(job.Id))
                    {
                        jtmList.Add(CreateJobTierModel(job));
                    }
                });
                
                // Reports the reconcile feature to the App Center reporter only when a reconcile
                // stop actually has items.
                if (Route.SelectedStop.IsReconcileStop && Route.SelectedStop.HasItems)
                    Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.IAppCenterReporterService>().TrackFeature(AppFeatures.Reconcile);

                if (jtmList.Any())
                {
                    tmcMgr.AddRange(jtmList, false);
                }
                // After rows change, the button-bar bindings are told to re-read their values.
                Items.ClearOneCheckedEntry();
                OnPropertyChanged("IsFindButtonVisible");
                OnPropertyChanged("StatusIconIsVisible");
                OnPropertyChanged("ViewJobDependenciesVisible");
            }
        }

        /// <summary>
        /// Acts only when this page is showing, the update is to be applied on depot, and
        /// Config.Is2020Mode is off. The route update runs on a thread-pool task so the event
        /// handler returns at once; BuildUp injects the container's dependencies into the new
        /// RouteUpdateUtil first.
        /// </summary>
        [SimpleEventBroker.SubscribesTo("RouteUpdatePending", typeof(EventHandler<RouteUpdatePendingEventArgs>))]
        public void OnRouteUpdatePendingEvent(object sender, RouteUpdatePendingEventArgs e)
        {
            if (IsCurrentPage && e.ApplyUpdateOnDepot && !Config.Is2020Mode)
            {
                Task.Run(() => Container.BuildUp(new Util.RouteUpdateUtil()).StartInvokingRouteUpdates(this, e.ApplyUpdateOnDepot));
            }
        }

        /// <summary>
        /// When the update left no selected stop, the page returns to StopListPage; otherwise the
        /// rows are rebuilt and Items and RightInfo are re-read.
        /// </summary>
        [SimpleEventBroker.SubscribesTo("RouteUpdated")]
        public void OnRouteUpdate(object sender, EventArgs e)
        {
            if (!IsCurrentPage)
            {
                return;
            }
            Logger.Information(GetType().FullName + "Route updated - subscribed RouteUpdatedEvent");
            if (Route.SelectedStop == null) //navigate back to route page
            {
                Navigation.ReturnToPage<StopListPage>();
            } else
            {
                ResetItems(true);
                OnPropertyChanged("Items");
                OnPropertyChanged("RightInfo");
            }
        }

        /// <summary>
        /// True only when exactly one row is checked, that row's job has dependencies, and
        /// HideButtons is false; the cast expects every checked entry to be a JobTierModel.
        /// </summary>
        public bool ViewJobDependenciesVisible
        {
            get
            {
                return IsOnlyOneItemChecked && ((JobTierModel)Items.CheckedEntries.First()).Job.HasDependencies && !HideButtons;
            }
        }

        /// <summary>
        /// Builds the toolbar menu from conditional options: instructions, optional job forms when
        /// exactly one row is selected, and select/deselect all when the list has rows. If at least
        /// one option was added, the filter entry is appended and the popup is returned. Otherwise
        /// the filter dialog itself is returned, so the toolbar opens straight into filtering. For
        /// example, an empty list at a stop without instructions gives ChildCount 0 and returns a
        /// JobMenuFilterDialog.
        /// </summary>
        public PopupListDialog CreateToolBarDialog()
        {
            var dialog = new PopupListDialog { Title = "JobListToolBar_Title" }; // visible menu depends on conditions
            if (IsLocationInstructionExpressionTrue(Route.SelectedStop))
            {
                dialog.AddOption("Common_Instructions", () => { DisplayLocationInstructionDialog(Route.SelectedStop, () => { }, false); }, false);
            }
            if (Items.Count(i => i.IsSelected) == 1)
            {
                var job = Items.Cast<JobTierModel>().FirstOrDefault(i => i.IsSelected)?.Job;
                AddOptionalJobFormMenus(dialog, job);
            }

            if (Items?.Any() == true)
            {
                var allItemsSelected = Items.All(i => i.IsSelected);
                // The label and the action flip together: when every row is already selected the
                // option reads Deselect All and calls SelectAllItems(false).
                dialog.AddOption(Localization.GetString(allItemsSelected ? "Common_DeselectAll" : "Common_SelectAll"), () => SelectAllItems(!allItemsSelected), false);
            }

            if (dialog.ChildCount > 0)
            {
                dialog.AddOption("JobFilter_Title", FilterJobs, false);
                return dialog;
            }
            return new JobMenuFilterDialog(CurrentFilter, Route, ApplyStopFilter);
        }

        /// <summary>
        /// Selection changes the enabled buttons, so the button-bar notices are raised after the
        /// base update.
        /// </summary>
        public override void SelectAllItems(bool isSelectAll)
        {
            base.SelectAllItems(isSelectAll);
            ResetButtonBar();
        }


        /// <summary>
        /// The job reaches DependentJobListViewModel through the "job" override, and that view
        /// model reaches the view through "viewModel"; both names must match the constructor
        /// parameter names.
        /// </summary>
        public void ShowDependentFieldData(Job selectedJob)
        {
            Navigation.PushAsync(Container.Resolve<DependentJobListView>(new ParameterOverride("viewModel", Container.Resolve<DependentJobListViewModel>(new ParameterOverride("job", selectedJob)))));
        }

        /// <summary>
        /// Maps the job status to a form action and opens the job's dependent forms only when there
        /// is an action and such forms exist. A status without a mapping, such as PENDING or SKIP,
        /// yields null and ends in the "no data recorded" toast.
        /// </summary>
        private async void ViewFieldData(Job job)
        {
            string actionMessage = getActionFromStatus(job.Status);
            var formExists = FDUtil.JobDependentFDExist(job, actionMessage, true);
            if (actionMessage?.Length > 0 && formExists)
            {
                await FDUtil.ShowJobFD(job, actionMessage, null, null, true);
            }
            else
            {
                new Toast("JobList_NoDataRecorded").Show();
            }
        }



        /// <summary>
        /// Form action names per status; every status not listed returns null.
        /// </summary>
        private string getActionFromStatus(RoutingStatus status)
        {
            switch (status)
            {
                case RoutingStatus.BEGIN:
                    return "On_Begin";
                case RoutingStatus.COMPLETE:
                    return "On_Complete";
                case RoutingStatus.EXCEPTION:
                    return "On_Exception";
                case RoutingStatus.MISSED:
                    return "On_Miss";
                case RoutingStatus.MISSWITHOUTATTEMPT:
                    return "On_MissedWithoutAttempt";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds review-form entries to the menu only for a non-null job that has optional form
        /// names. In delivery mode, a "finished" entry is added when the job has finished Review
        /// forms. The general entry is always added, and when drafts exist it is labelled as tagged
        /// and placed first.
        /// </summary>
        private void AddOptionalJobFormMenus(PopupListDialog dialog, Job job)
        {
            if (job == null || !FDUtil.JobOptionalFormNames(job).Any())
            {
                return;
            }

            // Local helper that captures job and dialog; each entry opens a Review-type
            // ReviewFormsDialog, limited to finished forms when finishedOnly is true.
            void AddReviewFormsOption(string optionText, bool finishedOnly, bool setOnTop)
            {
                async void clickedAction()
                {
                    await new ReviewFormsDialog(job, FDFormInstanceType.Review, finishedOnly).ShowAsyncOnUI();
                };
                if (setOnTop)
                {
                    dialog.InsertOption(0, optionText, clickedAction);
                }
                else
                {
                    dialog.AddOption(optionText, clickedAction);
                }
            }

            if (Config.IsDeliveryMode && job.HasFinishedForms(FDFormInstanceType.Review))
            {
                AddReviewFormsOption("Common_OptionForms_Finished", true, false);
            }

            // Example: in delivery mode with Review drafts, "Common_OptionForms_Tagged" is
            // inserted at index 0 so it tops the menu; in any other case "Common_OptionForms" is
            // appended at the end.
            var hasDrafts = Config.IsDeliveryMode && job.HasDrafts(FDFormInstanceType.Review);
            var formTypeText = hasDrafts ? "Common_OptionForms_Tagged" : "Common_OptionForms";
            AddReviewFormsOption(formTypeText, false, hasDrafts);
        }


        /// <summary>
        /// The row height is derived by LayoutHelper from all five configured job cell lines.
        /// </summary>
        public override int GetListRowHeight()
        {
            return LayoutHelper.GetListRowHeightForOptionalRows(new[]
            {
                Config.JobCellLine1,
                Config.JobCellLine2,
                Config.JobCellLine3,
                Config.JobCellLine4,
                Config.JobCellLine5
            });
        }


        /// <summary>
        /// Defaults to showing BEGIN, PENDING and SKIP jobs. It keeps its value across reloads and
        /// is changed only by ApplyStopFilter and by LoadItems for skipped or missed stops.
        /// </summary>
        private JobMenuFilter CurrentFilter { get; set; } = JobMenuFilter.PENDINGANDBEGIN;


        /// <summary>
        /// Row predicate used by the tier manager; hidden jobs never pass. SKIP counts as pending
        /// here: PENDINGANDBEGIN passes BEGIN, PENDING and SKIP, and PENDING passes PENDING and
        /// SKIP. Example: a COMPLETE job passes only under COMPLETE or ALL, and any filter value
        /// not listed rejects every row.
        /// </summary>
        protected bool JobListFilter(SwipeTierModelBase tmb)
        {
            var jtm = tmb as JobTierModel;
            var job = jtm.Job;
            if (jtm == null || jtm.Job.IsHidden)
            {
                return false;
            }
            switch (CurrentFilter)
            {
                case JobMenuFilter.PENDINGANDBEGIN:
                    return (job.Status == RoutingStatus.BEGIN || job.Status == RoutingStatus.PENDING || job.Status == RoutingStatus.SKIP) ? true : false;
                case JobMenuFilter.PENDING:
                    return (job.Status == RoutingStatus.PENDING || job.Status == RoutingStatus.SKIP) ? true : false;
                case JobMenuFilter.BEGIN:
                    return (job.Status == RoutingStatus.BEGIN) ? true : false;
                case JobMenuFilter.MISSED:
                    return (job.Status == RoutingStatus.MISSED) ? true : false;
                case JobMenuFilter.COMPLETE:
                    return (job.Status == RoutingStatus.COMPLETE) ? true : false;
                case JobMenuFilter.ALL:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// The dialog starts at the current filter and reports the user's choice back through
        /// ApplyStopFilter.
        /// </summary>
        public void FilterJobs()
        {
            new JobMenuFilterDialog(CurrentFilter, Route, ApplyStopFilter).Show();
        }


        /// <summary>
        /// The filter must be stored before ResetItems, which reapplies JobListFilter to the rows;
        /// the button bar and listeners are then told the visible set changed.
        /// </summary>
        public void ApplyStopFilter(JobMenuFilter filter)
        {
            CurrentFilter = filter;
            ResetItems();
            ResetButtonBar();
            OnFilteredListUpdate();
        }

        /// <summary>
        /// Each row gets BuildSwipeButtonList as its builder, so its swipe buttons come from the
        /// statuses available to its own job.
        /// </summary>
        private JobTierModel CreateJobTierModel(Job job) // Initializes Tiers for the Page
        {
            return new JobTierModel(job)
            {
                SwipeButtonListBuilder = BuildSwipeButtonList
            };
        }

        /// <summary>
        /// Completes the swiped job only for a left swipe while ShowSwipeButtons is false. The job
        /// is made the selected job and completed on the main thread, and the rows are then reset.
        /// </summary>
        public void SwipeToActionItem(string tierId, ClickEventArgs.SwipeDirection direction, Action callback)
        {
            if (direction == ClickEventArgs.SwipeDirection.Left && !ShowSwipeButtons)
            {
                var tmb = Items.GetById(tierId) as JobTierModel;
                if (tmb == null)
                {
                    return;
                }
                // Put the tmb to the selected job
                Device.BeginInvokeOnMainThread(async () =>
                {
                    Route.SelectedJob = tmb.Job;
                    await SetJobStatus(Route.SelectedJob, RoutingStatus.COMPLETE);
                    ResetItems();
                });
            }

        }

        public bool CanStatus => JobStatusUtil.CanStatusJob(Route.SelectedJob);

        /// <summary>
        /// Gathers the jobs of all checked rows, works out their available statuses, and shows the
        /// status menu only if at least one option was added.
        /// </summary>
        public void ShowOptionButtonDialog()
        {
            if (Items.CheckedEntries.Any())
            {
                var jobs = Items.CheckedEntries.Select(j => (j as JobTierModel).Job).ToList();
                var statuses = GetAvailableStatusesForJobs(jobs);
                var dialog = BuildOptionButtonDialog(jobs, statuses);
                if (dialog.Any)
                {
                    dialog.Show();
                }
            }
        }

        /// <summary>
        /// A non-job row yields a null job, which is still wrapped into the status query.
        /// </summary>
        private ActionButtonCollection BuildSwipeButtonList(SwipeListTierBase tmb)
        {
            var jtm = tmb as JobTierModel;
            var job = jtm?.Job;
            return new ActionButtonCollection(GetAvailableStatusesForJob(job));
        }

        /// <summary>
        /// Wraps the single job in a list so that single-row and multi-row actions share one
        /// AvailableStatusesForJob construction with Config.
        /// </summary>
        public AvailableStatusesForJob GetAvailableStatusesForJob(Job selectedJob)
        {
            var jobActionOption = new AvailableStatusesForJob(new List<Job>() { selectedJob }, Config);
            return jobActionOption;
        }

        public AvailableStatusesForJob GetAvailableStatusesForJobs(List<Job> selectedJobs)
        {
            var jobActionOption = new AvailableStatusesForJob(selectedJobs, Config);
            return jobActionOption;
        }


        /// <summary>
        /// Forwards to the async void handler, so the caller does not wait for the action to
        /// finish.
        /// </summary>
        public override void ActionButtonClick(string tierId, int actionType)
        {
            ProcessActionButtonClick(tierId, actionType);
        }

        /// <summary>
        /// Looks up the row by id, makes its job Route.SelectedJob (SetJobStatus and ResumeDraft
        /// read it), stamps the user-action time in UTC, then dispatches on the action type.
        /// Integers outside the listed ButtonActionType cases do nothing. RESTORE only shows a
        /// confirmation and is not awaited.
        /// </summary>
        public async void ProcessActionButtonClick(string tierId, int actionType)
        {
            if (Items == null)
            {
                return;
            }
            var jtm = (Items.GetById(tierId) as JobTierModel);
            if (jtm == null)
            {
                return;
            }
            Route.SelectedJob = jtm.Job;
            Routing.LastUserActionTimeStamp = DateTimeUtil.UtcNowString();

            switch ((ButtonActionType)actionType)
            {
                case ButtonActionType.BEGIN:
                    await SetJobStatus(Route.SelectedJob, RoutingStatus.BEGIN);
                    break;
                case ButtonActionType.MISS:
                    await SetJobStatus(Route.SelectedJob, RoutingStatus.MISSED);
                    break;
                case ButtonActionType.SKIP:
                    await SetJobStatus(Route.SelectedJob, RoutingStatus.SKIP);
                    break;
                case ButtonActionType.COMPLETE:
                    await SetJobStatus(Route.SelectedJob, RoutingStatus.COMPLETE);
                    break;
                case ButtonActionType.EXCEPTION:
                    await SetJobStatus(Route.SelectedJob, RoutingStatus.EXCEPTION);
                    break;
                case ButtonActionType.RESTORE:
                    RestoreJob(Route.SelectedJob);
                    break;
                case ButtonActionType.REVIEW_FORMS:
                    await ReviewForms(jtm);
                    break;
                case ButtonActionType.RESUME_DRAFT:
                    await ResumeDraft(jtm);
                    break;
                case ButtonActionType.DISCARD_DRAFT:
                    await DiscardDraft(jtm);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Asks for confirmation. Yes deletes the job's Incomplete draft instances and then
        /// refreshes the status label and rows.
        /// </summary>
        private Task DiscardDraft(JobTierModel jtm)
        {
            return new YesNoDialog
            {
                Title = "DiscardDraftDialog_Title",
                Message = "DiscardDraftDialog_Message",
                OnYes = () =>
                {
                    jtm.Job.DeleteDraftInstances(FDFormInstanceType.Incomplete);
                    JobStatusUpdated();
                }
            }.ShowAsyncOnUI();
        }

        /// <summary>
        /// Resumes by re-applying the job's last status change through the normal SetJobStatus
        /// path. Nothing happens when there are no Incomplete drafts or the last change is Created.
        /// Example: a draft left under COMPLETE calls SetJobStatus(selected job, COMPLETE).
        /// </summary>
        private Task ResumeDraft(JobTierModel jtm)
        {
            if (!jtm.Job.HasDrafts(FDFormInstanceType.Incomplete) || jtm.Job.LastStatusChange == RoutingStatus.Created)
            {
                return Task.CompletedTask;
            }
            return SetJobStatus(Route.SelectedJob, jtm.Job.LastStatusChange);
        }

        /// <summary>
        /// Opens the Incomplete form instances of the row's job.
        /// </summary>
        private Task ReviewForms(JobTierModel jtModel)
        {
            return new ReviewFormsDialog(jtModel, FDFormInstanceType.Incomplete).ShowAsyncOnUI();
        }




        /// <summary>
        /// Wraps one job in a list; with a single job, MultipleJobsHaveFdForms never blocks,
        /// because ShowFDWarning needs more than one job.
        /// </summary>
        public async Task SetJobStatus(Job job, RoutingStatus option)
        {
            await SetJobStatus(new List<Job> { job }, option);
        }

        /// <summary>
        /// Returns true and shows the toast only when more than one job is given and at least one
        /// of them has dependent forms for the action that formActionDelegate names for it.
        /// Example: three jobs checked for MISSED, one with an On_Miss form, gives a toast and
        /// true.
        /// </summary>
        private bool ShowFDWarning(IEnumerable<Job> jobs, Func<Job, string> formActionDelegate, string message = "Common_CheckedJobsContainsFD")
        {
            bool valueChanged = false;
            if (jobs.Count() > 1 && jobs.Where(jItem => FDUtil.JobDependentFDExist(jItem, formActionDelegate(jItem), false)).Any())
            {
                new Toast(Localization.GetString(message)).Show();
                valueChanged = true;
            }
            return valueChanged;
        }

        /// <summary>
        /// True means the multi-job status change is blocked. The check is skipped entirely when
        /// Config.BypassFormsWhenStatusingMultipleItems is set. ARRIVE and unlisted statuses never
        /// block, and COMPLETE asks JobStatusUtil which complete form applies to each job.
        /// </summary>
        public bool MultipleJobsHaveFdForms(IEnumerable<Job> jobs, RoutingStatus option)
        {
            bool valueChanged = false;
            if (!Config.BypassFormsWhenStatusingMultipleItems)
                switch (option)
                {
                    case RoutingStatus.ARRIVE:
                        break;
                    case RoutingStatus.MISSED:
                        valueChanged = ShowFDWarning(jobs, (Job j) => "On_Miss", "Common_CheckedJobsContainsFDForMiss");
                        break;
                    case RoutingStatus.SKIP:
                        valueChanged = ShowFDWarning(jobs, (Job j) => "On_Skip", "Common_CheckedJobsContainsFDForSkip");
                        break;
                    case RoutingStatus.EXCEPTION:
                        valueChanged = ShowFDWarning(jobs, (Job j) => "On_Exception", "Common_CheckedJobsContainsFD");
                        break;
                    case RoutingStatus.COMPLETE:
                        valueChanged = ShowFDWarning(jobs, (Job j) => JobStatusUtil.IdentifyCompleteFD(j), "Common_CheckedJobsContainsFD");
                        break;
                    case RoutingStatus.BEGIN:
                        valueChanged = ShowFDWarning(jobs, (Job j) => "On_Begin", "Common_CheckedJobsContainsFDForBegin");
                        break;
                    default:
                        break;
                }
            return valueChanged;
        }


        /// <summary>
        /// When blocked, the warning toast is the only outcome and completion is not run. MISSED
        /// and SKIP go to the skip/miss helper without completion; every other status is awaited
        /// through SetJobsStatusAsync with completion.
        /// </summary>
        public async Task SetJobStatus(IEnumerable<Job> jobs, RoutingStatus option, Action completion = null)
        {
            if (!MultipleJobsHaveFdForms(jobs, option))
            {
                switch (option)
                {
                    case RoutingStatus.MISSED:
                    case RoutingStatus.SKIP:
                        SetSkipMissStatusForJob(jobs, option);
                        break;
                    default:
                        await SetJobsStatusAsync(jobs, option, completion);
                        break;
                }
            }
        }

        /// <summary>
        /// Extends the caller's completion so the Begin and Done bindings re-read afterwards;
        /// JobStatusUtil decides when that callback fires. JobStatusUpdated runs once the util's
        /// task has finished.
        /// </summary>
        protected async Task SetJobsStatusAsync(IEnumerable<Job> jobs, RoutingStatus action, Action completion = null)
        {
            Action updatePropertiesAndCompletion = () =>
            {
                completion?.Invoke();
                OnPropertyChanged("BeginVisible");
                OnPropertyChanged("DoneIsVisible");
            };
            await JobStatusUtil.SetJobsStatusAsync(jobs, action, updatePropertiesAndCompletion);
            JobStatusUpdated();
        }

        /// <summary>
        /// If any of the jobs is on a reconcile stop, all of them take the regular status path;
        /// otherwise JobStatusUtil's multi-job miss or skip handling is used. The multi-job path
        /// does not call JobStatusUpdated here.
        /// </summary>
        private async void SetSkipMissStatusForJob(IEnumerable<Job> jobs, RoutingStatus option)
        {
            if (jobs.Any(j => j.ParentStop.IsReconcileStop))
            {
                await SetJobsStatusAsync(jobs, option);
                return;
            }
            switch (option)
            {
                case RoutingStatus.MISSED:
                    JobStatusUtil.MissJobOnStopWithMultipleJobs(jobs);
                    break;
                case RoutingStatus.SKIP:
                    JobStatusUtil.SkipJobOnStopWithMultipleJobs(jobs);
                    break;
            }
        }

        /// <summary>
        /// Raises notices for the status label and the job count, then reapplies the filter to the
        /// rows.
        /// </summary>
        protected void JobStatusUpdated()
        {
            OnPropertyChanged("JobStatus");
            OnPropertyChanged("RightInfo");
            ResetItems();
        }

        /// <summary>
        /// Looks the row up in UnfilteredItems, so a job hidden by the current filter can still be
        /// restored, such as a completed job under PENDINGANDBEGIN. An empty id or an empty list
        /// does nothing.
        /// </summary>
        public void RestoreJob(string tierId, string scanValue = null)
        {
            if (String.IsNullOrEmpty(tierId) || UnfilteredItems == null || !UnfilteredItems.Any())
            {
                return;
            }
            var jtm = (UnfilteredItems.GetById(tierId) as JobTierModel);
            if (jtm == null)
            {
                return;
            }
            RestoreJob(jtm.Job, scanValue);
        }

        /// <summary>
        /// These properties compute their value when read, so raising the notices is what refreshes
        /// the button bar.
        /// </summary>
        public void ResetButtonBar()
        {
            OnPropertyChanged("IsFindButtonVisible");
            OnPropertyChanged("StatusIconIsVisible");
            OnPropertyChanged("ViewJobDependenciesVisible");
            OnPropertyChanged("DrillDownVisible");
        }

        /// <summary>
        /// Adds one menu entry per available status; entries capture jobs and act on them only when
        /// clicked. Review, resume and discard are offered only for a single job and go through
        /// ProcessActionButtonClick with the job's Id, which matches its row because LoadItems keys
        /// rows by job Id.
        /// </summary>
        public PopupListDialog BuildOptionButtonDialog(IEnumerable<Job> jobs, AvailableStatusesForJob statuses)
        {
            PopupListDialog dialog = new PopupListDialog { Title = "JobDetail_StatusMenu" };
            statuses.ForEach(ba =>
            {
                switch (ba)
                {
                    case ButtonActionType.BEGIN:
                        dialog.AddOption("Common_Begin", async () => await SetJobStatus(jobs, RoutingStatus.BEGIN), false);
                        break;
                    case ButtonActionType.COMPLETE:
                        dialog.AddOption("Common_Complete", async () => await SetJobStatus(jobs, RoutingStatus.COMPLETE), false);
                        break;
                    case ButtonActionType.EXCEPTION:
                        dialog.AddOption("Common_Exception", async () => await SetJobStatus(jobs, RoutingStatus.EXCEPTION), false);
                        break;
                    case ButtonActionType.MISS:
                        dialog.AddOption("Common_Missed", async () => await SetJobStatus(jobs, RoutingStatus.MISSED), false);
                        break;
                    case ButtonActionType.SKIP:
                        dialog.AddOption("Common_Skip", async () => await SetJobStatus(jobs, RoutingStatus.SKIP), false);
                        break;
                    case ButtonActionType.RESTORE:
                        dialog.AddOption("Common_Restore", () =>
                        {
                            RestoreJobs(jobs);
                        }, false);
                        break;
                    case ButtonActionType.REVIEW_FORMS:
                        if (jobs.Count() == 1)
                            dialog.AddOption("ButtonActionType_REVIEW_FORMS", () => { ProcessActionButtonClick(jobs.First().Id, (int)ButtonActionType.REVIEW_FORMS); }, false);
                        break;
                    case ButtonActionType.RESUME_DRAFT:
                        if (jobs.Count() == 1)
                            dialog.AddOption("ButtonActionType_RESUME_DRAFT", () => { ProcessActionButtonClick(jobs.First().Id, (int)ButtonActionType.RESUME_DRAFT); }, false);
                        break;
                    case ButtonActionType.DISCARD_DRAFT:
                        if (jobs.Count() == 1)
                            dialog.AddOption("ButtonActionType_DISCARD_DRAFT", () => { ProcessActionButtonClick(jobs.First().Id, (int)ButtonActionType.DISCARD_DRAFT); }, false);
                        break;
                    default:
                        break;
                }
            });
            return dialog;
        }

        /// <summary>
        /// Confirms with a warning beep. On OK, a job added on the device (Added == true) is
        /// removed and any other job is restored, then rows and list are rebuilt. On cancel, a
        /// restore started by a scan records that barcode as a duplicate in the stop's barcode
        /// audit.
        /// </summary>
        public void RestoreJob(Job job, string scanValue = null)
        {
            YesNoDialog dialog = new YesNoDialog
            {
                Title = "Restore_JobMenuTitle",
                PlayBadBeep = true,
                RawMessage = RestoreUtil.RestoreJobMessage(job),
                OnOk = () =>
                {
                    if (job.Added == true)
                    {
                        RestoreUtil.RemoveJob(job);
                    }
                    else
                    {
                        RestoreUtil.RestoreJob(job);
                    }
                    ResetItems(true);
                    ResetList();
                },
                OnCancel = () =>
                {
                    if (!string.IsNullOrEmpty(scanValue))
                    {
                        new BarcodeAuditUtil(job.ParentStop.Id).AddDuplicateBarcode(scanValue);
                    }
                }
            };
            dialog.Show();
        }

        /// <summary>
        /// Bulk form of RestoreJob: the message reflects the job count, and the same Added rule is
        /// applied to each job on OK before a single rebuild.
        /// </summary>
        public void RestoreJobs(IEnumerable<Job> jobs)
        {
            YesNoDialog dialog = new YesNoDialog
            {
                Title = "Restore_JobsMenuTitle",
                PlayBadBeep = true,
                RawMessage = RestoreUtil.RestoreJobsMessage(jobs.Count()),
                OnOk = () =>
                {
                    foreach (var job in jobs)
                    {
                        if (job.Added == true)
                        {
                            RestoreUtil.RemoveJob(job);
                        }
                        else
                        {
                            RestoreUtil.RestoreJob(job);
                        }
                    }
                    ResetItems(true);
                    ResetList();
                },
                OnCancel = () =>
                {
                }
            };
            dialog.Show();
        }


        /// <summary>
        /// Updates the row's selection, then refreshes every binding that depends on which rows are
        /// checked.
        /// </summary>
        public override void OnTierSelected(string tierId, bool selected)
        {
            if (Items == null)
            {
                return;
            }
            Items.GetById(tierId).IsSelected = selected;
            OnPropertyChanged("ViewJobDependenciesVisible");
            OnPropertyChanged("StatusIconIsVisible");
            OnPropertyChanged("DrillDownVisible");
            OnListEntryCheckUpdate();
        }

        /// <summary>
        /// Visible when some row is checked and the checked jobs have at least one available status
        /// that is not a message, and only while HideButtons is false.
        /// </summary>
        public override bool StatusIconIsVisible
        {
            get
            {
                bool isVisible = false;
                if (Items != null && Items.CheckedEntries.Any())
                {
                    var selectedJobs = Items.CheckedEntries.Select(j => (j as JobTierModel).Job).ToList();
                    isVisible = GetAvailableStatusesForJobs(selectedJobs).Any(s => !s.IsMessage());
                }
                return isVisible && !HideButtons;
            }
        }


        /// <summary>
        /// Shown when the stop requires a begin, the stop is ARRIVE, and some job has not yet sent
        /// its begin message. HideButtons mirrors this, so the other buttons stay hidden until
        /// Begin has been handled.
        /// </summary>
        public bool BeginVisible
        {
            get
            {
                return StopUtil.BeginRequired(Route.SelectedStop) &&
                       Route.SelectedStop.Status == RoutingStatus.ARRIVE &&
                       !AllJobsHasBegun();
            }
        }

        public override bool HideButtons => BeginVisible;

        public string LeftInfo
        {
            get { return StopTierModel.GetTitle(Route.SelectedStop, Localization); }
        }

        /// <summary>
        /// Formats "done of total" over non-hidden jobs only. Example: 5 jobs, 1 hidden, 2 with a
        /// final status gives the arguments 2 and 4; a missing stop or job list gives an empty
        /// string.
        /// </summary>
        public string RightInfo // Xaml for index 19/19
        {
            get
            {
                if (Route?.SelectedStop?.Jobs == null) return "";
                var resultText = Localization.Format(
                            "JobList_JobNumber",
                            Route.SelectedStop.Jobs.Count(j => j.HasFinalStatus && !j.IsHidden),
                            Route.SelectedStop.Jobs.Count(j => !j.IsHidden));
                return resultText;
            }
        }

        public bool AddJobVisible => Config.EnableAddJobFunctionality;

        /// <summary>
        /// Jobs may be statused only while the selected stop is ARRIVE or COMPLETE.
        /// </summary>
        public bool CanJobStatus
        {
            get
            {
                return Route?.SelectedStop != null
                    && (Route.SelectedStop.Status == RoutingStatus.ARRIVE || Route.SelectedStop.Status == RoutingStatus.COMPLETE);
            }
        }


        public bool DoneIsVisible
        {
            get
            {
                return CanJobStatus && !HideDoneButton && !HideButtons;
            }
        }

        /// <summary>
        /// Scans UnfilteredItems, so the answer does not depend on the current filter.
        /// </summary>
        public bool HasPendingItems
        {
            get
            {
                foreach (var tmb in UnfilteredItems)
                {
                    var jtm = tmb as JobTierModel;
                    if (jtm?.Status.IsPending() == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public bool AddItemVisible => true;
        public override bool ScanIsVisible => Config.ScanEnabled && Config.ScanKey.Key.ToLower().StartsWith("@job") && Container.Resolve<StopUtil>().IsScanAvailable(Route.SelectedStop);
        
        /// <summary>
        /// The setter raises DoneIsVisible so the Done button reacts at once.
        /// </summary>
        public bool HideDoneButton
        {
            get
            {
                return _hideDone;
            }
            set
            {
                _hideDone = value;
                OnPropertyChanged("DoneIsVisible");
            }
        }

        /// <summary>
        /// Start and final depot stops always count as started; otherwise every job must be
        /// started, and a stop with no jobs counts as started.
        /// </summary>
        private bool CheckIfJobsStarted(Stop stop)
        {
            if (stop.IsStartOrFinalDepot)
            {
                return true;
            }
            foreach (var job in stop.Jobs)
            {
                if (!job.IsJobStarted)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A stop with no jobs counts as begun, which keeps BeginVisible false.
        /// </summary>
        public bool AllJobsHasBegun()
        {
            if (Route.SelectedStop.Jobs.Any())
                return Route.SelectedStop.Jobs.All(j => j.IsBeginMessageAlreadySent);
            return true;
        }

        /// <summary>
        /// Begins every PENDING job that is not a reconcile job, or that is a reconcile job with
        /// dependencies; with several jobs the form warning can block this.
        /// </summary>
        public async Task OnBeginClicked()
        {
            var jobs = Route.SelectedStop.Jobs.Where(j => (!j.IsReconcileJob || j.HasDependencies) && j.Status == RoutingStatus.PENDING).ToList();
            await SetJobStatus(jobs, RoutingStatus.BEGIN);
        }
        
        

        /// <summary>
        /// The checks run in order, and each early return stops the flow. Unfinished urgent jobs
        /// with incomplete items block with a warning. Mandatory service time in delivery mode
        /// blocks while jobs have not started. Jobs not yet final or skipped are offered for
        /// completion in one step. With none left the stop is finished through its last job, and a
        /// stop without jobs simply pops the page.
        /// </summary>
        public async virtual Task OnDoneClicked()
        {
            var stop = Route.SelectedStop;

            if (stop.Jobs.Any(j => !j.HasFinalStatus && j.ServiceLevel == JobServiceLevel.Urgent && !j.HasAllItemsCompleted))
            {
                WarningDialog warningDialog = new WarningDialog();
                warningDialog.Message = "JobListPage_JobsServiceLevelRestricted";
                warningDialog.Show();
                return;
            }

            if ((Config.JobServiceTime == CaptureJobServiceTime.Mandatory || Config.JobServiceTime == CaptureJobServiceTime.MandatoryWithPrompt)
                && Config.IsDeliveryMode && !CheckIfJobsStarted(stop))
            {
                WarningDialog notStartedDialog = new WarningDialog();
                notStartedDialog.Message = "JobListPage_JobsNotStarted";
                notStartedDialog.Show();
                return;
            }

            var jobs = stop.Jobs.Where(j => !j.HasFinalOrSkipStatus).ToList();
            if (jobs.Any())
            {
                if (!MultipleJobsHaveFdForms(jobs, RoutingStatus.COMPLETE))
                {
                    YesNoDialog completeAllDialog = new YesNoDialog
                    {
                        Message = "ServiceJobs_CompleteAll",
                        Title = "ServiceJobs_StopNotComplete",
                        OnOk = async () =>
                        {
                            // Hides the Done button through DoneIsVisible before completion
                            // starts.
                            HideDoneButton = true;
                            await SetJobsStatusAsync(jobs, RoutingStatus.COMPLETE, () =>
                            {
                                // All jobs come from the same stop, so the last job stands for
                                // that stop; if the stop is not yet final, JobStatusUtil checks
                                // whether every job is now complete.
                                if (!jobs.Last().ParentStop.HasFinalStatus)
                                {
                                    JobStatusUtil.CheckForAllJobsCompleted(jobs.Last());
                                }
                            });
                        }
                    };
                    completeAllDialog.Show();
                }
            }
            else if (stop.Jobs.Any())
            {
                await JobStatusUtil.FinishStop(Route.SelectedStop.Jobs.Last());
            }
            else
            {
                await Navigation.PopAsync();
            }
        }


        /// <summary>
        /// A scanned row becomes the selected job. A finished job leads to the restore prompt,
        /// carrying the scan value so a cancel records a duplicate barcode. Otherwise the job is
        /// marked scanned and completed on a background task, and OnScanSuccess beeps and refreshes
        /// the rows on the main thread.
        /// </summary>
        public async void OnItemScanned(string tierId, string scanValue)
        {
            var jtm = (UnfilteredItems.GetById(tierId) as JobTierModel);
            if (jtm == null)
            {
                return;
            }
            var job = jtm.Job;
            Route.SelectedJob = job;

            if (job.HasFinishedStatus)
            {
                RestoreJob(job.Id, scanValue);
            }
            else
            {
                Action OnScanSuccess = () =>
                {
                    Container.Resolve<IPlatformSpecificService>().GoodBeep();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ResetItems();
                        OnPropertyChanged("Items");
                        OnPropertyChanged("RightInfo");
                    });
                };
                if (Config.Is2020Mode) //individual status changes are not supported in advance mode
                    return;
                job.IsScanned = true;
                await Task.Factory.StartNew(() => JobStatusUtil.SetJobStatus(job, RoutingStatus.COMPLETE, OnScanSuccess));
            }

        }

        /// <summary>
        /// Replaces _measureLayout with a new layout on each call. Without a selected job with
        /// measures it stays empty; otherwise its visibility is bound to HasMeasures and its rows
        /// are built.
        /// </summary>
        public StackLayout CreateMeasureLayout()
        {
            _measureLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            if (Route.SelectedJob == null || !Route.SelectedJob.HasMeasures)
            {
                return _measureLayout;
            }
            _measureLayout.SetBinding(View.IsVisibleProperty, "HasMeasures");
            CreateMeasureChilds();
            return _measureLayout;
        }

        /// <summary>
        /// Rebuilds one row per measure item, with the name on the left and the value on the right,
        /// wrapped in a frame. The value is ActualValue when set, else PlannedValue: planned 10
        /// with no actual shows "10". Tapping to edit is wired only when the stop's
        /// CompleteOperation is not AnyTime and the stop is ARRIVE.
        /// </summary>
        private void CreateMeasureChilds()
        {
            _measureLayout.Children.Clear();
            var sl = new StackLayout { Orientation = StackOrientation.Vertical };
            sl.HorizontalOptions = LayoutOptions.FillAndExpand;
            Route.SelectedJob.Measures.MeasureItems.ForEach(m =>
            {
                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    Text = m.MeasureName,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
                };
                var value = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    Text = (m.ActualValue == null ? m.PlannedValue.ToString() : m.ActualValue.ToString()),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
                };
                sl.Children.Add(new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children = { label, value }
                });
            }
            );
            var frame = LayoutUtil.BuildFrame(Formatter, sl);
            if (Route.SelectedStop.CompleteOperation != CompleteOperation.AnyTime &&
                Route.SelectedStop.Status == RoutingStatus.ARRIVE)
            {
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (s, e) =>
                    {
                        new MeasureEntryDialog
                        {
                            Measures = Route.SelectedJob.Measures,
                            OnOk = texts => { ProcessMeasuresUpdate(Route.SelectedJob.Measures, texts); }
                        }.Show();
                    };
                frame.GestureRecognizers.Add(tapGestureRecognizer);
            }
            _measureLayout.Children.Add(frame);
        }

        /// <summary>
        /// UpdatesAreDifferent gives three outcomes: null is an entry error, false means nothing
        /// changed, and true shows the On_MeasureChange forms. Only when those forms finish are the
        /// new values stored, the configured MeasureChangeAction applied, and the rows rebuilt.
        /// </summary>
        protected void ProcessMeasuresUpdate(Measures measures, List<string> texts)
        {
            bool? valuesAreDifferent = measures.UpdatesAreDifferent(texts);
            if (valuesAreDifferent == null)
            {
                Alert("Common_DataEntryError", "Common_MeasuresTitle", null, null, true, false);
            }
            else
            {
                if (valuesAreDifferent.Value)
                {
                    FieldDataService.ShowFieldDataForms("On_MeasureChange", RouteLevel.Job, Route.SelectedJob.JobType,
                        Route.SelectedJob, Route.SelectedJob.Id, () =>
                        {
                        Route.SelectedJob.Measures.MeasureItems.ForEach(m =>
                        {
                            // texts is matched to measure items by position: entry i becomes the
                            // ActualValue of item i, and each item is saved to the database as it
                            // is set.
                            m.ActualValue = texts[Route.SelectedJob.Measures.MeasureItems.IndexOf(m)].ToDecimal();
                            Container.Resolve<IDatabaseService>().Update(m);
                        });
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Finish completes the job and Exception sets the exception status;
                            // any other configured action leaves the status unchanged before the
                            // rows are rebuilt.
                            switch (Config.MeasureChangeAction)
                            {
                                case MeasureChangeAction.Finish:
                                    await SetJobStatus(Route.SelectedJob, RoutingStatus.COMPLETE);
                                    break;
                                case MeasureChangeAction.Exception:
                                    await SetJobStatus(Route.SelectedJob, RoutingStatus.EXCEPTION);
                                    break;
                            }
                            CreateMeasureChilds();
                        });
                    }, null, Route.SelectedJob.JobName);
                }
                else
                {
                    Alert("Common_NoMeasureChanged", "Common_MeasuresTitle", null, null, true, false);
                }
            }
        }
    }
}
