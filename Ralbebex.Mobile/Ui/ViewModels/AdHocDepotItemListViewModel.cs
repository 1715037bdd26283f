/*
 * Item list used for ad-hoc depot reconciliation, with the reconcile type fixed at construction as
 * arrive or depart. On arrive, Done asks for confirmation before closing. Closing runs stop
 * reconciliation; after depart it reselects the parent of the shadow stop, and after arrive it
 * jumps back to the dashboard if one is on the stack, otherwise it pops. Leaving an arrive page
 * offers to restore the stop and passes the restored stop to OnCancel.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Linq;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AdHocDepotItemListViewModel : ItemListViewModel
    {
        public ReconcileType ReconcileType { get; set; }

        public AdHocDepotItemListViewModel(ReconcileType reconcileType)
        {
            ReconcileType = reconcileType;
        }

        StopUtil _stopUtil;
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

        /// <summary>
        /// Only arrive reconcile asks before closing; depart uses the base Done handling.
        /// </summary>
        public override void OnDoneClicked()
        {
            if (ReconcileType == ReconcileType.Arrive)
            {
                var dialog = new YesNoDialog();
                dialog.Message = "ServiceItems_VerifyReconcileDone";
                dialog.OnOk = CloseStop;
                dialog.Show();
            }
            else
            {
                base.OnDoneClicked();
            }
        }

        /// <summary>
        /// Any type other than arrive or depart hides add-item.
        /// </summary>
        public bool AddItemVisible
        {
            get
            {
                switch (ReconcileType)
                {
                    case ReconcileType.Arrive:
                        return Config.AdHocDepotArriveAddItemsEnabled;

                    case ReconcileType.Depart:
                        return Config.AdHocDepotDepartAddItemsEnabled;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Set by the dashboard for arrive reconcile, so it can adopt the restored stop.
        /// </summary>
        public Action<Stop> OnCancel { get; internal set; }

        protected override void CloseStop()
        {
            var stop = Route.SelectedStop;

            IReconcileService reconcileService = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IReconcileService>();
            reconcileService.DoStopReconciliation(stop);

            // Depart reconcile ran on the shadow stop, so the parent stop is selected again.
            if (ReconcileType == ReconcileType.Depart)
            {
                ResetSelectedStop();
            }

            // if we have saved the top-level page before.. skip to it
            //
            if ((Navigation.FindPage<AdHocDepotDashboardView>() != null) &&
                (ReconcileType == ReconcileType.Arrive))
            {
                Navigation.ReturnToPage<AdHocDepotDashboardView>();
            }
            else
            {
                Navigation.PopAsync();
            }
        }

        internal override bool OnLeavingPage()
        {
            Stop stop = Route.SelectedStop;

            // Returning true tells the caller the leave is handled by the dialog.
            if (stop.IsAdHocDepot && (stop.ReconcileType == ReconcileType.Arrive))
            {
                var dialog = new YesNoDialog();
                dialog.Message = "Restore_Reconcile";
                dialog.OnOk = () =>
                {
                    StopUtil.RestoreStop(stop, async (restoredStop) =>
                    {
                        // The restored stop keeps the reconcile type and shadow stop of the
                        // instance it replaces.
                        restoredStop.ReconcileType = stop.ReconcileType;
                        restoredStop.ShadowStop = stop.ShadowStop;
                        Route.SelectedStop = restoredStop;

                        await Navigation.PopAsync();

                        OnCancel?.Invoke(restoredStop);
                    });
                };

                dialog.Show();
                return true;
            }

            return false;
        }

        protected void ResetSelectedStop()
        {
            // Re-select the stop from the db based on the ShadowStopParentId field.  If there
            // is no match, then log it as an error.
            //
            Stop newStop = Route.ServicedTrip?.Stops?.FirstOrDefault(s => (s.Id == Route.SelectedStop?.ShadowStopParentId));

            if (newStop != null)
            {
                Route.SelectedStop = newStop;
            }
            else
            {
                Logger.Error($"Ad-hoc depot depart reconcile shadow stop not defined");
            }
        }

    }
}
