/*
 * Drives the stop list page: it reacts to route, auto-status and final-depot events from the event
 * broker by reloading the list and raising property-changed notifications for the page's bound
 * visibility, info-bar and progress values. Most handlers return early unless IsCurrentPage is
 * true, so a hidden page ignores those events. Route is resolved from the container on every
 * access rather than held, and helper utilities are created lazily and cached in private fields.
 * Progress, ProgressBarText and ProgressIsVisible together form the progress bar state. Tick
 * events fill that state, and StopProgressBar clears it on the main thread. The stop filter is
 * static, so every instance shares it.
 */
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Core.Extensions;

using MobileLink.Core.Ui.Enums;
using Ralbebex.Mobile.UiControls.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.UiControls.Utilities;
using System.Threading.Tasks;
using Acr.Settings;
using Ralbebex.Mobile.SummaryForms;
using Ralbebex.Mobile.Routing.Payments;
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Dvir;
using GARVEVEX.Foundation.Ui.Controls;
using Ralbebex.Mobile.Ui.Services;
using System.Threading.Tasks;
using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.FieldData.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class StopListViewModel : ListViewModelBase
    {
        /// <summary>
        /// Backing fields for the lazily created helpers. Each one is filled on the first read of
        /// its matching property and reused after that.
        /// </summary>
        private AddStopUtil _addStopUtil;
        private StopUtil _stopUtil;
        private RouteUtil _routeUtil;
        private GroupStopsUtil _groupStopsUtil;
        private ItemStatusUtil _itemStatusUtil;
        private XrsHelper _xrsHelper;

        /// <summary>
        /// Progress bar state for the info area. Every setter below raises its notifications even
        /// when the value is unchanged.
        /// </summary>
        private double _progress;
        private string _progressBarText;
        private bool _progressIsVisible;
        /// <summary>
        /// Set while OnAutoComplete awaits a completion, so any further AutoCompleteStop events are
        /// dropped until that completion finishes.
        /// </summary>
        private bool isAutoCompleting;
        /// <summary>
        /// Set once the multi-geofence selection popup has been shown. OnMultiGeofenceAutoArrive
        /// then does not show the popup again.
        /// </summary>
        private bool dialogShown;
        /// <summary>
        /// True between the first final-depot tick and the final-depot end event. RouteChanged
        /// reads it to decide whether to cancel the countdown.
        /// </summary>
        private bool autoCompleteFinalDepotInProgress;
        private bool isTripStarting;
        /// <summary>
        /// Static, so the chosen filter is shared across instances and survives this view model
        /// being recreated. Null means no filter has been chosen yet, and CurrentStopFilter then
        /// fills in a default on first read.
        /// </summary>
        private static StopMenuFilter? _currentStopFilter;

        /// <summary>
        /// Injected by Unity when the container builds up this instance, so it is null on an
        /// instance that was never built up.
        /// </summary>
        [Unity.Dependency]
        public IGeosenseService Geosense
        {
            get;
            set;
        }

        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        [Unity.Dependency]
        public IOdometerService OdometerService { get; set; }

        [Unity.Dependency]
        public IFieldDataUiService FieldDataService { get; set; }

        /// <summary>
        /// Read by StartTripVisible and AddStopVisible. Setting it raises no notification, so
        /// callers must refresh bindings themselves, for example through UpdateBindings.
        /// </summary>
        public bool IsResequenceMode { get; set; }

        /// <summary>
        /// Taken from a pending route update event and read by ShowRouteUpdateDialog. It is reset
        /// only on the non-2020 path.
        /// </summary>
        public bool UpdateRequiredOnDepot { get; set; }

        [SubscribesTo("StopSequenceUpdate")]
        public void OnStopSequenceUpdate(object sender, EventArgs e)
        {
            if (!IsCurrentPage)
            {
                return;
            }

            // LoadCartVisible is notified before the full reload, because a resequence can change
            // whether the cart applies.
            OnPropertyChanged("LoadCartVisible");

            ResetItems(true);
        }

        [SubscribesTo("RouteUpdated")]
        public void OnRouteUpdate(object sender, EventArgs e)
        {
            if (!IsCurrentPage)
            {
                return;
            }

            // The event name is passed along only so it appears in the log line.
            RouteUpdateComplete("RouteUpdated");
        }

        [SubscribesTo("RouteUpdateAlert")]
        public void OnRouteUpdateAlert(object sender, EventArgs e)
        {
            // Unlike the other route handlers, this one shows the alert even when the page is not
            // current.
            var dialog = new AlertDialog();
            dialog.Message = "StopList_UpdateAlert";
            dialog.Show();
        }

        [SubscribesTo("RouteUpdateRequest")]
        public void RouteSubmitUpdateRequestEvent(object sender, EventArgs e)
        {
            // Nothing is requested here. When a trip is in progress, the request is stored as
            // OnAppearingAction and left for whatever invokes that action. With no route or no
            // trip in progress, nothing is stored.
            var route = Resolver.Resolve<IRoute>();

            if (route != null && route.IsTripInProgress)
            {
                OnAppearingAction = RequestRouteUpdate;
            }
        }

        protected void RequestRouteUpdate()
        {
            // Builds a new RouteUtil on every call instead of using the cached RouteUtil property.
            var routeUtil = new RouteUtil(Container);
            routeUtil.RequestRouteUpdate(this);
        }

        /// <summary>
        /// BuildUp injects the container's dependencies into the new instance before it is cached.
        /// </summary>
        protected AddStopUtil AddStopUtil { get { return _addStopUtil ?? (_addStopUtil = Container.BuildUp<AddStopUtil>(new AddStopUtil())); } }

        /// <summary>
        /// The scan control is hidden for this list in every state.
        /// </summary>
        public override bool ScanIsVisible
        {
            get { return false; }
        }

        private void RouteUpdateComplete(string eventName)
        {
            Logger.Information(GetType().FullName + " Route updated - received " + eventName);

            // The time is stamped before the refresh, so the InfoLabelLeft notification raised
            // through RouteChanged and UpdateBindings shows the last-updated time.
            Route.LastUpdateAppliedTime = DateTime.Now;

            // The refresh is queued on the UI thread. Any exception from it is logged and
            // swallowed there, so it never reaches the dispatcher.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    RouteChanged();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "StopList exception");
                }
            });
        }

        [SubscribesTo("RouteUpdatePending", typeof(EventHandler<RouteUpdatePendingEventArgs>))]
        public void OnRouteUpdatePendingEvent(object sender, RouteUpdatePendingEventArgs e)
        {
            // The dialog is skipped while the stop details page is open, even when this page
            // counts as current.
            if (IsCurrentPage && !IsOnStopDetailsPage)
            {
                UpdateRequiredOnDepot = e.ApplyUpdateOnDepot;
                ShowRouteUpdateDialog();
            }
        }

        public async Task ShowRouteUpdateDialog()
        {
            // A null route or null selected stop counts as no update in progress, so the dialog
            // logic still runs in that case.
            if (!(Route?.SelectedStop?.StatusUpdateInProgress ?? false))
            {
                IRouteUpdateManager rum = Resolver.Resolve<IRouteUpdateManager>();

                if (rum.HasUpdate)
                {
                    // The depot flag is captured before the await, because the property may change
                    // while extraction runs.
                    bool atDepot = UpdateRequiredOnDepot;

                    if (Config.Is2020Mode)
                    {
                        // In 2020 mode, the pending-dialog action is registered to run after a
                        // discard instead of extracting updates here.
                        Action checkUpdateAction = RouteUpdateUiManager.ShowDialogIfPending(this);
                        rum.AddPostDiscardAction(checkUpdateAction);
                    }
                    else
                    {
                        IRoute route = Route;
                        // Each list item is mapped to its Stop. Items that are not StopTierModel
                        // become null entries, so the sequence keeps the same length and order as
                        // Items.
                        IEnumerable<Stop> geoStops = Items.Select(s => s as StopTierModel).Select(st => st == null ? null : st.Stop);
                        RouteUpdateUtil ru = Container.BuildUp(new RouteUpdateUtil());

                        await ru.StartExtractingRouteUpdates(this, atDepot, route, geoStops);

                        // The flag is cleared only after extraction has finished. On the 2020 path
                        // it keeps its value.
                        UpdateRequiredOnDepot = false;
                    }
                }
            }
        }

        [SubscribesTo("RouteUpdateApplied")]
        public void OnRouteUpdateAppliedEvent(object sender, EventArgs e)
        {
            if (IsCurrentPage)
            {
                RouteUpdateComplete("RouteUpdateApplied");

                // The busy state is cleared after the refresh has been queued, not after it has
                // run.
                SetBusy(false);

                if (Config.FieldEncryptEnabled)
                {
                    // The null-conditional call skips the step when no encryption service is
                    // registered.
                    Resolver.Resolve<IFieldEncryptionService>()?.WaitingForDecryption();
                }
            }
        }

        internal async Task OpenLoadCartList()
        {
            await Resolver.Resolve<LoadCartUtil>().StartLoadingCart();
        }

        public Action OnAppearingAction { get; set; }

        /// <summary>
        /// Resolved from the container on every read and never cached.
        /// </summary>
        public FieldDataUtil FDUtil => Resolver.Resolve<FieldDataUtil>();

        /// <summary>
        /// Yields null when the registered communicator is not that concrete class.
        /// </summary>
        private Ralbebex.Mobile.Communication.Services.Communicator communicationService => Resolver.Resolve<Ralbebex.Mobile.Communication.Interfaces.ICommunicator>() as Ralbebex.Mobile.Communication.Services.Communicator;

        /// <summary>
        /// Not cached, so it always reflects the route currently registered in the container, and
        /// each access resolves it again.
        /// </summary>
        public IRoute Route
        {
            get { return Resolver.Resolve<IRoute>(); }
        }

        /// <summary>
        /// StopUtil comes from the container, while RouteUtil, GroupStopsUtil, ItemStatusUtil and
        /// XrsHelper are constructed here and cached.
        /// </summary>
        protected StopUtil StopUtil { get { return _stopUtil ?? (_stopUtil = Resolver.Resolve<StopUtil>()); } }
        protected RouteUtil RouteUtil { get { return _routeUtil ?? (_routeUtil = new RouteUtil(Container)); } }
        protected GroupStopsUtil GroupStopsUtil { get { return _groupStopsUtil ?? (_groupStopsUtil = new GroupStopsUtil()); } }
        protected ItemStatusUtil ItemStatusUtil { get { return _itemStatusUtil ?? (_itemStatusUtil = new ItemStatusUtil(Container)); } }
        protected XrsHelper XrsHelper { get { return _xrsHelper ?? (_xrsHelper = Container.BuildUp(new XrsHelper())); } }

        protected void RouteChanged()
        {
            // The update brings stops the list does not hold yet, so the list is loaded again.
            ResetItems(true);

            UpdateBindings();

            OnPropertyChanged("Items");

            // Only while final-depot auto-complete is running: if the refreshed trip shows its
            // last stop as COMPLETE, the geosense countdown is cancelled and the progress bar is
            // hidden.
            if (autoCompleteFinalDepotInProgress && Route.ServicedTrip.Stops.Count > 0)
            {
                Stop lastStop = Route.ServicedTrip.Stops.LastOrDefault();

                if (lastStop != null)
                {
                    // The last stop is looked up again by Id, and its Status is then checked on
                    // the stop found.
                    var find = Route.ServicedTrip.Stops.FirstOrDefault(s => s.Id == lastStop.Id);
                    if (find != null && find.Status == RoutingStatus.COMPLETE)
                    {
                        Geosense.CancelAutoCompleteFinalDepot();
                        StopProgressBar();
                    }
                }
            }
        }

        public void UpdateBindings()
        {
            bool anyOnRoute = false;

            OnPropertyChanged("StartTripVisible");
            OnPropertyChanged("AddStopVisible");

            // The first StopTierModel that is a selected departure stop. Finding one only causes
            // an extra StatusIconIsVisible notification.
            var anySelected =
                Items.Select(s => s as StopTierModel)
                .FirstOrDefault(s => s != null && s.Stop.StopType == StopTypes.Departure && s.IsSelected);

            if (anySelected != null)
            {
                OnPropertyChanged("StatusIconIsVisible");
            }

            // anyOnRoute becomes true when any departure stop in the serviced trip is OnRoute. The
            // scan runs only when StopsInService is non-null.
            if (Route.StopsInService != null)
            {
                foreach (Stop stop in Route.ServicedTrip.Stops)
                {
                    if (stop.StopType == StopTypes.Departure &&
                        stop.Status == RoutingStatus.OnRoute)
                    {
                        anyOnRoute = true;
                    }
                }
            }

            if (Route.SelectedStop != null)
            {
                // After the trip starts with the start depot selected, the status icon and
                // select-all notifications fire only if some departure is already on route.
                if (Route.IsTripStarted && Route.SelectedStop.StopType == StopTypes.STARTDEPOT)
                {
                    if (anyOnRoute)
                    {
                        OnPropertyChanged("StatusIconIsVisible");
                        OnPropertyChanged("SelectAllCustomerGeoStopsVisible");
                    }
                }
                else
                {
                    if (Route.SelectedStop.CanVoidStatus)
                    {
                        OnPropertyChanged("StatusIconIsVisible");
                    }
                    else
                    {
                        // Without void capability, the icon notification fires for the four active
                        // statuses only.
                        switch (Route.SelectedStop.Status)
                        {
                            case RoutingStatus.OnRoute:
                            case RoutingStatus.ARRIVE:
                            case RoutingStatus.InYard:
                            case RoutingStatus.OnLightActivity:
                                OnPropertyChanged("StatusIconIsVisible");
                                break;
                            default:
                                // Don't need to do anything
                                break;
                        }
                    }

                    // Select-all is notified only when the selected geo stop groups more than one
                    // customer stop, for example two customer stops sharing one geofence.
                    List<Stop> stopsInGeo = StopUtil.GetCustomerStopsInGeoStop(Route.SelectedStop);
                    if (stopsInGeo != null && stopsInGeo.Count > 1)
                    {
                        OnPropertyChanged("SelectAllCustomerGeoStopsVisible");
                    }
                }
            }
            else
            {
                // With no stop selected, both notifications are raised.
                OnPropertyChanged("StatusIconIsVisible");
                OnPropertyChanged("SelectAllCustomerGeoStopsVisible");
            }

            OnPropertyChanged("GroupStopsVisible");
            OnPropertyChanged("JobListVisible");

            OnPropertyChanged("InfoLabelLeft");
            OnPropertyChanged("InfoLabelRight");
            OnPropertyChanged("InfoBackColor");

            OnPropertyChanged("TripNotStarted");
            OnPropertyChanged("EndTripVisible");

            OnPropertyChanged("DrillDownVisible");
            OnPropertyChanged("LoadCartVisible");
            OnPropertyChanged("StatusIconIsVisible");
            OnPropertyChanged("RouteIsDelayed");

            // Resequence bindings and the list-entry check run last, after every other
            // notification has been raised.
            UpdateResequenceModeBindings();

            OnListEntryCheckUpdate();
        }

        public bool EndingTrip { get; private set; }

        public void FinishingTrip()
        {
            // The flag is set before the busy overlay appears, so anything reading EndingTrip
            // during the overlay sees true.
            EndingTrip = true;

            SetBusy(true, Localization.GetString("RouteDetail_EndingTrip"));
        }

        private SsoAuthExpiredUtil SsoAuthExpiredUtil { get; set; }

        public override void StartTimers()
        {
            // Calls the base StopTimers, not this class's override, so the SSO timer is not
            // stopped at this point.
            base.StopTimers();

            base.StartTimers();

            if (Config.SsoEnabled)
            {
                // The SSO util is created once and reused. Its expiry callback returns to the
                // dashboard without animation.
                if (SsoAuthExpiredUtil == null)
                {
                    SsoAuthExpiredUtil = new SsoAuthExpiredUtil();
                }

                SsoAuthExpiredUtil.StartTimer(
                    () => Resolver.Resolve<IPageNavigation>().ReturnToPage<DashboardView>(animated: false));
            }
        }

        public override void StopTimers()
        {
            // The null-conditional call covers the case where SSO timers were never started.
            SsoAuthExpiredUtil?.StopTimer();

            base.StopTimers();
        }

        /// <summary>
        /// Start Trip is hidden during resequencing even when the trip has not started.
        /// </summary>
        public bool StartTripVisible =>
            IsResequenceMode == false &&
            TripNotStarted;

        public bool TripNotStarted => Route.IsTripStarted == false;

        public override int GetListRowHeight()
        {
            // Row height comes from the five configured optional cell lines.
            return LayoutHelper.GetListRowHeightForOptionalRows(
                Config.StopCellLine1,
                Config.StopCellLine2,
                Config.StopCellLine3,
                Config.StopCellLine4,
                Config.StopCellLine5);
        }

        public string InfoLabelLeft
        {
            get
            {
                string left;

                // The branches are checked in order: trip not started, a valid last-update time,
                // one new stop, several new stops, and otherwise the trip start time. Example: a
                // started trip with no valid update time and NewStopCount of 3 gives the
                // ReceivedNewStops text formatted with 3.
                if (TripNotStarted)
                {
                    left = Localization.GetString("Common_TripNotStarted");
                }
                else if (Route.LastUpdateAppliedTime.IsValidDateTime())
                {
                    left =
                        Localization.FormatTime(
                            Route.LastUpdateAppliedTime,
                            "Common_TripLastUpdatedTime");
                }
                else if (NewStopCount == 1)
                {
                    left = Localization.GetString("StopListView_ReceivedNewStop");
                }
                else if (NewStopCount > 1)
                {
                    left = Localization.Format("StopListView_ReceivedNewStops", NewStopCount);
                }
                else
                {
                    left =
                        Localization.FormatTime(
                            Route.RouteStartedTime,
                            "Common_TripStartTime");
                }

                // In a dual app, route and center info is appended after " - ".
                if (Resolver.Resolve<IPlatformSpecificService>().IsDualApp())
                {
                    return left + " - " + GetRouteAndCenterInfo();
                }

                return left;
            }
        }

        public string InfoLabelRight
        {
            get
            {
                // Trip counts are computed for the serviced trip with the current localization.
                return StopUtil.GetTripCountInfo(Route.ServicedTrip, Localization);
            }
        }

        public bool RouteIsDelayed
        {
            get { return Route.IsDelayed; }
        }

        public double Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        public string ProgressBarText
        {
            get { return _progressBarText; }
            set
            {
                _progressBarText = value;
                OnPropertyChanged("ProgressBarText");
            }
        }

        public bool ProgressIsVisible
        {
            get { return _progressIsVisible; }
            set
            {
                _progressIsVisible = value;
                // The dependent properties InfoPadding, InfoBackColor and InfoLabelsVisible are
                // notified as well, because each derives from this flag.
                OnPropertyChanged("InfoPadding");
                OnPropertyChanged("InfoBackColor");
                OnPropertyChanged("ProgressIsVisible");
                OnPropertyChanged("InfoLabelsVisible");
            }
        }

        public bool InfoLabelsVisible
        {
            get { return !ProgressIsVisible; }
        }

        public Thickness InfoPadding
        {
            get
            {
                // Padding is 0 while the progress bar is shown and 5 otherwise.
                return ProgressIsVisible ? new Thickness(0, 0) : new Thickness(5, 5);
            }
        }

        public Color TimeLabelColor
        {
            get { return Color.Black; }
        }

        public Color TimeBackgroundColor
        {
            get { return Color.White; }
        }

        public Color InfoBackColor
        {
            get
            {
                // The toolbar color is used during progress. Otherwise the alert background is
                // used when NewStopCount is above 0, and the normal info bar color when it is not.
                return ProgressIsVisible
                           ? App.GetToolbarBackgroundColor()
                           : App.GetResourceColor(NewStopCount > 0 ? "StatusAlertBackgroundColor" : "InfoBarBackgroundColor");
            }
        }

        [SubscribesTo("AutoStatusTick", typeof(EventHandler<AutoStatusTickEventArgs>))]
        public void OnAutoStatusTick(object sender, AutoStatusTickEventArgs e)
        {
            if (!IsCurrentPage)
            {
                return;
            }

            Progress = e.Progress;
            // The event's message is used as the format key, with the remaining time as its
            // argument.
            ProgressBarText = Localization.Format(e.Message, e.RemainingTime);

            // The visibility setter runs only on the first tick, which avoids repeating the four
            // notifications on every tick.
            if (!ProgressIsVisible)
            {
                ProgressIsVisible = true;
            }

            if (e.StopsChanged)
            {
                ResetList();
            }
        }

        [SubscribesTo("AutoStatusStart", typeof(EventHandler<AutoStatusStartEventArgs>))]
        public void OnAutoStatusStart(object sender, AutoStatusStartEventArgs e)
        {
            if (!IsCurrentPage)
            {
                return;
            }

            ResetList();
        }

        [SubscribesTo("AutoArriveEnd", typeof(EventHandler<AutoStatusEndEventArgs>))]
        public void OnAutoStatusEnd(object sender, AutoStatusEndEventArgs e)
        {
            // Subscribed to AutoArriveEnd. It is not gated on IsCurrentPage, so the bar is reset
            // and the list reloaded even while another page shows.
            StopProgressBar();

            ResetList();

            var find = Navigation.FindPage<StopListPage>();

            // When a StopListPage exists in navigation, the info-area notifications are raised
            // again.
            if (find != null)
            {
                ForceProgressBarChange();
            }
        }

        private void ForceProgressBarChange()
        {
            // Queued on the UI thread after StopProgressBar's reset, re-raising the four info-area
            // notifications through ForceOnPropertyChanged.
            Device.BeginInvokeOnMainThread(() =>
            {
                ForceOnPropertyChanged("InfoPadding");
                ForceOnPropertyChanged("InfoBackColor");
                ForceOnPropertyChanged("ProgressIsVisible");
                ForceOnPropertyChanged("InfoLabelsVisible");
            });
        }

        private void StopProgressBar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The reset runs on the UI thread. Clearing ProgressIsVisible also restores the
                // info labels.
                Progress = 0;
                ProgressIsVisible = false;
            });
        }

        [SubscribesTo("AutoCompleteStop", typeof(EventHandler<AutoCompleteStopEventArgs>))]
        public async void OnAutoComplete(object sender, AutoCompleteStopEventArgs e)
        {
            if (!IsCurrentPage || isAutoCompleting)
            {
                return;
            }

            if (e.StopsToComplete.Any())
            {
                isAutoCompleting = true;
                var multiTierModels = new List<StopTierModel>();
                StopTierModel selectCandidate = null;

                foreach (var stop in e.StopsToComplete)
                {
                    // Each stop is looked up in UnfilteredItems, so stops hidden by the current
                    // filter are still found. Stops with no list model are skipped.
                    var listTierModel = UnfilteredItems.GetById(stop.Id) as StopTierModel;

                    if (listTierModel != null)
                    {
                        multiTierModels.Add(listTierModel);

                        // The first model found becomes the selected master. Example: three stops,
                        // two of them found, gives the first found as master and both passed as a
                        // group. With one found, null is passed instead of a list.
                        if (selectCandidate == null)
                        {
                            // just take the first one as the master to select
                            selectCandidate = SetSelectedStopByTierId(listTierModel.TierId);
                        }
                    }
                }

                if (selectCandidate != null)
                {
                    await OnComplete(selectCandidate, multiTierModels.Count > 1 ? multiTierModels : null, true);
                }

                // Cleared after the awaited completion, so later AutoCompleteStop events are
                // accepted again.
                isAutoCompleting = false;
            }
        }

        [SubscribesTo("AutoArriveMultiGeofence", typeof(EventHandler<AutoCompleteStopEventArgs>))]
        public void OnMultiGeofenceAutoArrive(object sender, AutoCompleteStopEventArgs e)
        {
            // The popup lists each candidate by address and stop name. Cancel does nothing.
            var candidates = e.StopsToComplete;

            var dialog = new PopupListDialog { Title = "Geosense_SelectStop" };
            dialog.OnCancel = () =>
            {
            };

            candidates.ForEach(stop => dialog.Add(new PopupListDialogItem(stop.Address, stop.StopName)
            {
                OnClick =
                    () =>
                    {
                        // Matches against Items rather than UnfilteredItems, so a candidate hidden
                        // by the filter completes nothing.
                        var listItem = Items.Select(s => s as StopTierModel).FirstOrDefault(m => m != null && m.Stop != null && m.Stop.Id == stop.Id);

                        if (listItem != null)
                        {
                            OnComplete(listItem, null, true);
                        }
                    }
            }));

            // The popup shows only if it has entries, the page is current and it has not been
            // shown before.
            if (dialog.Any && !dialogShown && IsCurrentPage)
            {
                dialog.Show();
                dialogShown = true;
            }
        }

        [SubscribesTo("AutoCompleteFinalDepoStart")]
        public void OnFinalDepotAutoCompleteStart(object sender, EventArgs e)
        {
        }

        [SubscribesTo("AutoCompleteFinalDepoTick", typeof(EventHandler<AutoCompleteFinalDepotTickEventArgs>))]
        public void OnFinalDepotAutoCompleteTick(object sender, AutoCompleteFinalDepotTickEventArgs e)
        {
            // The flag is set before the page check, so RouteChanged still sees it when ticks
            // arrive while another page is current.
            if (!autoCompleteFinalDepotInProgress)
            {
                autoCompleteFinalDepotInProgress = true;
            }

            if (!IsCurrentPage)
            {
                return;
            }

            Progress = e.Progress;
            ProgressBarText = Localization.Format("StopDetail_AutoCompleteFinalStart", e.RemainingTime);

            if (!ProgressIsVisible)
            {
                ProgressIsVisible = true;
            }
        }

        [SubscribesTo("AutoCompleteFinalDepoEnd", typeof(EventHandler<AutoCompleteFinalDepotEndEventArgs>))]
        public void OnFinalDepotAutoCompleteEnd(object sender, AutoCompleteFinalDepotEndEventArgs e)
        {
            // Cleared before the page check, so it ends even when this page is hidden.
            autoCompleteFinalDepotInProgress = false;

            if (!IsCurrentPage)
            {
                return;
            }

            StopProgressBar();

            if (e.Success)
            {
                var toast = new Toast("StopDetail_FinalDepotAutoComplete");
                toast.Show();

                // The final depot is marked complete before the post-trip safety check. Its
                // callback ends the trip and, if the page is still current, pops to the root.
                Routing.SetCompleteForStop(Route.ServicedTrip.FinalDepot, false, true);

                RouteUtil.CheckForPostTripSafetyCheck(Route, () =>
                {
                    RouteUtil.EndTrip(Routing, Resolver.Resolve<IRoute>());

                    if (IsCurrentPage)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Navigation.PopToRootAsync();
                        });
                    }
                });
            }
        }

        public StopMenuFilter CurrentStopFilter
        {
            get
            {
                // The default is chosen on first read: Customer for merchandisers and AllStops
                // otherwise.
                if (_currentStopFilter == null)
                {
                    _currentStopFilter = Config.IsMerchandiser ? StopMenuFilter.Customer : StopMenuFilter.AllStops;
                }

                return _currentStopFilter.Value;
            }

            set
            {
                // Compared against the nullable field, so the first assignment made before any
                // read always reloads. Assigning the current value does nothing.
                if (value != _currentStopFilter)
                {
                    _currentStopFilter = value;
                    ResetItems();
                }
            }
        }

        public bool AddStopVisible
        {
            get
            {
                // Hidden during resequencing. Otherwise it needs at least one of the three add
                // options enabled and AllowAddOrRevisitStop to allow it.
                if (!IsResequenceMode)
                {
                    var addStopCondition =
                        Config.AdHocDepotEnabled ||
                        Config.EnableAddDriverActivity ||
                        Config.EnableAddUnplannedStop;

                    if (addStopCondition == true)
                    {
                        return AllowAddOrRevisitStop();
                    }
                }

                return false;
            }
        }
    }
}
