/*
 * Drives the dashboard shown while a route sits at an ad-hoc depot stop. It builds up to five list
 * buttons (arrive reconcile, update route, add route, depart reconcile or confirm load, resume
 * route), each with an Update closure that recomputes its enabled state and detail text from
 * counters kept on this view model. LoadData resolves the route and stop, builds the buttons when
 * Items is empty, refreshes the counters and then republishes only the enabled buttons into Items.
 * Route-update and comm-message events refresh the sync time, the counts and the shadow stop, but
 * only while this page is current. Resume route completes the stop after a confirmation dialog,
 * runs depart post-processing, restarts polling and pops the page. The shadow stop is a
 * depart-typed clone of the stop whose pending items and pallets drive depart reconcile.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.Collections;
using Ralbebex.Mobile.Core.Enums;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AdHocDepotDashboardViewModel : MlxViewModel
    {
        /// <summary>
        /// Holds every button that was created, whatever its enabled state. Items is rebuilt from
        /// this list and shows only the enabled buttons.
        /// </summary>
        private List<XListTierModel> ButtonList = new List<XListTierModel>();
        /// <summary>
        /// Route template keys captured when the buttons are built. The add-route detail text shows
        /// them, and HasAddedRoutes compares their count with a fresh list.
        /// </summary>
        private List<string> ActiveRoutes;

        private XListTierModelCollection _items = new XListTierModelCollection();
        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        [Unity.Dependency]
        public IReconcileService ReconcileService { get; set; }

        [Unity.Dependency]
        public IPollService PollService { get; set; }

        [Unity.Dependency]
        public IDriverOptionsService DriverOptionsService { get; set; }

        public string TitleRscId
        {
            get { return "AdHocDepotDashboard_Title"; }
        }

        public string InfoLabelLeft
        {
            get
            {
                // Route stays null until the first LoadData, so both labels bind as empty text
                // before then.
                if (Route == null)
                {
                    return "";
                }

                return Localization.FormatTime(Route.RouteStartedTime, "Common_TripStartTime", false, false);
            }
        }

        public string InfoLabelRight
        {
            get
            {
                if (Route == null)
                {
                    return "";
                }

                return StopUtil.GetTripCountInfo(Route.ServicedTrip, Localization);
            }
        }

        /// <summary>
        /// Route and Stop are captured on the first LoadData. Later loads push Stop back into
        /// Route.SelectedStop, because item-list pages switch SelectedStop to the shadow stop or to
        /// a restored stop.
        /// </summary>
        private IRoute Route { get; set; }

        private Stop Stop { get; set; }

        private int NewStopCount { get; set; }

        /// <summary>
        /// Pending items on the shadow stop. It is 0 when there is no shadow stop.
        /// </summary>
        private int DepartReconcileItemCount { get; set; }

        private int DepartReconcilePalletCount { get; set; }

        /// <summary>
        /// Set only inside LoadData's build block, before CreateButtons runs, because
        /// CreateArriveReconcileButton reads it.
        /// </summary>
        private bool CanReceive { get; set; }

        StopUtil _stopUtil;
        /// <summary>
        /// Resolved lazily on first use and then reused.
        /// </summary>
        private StopUtil StopUtil
        {
            get
            {
                if (_stopUtil == null)
                {
                    _stopUtil = Resolver.Resolve<StopUtil>();
                }

                return _stopUtil;
            }
        }

        public XListTierModelCollection Items
        {
            get { return _items; }

            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        public void LoadData()
        {
            SetBusyEx(true);

            // On the first load, the stop is taken from the route. On later loads, the stop kept
            // here is reselected, so pages pushed from this dashboard start from it again.
            if (Route == null)
            {
                Route = Resolver.Resolve<IRoute>();
                Stop = Route.SelectedStop;
            }
            else
            {
                Route.SelectedStop = Stop;
            }

            // Items is empty until buttons have been built. Polling stops here and is restarted in
            // AdHocDepotComplete.
            if (Items.Count == 0)
            {
                PollService.StopPolling();

                // If receiving is enabled and receiving is configured for this vehicle,
                // check stop for invoking reconcileToBegin rules.
                //
                CanReceive = Config.AdHocDepotArriveEnabled && DriverOptionsService.GetDriverOptions().CanReceive;
                // The reconcile-begin rules are checked only for a stop that has not yet been
                // arrive reconciled.
                if (CanReceive && !Stop.IsArriveReconciled)
                {
                    ReconcileService.CheckStop(Stop);
                }

                // There is no Arrive Reconcile Begin FD to
                // reset the Created status, so mark all stops as reconciled
                // when depart reconcile is enabled and there is no shadow stop.
                //
                if (Config.AdHocDepotDepartEnabled && Stop.ShadowStop == null)
                {
                    MarkAllStopsAsDepartReconciled();
                }

                ActiveRoutes = DriverOptionsService.GetDriverOptions().RouteTemplateKeys;

                CreateButtons();
            }

            // The counters must be refreshed before UpdateButtons, because the button closures
            // read them.
            UpdateNewStopCount();
            UpdateDepartReconcileItemCount();
            UpdateDepartReconcilePalletCount();
            UpdateButtons();

            SetBusy(false);
        }

        /// <summary>
        /// Only stops that are not yet flagged are changed and saved, so repeat calls write
        /// nothing.
        /// </summary>
        private void MarkAllStopsAsDepartReconciled()
        {
            Route.ForEachStop(stop =>
            {
                if (!stop.IsDepartReconciled)
                {
                    stop.IsDepartReconciled = true;
                    Routing.SaveStop(stop);
                }
            });
        }

        /// <summary>
        /// The order of these calls is the order in which the buttons appear in Items.
        /// </summary>
        private void CreateButtons()
        {
            CreateArriveReconcileButton();
            CreateUpdateRouteButton();
            CreateAddRouteButton();
            CreateDepartReconcileButton();
            CreateResumeRouteButton();
            UpdateDashboard();
        }

        /// <summary>
        /// The checks run in order start, final, intermediate. A stop flagged as more than one kind
        /// gets the first match.
        /// </summary>
        private string GetStopIcon()
        {
            if (Stop.IsStartDepot)
                return "Depot_start.png";

            if (Stop.IsFinalDepot)
                return "Depot_end.png";

            if (Stop.IsIntermediateDepot)
                return "Depot_recharge.png";

            return "Stop.png";
        }

        private void CreateArriveReconcileButton()
        {
            // If Receiving isn't configured for this vehicle, Arrive Reconcile is not allowed.
            if (CanReceive)
            {
                XListTierModel listItem = new XListTierModel()
                {
                    Image = GetStopIcon(),
                    Text = "AdHocDepotDashboard_ArriveReconcileLabel",
                    OnItemSelected = OnStartArriveReconcile,
                };

                // A reconciled stop disables the button. Otherwise the button is enabled only for
                // a nonzero count: for example, 3 job items plus 2 pallet surrogates gives 5,
                // which enables it and shows 5.
                listItem.Update = () =>
                {
                    if (Stop.IsArriveReconciled)
                    {
                        listItem.IsEnabled = false;
                        listItem.DetailText = "";
                    }
                    else
                    {
                        int arriveReconcileCount = GetArriveReconcileCount();

                        listItem.IsEnabled = arriveReconcileCount > 0;
                        listItem.DetailText = Localization.Format("AdHocDepotDashboard_ArriveReconcileSubLabel", arriveReconcileCount);
                    }
                };

                ButtonList.Add(listItem);
            }
        }

        private void CreateUpdateRouteButton()
        {
            XListTierModel listItem = new XListTierModel()
            {
                Image = "Revisit.png",
                Text = "AdHocDepotDashboard_UpdateRouteLabel",
                OnItemSelected = StartRouteSync,
            };

            listItem.Update = () =>
            {
                listItem.DetailText = Localization.FormatTime(Stop.LastSyncTime, "AdHocDepotDashboard_UpdateRouteSubLabel", false, false);
            };

            ButtonList.Add(listItem);
        }

        private void CreateAddRouteButton()
        {
            // The button is created only when add route is enabled for the depot and route entry
            // is not disabled.
            if (Config.AdHocDepotAddRouteEnabled && (Config.RouteEntryOption != RouteEntryOption.Disabled))
            {
                XListTierModel listItem = new XListTierModel()
                {
                    Image = "FD_Add.png",
                    Text = "AdHocDepotDashboard_AddRouteLabel",
                    OnItemSelected = OnAddRoute,
                };

                listItem.Update = () =>
                 {
                     string routes = Localization.FormatList(ActiveRoutes);
                     listItem.DetailText = Localization.Format("AdHocDepotDashboard_AddRouteSubLabel", routes);
                 };

                ButtonList.Add(listItem);
            }
        }

        /// <summary>
        /// True only when the confirm-load time is valid, is not earlier than the stop's arrival
        /// and, if a route was added, is later than that add. Example: arrived 10:00, confirmed
        /// 10:30, route added 10:45 gives false, so the load must be confirmed again.
        /// </summary>
        private bool LoadIsConfirmed
        {
            get
            {
                if (!Route.ConfirmLoadTime.IsValidDateTime())
                {
                    return false;
                }

                if (Route.ConfirmLoadTime < Stop.ArrivedTime)
                {
                    return false;
                }

                if (!Route.LastRouteAddTime.IsValidDateTime())
                {
                    return true;
                }

                return Route.ConfirmLoadTime > Route.LastRouteAddTime;
            }
        }

        /// <summary>
        /// With confirm load enabled, resuming depends only on LoadIsConfirmed. Otherwise it is
        /// allowed when depart reconcile is off or no depart items are pending; pallets are not
        /// counted here.
        /// </summary>
        private bool OkToResumeRoute
        {
            get
            {
                if (Config.ConfirmLoad.IsEnabled())
                {
                    return LoadIsConfirmed;
                }

                return !Config.AdHocDepotDepartEnabled || (DepartReconcileItemCount == 0);
            }
        }

        /// <summary>
        /// Confirm load takes precedence over depart reconcile. With neither configured, no button
        /// is added.
        /// </summary>
        private void CreateDepartReconcileButton()
        {
            XListTierModel listItem = null;

            if (Config.ConfirmLoad.IsEnabled())
            {
                listItem = new XListTierModel()
                {
                    Image = GetStopIcon(),
                    Text = "ConfirmLoad_Title",
                    OnItemSelected = OnStartConfirmLoad,
                };

                listItem.Update = () =>
                {
                    listItem.IsEnabled = !LoadIsConfirmed;
                    // The confirm-load variant shows the new-stop count and the pending depart
                    // item count through the resume-route sub label.
                    listItem.DetailText = Localization.Format("AdHocDepotDashboard_ResumeRouteSubLabel", NewStopCount, DepartReconcileItemCount);
                };
            }
            else if (Config.AdHocDepotDepartEnabled)
            {
                listItem = new XListTierModel()
                {
                    Image = GetStopIcon(),
                    Text = "AdHocDepotDashboard_DepartReconcileLabel",
                    OnItemSelected = OnStartDepartReconcile,
                    IsEnabled = false,
                };

                listItem.Update = () =>
                {
                    // Items and pallets are summed: 2 pending items and 1 pending pallet give 3,
                    // which enables the button and shows 3.
                    listItem.IsEnabled = ((DepartReconcileItemCount + DepartReconcilePalletCount) != 0);
                    listItem.DetailText = Localization.Format("AdHocDepotDashboard_DepartReconcileSubLabel", NewStopCount, (DepartReconcileItemCount + DepartReconcilePalletCount));
                };
            }

            if (listItem != null)
            {
                ButtonList.Add(listItem);
            }
        }

        /// <summary>
        /// Makes sure a shadow stop exists and is checked before the confirm-load page opens. Busy
        /// is set here but not cleared in this method.
        /// </summary>
        private async Task OnStartConfirmLoad()
        {
            SetBusy(true);

            if (Stop.ShadowStop == null)
            {
                // UpdateShadowStop also refreshes the depart counts from the new shadow stop.
                UpdateShadowStop();
            }

            ConfirmLoadPage confirmLoadPage = Resolver.Resolve<ConfirmLoadPage>();
            confirmLoadPage.IsAdHocDepot = true;
            await Navigation.PushAsync(confirmLoadPage);
        }

        private void CreateResumeRouteButton()
        {
            XListTierModel listItem = new XListTierModel()
            {
                Image = "Truck.png",
                Text = "AdHocDepotDashboard_ResumeRouteLabel",
                OnItemSelected = OnResumeRoute,
                IsEnabled = false,
            };

            listItem.Update = () =>
            {
                listItem.IsEnabled = OkToResumeRoute;
                listItem.DetailText = Localization.Format("AdHocDepotDashboard_ResumeRouteSubLabel", NewStopCount);
            };

            ButtonList.Add(listItem);
        }

        /// <summary>
        /// Reruns every closure, then raises change notifications for the info labels and rebuilds
        /// Items from the new enabled states.
        /// </summary>
        private void UpdateButtons()
        {
            ButtonList.ForEach(button => { button.Update(); });

            OnPropertyChanged("InfoLabelLeft");
            OnPropertyChanged("InfoLabelRight");
            UpdateDashboard();
        }

        private void UpdateDashboard()
        {
            // Notifications stay blocked while Items is cleared and refilled. AddIfEnabled skips
            // any disabled button.
            Items.BlockNotification = true;
            Items.Clear();
            ButtonList.ForEach(button => { Items.AddIfEnabled(button); });
            Items.BlockNotification = false;
        }

        /// <summary>
        /// Sums ItemCount over the stop's jobs and adds one per pallet surrogate. A null surrogate
        /// list counts as 0.
        /// </summary>
        private int GetArriveReconcileCount()
        {
            int count = 0;

            Stop.ForEachJob(job => count += job.ItemCount);
            
            if (Stop.PalletSurrogates != null)
            {
                count += Stop.PalletSurrogates.Count;
            }

            return count;
        }

        /// <summary>
        /// Counts customer stops on the whole route that are still in Created status.
        /// </summary>
        private void UpdateNewStopCount()
        {
            NewStopCount = 0;
            Route.ForEachStop(stop =>
            {
                if (stop.IsCustomerStop && (stop.Status == RoutingStatus.Created))
                {
                    NewStopCount++;
                }
            });
        }

        private async Task OnStartArriveReconcile()
        {
            // OnStartArriveReconcile is called before AdHocDepotItemListViewModel is created, so set
            // the selected stop here for the FieldData framework.
            //
            Route.SelectedStop = Stop;

            FieldDataUtil fieldDataUtil = Resolver.Resolve<FieldDataUtil>();

            // Shows the "Receive-Begin" field data for the stop. DoArriveReconcile is passed as
            // the action that continues into the item list.
            await fieldDataUtil.ShowFoodModeStopFD(Stop, "Receive-Begin", () => DoArriveReconcile(), null);
        }

        private void DoArriveReconcile()
        {
            // The start time is stamped only once, so reopening arrive reconcile keeps the first
            // start time.
            if (!Stop.ArriveReconcileStartTime.IsValidDateTime())
            {
                Stop.ArriveReconcileStartTime = DateTime.Now;
                Routing.SaveStop(Stop);
            }

            // If the item list is cancelled and the stop restored, the restored instance replaces
            // Stop, and the next LoadData selects it.
            LaunchItemListPage(ReconcileType.Arrive, (restoredStop) => { Stop = restoredStop; });
        }

        /// <summary>
        /// Depart reconcile works on the shadow stop. The parent's start time is stamped once, and
        /// SelectedStop switches to the shadow stop; the item list's CloseStop switches it back.
        /// </summary>
        private async Task OnStartDepartReconcile()
        {
            if (Stop.ShadowStop != null)
            {
                if (!Stop.DepartReconcileStartTime.IsValidDateTime())
                {
                    Stop.DepartReconcileStartTime = DateTime.Now;
                    Routing.SaveStop(Stop);
                }

                Route.SelectedStop = Stop.ShadowStop;
                LaunchItemListPage(ReconcileType.Depart);
            }
            else
            {
                Logger.Error($"Attempted ad-hoc depart reconcile with null shadow stop");
            }
        }

        /// <summary>
        /// The view model is constructed by hand, so BuildUp injects its dependencies. It then
        /// reaches the page through the "viewModel" constructor parameter override. The push is not
        /// awaited.
        /// </summary>
        private void LaunchItemListPage(ReconcileType reconcileType, Action<Stop> onCancel = null)
        {
            AdHocDepotItemListViewModel itemListVM = Container.BuildUp(new AdHocDepotItemListViewModel(reconcileType));
            itemListVM.OnCancel = onCancel;

            ItemListPage itemListPage = Container.Resolve<ItemListPage>(
                new ParameterOverride("viewModel", itemListVM));

            Navigation.PushAsync(itemListPage);
        }
 
        /// <summary>
        /// The busy state set here is cleared when OnMessage or OnRouteUpdate handles the poll
        /// result.
        /// </summary>
        public async Task StartRouteSync()
        {
            SetBusyEx(true, "Dashboard_Updating");

            // Start the poll in a background task so that the stop record is loaded with the
            // current instance rather than a new one.  The route is only refreshed in memory
            // when an update is received, and this causes addtl stops to be created by mistake.
            //
            await Task.Run(() =>
            {
                Routing.StartManualPoll("AdHocDepotRouteUpdate");
            });
        }

        /// <summary>
        /// Set by OnAddRoute and consumed once by HasAddedRoutes.
        /// </summary>
        protected bool AddRouteInProgress { get; set; }

        private async Task OnAddRoute()
        {
            AddRouteInProgress = true;
            RouteUtil routeUtil = new RouteUtil(Container);
            await routeUtil.Check2020AddRouteEntryOption();
        }

        /// <summary>
        /// One-shot check after an add-route attempt, which detects a change only by count. For
        /// example, 2 keys before and 3 after stamps and saves LastRouteAddTime and returns true.
        /// That stamp makes LoadIsConfirmed false until the load is confirmed again.
        /// </summary>
        public bool HasAddedRoutes()
        {
            if (AddRouteInProgress)
            {
                AddRouteInProgress = false;
                List<string> newRoutes = DriverOptionsService.GetDriverOptions().RouteTemplateKeys;
                if (newRoutes.Count != ActiveRoutes.Count)
                {
                    Route.LastRouteAddTime = DateTime.Now;
                    // SaveRoute takes the concrete Route type, so a route of another IRoute type
                    // is passed as null.
                    Routing.SaveRoute(Route as Ralbebex.Mobile.Routing.Model.Models.Route);
                    ActiveRoutes = newRoutes;
                    return true;
                }
            }

            return false;
        }

        private async Task OnResumeRoute()
        {
            var dialog = new ConfirmationDialog();
            dialog.Title = TitleRscId;
            dialog.Message = GetResumeRouteMessage();
            // On OK the stop is completed first, and AdHocDepotComplete runs as its continuation.
            dialog.OnOk = async () => await StopUtil.SetComplete(Stop, () => AdHocDepotComplete());
            dialog.Show();
        }

        /// <summary>
        /// If a route was added after the last sync, or the stop was never synced, the message asks
        /// to verify the added route. Otherwise, a stop that was never synced gets the no-update
        /// warning. In any other case, the plain resume message is used.
        /// </summary>
        private string GetResumeRouteMessage()
        {
            bool lastSyncTimeValid = Stop.LastSyncTime.IsValidDateTime();

            if (Route.LastRouteAddTime.IsValidDateTime())
            {
                if (!lastSyncTimeValid || (Stop.LastSyncTime < Route.LastRouteAddTime))
                {
                    return "AdHocDepotDashboard_AddRouteResumeRouteVerify";
                }
            }
            else if (!lastSyncTimeValid)
            {
                return "AdHocDepotDashboard_NoUpdateResumeRouteVerify";
            }

            return "AdHocDepotDashboard_ResumeRouteVerify";
        }

        protected void AdHocDepotComplete()
        {
            // Polling is restarted here because LoadData stopped it when the buttons were built.
            ReconcileService.DepartReconcilePostProcessing();
            PollService.StartPolling();
            Navigation.PopAsync();
        }

        private void ShowAlert(string msg, Action onOk = null)
        {
            var dialog = new AlertDialog();
            dialog.Title = TitleRscId;
            dialog.Message = msg;
            dialog.OnOk = onOk;
            dialog.Show();
        }

        private void UpdateShadowStop()
        {
            // The shadow stop is created once: a shallow clone linked back by ShadowStopParentId,
            // typed Depart and saved. CheckStop and the count refresh run on every call.
            if (Stop.ShadowStop == null)
            {
                Stop.ShadowStop = Stop.ShallowCloneStop();
                Stop.ShadowStop.ShadowStopParentId = Stop.Id;
                Stop.ShadowStop.ReconcileType = ReconcileType.Depart;
                Routing.SaveStop(Stop.ShadowStop);
            }

            ReconcileService.CheckStop(Stop.ShadowStop);
            UpdateDepartReconcileItemCount();
            UpdateDepartReconcilePalletCount();
        }

        private void UpdateDepartReconcileItemCount()
        {
            int count = 0;

            // With no shadow stop the count resets to 0. Only items whose status is pending are
            // counted.
            if (Stop.ShadowStop != null)
            {
                Stop.ShadowStop.ForEachItem(item =>
                {
                    if (item.Status.IsPending())
                    {
                        count++;
                    }
                });
            }

            DepartReconcileItemCount = count;
        }

        private void UpdateDepartReconcilePalletCount()
        {
            // Pallets are counted only when a shadow stop with a surrogate list exists; in every
            // other case the count is reset to 0.
            if (Stop.ShadowStop?.PalletSurrogates != null)
            {
                int palletCount = 0;

                foreach (var pallet in Stop.ShadowStop.PalletSurrogates)
                {
                    if (pallet.Status.IsPending())
                    {
                        palletCount++;
                    }
                }

                DepartReconcilePalletCount = palletCount;
            }
            else
            {
                DepartReconcilePalletCount = 0;
            }
        }

        [SimpleEventBroker.SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            // Events arriving while another page is on top are ignored, so this dashboard does not
            // change state behind it.
            if (!IsCurrentPage)
            {
                return;
            }

            // Only route-request responses without a route are handled here: the sync time is
            // stamped, busy is cleared and the driver is told there are no new stops.
            if ((e != null) && (e.Command == Commands.RouteRequest))
            {
                // If a route wasn't returned, go ahead and update the time.
                //
                var route = Routing.GetRouteFromResponse(e.ResponseBody);
                if (route == null)
                {
                    UpdateLastSyncTime();
                    UpdateButtons();
                    SetBusy(false);
                    ShowAlert("AdHocDepotDashboard_UpdateCompleteNoNewStops");
                }
            }
        }

        [SimpleEventBroker.SubscribesTo("RouteUpdated")]
        public void OnRouteUpdate(object sender, EventArgs e)
        {
            if (!IsCurrentPage)
            {
                return;
            }

            // The sync time and new-stop count are refreshed before the shadow stop is updated.
            // UpdateButtons then reads all the fresh counters.
            UpdateLastSyncTime();
            UpdateNewStopCount();
            UpdateShadowStop();
            UpdateButtons();
            SetBusy(false);
        }

        protected void UpdateLastSyncTime()
        {
            // The local current time is saved on the stop, and GetResumeRouteMessage compares it
            // with the route-add time.
            Stop.LastSyncTime = DateTime.Now;
            Routing.SaveStop(Stop);
        }

        [SimpleEventBroker.SubscribesTo("AppThemeChanged")]
        public void OnAppThemeChanged(object sender, EventArgs e)
        {
            // Refreshes the background of every created button, including hidden disabled ones.
            ButtonList?.ForEach(item => item.UpdateBackground());
        }

        /// <summary>
        /// Builds the options menu: vehicle change, current routes and demo-mode entries, in that
        /// order.
        /// </summary>
        public PopupListDialog CreateToolbarDialog()
        {
            var dialog = new PopupListDialog();
            dialog.Title = "AdHocDepotDashboard_OptionMenuTitle";

            ConfigUtil configUtil = new ConfigUtil(Container);
            configUtil.AddVehicleChangeOption(dialog, true);
            CurrentRoutesDialog.AddToolbarOption(dialog);
            AddDemoModeOptions(dialog);

            return dialog;
        }
    }
}
