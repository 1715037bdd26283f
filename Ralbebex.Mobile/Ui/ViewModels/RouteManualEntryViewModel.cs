/*
 * Drives manual route entry: the driver builds a list of route and center pairs, verifies them
 * with the server, and on success stores them in the driver options before moving on. Rows come in
 * through AddItem and ProcessRouteTransfer and leave through swipe delete, checked-row delete or a
 * repeated transfer. OnDoneClicked builds the comma-joined key list in the background and sends
 * the verify request, and the answer arrives later through the RouteVerify event in OnRouteVerify.
 * GetRouteSelections fills PendingRouteTemplateKeys, which SaveRouteSelections later reads, so a
 * successful verify saves the keys that were sent. IsAddingRoute switches between replacing the
 * saved routes and appending to them.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class RouteManualEntryViewModel : ListViewModelBase
    {
        // Optional dependency only needed for "Transfer" button support ...
        [Dependency]
        public IEventUtil EventUtil { get; set; }

        [Dependency]
        public IDriverOptionsService DriverOptionsService { get; set; }

        private bool _centerIsVisible;
        public const int ROW_HEIGHT = 70;

        /// <summary>
        /// When true, routes are added to those already saved: AddItem rejects keys already in the
        /// driver options, saving appends, and the toolbar options dialog is offered.
        /// </summary>
        public bool IsAddingRoute { get; set; }

        /// <summary>
        /// Scan is hidden while any row is checked, which is when Delete shows instead.
        /// </summary>
        public override bool ScanIsVisible
        {
            get { return !HasCheckedRoutes; }
        }

        public bool DeleteIsVisible
        {
            get { return HasCheckedRoutes;  }
        }

        public bool DoneIsVisible
        {
            // Done needs at least one row in Items.
            get { return Items.Any(); }
        }

        public bool TransferIsVisible
        {
            get
            {
                // Transfer is offered only for the Enhanced route entry option.
                return Config.RouteEntryOption == RouteEntryOption.Enhanced;
            }
        }

        /// <summary>
        /// Also gates FindMatch, which returns null while this is true.
        /// </summary>
        public bool CenterIsVisible
        {
            get { return _centerIsVisible; }
            set
            {
                _centerIsVisible = value;
                OnPropertyChanged();
            }
        }

        public string InfoBarRightText
        {
            get{ return "";}
        }

        /// <summary>
        /// Passed to RouteUtil.GotoPostSelectRoutePage after a successful verify, and subscribers
        /// are connected by the RouteSubmitRequest topic through the event broker attribute.
        /// </summary>
        [SimpleEventBroker.Publishes("RouteSubmitRequest")]
        public event EventHandler RouteSubmitRequestEvent;

        /// <summary>
        /// Written by GetRouteSelections and read by SaveRouteSelections, so it must be filled
        /// before a verify response is handled.
        /// </summary>
        protected List<string> PendingRouteTemplateKeys { get; set; }

        public override int GetListRowHeight()
        {
            return ROW_HEIGHT;
        }

        /// <summary>
        /// The busy state set here stays until OnRouteVerify handles the response on the current
        /// page.
        /// </summary>
        public void OnDoneClicked()
        {
            // disable button
            SetBusy(true, Localization.GetString("RouteVerify_SyncBusy"));

            // New route verification is asynchronous event processed, so
            // isolate possible 'long' waits
            Task.Run(() =>
            {
                // Also refreshes PendingRouteTemplateKeys, which the success path of OnRouteVerify
                // saves.
                var routesFle = GetRouteSelections();
                Container.Resolve<IRoutingService>().SendRouteVerifyRequest(routesFle);
            });
        }

        [SimpleEventBroker.SubscribesTo( "RouteVerify", typeof(EventHandler<RouteVerifyArgs>))]   // New route verification request response
        public void OnRouteVerify(object sender, RouteVerifyArgs args)
        {
            // The broker delivers the response to every subscribed instance, so only the page
            // currently shown reacts, including clearing the busy state.
            if (IsCurrentPage)
            {
                SetBusy(false);

                if (args.ResponseCode == WirelessResponseCodes.Success)
                {
                    // Saving happens only after the server confirms the routes, and it happens
                    // before navigating on.
                    SaveRouteSelections();

                    var routeUtil = new RouteUtil(Container);
                    routeUtil.GotoPostSelectRoutePage(this, RouteSubmitRequestEvent, IsAddingRoute);
                }
                else if (args.ResponseCode == WirelessResponseCodes.RequestError)
                {
                    // Marks each row whose key is in the server's missing list, then alerts with
                    // that same list.
                    UpdateRouteStatus(args.MissingRoutes);

                    var dialog = new AlertDialog
                    {
                        Message = "RouteManualEntry_RouteNotFoundError",    // This response is generated specifically for route verification...
                        MessageData = args.MissingRoutes,
                    };
                    dialog.Show();
                }
                else
                {
                    // Any other response code gets the generic response error dialog.
                    RespErrorAlertDialog dialog = new RespErrorAlertDialog()
                    {
                        WirelessResponseCode = args.ResponseCode
                    };
                    dialog.Show();
                }
            }
        }

        private void SaveRouteSelections()
        {
            DriverOptions driverOptions = DriverOptionsService.GetDriverOptions();
            if (IsAddingRoute)
            {
                // Appending needs a list even if none was saved yet. The pending keys go after the
                // existing ones, so saved [A] plus pending [B, C] gives [A, B, C].
                driverOptions.RouteTemplateKeys = driverOptions.RouteTemplateKeys ?? new List<string>();
                driverOptions.RouteTemplateKeys.AddRange(PendingRouteTemplateKeys);
            }
            else
            {
                // Outside add mode, the saved keys are replaced by the verified list.
                driverOptions.RouteTemplateKeys = PendingRouteTemplateKeys;
            }

            DriverOptionsService.SaveDriverOptions(driverOptions);
        }

        private void UpdateRouteStatus(string missingRoutes)     // No Route List?  Strange as our regex verification has already taken place...
        {
            // Splits on commas and trims each key, so "A, B" yields A and B, matching the
            // comma-joined format GetRouteSelections sent.
            string[] missingSplit = missingRoutes.Split(',');
            HashSet<string> missingRouteKeys = new HashSet<string>();
            foreach (string missingRouteKey in missingSplit)
            {
                missingRouteKeys.Add(missingRouteKey.Trim());
            }

            // Visits every row, including ones hidden by a filter, and clears old messages on rows
            // that are no longer reported missing.
            foreach (SwipeTierModelBase item in UnfilteredItems)
            {
                RouteTierModel rtm = item as RouteTierModel;
                string routeKey = BuildRouteKey(rtm);
                if (missingRouteKeys.Contains(routeKey))
                {
                    rtm.RouteNotFoundStatusMsg = Localization.GetString("RouteManualEntry_RouteNotFoundStatusMessage");
                }
                else
                {
                    rtm.RouteNotFoundStatusMsg = null;  // If we had one before, kill it...
                }
            }

            ResetItems();
        }

        public bool HasCheckedRoutes
        {
            get
            {
                return Items.Any( i => i.IsSelected);
            }
        }

        public override void ActionButtonClick(string tierId, int actionType)
        {
            ProcessActionButtonClick(tierId, actionType);
        }

        private void ProcessActionButtonClick(string tierId, int actionType)
        {
            if (Items == null) { return; }

            // An unknown id, or a row that is not a RouteTierModel, is ignored.
            RouteTierModel tm = Items.GetById(tierId) as RouteTierModel;
            if (tm == null) { return; }

            List<SwipeTierModelBase> tierList = new List<SwipeTierModelBase>();
            if (!tierList.Any())
            {
                tierList.Add(tm);
            }

            // Only the DELETE action, the one button BuildSwipeButtonList adds, does anything.
            if (actionType == (int)ButtonActionType.DELETE)
            {
                RemoveItems(tierList);
            }
        }

        public override void OnTierSelected(string tierId, bool selected)
        {
            // OnListEntryCheckUpdate then runs the base update and refreshes DeleteIsVisible.
            Items.GetById(tierId).IsSelected = selected;
            OnPropertyChanged(nameof(StatusIconIsVisible));
            OnListEntryCheckUpdate();
        }

        protected List<String> ExistingRoutes
        {
            get
            {
                // Loaded once from the driver options on first use and cached, so later saves
                // through SaveRouteSelections do not refresh it within this view model.
                if (_existingRoutes == null)
                {
                    DriverOptions driverOptions = DriverOptionsService.GetDriverOptions();
                    _existingRoutes = driverOptions?.RouteTemplateKeys ?? new List<string>();
                }
                return _existingRoutes;
            }
        }
        private List<string> _existingRoutes = null;



        public override void LoadItems(TierModelCollectionManager tmcMgr)
        {
            // Only tags the manager with this type's name, and rows are added later by AddItem and
            // ProcessRouteTransfer.
            tmcMgr.OwnerInfo = GetType().Name;
        }

        internal bool AddItem(string routeName, string centerName)
        {

            // Duplicates against saved routes are rejected only in add mode. The key is built by
            // the driver options service so it matches the saved keys.
            if(IsAddingRoute)
            {
                String key = DriverOptionsService.BuildRouteKey(routeName, centerName);
                if(ExistingRoutes.Contains(key))
                {
                    return false;
                }
            }

            RouteTierModel item;
            item = new RouteTierModel(routeName, centerName);

            // Every row gets the delete-only swipe button builder before it joins the list.
            SetActionButtonCollection(item);
            UnfilteredItems.Add(item);
            OnListUpdated();

            return true;
        }

        internal void RemoveItems(List<SwipeTierModelBase> tierList = null)
        {
            if (tierList == null)
            {
                // Without an explicit list, the checked rows are removed.
                tierList = Items.CheckedEntries;
            }

            foreach (SwipeTierModelBase item in tierList)
            {
                UnfilteredItems.Remove(item);
            }

            OnListUpdated();
        }

        private void OnListUpdated()
        {
            // The visibility flags depend on the row set, so they are raised again after every add
            // or remove.
            ResetItems();
            OnPropertyChanged(nameof(ScanIsVisible));
            OnPropertyChanged(nameof(DeleteIsVisible));
            OnPropertyChanged( nameof( DoneIsVisible ) );
        }

        private void SetActionButtonCollection(RouteTierModel rtm)
        {
            rtm.SwipeButtonListBuilder = BuildSwipeButtonList;
        }

        private ActionButtonCollection BuildSwipeButtonList(SwipeListTierBase tmb)
        {
            ActionButtonCollection ret = new ActionButtonCollection(new ButtonActionType[] { });        // Empty list
            ret.AddButtonAction(ButtonActionType.DELETE);
            return ret;
        }

        public override SwipeTierModelBase FindMatch(string matchStr)
        {
            // Returns the first row in UnfilteredItems that matches, or null while CenterIsVisible
            // is true.
            if (!CenterIsVisible)
            {
                foreach (SwipeTierModelBase item in UnfilteredItems)
                {
                    if (item.Match(matchStr))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        // Returns true if the route was removed or added
        public bool ProcessRouteTransfer(String routeName, String centerName)
        {
            RouteTierModel match = null;
            foreach (SwipeTierModelBase item in UnfilteredItems)
            {
                var routeElement = item as RouteTierModel;
                // Matches on both route and center name, so the same route under another center
                // counts as a different row.
                if ((routeName == routeElement.RouteName) && (centerName == routeElement.CenterName))
                {
                    match = routeElement;
                    break;
                }
            }

            // A matching row is removed and true returned. Otherwise the pair is added and
            // AddItem's result is returned, which is false in add mode when the route is already
            // saved.
            bool ret = false;
            if (match != null)
            {
                UnfilteredItems.Remove(match);
                OnListUpdated();
                ret = true;
            }
            else
            {
                ret = AddItem(routeName, centerName);
            }

            // CenterIsVisible is cleared after every transfer, whether or not the list changed.
            CenterIsVisible = false;

            return ret;
        }

        public override void OnListEntryCheckUpdate()
        {
            base.OnListEntryCheckUpdate();
            OnPropertyChanged(nameof(DeleteIsVisible));
        }

        protected string GetRouteSelections()
        {
            // Rebuilt from scratch on each call. Rows with an empty key are skipped and the rest
            // are joined with commas, so keys K1 and K2 give "K1,K2".
            PendingRouteTemplateKeys = new List<string>();

            foreach (SwipeTierModelBase tm in UnfilteredItems)       // Visit EVERYTHING!?
            {
                RouteTierModel rtm = tm as RouteTierModel;
                if (rtm != null)
                {
                    var routeKey = BuildRouteKey(rtm);
                    if(!string.IsNullOrEmpty(routeKey))
                    {
                        PendingRouteTemplateKeys.Add(routeKey);
                    }
                }
            }
            return string.Join(",", PendingRouteTemplateKeys);
        }

        /// <summary>
        /// Build a string the driver options service can use to identify the select route
        /// </summary>
        /// <example>
        /// [rtkey1x:ctrx1,rtkey2x:ctrx2]
        /// </example>
        /// <param name="rtm"></param>
        /// <returns></returns>
        protected string BuildRouteKey(RouteTierModel rtm)
        {
            // Delegates to the driver options service, so verification, saving and duplicate
            // checks all use one key format.
            return DriverOptionsService.BuildRouteKey(rtm.RouteName, rtm.CenterName);
        }

        public PopupListDialog CreateToolbarDialog()
        {
            // The options dialog is built only in add mode, and otherwise callers get null.
            if (IsAddingRoute)
            {
                var dialog = new PopupListDialog
                {
                    Title = "RouteManualEntry_OptionMenuTitle",
                };

                CurrentRoutesDialog.AddToolbarOption(dialog);

                return dialog;
            }

            return null;
        }
    }
}
