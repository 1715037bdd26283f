/*
 * Handles the stop list's refresh and trip start. ListChanged re-raises the list's derived
 * properties, rebuilds the items and refreshes the selected stop's row. OnTripStarting hands the
 * start to RouteUtil.StartTrip with done and cancelled callbacks. Both callbacks clear
 * isTripStarting, and only the done callback goes on to TripStarted. Two static predicates
 * classify items by their own status and their parent stop's status.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Enums;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Newtonsoft.Json;
using Xamarin.Forms;

using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class StopListViewModel : ListViewModelBase
    {
        #region methods

        void ListChanged()
        {
            Resolver.Resolve<IPlatformSpecificService>().DisableAnimationsTemporary();

            OnPropertyChanged(nameof(TripNotStarted));
            OnPropertyChanged(nameof(InfoLabelLeft));
            OnPropertyChanged(nameof(InfoBackColor));
            OnPropertyChanged(nameof(AddStopVisible));
            OnPropertyChanged(nameof(StartTripVisible));

            // ResetItems rebuilds Items, so the selected stop's row is looked up again afterwards
            // and asked to refresh itself.
            ResetItems();

            if (Items != null && Route.SelectedStop != null)
            {
                // The as-cast yields null for a row that is not a StopTierModel, and the ?. call
                // below then skips it.
                var stm = Items.GetById(Route.SelectedStop.Id) as StopTierModel;
                stm?.OnPropertiesChanged();
            }
        }

        /// <summary>
        /// The start trip button publishes TRIP_STARTING; the trip is started here, on the
        /// visible list: odometer, start-of-trip forms, then the routing service's start.
        /// </summary>
        [GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo(Resources.Constants.Constants.EventBrokerEvents.TRIP_STARTING)]
        public void OnTripStarting(object sender, System.EventArgs e)
        {
            // The start button publishes the event off the UI thread; the start runs on it.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                // A view model whose page is not the current one returns without starting
                // anything.
                if (!IsCurrentPage)
                {
                    return;
                }

                // SetBusy and the two callbacks are handed to RouteUtil, which decides which
                // callback ends the start.
                await RouteUtil.StartTrip(Route, SetBusy, OnTripStartDone, OnTripStartCancelled);
            });
        }

        void OnTripStartDone()
        {
            isTripStarting = false;
            TripStarted();
        }

        void OnTripStartCancelled()
        {
            isTripStarting = false;
        }

        private static bool IsEnrouteItemOnOpenStop(Item item)
        {
            // An ENROUTE item with no parent stop, or whose stop already has a final status,
            // returns false.
            return item.Status == RoutingStatus.ENROUTE && item.ParentStop != null && !item.ParentStop.HasFinalStatus;
        }

        private static bool IsCompletedItemOnCompletedStop(Item item)
        {
            if (item.Status == RoutingStatus.COMPLETE || item.Status == RoutingStatus.Voided)
            {
                // A COMPLETE or Voided item with no parent stop falls through and returns false.
                if (item.ParentStop != null)
                {
                    return item.ParentStop.Status == RoutingStatus.COMPLETE || item.ParentStop.HasMissedStatus;
                }
            }
            return false;
        }

        #endregion
    }
}
