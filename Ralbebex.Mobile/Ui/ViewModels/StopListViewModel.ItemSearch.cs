/*
 * Handles looking up an item number in the stop list, plus the trip actions a driver can start
 * from it. ActionMoreClick gathers matching items from every stop and tries the raw-scan, reopen
 * and visible-stop handlers in that order, stopping at the first that returns true. If none of
 * them does, it falls back to a not-found, no-action or multiple-match alert. The trip methods
 * hand off to route utilities and pass SetBusy, so the view model's busy state follows each
 * operation. StartTrip blocks re-entry with the isTripStarting flag, which both of its callbacks
 * reset.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Models;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Controls.Models;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class StopListViewModel : ListViewModelBase
    {
        async Task LoadCart(List<StopTierModel> stms)
        {
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_LOAD_CART);
            var loadCartUtil = Resolver.Resolve<LoadCartUtil>();

            // The cart group is built before LoadCartVisible is raised, so the binding re-reads
            // visibility once the group exists and before loading starts.
            await CreateCartGroup(loadCartUtil, stms).ConfigureAwait(true);
            OnPropertyChanged("LoadCartVisible");
            await loadCartUtil.StartLoadingCart().ConfigureAwait(true);
        }

        async void ForcedEndTrip()
        {
            // Proceeds only when OnBackPressed returns true; a false result leaves the trip
            // untouched.
            if (!OnBackPressed()) return;

            await RouteUtil.ForcedEndTrip(Route, SetBusy).ConfigureAwait(true);
        }

        async void ResetStop()
        {
            if (!OnBackPressed()) return;

            // The order matters. The current stop is repaired and the trip closed before the route
            // is written to file, so the saved file reflects both. The route cache is cleared only
            // after the map has been reset to its root.
            Items.ClearCheckedItems();
            await RouteRestorer.RepairCurrentStop(Route.GetTrip(), Logger, Storage, FieldDataService).ConfigureAwait(true);
            await RouteUtil.CloseTrip(Route, SetBusy).ConfigureAwait(true);
            Services.FileService.SaveRouteToFile();
            _navigationUtil.MoveMapToRoot();
            await Storage.ClearRouteCacheAsync().ConfigureAwait(true);
            _navigationUtil.NavigateFromMap((int)ViewPages.Route);
        }

        internal void ActionMoreClick(string itemNumber)
        {
            // Ignored while busy. Matches are the items under all stop models whose IsMatch
            // accepts the number, de-duplicated with RecordIdEqualityComparer. The query is lazy,
            // so each handler that enumerates it runs it again.
            if (!IsBusy)
            {
                var matches = Items.GetAllItems().SelectMany(si => si.ItemList.Where(itm => itm.IsMatch(itemNumber))).Distinct(new RecordIdEqualityComparer());

                // Short-circuit evaluation sets the priority: a raw-scan hit wins, then a reopen
                // prompt, then a jump to a visible stop. Only when all three return false are the
                // fallback alerts shown.
                if (!ShowRawScanMatches(itemNumber) && !ShowReopenedItemMatches(matches) && !ShowVisibleMatches(matches))
                {
                    ShowAllMatches(itemNumber, matches);
                }
            }
        }

        private bool ShowRawScanMatches(string itemNumber)
        {
            var matches = ItemHelper.MatchRawScan(itemNumber);

            // ShowMatches is called even when MatchRawScan returns null. The return value only
            // tells the caller whether to stop.
            ShowMatches(matches);

            return matches != null;
        }

        private bool FindVisibleStopModelForItem(Item itm, out StopTierModel stm)
        {
            // Finds the stop model in Items whose id equals the item's parent stop id. A missing
            // item or parent stop looks up an empty id, and a null Items gives null, so the method
            // returns false.
            return (stm = Items?.GetById(itm?.ParentStop?.Id ?? "") as StopTierModel) != null;
        }

        private bool ShowReopenedItemMatches(IEnumerable<Item> matches)
        {
            if (Config.Is2020Mode && Config.EnableItemReopen)
            {
                // Only the first match is examined, and only when both 2020 mode and item reopen
                // are enabled.
                var item = matches.FirstOrDefault();

                if (item != null && IsMultipleItemMatch(item))
                {
                    if (item.CanBeReopened())
                    {
                        var dialog = new YesNoDialog
                        {
                            Title = "StopList_ReopenItemTitle",
                            Message = Localization.Format("StopList_ReopenItemMessage", item.ItemName, item.ParentStop.StopName, Localization.GetEnumString(item.Status)),
                            OnOk = async () =>
                            {
                                // Runs only when the user confirms, setting the item to REOPENED
                                // with the ALLITEMS completion option.
                                await ItemStatusUtil.SetItemStatus(item, RoutingStatus.REOPENED, ItemStatusUtil.CompleteOption.ALLITEMS);
                            }
                        };

                        dialog.Show();
                    }
                    else
                    {
                        ShowReopenNotAllowedMessage(item);
                    }

                    // Returning true after either the prompt or the not-allowed alert marks the
                    // search as handled in both cases.
                    return true;
                }
            }

            return false;
        }

        private bool ShowVisibleMatches(IEnumerable<Item> matches)
        {
            Item item = null;
            StopTierModel visibleStopTM = null;
            bool hasInvisibleMatches = false;

            // Any delivered match returns false at once, even after a visible stop was found, so
            // delivered items fall through to ShowAllMatches. For example, with matches [A single,
            // stop hidden; B single, stop visible], both set the flag and B is kept. Once an item
            // is kept, later matches are only checked for delivered status.
            foreach (var itm in matches)
            {
                if (itm.Status == RoutingStatus.delivered)
                {
                    return false;
                }
                else if (item == null && IsSingleItemMatch(itm))
                {
                    hasInvisibleMatches = true;

                    if (FindVisibleStopModelForItem(itm, out visibleStopTM))
                    {
                        item = itm;
                    }
                }
            }

            if (visibleStopTM != null)
            {
                // The UI changes are marshalled to the main thread: checked items are cleared, the
                // stop's tier is selected, the list scrolls to it, and then the list is reset.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Items.ClearCheckedItems();
                    OnTierSelected(item.ParentStop.Id);
                    SwipeListView.ScrollToItem(visibleStopTM);
                    ResetList();
                });
            }
            else if (hasInvisibleMatches)
            {
                ShowStopNotVisibleMessage();
            }

            // True whenever a single-item match was seen, whether or not its stop was visible, so
            // the not-visible alert also ends the search.
            return hasInvisibleMatches;
        }

        private void ShowNotFoundMessage(string itemNameNumber)
        {
            Alert(Localization.Format("Common_WasNotFoundInTheList", itemNameNumber));
        }

        private void ShowStopNotVisibleMessage()
        {
            Alert("StopList_StopNotVisibleMessage", "StopList_StopNotVisibleTitle");
        }

        private void ShowNoActionFoundMessage(Item item)
        {
            Alert(Localization.Format("StopList_NoActionFoundMessage", item.ItemName, Localization.GetEnumString(item.Status)), "StopList_NoActionFoundTitle");
        }

        private void ShowMultipleItemMatchesMessage(string itemNameNumber, IEnumerable<Item> matches)
        {
            // For example, two delivered matches and one REOPENED match produce two labels:
            // delivered with count 2 and REOPENED with count 1.
            var message = Localization.Format("StopList_MultipleItemsFoundMessage", itemNameNumber, Localization.FormatList(GetDetailedStatusLabels(matches).ToList()));

            Alert(message, "StopList_MultipleItemsFoundTitle", null, null, true, false);
        }

        private IEnumerable<string> GetDetailedStatusLabels(IEnumerable<Item> matches)
        {
            // Lazily yields one label per distinct status, in the order each status first appears
            // among the matches.
            foreach (var set in matches.GroupBy(itm => itm.Status))
            {
                yield return Localization.Format("StopList_StatusWithCountFormat", Localization.GetEnumString(set.Key), set.Count().ToString());
            }
        }

        private void ShowReopenNotAllowedMessage(Item item)
        {
            Alert(Localization.Format("StopList_ReopenItemNotAllowedMessage", item.ItemName, item.ParentStop.StopName, Localization.GetEnumString(item.Status)), "StopList_ReopenItemTitle", null, null, true, false);
        }

        private void ShowAllMatches(string itemNameNumber, IEnumerable<Item> matches)
        {
            // One match gets a no-action alert naming it, several get a per-status summary, and
            // none gets a not-found alert. Any, Count and First each re-enumerate the lazy query.
            if (matches.Any())
            {
                if (matches.Count() == 1)
                {
                    ShowNoActionFoundMessage(matches.First());
                }
                else
                {
                    ShowMultipleItemMatchesMessage(itemNameNumber, matches);
                }
            }
            else
            {
                ShowNotFoundMessage(itemNameNumber);
            }
        }

        private void ShowPopupOptions(Item item)
        {
            if (item == null) return;

            var stop = item.ParentStop;
            var dialog = new PopupListDialog();
            PopupListDialog.SelectOption<ButtonActionType> selectOption = null;

            // One dialog entry is added per button type. External forms get their own handler, and
            // three types get fixed message keys. All remaining types share one SelectOption
            // instance, created on first need, which receives the chosen enum value and forwards
            // it with the stop id.
            foreach (var ba in GetPopupButtonTypes(item))
            {
                if (ba == ButtonActionType.TRIGGER_EXTERNAL_FORMS)
                {
                    dialog.AddOption("Common_RunForm", async () =>
                    {
                        await ExternalFormsUtil.TriggerForms(stop).ConfigureAwait(true);
                    });

                    continue;
                }

                string messageKey = null;

                if (ba == ButtonActionType.COMPLETEDELAY)
                {
                    messageKey = "Common_DelayComplete";
                }
                else if (ba == ButtonActionType.DELIVER_STOP)
                {
                    messageKey = "Common_CompleteStop";
                }
                else if (ba == ButtonActionType.DEPART_DEPOT_NOT_COMPLETE)
                {
                    messageKey = "Common_StartDepotNotComplete";
                }

                if (messageKey != null)
                {
                    // Each lambda captures its own ba, because foreach variables are scoped per
                    // iteration.
                    dialog.AddOption(messageKey, () => ActionButtonClick(stop.Id, (int)ba));
                }
                else
                {
                    selectOption = selectOption ?? new PopupListDialog.SelectOption<ButtonActionType>((buttonAction) =>
                    {
                        ActionButtonClick(stop.Id, (int)buttonAction);
                    });

                    dialog.AddEnumOption(ba, selectOption);
                }
            }
            dialog.Show();
        }

        async void EndTrip()
        {
            // Timers are stopped first, whichever mode applies.
            StopTimers();
            if (Config.Is2020Mode)
            {
                // Searches UnfilteredItems rather than the filtered list, so the end-of-shift stop
                // is found even when hidden. Each element is cast to StopTierModel inside the
                // predicate. If there is no such stop, 2020 mode does nothing further.
                var depotStop = (StopTierModel)UnfilteredItems.FirstOrDefault(s => ((StopTierModel)s).Stop.StopType == StopTypes.ENDOFSHIFT);
                //complete depot stop
                if (depotStop != null)
                {
                    if (depotStop.Stop.HasFinalStatus)
                    {
                        StopUtil.EndTripAndPopToRoot(Route);
                    }
                    else
                    {
                        // An unfinished depot stop is handled by first calling
                        // MissRemainingCustomerStops, then selecting the depot and completing it,
                        // before the trip ends and navigation pops to the root.
                        Routing.MissRemainingCustomerStops(Route);

                        Route.SelectedStop = depotStop.Stop;

                        await CompleteStop(depotStop).ConfigureAwait(true);

                        StopUtil.EndTripAndPopToRoot(Route);
                    }
                }
            }
            else
            {
                // Outside 2020 mode, ForcedEndTripVisible chooses the forced path. The normal
                // path's callback pops or navigates from the map and then focuses the view's first
                // field.
                if (ForcedEndTripVisible)
                {
                    await RouteUtil.ForcedEndTrip(Route, SetBusy).ConfigureAwait(true);
                }
                else
                {
                    await RouteUtil.EndTrip(Route, SetBusy, () =>
                    {
                        _navigationUtil.PopOrNavigateFromMap(Route);
                        View.FocusFirstField();
                    }).ConfigureAwait(true);
                }
            }
        }

        async Task StartTrip()
        {
            // Returns without effect while a start is in progress, once the start timer has
            // finished, or before the odometer is ready.
            if (isTripStarting || TripStartTimerFinished || !RouteUtil.OdometerIsReady(Route)) return;

            // The flag is set before awaiting, so a second tap during the call is ignored. The
            // first callback clears it and runs TripStarted; the second only clears it.
            isTripStarting = true;

            await RouteUtil.StartTrip(Route, SetBusy, () =>
            {
                isTripStarting = false;
                TripStarted();
            }, () =>
            {
                isTripStarting = false;
            }).ConfigureAwait(true);
        }
    }
}
