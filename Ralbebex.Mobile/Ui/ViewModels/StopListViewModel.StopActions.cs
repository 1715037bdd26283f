/*
 * Handles the stop list's actions: starting, completing, pausing, skipping and delaying stops,
 * plus the end-of-trip and end-of-day flows. Before acting, many handlers go through
 * DismissLoadCartPrompt or DismissLoadCartAfterButtonActionAndContinue, which may ask the driver
 * to dismiss the load cart group and run the follow-up only when no prompt applies or the driver
 * says Yes. The work itself goes to StopUtil, RouteUtil and services from Resolver, with callbacks
 * that refresh the list through ResetItems, OnPropertyChanged or OnStopUpdateDone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core.Interfaces;
using MobileLink.Core.Ui.Enums;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class StopListViewModel : ListViewModelBase
    {
        /// <summary>
        /// Runs onDone at once unless this is not an auto-complete and a 2020-mode cart group
        /// exists whose StopReferenceId equals this stop's StopRecordId. In that case it asks on
        /// the main thread; onDone runs only after Yes has dismissed the group, and No ends the
        /// action.
        /// </summary>
        public async Task DismissLoadCartPrompt(bool isAutoComplete, StopTierModel stm, Func<Task> onDone)
        {
            var lcUtil = Resolver.Resolve<LoadCartUtil>();
            if (isAutoComplete || !Config.Is2020Mode || !lcUtil.IsGroupCreated ||
                lcUtil.GroupDetails.StopReferenceId != stm.Stop.StopRecordId)
            {
                await onDone();
                return;
            }

            // Any way type other than Pick reads as Delivery in the prompt.
            var title = stm.Stop.WayType == WayType.Pick ? "Pickup" : "Delivery";
            var msg = $"Would you like to dismiss your cart group from this {title} stop?";
            await WebExtensions.InvokeOnMainThreadAsync(async () =>
            {
                bool result = await UserDialogs.Instance.ConfirmAsync(new ConfirmConfig()
                {
                    Title = "Dismiss Cart Group",
                    Message = msg,
                    OkText = LocalizationService.Instance["Yes"], 
                    CancelText = LocalizationService.Instance["No"]
                });

                if (result)
                {
                    lcUtil.DismissGroup();
                    OnPropertyChanged("LoadCartVisible");
                    ResetItems();
                    await onDone();
                }
            });
        }

        /// <summary>
        /// advanceToNextPendingStop is passed as isAutoComplete, so advancing never shows the cart
        /// prompt. When advancing, the pending stops after stm are gathered for
        /// OnStopUpdateBeginStop; otherwise that list stays null.
        /// </summary>
        public async Task BeginStop(StopTierModel stm, bool advanceToNextPendingStop)
        {
            // The returned task is not awaited, so BeginStop can finish before the dialog and the
            // callback do.
            DismissLoadCartPrompt(advanceToNextPendingStop, stm, async () =>
            {
                await SilentLoadDvirs();

                var bus = Resolver.Resolve<IBreakService>();
                await bus.BeginBreak();

                List<Stop> enrouteToStop = null;
                if (advanceToNextPendingStop)
                {
                    var stl = GetStopList();
                    var stmIndex = stl.IndexOf(stm);
                    if (stmIndex > -1)
                    {
                        if (stl.Count > stmIndex)
                        {
                            stl = stl.Skip(stmIndex).ToList();
                        }

                        //Auto-loop Start through any remaining pending stops
                        if (Route.CaptureEnrouteStatus || Route.Stops[0].Id == stm.Stop.Id)
                        {
                            stl.Remove(stm);
                            var stopTiers = stl.Where(s => s.Stop.Status == StopStatus.Pending).ToList();
                            if (stopTiers.Any())
                            {
                                var currentEnrouteId = stm.Stop.Id;
                                // stm marks the end of the list. The loop stops at stm's Id, or at
                                // the first stop that is not pending, which can only be stm
                                // because the rest were already filtered to Pending.
                                stopTiers.Add(stm);
                                enrouteToStop = new List<Stop>();
                                foreach (var pendingStm in stopTiers)
                                {
                                    if (pendingStm.Stop.Status == StopStatus.Pending)
                                    {
                                        if (currentEnrouteId == pendingStm.Stop.Id) break;

                                        enrouteToStop.Add(pendingStm.Stop);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                OnStopUpdateBeginStop(stm, enrouteToStop);
            });
        }
        
        /// <summary>
        /// After the group is built, the filter switches to UnloadCart and the items are reset so
        /// the list shows it.
        /// </summary>
        public async Task CreateCartGroup(List<StopTierModel> stms)
        {
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_UNLOAD_CART);
            await CreateCartGroup(Resolver.Resolve<UnloadCartUtil>(), stms);
            CurrentStopFilter = StopMenuFilter.UnloadCart;
            ResetItems();
            OnPropertyChanged("StatusIconIsVisible");
        }

        /// <summary>
        /// The first callback dismisses a load cart group when the route's first stop is a shipper,
        /// then runs onDone. The second callback passes the route's start depot to
        /// StopUtil.OnNotOperable.
        /// </summary>
        public async void DoDvirLoadPrompt(Func<Task> onDone)
        {
            var dvirUtil = Resolver.Resolve<DVIRStartOfDayUtil>();

            await dvirUtil.DoLoadDvirPrompt(Route, false, async () =>
            {
                var lcUtil = Resolver.Resolve<LoadCartUtil>();
                if (lcUtil.IsGroupCreated && Route.Stops.First().IsShipper)
                {
                    lcUtil.DismissGroup();
                    OnPropertyChanged("LoadCartVisible");
                    ResetItems();
                }

                await onDone();
            },
            async () => { await StopUtil.OnNotOperable(Route.StartDepot); });
        }

        /// <summary>
        /// Both end-trip branches end with OnStopUpdateDone, and only the first reloads the route's
        /// DVIRs before that. The cart callback returns at once, without waiting for the end-trip
        /// dialog.
        /// </summary>
        public async void DismissLoadCartAndEndTrip(StopTierModel stm, bool isAutoComplete)
        {
            DismissLoadCartPrompt(isAutoComplete, stm, () =>
            {
                StopUtil.DoEndTripPrompt(async () =>
                {
                    await SilentLoadDvirs(Route);
                    OnStopUpdateDone(stm);
                }, () =>
                {
                    OnStopUpdateDone(stm);
                });
                return Task.CompletedTask;
            });
        }
        
        /// <summary>
        /// The prompt shows only for a depot stop in 2020 mode with a group, on MarkStopComplete,
        /// or on ENROUTE while en route capture is off. Show is not awaited, so onDone runs later
        /// on Yes and never on No. In every other case onDone is awaited directly.
        /// </summary>
        public async Task DismissLoadCartAfterButtonActionAndContinue(ItemTierModel im, Stop stop, ButtonActionType action, Func<Task> onDone)
        {
            var lcUtil = Resolver.Resolve<LoadCartUtil>();
            if (Config.Is2020Mode && lcUtil.IsGroupCreated && stop.IsDepot &&
                (action == ButtonActionType.MarkStopComplete ||
                 (action == ButtonActionType.ENROUTE && !Config.CaptureEnrouteStatus)))
            {
                new YesNoDialog()
                {
                    Message = "LoadCart_DismissGroupPrompt",
                    OnYes = async () =>
                    {
                        lcUtil.DismissGroup();
                        OnPropertyChanged("LoadCartVisible");
                        ResetItems();
                        await onDone();
                    }
                }.Show();
            }
            else
            {
                await onDone();
            }
        }

        public async Task ShowAllItemsToBeDelivered()
        {
            await Navigation.LaunchPageOnMainThreadAsync<ItemListPage>();
        }


        public Action<Stop> BeginItemLevelStop { get; set; }

        public async void StartDepotComplete(StopTierModel stm)
        {
            await StopUtil.SetComplete(Route.ServicedTrip.StartDepot, () => Navigation.ReturnToPage<StopListPage>());
        }

        /// <summary>
        /// When final depot reconciliation is required, the item list page opens in place of
        /// OnStopUpdateDone.
        /// </summary>
        public async void EndOfDayComplete(StopTierModel stm)
        {
            await StopUtil.ShowEndOfDayPaymentReceiptScreen(stm.Stop, () =>
            {
                if (Config.FinalDepotReconciliationRequired)
                {
                    Navigation.LaunchPageOnMainThread<ItemListPage>();
                    return;
                }

                OnStopUpdateDone(stm);
            }, ResetItems);
        }

        /// <summary>
        /// A StopId of 0 means the unload cart info is not built yet. It is then built from the
        /// route stop whose Id matches the record id looked up from stm's EditSequence, or from
        /// stm.Stop if no stop matches.
        /// </summary>
        public async void EndTripComplete(StopTierModel stm)
        {
            var lcUtil = Resolver.Resolve<LoadCartUtil>();
            var unloadCartUtil = Resolver.Resolve<UnloadCartUtil>();

            if (unloadCartUtil.UnLoadCarInfo.StopId == 0)
            {
                var id = Resolver.Resolve<IRoutingService>().GetStopRecordId(stm.Stop.EditSequence);
                var activeStop = Route.Stops.FirstOrDefault(x => x.Id == id) ?? stm.Stop;
                unloadCartUtil.UnLoadCarInfo.BuildUnCarInfo(activeStop);
            }

            bool hasVsolDays = Resolver.Resolve<IVehicleStatusUtil>().HasVehicleStatus;

            // A 2020-mode cart group with ControlId above zero always leads to the payment screen.
            // Otherwise, vehicle status data skips that screen and finishes the stop update.
            if (Config.Is2020Mode && lcUtil.CartGroupInfo.ControlId > 0)
            {
                ShowEndOfDayPaymentScreen(stm, false);
            }
            else
            {
                if (hasVsolDays)
                {
                    OnStopUpdateDone(stm);
                }
                else
                {
                    ShowEndOfDayPaymentScreen(stm, false);
                }
            }
        }

        public void EndTripEOML(StopTierModel stm)
        {
            EndTripComplete(stm);
        }
        /// <summary>
        /// After completion it pops the details page if that page is showing, or else finishes the
        /// stop update. Either way it then raises EndTripVisible.
        /// </summary>
        public async Task ShowEndOfDayPaymentScreen(StopTierModel stm, bool isAutoComplete)
        {
            Resolver.Resolve<IPlatformSpecificService>().DisableAnimationsTemporary();

            await StopUtil.SetComplete(stm.Stop, async () =>
            {
                if (IsOnStopDetailsPage)
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    if (stm != null)
                    {
                        OnStopUpdateDone(stm);
                    }
                }

                OnPropertyChanged("EndTripVisible");
            },
            null,
            ResetItems,
            isAutoComplete);
        }

        public Func<Task> OnPause { get; set; }
        public async void PauseStart(StopTierModel stm)
        {
            var service = Resolver.Resolve<IGeosenseService>();
            await StopUtil.BeginPause(stm.Stop, () =>
            {
                service.PauseProgressTimer();
            });
        }
        /// <summary>
        /// Auto en route is cancelled and then allowed again for pending stops before the pause
        /// ends. Passing false in the callback resumes the progress timer.
        /// </summary>
        public async void PauseComplete(StopTierModel stm)
        {
            var service = Resolver.Resolve<IGeosenseService>();
            service.CancelAutoEnroute(null);
            service.AllowAutoEnroutePendingStops();
            await StopUtil.EndPause(stm.Stop, () =>
            {
                service.PauseProgressTimer(false);
            });
        }

        public Func<Task> OnSkipStop { get; set; }
        /// <summary>
        /// The setBusy argument lets StopUtil set IsBusy during the skip.
        /// </summary>
        public async void SkipButtonPressed(StopTierModel stm)
        {
            await StopUtil.OnSkipStop(stm.Stop, () =>
            {
                OnPropertyChanged("stm");
            },
            setBusy: (isBusy) => { IsBusy = isBusy; });

        }

        /// <summary>
        /// Raising RouteIsDelayed refreshes bindings; RouteDelayComplete does the same after
        /// stopping the delay.
        /// </summary>
        public async void RouteDelayStart()
        {
            await RouteUtil.StartRouteDelay(Route, () =>
            {
                OnPropertyChanged("RouteIsDelayed");
            });
        }
        public async void RouteDelayComplete()
        {
            await RouteUtil.StopRouteDelay(Route, () =>
            {
                OnPropertyChanged("RouteIsDelayed");
            });
        }
    }
}
