/*
 * Collects jobs by barcode into a placeholder stop, checks them against the server and then
 * submits them as a route for a chosen vehicle. LoadItems fetches the stop from ScanRouteService
 * and shares its job list through the jobs field. Adding, removing and reordering edit that list,
 * save each job through DbService and rebuild the rows. Replies to both validation and submission
 * arrive through the ScanRouteSubmitJobs event, where each job's reply text becomes a status
 * before the flow stops, publishes a route request or warns. Several visibility properties read
 * dummyStop, so LoadItems must run before the view binds to them. RefreshButtons re-raises change
 * notifications for every derived property, so it follows each change to rows, selection or
 * statuses.
 */
#region

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Logging;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Result = Ralbebex.Mobile.Communication.Enums.WirelessResponseCodes;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;

#endregion

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ScanRouteViewModel : ListViewModelBase
    {
        #region Dependency Injection

        [Unity.Dependency]
        public IScanRouteService ScanRouteService { get; set; }

        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        [Unity.Dependency]
        public IRoutingDatabaseService DbService { get; set; }

        [Unity.Dependency]
        public IEventUtil EventUtil { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// Holds a step to run later; OnVehicleSelected stores the confirm-and-submit step here
        /// instead of showing its dialog straight away.
        /// </summary>
        public Action OnAppearingAction { get; set; }

        /// <summary>
        /// Placeholder stop that owns the scanned jobs; null until LoadItems loads it. Once it has
        /// a final status, adding, validating and removing are blocked.
        /// </summary>
        private Stop dummyStop;
        /// <summary>
        /// Job list taken from dummyStop.Jobs; it is kept in Sequence order and is what
        /// ValidateJobs and SubmitJobs receive and the rows are built from.
        /// </summary>
        private List<Job> jobs;

        #endregion

        #region Publishes/subscribers

        /// <summary>
        /// Notifies that user wants to submit a route
        /// </summary>
        [Publishes("RouteSubmitRequest")]
        public event EventHandler RouteSubmitRequestEvent;

        /// <summary>
        /// Raised instead of RouteSubmitRequestEvent when Routing reports a route already in
        /// service, see PublishRequestRoute.
        /// </summary>
        [Publishes("RouteUpdateRequest")]
        public event EventHandler RouteSubmitUpdateRequestEvent;

        #endregion

        #region Properties

        public override bool IsFindButtonVisible
        {
            // The null-conditional makes a null Items give false, so Find shows only with at least
            // one row and no row checked.
            get { return Items?.Any() == true && !CheckBoxItemChecked; }
        }

        public override bool ScanIsVisible
        {
            get { return AddJobVisible; }
        }

        public bool AddJobVisible
        {
            // Adding is blocked while any row is checked or once the stop is final; AddJob checks
            // this again before inserting.
            get { return !CheckBoxItemChecked && !dummyStop.HasFinalStatus; }
        }

        public bool DeleteJobVisible
        {
            get { return CheckBoxItemChecked; }
        }

        public bool ValidateVisible
        {
            // Validation is offered for a non-empty, non-final list, and is hidden while exactly
            // one row is checked for moving.
            get { return !dummyStop.HasFinalStatus && !MoveUpIsVisible && Items.Any(); }
        }

        public Object DoneIsVisible
        {
            // Done needs at least one Validated job and no job still PENDING; e.g. after a reply
            // marking two jobs Validated and one NOT_FOUND, Done appears while validation stays
            // available.
            get { return !dummyStop.HasFinalStatus && !MoveUpIsVisible && Items.Any(i => i.Status == RoutingStatus.Validated) && !Items.Any(i => i.Status == RoutingStatus.PENDING); }
        }

        public bool MoveUpIsVisible
        {
            // Move controls appear only in single-selection mode: more than one row and exactly
            // one checked.
            get { return Items.Count > 1 && Items.CheckedEntries.Count == 1; }
        }

        public bool MoveUpEnabled
        {
            // Uses the job Sequence as its row position, which holds because AddJob, MoveJob and
            // RemoveJobs keep Sequence equal to the list index.
            get { var job = Items?.CheckedEntries.FirstOrDefault() as ScanRouteJobTierModel; return job != null && job.Sequence > 0; }
        }

        public double MoveUpOpacity
        {
            get { return GetOpacity(MoveUpEnabled); }
        }

        public bool MoveDownIsVisible
        {
            get { return MoveUpIsVisible; }
        }

        public bool MoveDownEnabled
        {
            // With 4 rows the last index is 3, so a checked job with Sequence 3 cannot move down.
            get { var job = Items?.CheckedEntries.FirstOrDefault() as ScanRouteJobTierModel; return job != null && job.Sequence < Items.Count - 1; }
        }

        public double MoveDownOpacity
        {
            get { return GetOpacity(MoveDownEnabled); }
        }

        private bool NoPendingOrComplete
        {
            // True once no job is waiting or complete; UpdateInfoBar lists problem counts only in
            // that state.
            get { return !Items.Any(i => i.Status == RoutingStatus.PENDING || i.Status == RoutingStatus.COMPLETE); }
        }

        public Color InfoBackColor { get; set; }
        public string LeftInfo { get; set; }
        public string RightInfo { get; set; }
        #endregion

        #region Command Handlers

        /// <summary>
        /// When model is null MoveJob falls back to the single checked row; swipe buttons pass
        /// their own row.
        /// </summary>
        internal void MoveJobUp(ScanRouteJobTierModel model = null)
        {
            MoveJob(model, MoveDirection.Up);
        }

        internal void MoveJobDown(ScanRouteJobTierModel model = null)
        {
            MoveJob(model, MoveDirection.Down);
        }

        /// <summary>
        /// Writes synchronously on the calling thread; MoveJob calls it from a background task,
        /// OnSubmitJobs and AddJob directly.
        /// </summary>
        private void SaveJob(Job job)
        {
            DbService.InsertOrReplace(job);
        }
        
        /// <summary>
        /// Swaps the Sequence of the job with its neighbour, puts the jobs in Sequence order (the
        /// order that validate and submit send and the reloaded list shows), then moves the row.
        /// Sequence is kept equal to the list index, which BuildSwipeButtonList and the
        /// MoveUp/MoveDown enabled checks rely on. Example: moving index 2 up swaps sequences 2 and 1
        /// and moves row 2 to 1.
        /// </summary>
        private void MoveJob(ScanRouteJobTierModel model, MoveDirection direction)
        {
            model = model ?? Items.CheckedEntries.FirstOrDefault() as ScanRouteJobTierModel;
            if (direction != MoveDirection.None && model != null)
            {
                int oldIndex = Items.IndexOf(model);
                int newIndex = oldIndex + (direction == MoveDirection.Up ? -1 : 1);
                // Moving the first row up gives -1 and the last row down gives Count; both fall
                // outside this range and are ignored.
                if (newIndex >= 0 && newIndex <= Items.Count - 1)
                {
                    var model2 = Items[newIndex] as ScanRouteJobTierModel;

                    var job1 = model.Job;
                    var job2 = model2.Job;

                    int seq = job1.Sequence;
                    job1.Sequence = job2.Sequence;
                    job2.Sequence = seq;
                    // Sorting keeps jobs, which validation and submission send, in the same order
                    // as the rows.
                    jobs.Sort((j1, j2) => j1.Sequence.CompareTo(j2.Sequence));
                    // Both saves run in the background, so the row moves at once without waiting
                    // on the database.
                    Task.Run(() =>
                    {
                        SaveJob(job1);
                        SaveJob(job2);
                    });

                    Items.Move(oldIndex, newIndex);
                    ResetList();
                    RefreshButtons();
                }
            }
        }

        /// <summary>
        /// Left text lists counts of not-found, assigned and other non-validated jobs, right text
        /// the total. Example: 5 jobs with 1 NOT_FOUND and 4 Validated give left text holding only
        /// the not-found count and the alert background; with all 5 Validated the left text is
        /// empty and the normal info background is used.
        /// </summary>
        private void UpdateInfoBar()
        {
            StringBuilder info = new StringBuilder();
            if (NoPendingOrComplete)
            {
                int notFoundCount = 0;
                int assignedCount = 0;
                int unknownCount = 0;
                Items.ForEach(job =>
                {
                    if (job.Status == RoutingStatus.NOT_FOUND)
                        ++notFoundCount;
                    else if (job.Status == RoutingStatus.ASSIGNED)
                        ++assignedCount;
                    else if (job.Status != RoutingStatus.Validated)
                        ++unknownCount;
                });
                AddCount(info, "ScanRoute_NotFoundCount", notFoundCount);
                AddCount(info, "ScanRoute_AssignedCount", assignedCount);
                AddCount(info, "ScanRoute_UnknownCount", unknownCount);
            }

            LeftInfo = info.ToString();
            RightInfo = Localization.Format("ScanRoute_JobCount", Items.Count());
            string backColorRscName = string.IsNullOrEmpty(LeftInfo) ? "InfoBackgroundColor" : "StatusAlertBackgroundColor";
            InfoBackColor = App.GetResourceColor(backColorRscName);
        }

        /// <summary>
        /// Appends a localized count only when it is above zero, separating entries with two spaces
        /// so absent categories leave no gaps.
        /// </summary>
        private void AddCount(StringBuilder sb, string rscId, int count)
        {
            if (count > 0)
            {
                if (sb.Length > 0)
                    sb.Append("  ");
                sb.Append(Localization.Format(rscId, count));                
            }
        }

        /// <summary>
        /// None of the derived properties raise their own notifications, so each is raised here
        /// after the info bar is recomputed.
        /// </summary>
        private void RefreshButtons()
        {
            UpdateInfoBar();
            OnPropertyChanged(nameof(DoneIsVisible));
            OnPropertyChanged(nameof(ValidateVisible));
            OnPropertyChanged(nameof(ScanIsVisible));
            OnPropertyChanged(nameof(IsFindButtonVisible));
            OnPropertyChanged(nameof(DeleteJobVisible));
            OnPropertyChanged(nameof(AddJobVisible));
            OnPropertyChanged(nameof(LeftInfo));
            OnPropertyChanged(nameof(RightInfo));
            OnPropertyChanged(nameof(InfoBackColor));
            OnPropertyChanged(nameof(MoveUpIsVisible));
            OnPropertyChanged(nameof(MoveUpEnabled));
            OnPropertyChanged(nameof(MoveUpOpacity));
            OnPropertyChanged(nameof(MoveDownIsVisible));
            OnPropertyChanged(nameof(MoveDownEnabled));
            OnPropertyChanged(nameof(MoveDownOpacity));
        }

        /// <summary>
        /// Handles replies to both validation and submission; IsValidationResp tells them apart
        /// below.
        /// </summary>
        [SubscribesTo("ScanRouteSubmitJobs", typeof(EventHandler<ScanRouteJobEventArgs>))]
        private void OnSubmitJobs(object sender, ScanRouteJobEventArgs e)
        {
            // On a bad-syntax or no-truck reply the job statuses are left unchanged; each check
            // shows its own alert, and the vehicle check is skipped when the syntax check already
            // failed.
            if (InvalidResponse(e) || InvalidVehicle(e))
            {
                RefreshButtons();
                SetBusy(false);
                return;
            }

            Logger.Information("Scan route -- received ScanRouteSubmitJobs event");

            bool hasValidJobs = false;
            jobs.ForEach(job =>
            {
                // Each job is reset first so a job with no entry in the reply does not keep its
                // earlier status or text.
                job.Status = default(RoutingStatus);
                job.Desc = "";
                if (e.ScanIdResults.ContainsKey(job.JobKey))
                {
                    string desc = e.ScanIdResults[job.JobKey].Desc;
                    // Order matters: CheckFound takes null or empty text as Validated, so the
                    // regex checks never receive null. Text matching none of the checks keeps the
                    // reset status and is shown raw in Desc.
                    if (!(CheckFound(job, desc) || CheckNotFound(job, desc) || CheckAssigned(job, desc)))
                    {
                        Logger.Error($"Scan route -- Unexpected status for job '{job.JobKey}': {desc}");
                        job.Desc = desc;
                    }
                }
                else
                {
                    Logger.Error($"Scan route -- No status for job '{job.JobKey}'");
                }
                if (job.Status == RoutingStatus.Validated)
                    hasValidJobs = true;
                SaveJob(job);
            });
            OnPropertyChanged(nameof(Items));
            ResetItems(true);
            RefreshButtons();

            // A validation reply only clears busy so the user can review; a submit reply with at
            // least one Validated job publishes the route request, and one with none warns and
            // stays on the page.
            if (e.IsValidationResp)
                SetBusy(false);
            else if (hasValidJobs)
                PublishRequestRoute();
            else
            {
                Logger.Warning("Scan route -- no valid jobs after submit");
                SetBusy(false);
                new AlertDialog {Message = "ScanRoute_NoValidJobs"}.Show();
            }
        }

        private bool InvalidResponse(ScanRouteJobEventArgs e)
        {
            // Shows its own alert, so the caller only needs the returned flag.
            bool invalid = e.ResponseCode == Result.INVALID_MESSAGE_SYNTAX;
            if (invalid)
                new AlertDialog {Message = "ScanRoute_InvalidResponse"}.Show();
            return invalid;
        }

        private bool InvalidVehicle(ScanRouteJobEventArgs e)
        {
            // The alert's OK reopens vehicle selection with the same callback, so the user picks
            // again and the confirm-and-submit step repeats.
            bool invalid = e.ResponseCode == Result.RES_ERROR_NO_TRUCK_IN_SCAN_ROUTE;
            if (invalid)
            {
                new AlertDialog
                {
                    Message = "ScanRoute_InvalidVehicle",
                    MessageData = e.VehicleId,
                    OnOk = async () => await SelectVehicle(OnVehicleSelected)
                }.Show();
            }
            return invalid;
        }

        private bool CheckFound(Job job, string desc)
        {
            // Empty reply text means the server reported no problem for this job.
            if (string.IsNullOrEmpty(desc))
            {
                job.Status = RoutingStatus.Validated;
                return true;
            }
            return false;
        }

        readonly static Regex notFoundRegEx = new Regex("Order not found");
        private bool CheckNotFound(Job job, string desc)
        {
            // Matches the phrase anywhere in the text, not only at its start.
            Match match = notFoundRegEx.Match(desc);
            if (match.Success)
                job.Status = RoutingStatus.NOT_FOUND;
            return match.Success;
        }

        // Examples:
        //   Order already assigned to Route 775276, Truck 7, Driver 157103160
        //   Order already assigned to Driver
        //   Order already assigned to Route 582622, Driver
        readonly static Regex assignedRegEx = new Regex(@"Order already assigned to (Route ([^,]*), (Truck ([^,]*), )?Driver (.*))?");
        /// <summary>
        /// Any text containing the assigned phrase marks the job ASSIGNED; the optional groups only
        /// fill the description. For the first example above, group 2 is "775276", group 4 is "7"
        /// and group 5 the driver number, so ScanRoute_Assigned gets route, driver, truck. For
        /// "Order already assigned to Driver" the outer group does not match, route and driver fall
        /// back to the localized unknown text and truck is null, so ScanRoute_AssignedNoVehicle is
        /// used.
        /// </summary>
        private bool CheckAssigned(Job job, string desc)
        {
            Match match = assignedRegEx.Match(desc);
            if (match.Success)
            {
                job.Status = RoutingStatus.ASSIGNED;
                if (match.Groups.Count >= 6)
                {
                    string route = GetMatchGroup(match, 2, "Common_Unknown");
                    string truck = GetMatchGroup(match, 4);
                    string driver = GetMatchGroup(match, 5, "Common_Unknown");

                    if (truck == null)
                    {
                        job.Desc = Localization.Format("ScanRoute_AssignedNoVehicle", route, driver);
                    }
                    else
                    {
                        job.Desc = Localization.Format("ScanRoute_Assigned", route, driver, truck);
                    }
                }
                else
                {
                    Logger.Warning($"Scan route -- Unexpected assigned status for job '{job.JobKey}': {desc}");
                }
            }
            return match.Success;
        }

        /// <summary>
        /// Returns null for a group index beyond the pattern; an empty or unmatched group gives the
        /// localized unknownRsc text, or null when none is passed. Truck has no fallback, so its
        /// null tells CheckAssigned that no vehicle was given.
        /// </summary>
        private string GetMatchGroup(Match match, int groupIndex, string unknownRsc = null)
        {
            string result = null;
            if (match.Groups.Count >= groupIndex + 1)
            {
                result = match.Groups[groupIndex].Value;
                if (String.IsNullOrEmpty(result))
                {
                    result = unknownRsc == null ? null : Localization.GetString(unknownRsc, false);
                }
            }
            return result;
        }

        private void ConfirmRequestRoute(string vehicleId)
        {
            // Any job that is not Validated switches to the warning text; OK submits the whole
            // jobs list, not only the validated ones, with the chosen vehicle.
            bool hasDriverDecline = jobs.Any(j => j.Status != RoutingStatus.Validated);

            new YesNoDialog
            {
                Message = hasDriverDecline ? "ScanRoute_ConfirmJobsWarn" : "ScanRoute_ConfirmJobs",
                OnOk = () => ScanRouteService.SubmitJobs(vehicleId, jobs)
            }.Show();
        }

        public void PublishRequestRoute()
        {
            // Publishes the submit event when no route is in service, otherwise the update event,
            // then leaves the page without awaiting the pop.
            Container.Resolve<IEventUtil>().PublishEvent(this, !Routing.IsRouteInService ? RouteSubmitRequestEvent : RouteSubmitUpdateRequestEvent);
            Navigation.PopAsync();
        }

        /// <summary>
        /// Callback handed to the vehicle page; it only records the next step in OnAppearingAction,
        /// so confirmation waits until that action is invoked.
        /// </summary>
        private void OnVehicleSelected(string vehicleId)
        {
            // Give the vehicle page time to transition and then ask to confirm.
            OnAppearingAction = () =>
            {
                // Busy is cleared before the delay so the page is usable when the confirmation
                // dialog opens.
                SetBusy(false);
                Timer.OneShot(250, () => ConfirmRequestRoute(vehicleId));
            };
        }

        internal void OnValidateClicked()
        {
            // Busy stays on until OnSubmitJobs handles the reply.
            SetBusy(true);
            ScanRouteService.ValidateJobs(jobs);
        }

        internal async void OnDoneClicked()
        {
            // Done goes through vehicle selection first; submission happens only after the
            // confirmation opened from OnVehicleSelected.
            await SelectVehicle(OnVehicleSelected);
        }

        /// <summary>
        /// Returns whether a confirmation was shown: true for a non-empty list on a non-final stop.
        /// Confirming resets the stored stop through ScanRouteService and leaves the page.
        /// </summary>
        internal bool OnCancelClicked()
        {
            bool hasItems = Items.Any() && !dummyStop.HasFinalStatus;
            if (hasItems)
            {
                new ConfirmationDialog
                {
                    Message = "ScanRoute_CancelPrompt",
                    OnOk = () =>
                    {
                        ScanRouteService.ResetDummyStop();
                        Navigation.PopAsyncOnMainThread();
                    }
                }.Show();
            }
            return hasItems;
        }

        internal void OnAddClicked()
        {
            new BarcodeInputDialog
            {
                Title = "ScanRoute_AddJob",
                OnOk = scanIds =>
                {
                    // Each scanned id toggles its row: a barcode already listed asks to remove
                    // that row, a new one is added, and empty ids are skipped.
                    scanIds.ForEach(scanId =>
                    {
                        if (!String.IsNullOrEmpty(scanId))
                        {
                            var model = Items.FirstOrDefault(tm => ((tm as ScanRouteJobTierModel).Key.Equals(scanId))) as ScanRouteJobTierModel;
                            if (model != null)
                            {
                                RemoveJobs(new List<ScanRouteJobTierModel> { model });
                            }
                            else
                            {
                                AddJob(scanId);
                            }
                        }
                    });
                }
            }.Show();
        }

        internal void OnDeleteClicked()
        {
            if (Items == null)
            {
                return;
            }
            // Deletes every checked row, with one confirmation per job.
            List<ScanRouteJobTierModel> itemsToDelete = Items.CheckedEntries.Cast<ScanRouteJobTierModel>().ToList();
            RemoveJobs(itemsToDelete);
        }

        private void CreateOrLoadDummyStop()
        {
            dummyStop = ScanRouteService.GetDummyStop();
            jobs = dummyStop.Jobs;
        }

        /// <summary>
        /// Delete acts on all checked rows, or on the swiped row when none are checked; moves act
        /// only on the swiped row, and other action types are ignored.
        /// </summary>
        public override void ActionButtonClick(string tierId, int actionType)
        {
            if (Items == null)
            {
                return;
            }
            var model = Items.GetById(tierId) as ScanRouteJobTierModel;
            if (model == null)
            {
                return;
            }

            var itemsToDelete = Items.CheckedEntries.Cast<ScanRouteJobTierModel>().ToList();

            if (!itemsToDelete.Any())
            {
                itemsToDelete.Add(model);
            }

            switch ((ButtonActionType)actionType)
            {
                case ButtonActionType.DELETE:
                    RemoveJobs(itemsToDelete);
                    break;
                case ButtonActionType.MOVE_DOWN:
                    MoveJobDown(model);
                    break;
                case ButtonActionType.MOVE_UP:
                    MoveJobUp(model);
                    break;
            }
        }

        public override void OnTierSelected(string tierId, bool selected)
        {
            Items.GetById(tierId).IsSelected = selected;

            RefreshButtons();
            OnListEntryCheckUpdate();
        }
        #endregion

        /// <summary>
        /// Loads dummyStop only the first time, then adds a row for each job whose Id is not
        /// already in the manager, so repeated calls add only new jobs.
        /// </summary>
        public override void LoadItems(TierModelCollectionManager tmcMgr)
        {
            tmcMgr.OwnerInfo = GetType().Name;
            if (dummyStop == null)
            {
                CreateOrLoadDummyStop();
            }

            if (dummyStop.IsFinalDepot && dummyStop.HasFinalStatus)
            {
                // update the local status if job completed on the server, as local job status is not synchronized
                dummyStop.Status = RoutingStatus.PENDING;
            }

            var list = new List<ScanRouteJobTierModel>();

            jobs.ForEach(job =>
            {
                if (!tmcMgr.Contains(job.Id))
                {
                    var model = CreateJobTierModel(job);
                    SetActionButtonCollection(model);
                    list.Add(model);
                }
            });

            if (list.Any())
            {
                tmcMgr.AddRange(list, false);
            }
            OnPropertyChanged(nameof(Items));
            RefreshButtons();
        }

        #region Action Items

        internal void SwipeToActionItem(string id, ClickEventArgs.SwipeDirection direction, Action callback)
        {
            Items.ClearCheckedItems();
        }

        /// <summary>
        /// The barcode serves as id, name and key. Sequence = Items.Count appends the job at the
        /// end, e.g. with 3 rows it gets 3, which keeps Sequence equal to the row index.
        /// </summary>
        internal void AddJob(string barcode)
        {
            if (!AddJobVisible)
            {
                return;
            }

            Job job = new Job
            {
                JobId = barcode,
                JobName = barcode,
                JobKey = barcode,
                Status = RoutingStatus.PENDING,
                Sequence = Items.Count,
            };
            job.SetDependencies(dummyStop);
            jobs.Add(job);
            SaveJob(job);
            ResetItems(true);
        }

        private async Task SelectVehicle(Action<string> onSuccess)
        {
            await Navigation.PushAsync(VehicleScanPage.Resolve(Container, onSuccess));
        }

        /// <summary>
        /// An empty selection does nothing; otherwise the rows become a fresh list of tier ids that
        /// the other overload consumes.
        /// </summary>
        internal void RemoveJobs(List<ScanRouteJobTierModel> items)
        {
            if (!items.Any())
            {
                return;
            }
            RemoveJobs(items.Select(it => it.TierId).ToList());
        }

        /// <summary>
        /// Works through the ids one dialog at a time. It takes the first id, and both OK and
        /// Cancel recurse on the rest, so each job gets its own prompt and the chain ends when the
        /// list is empty. Nothing is removed once the stop has a final status.
        /// </summary>
        private void RemoveJobs(List<string> tierIds)
        {
            if(dummyStop.HasFinalStatus)
            {
                return;
            }
            if (!tierIds.Any())
            {
                return;
            }
            var job = (Items.GetById(tierIds.First()) as ScanRouteJobTierModel).Job;
            tierIds.RemoveAt(0);

            // perform actual delete
            var dialog = new YesNoDialog
            {
                Message = Localization.Format("ScanRoute_RemoveJob", job.JobName),
                OnOk = () =>
                {
                    jobs.Remove(job);
                    Routing.RemoveJobs(new List<Job> { job });
                    // Renumbering from 0 restores Sequence equal to the index; e.g. removing the
                    // middle of sequences 0, 1, 2 leaves 0, 1.
                    int seq = 0;
                    jobs.ForEach(i => i.Sequence = seq++);
                    ResetItems(true);
                    RemoveJobs(tierIds);
                },
                OnCancel = () =>
                {
                    RemoveJobs(tierIds);
                }
            };
            dialog.Show();
        }
        #endregion

        #region Utility

        /// <summary>
        /// Rows build their swipe buttons on demand through this callback, so the buttons follow
        /// the row's current position.
        /// </summary>
        private void SetActionButtonCollection(ScanRouteJobTierModel model)
        {
            model.SwipeButtonListBuilder = BuildSwipeButtonList;
        }

        #endregion

        public override void SelectAllItems(bool isSelectAll)
        {
            // Selection changes which buttons show, so the refresh follows the base selection.
            base.SelectAllItems(isSelectAll);
            RefreshButtons();
        }

        /// <summary>
        /// Delete is always present; move up is left out for Sequence 0 and move down for the last
        /// row. With 3 rows, the middle row gets all three buttons and the first row gets delete
        /// and move down.
        /// </summary>
        private ActionButtonCollection BuildSwipeButtonList(SwipeListTierBase tmb)
        {
            var job = (tmb as ScanRouteJobTierModel).Job;

            var actionButtonCollection = new ActionButtonCollection();
            actionButtonCollection.AddButtonAction(ButtonActionType.DELETE);

            if (job.Sequence > 0)
            {
                actionButtonCollection.AddButtonAction(ButtonActionType.MOVE_UP);
            }
            if (job.Sequence < Items.Count - 1)
            {
                actionButtonCollection.AddButtonAction(ButtonActionType.MOVE_DOWN);
            }

            return actionButtonCollection;
        }

        /// <summary>
        /// Factory for row models; a subclass can override it to supply its own
        /// ScanRouteJobTierModel.
        /// </summary>
        protected virtual ScanRouteJobTierModel CreateJobTierModel(Job job)
        {
            return new ScanRouteJobTierModel(job);
        }
    }



}
