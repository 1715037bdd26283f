/*
 * Decides from the configured start, stop and end odometer settings whether an odometer reading is
 * due at a trip event. In 2020 mode with no asset data, every check returns false, and
 * Invalid2020Settings flags that state when any setting still requests readings.
 */
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Services
{
	public class OdometerConfigService : IOdometerConfigService
	{
		private IConfiguration _config;

		private IConfiguration Config => _config ?? (_config = Resolver.Resolve<IConfiguration>());

		public bool CheckOnArriveStop(Stop stop)
		{
			if (No2020Vehicles())
				return false;

			if (!stop.IsDepot)
			{
				if (Config.StopOdometerSetup == StopOdometer.ON_ARRIVE_CUSTOMER_STOP)
					return true;

				if (Config.StopOdometerSetup == StopOdometer.ON_COMPLETE_FIRST_STOP)
				{
					// The current stop is left out. The result is true when every other customer
					// stop is final or none has been arrived at yet. For example, arriving at B
					// while A is final and C is not yet arrived gives false on both tests.
					var customerStops = stop.ParentTrip.Stops.Where(s => s.IsCustomerStop && s != stop);
					var allCustomerStopsComplete = customerStops.All(s => s.HasFinalStatus);

					return allCustomerStopsComplete
					// StopOdometer should be captured when a customer(first) stop have been successfully completed but
					// driver is being prompted to capture odometers if he/she taps on depot stop(arrive or depart) even 
					// though StopOdometer does not get captured .
						 || customerStops.All(s => s.ArrivedTime == default);
				}

				return false;
			}

			// For depots, a start depot uses only the start setting, and any other depot type
			// falls through to the end setting.
			if (stop.StopType == StopTypes.STARTDEPOT)
				return Config.StartOdometerSetup == StartOdometer.ON_DEPART_DEPOT;

			return Config.EndOdometerSetup == EndOdometer.ON_ARRIVE_DEPOT;
		}

		public bool CheckOnCompleteStop(Stop stop)
		{
			if (No2020Vehicles())
				return false;

      if (!stop.IsDepot)
        return Config.StopOdometerSetup == StopOdometer.ON_COMPLETE_CUSTOMER_STOP;

      // Completing the start depot triggers the start reading under ON_ARRIVE_CUSTOMER_STOP.
      // Depots that are neither start nor final return false.
      if (stop.StopType == StopTypes.STARTDEPOT)
        return Config.StartOdometerSetup == StartOdometer.ON_ARRIVE_CUSTOMER_STOP;

      return stop.StopType == StopTypes.FINALDEPOT && Config.EndOdometerSetup == EndOdometer.ON_COMPLETE_LAST_STOP;
    }

		public bool CheckStartTrip()
		{
			if (No2020Vehicles())
				return false;

			return Config.StartOdometerSetup == StartOdometer.ON_START_ROUTE;
		}

		public bool CheckEndTrip()
		{
			if (No2020Vehicles())
				return false;

			return Config.EndOdometerSetup == EndOdometer.ON_COMPLETE_ROUTE;
		}

		public bool EndOdomenterEnabled()
		{
			if (No2020Vehicles())
				return false;

			return Config.EndOdometerSetup != EndOdometer.NEVER_REQUEST;
		}

		public bool Invalid2020Settings()
		{
			return (No2020Vehicles() && ((Config.StartOdometerSetup != StartOdometer.NEVER_REQUEST)
																|| (Config.EndOdometerSetup != EndOdometer.NEVER_REQUEST)
																|| (Config.StopOdometerSetup != StopOdometer.NEVER_REQUEST)));
		}

		/// <summary>
		/// Outside 2020 mode this is always false, so the checks depend on the settings alone.
		/// </summary>
		protected bool No2020Vehicles() => Config.Is2020Mode && (Config.Assets == null || !Config.Assets.HasData);
	}
}
