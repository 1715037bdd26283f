/*
 * Checks a received route in a fixed order and stops at the first failed check, returning false
 * with a message key for the caller. The chain requires at least one stop, then stop sequences
 * that step by at most one, then stop types that suit merchandiser or delivery mode, and finally,
 * in 2020 mode, at least one customer stop unless the driver is receiver-only. Logger and Config
 * are resolved from Resolver on each access rather than held in fields.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Routing.Helpers
{
    internal static class RouteValidator
    {
        /// <summary>
        /// The &amp;&amp; chain short-circuits, so later checks can assume earlier ones passed;
        /// ValidateRouteSequences reads ServicedTrip.Stops only because VerifyRouteExists has
        /// confirmed it is non-null and non-empty. RejectMessage is an empty string when the route
        /// is valid.
        /// </summary>
        public static bool ValidateRoute(Route route, out string RejectMessage)
        {
            string message = string.Empty;

            bool routeValid = VerifyRouteExists(route, ref message)
                                && ValidateRouteSequences(route, ref message)
                                && ValidateApplicationMode(route, ref message)
                                && ValidateCustomerStopsInFoodMode(route, ref message);

            RejectMessage = message;
            return routeValid;
        }

        private static bool VerifyRouteExists(Route route, ref string errorMessage)
        {
            if (route?.ServicedTrip?.Stops == null || route.ServicedTrip.Stops.Count == 0)
            {
                Logger.Error("The route is empty");
                errorMessage = "Dashboard_RouteRequestFailed";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each stop after the first must differ from the previous one by at most 1 in absolute
        /// value. So 1,2,3 and 3,2,1 and 2,2 pass, while 1,3 fails on the stop with sequence 3.
        /// </summary>
        private static bool ValidateRouteSequences(Route route, ref string errorMessage)
        {
            int sequence = route.ServicedTrip.Stops?.FirstOrDefault()?.Sequence ?? 0;
            foreach (var stop in route.ServicedTrip.Stops)
            {
                // The first stop is recognised by reference equality with FirstOrDefault and is
                // only used as the starting value.
                if (route.ServicedTrip.Stops.FirstOrDefault() != stop)
                {
                    if (Math.Abs(sequence - stop.Sequence) > 1)
                    {
                        Logger.Error($"Route rejected due to wrong sequence on stop name: {stop.StopName} sequence: {stop.Sequence}");
                        errorMessage = "Dashboard_RouteRejected";
                        return false;
                    }
                    else
                        sequence = stop.Sequence;
                }
            }
            return true;
        }
        private static bool ValidateApplicationMode(Route route, ref string errorMessage)
        {
            List<Stop> stops = route.ServicedTrip.Stops;
            // Merchandiser mode is checked first, so when both flags are set the delivery-mode
            // rules are not applied. Any other mode passes this check.
            if (Config.IsMerchandiser)
            {
                if (!stops.All(s => s.StopType == StopTypes.MERCHANDISER || s.IsBreak))
                {
                    Logger.Error("Invalid route data for merchandiser mode -- all stops must be MERCHANDISER stops or must be break stops");
                    errorMessage = "Dashboard_MerchandiserRequirementsUnmatched";
                    return false;
                }
            }
            else if (Config.IsDeliveryMode)
            {
                string reasonUnmatched = null;
                // Only the first mismatch found is logged: merchandiser stops take precedence over
                // pallets.
                if (stops.Any(s => s.StopType == StopTypes.MERCHANDISER))
                {
                    reasonUnmatched = $"route has MERCHANDISER stops";
                }
                else if (route.ServicedTrip.HasPallets)
                {
                    reasonUnmatched = $"route has pallets";
                }
                if (reasonUnmatched != null)
                {
                    Logger.Error($"Invalid route data for delivery mode -- {reasonUnmatched}");
                    errorMessage = "Dashboard_DeliveryModeRequirementsUnmatched";
                    return false;
                }
            }
            return true;
        }

        private static bool ValidateCustomerStopsInFoodMode(Route route, ref string error)
        {
            bool routeValid = true;

            if (Config.Is2020Mode)
            {
                // we expect the webframework maintains the receiver
                // menu screens being visible, so if these are not visible
                // then we assume the receiver is not using the receivers menu 
                // and we need to prohibit the VehicleStart if the route has no Customer stops.
                // if the session contains a receiver driver selected then the view must
                // have the receiver menu option so the receiver can receive deliveries.
                DriverOptions driverOptions = Resolver.Resolve<IDriverOptionsService>()?.GetDriverOptions();
                // When the options service or its options are missing, the driver counts as
                // receiver-only and the customer-stop requirement is skipped.
                var ReceiverSelected = driverOptions?.UserIsReceiverOnly ?? true;
                if (!ReceiverSelected)
                {
                    if (!route.ServicedTrip.Stops.Any(stop => stop.IsCustomerStop))
                    {
                        routeValid = false;
                        error = "Dashboard_RouteHasNoCustomerStops";
                        Logger.Error($"2020Mode: The received route doesn't contain any customer stops.");
                    }
                }
            }
            return routeValid;
        }

        /// <summary>
        /// Both properties resolve a fresh lookup on every access.
        /// </summary>
        private static ILoggerService Logger => Resolver.Resolve<ILoggerService>();
        private static IConfiguration Config => Resolver.Resolve<IConfiguration>();
    }
}
