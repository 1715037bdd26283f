/*
 * Lets the user pick an already finished stop of the serviced trip and add a clone of it back onto
 * the route as a revisit. UpdateItems fills Items with eligible stops. SelectedStopChanged records
 * the choice and rechecks the submit button. OnSubmit clones the choice and hands it to
 * AddStopUtil, whose callback names the stop and inserts it. On each RouteUpdated event the route
 * is resolved again, and a pending stop is pointed at the new trip.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AddRevisitStopViewModel : MlxViewModel
    {
        private Stop _stopToAdd;

        /// <summary>
        /// Current route
        /// </summary>
        private IRoute Route { get; set; } = Resolver.Resolve<IRoute>();

        protected IOdometerService OdometerService { get; } = Resolver.Resolve<IOdometerService>();
        protected IRoutingService Routing { get; } = Resolver.Resolve<IRoutingService>();
        public IFieldDataUiService FieldDataService { get; } = Resolver.Resolve<IFieldDataUiService>();
        protected AddStopUtil AddStopUtil { get; } = new AddStopUtil();

        public ObservableCollection<StopMenuItem> Items { get; set; }

        public void SelectedStopChanged(Stop selectedStop)
        {
            _stopToAdd = selectedStop;
            //Force CanExecute to be checked
            SubmitButtonCommand.ChangeCanExecute();
        }

        public void UpdateItems()
        {
            // Returns early when there is no route, the trip has no stops, or no stop has a final
            // status; in that case Items keeps its previous contents.
            if (Route == null || !Route.ServicedTrip.HasStops || Route.ServicedTrip.FinalStatusedStopCount == 0)
                return;

            Items?.Clear();
            var items = new ObservableCollection<StopMenuItem>();
            // Leaves out breaks, depots, unnamed stops, and stops whose name contains the
            // lowercase text "revisit".
            Route.ServicedTrip.FinishedStops
                .Where(s => !s.IsBreak && !s.IsDepot && !string.IsNullOrWhiteSpace(s.StopName) && !s.StopName.Contains("revisit"))
                .ForEach(s =>
                    {
                        StopMenuItem item = Container.BuildUp(new StopMenuItem { Tag = s });
                        items.Add(item);
                    }
                );

            // Rebuilding the list clears the previous selection, so Submit stays disabled until a
            // new stop is picked.
            _stopToAdd = null;
            SubmitButtonCommand.ChangeCanExecute();
            Items = items;

            OnPropertyChanged(nameof(Items));
        }

        protected override bool CanSubmit(object parameter)
        {
            return (_stopToAdd != null);
        }

        protected override void OnSubmit(object parameter)
        {
            Logger.Information("Add stop button clicked");
            // From here on _stopToAdd holds the value CloneStop returns, and AddStop edits that
            // object rather than the selected list entry.
            _stopToAdd = _stopToAdd.CloneStop(true);
            AddStopUtil.OnAddStop(Route, _stopToAdd, _stopToAdd.IsBreak, (status) => AddStop(status));
        }

        private void AddStop(RoutingStatus status)
        {
            AddStopUtil.InitAddedStop(_stopToAdd, null);

            // The localized suffix is appended only when the stop has a name.
            if (!String.IsNullOrEmpty(_stopToAdd.StopName))
                _stopToAdd.StopName += Localization.GetString("AddStop_AddedName");

            AddStopUtil.AddStopToRoute(_stopToAdd, status);
        }

        [SimpleEventBroker.SubscribesToAttribute("RouteUpdated")]
        public void OnRouteUpdate(object sender, EventArgs e)
        {
            Route = Resolver.Resolve<IRoute>();
            if (_stopToAdd != null)
            {
                // Both the parent reference and the trip id are updated so the pending stop
                // matches the newly resolved route.
                _stopToAdd.ParentTrip = Route.ServicedTrip;
                _stopToAdd.TripId = Route.ServicedTrip.Id;
            }
        }
    }
}
