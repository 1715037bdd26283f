/*
 * Builds the serialized response that sends the transferred stops as a route. BuildResponse wraps
 * CreateRoute's result in a RequestRouteResponse and serializes it. CreateRoute copies the header
 * fields of the current route, resolved from the Unity container, and adds one trip whose stops
 * come from CreateStops. CreateStops clones each stop in TransferredStops and trims empty items,
 * pallet surrogates and item-less jobs from each clone. TransferredStops must be set before
 * BuildResponse is called.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Messages;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Ralbebex.Mobile.Routing.Model.Enums;


namespace Ralbebex.Mobile.Routing.Helpers
{
    public class TransferStopsRouteResponseBuilder
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// CreateStops enumerates this list, so a null list throws while the route is built,
        /// outside BuildResponse's try.
        /// </summary>
        public List<Stop> TransferredStops { get; set; }

        /// <summary>
        /// The command becomes the response Type, Res is always RESP_OK and UTCOffset is null; the
        /// route is built before the try, so only serialization errors are caught.
        /// </summary>
        public string BuildResponse( string cmd )
        {

            var resp = new RequestRouteResponse()
            {
                Type = cmd,
                OrgId = Config.DeviceInfo.OrgId,
                TStamp = DateTimeUtil.UtcNowString(),
                UTCOffset = null,
                Route = CreateRoute(),
                Res = WGlnCommHelper.RESP_OK
            };

            try
            {
                return WGlnCommHelper.SerializeBody( resp );
            }
            catch ( Exception ex )
            {
                // A serialization failure is logged and an empty string is returned, so callers
                // must treat empty output as failure.
                Logger.Warning( ex, "Error serializing RequestRouteResponse for transfer" );
                return "";

            }
        }

        protected Route CreateRoute()
        {
            var route = new Route();
            var currentRoute = Container.Resolve<IRoute>();
            route.wGlnGuid = currentRoute.wGlnGuid;
            route.TrailerId = currentRoute.TrailerId;
            route.MeasureConfiguration = currentRoute.MeasureConfiguration;
            route.Extensions = currentRoute.Extensions;
            route.Crew = currentRoute.Crew;
            route.ArriveTime = currentRoute.ArriveTime;
            route.DepartTime = currentRoute.DepartTime;
            route.OrgId = currentRoute.OrgId;
            route.GroupId = currentRoute.GroupId;
            route.Name = currentRoute.Name;
            route.Trackable = currentRoute.Trackable;
            route.DriverId = currentRoute.DriverId;
            route.TruckId = currentRoute.TruckId;
            route.TimeStamp = currentRoute.TimeStamp;
            route.RouteId = currentRoute.RouteId;
            route.Trip = CreateTrips();


            return route;
        }
        /// <summary>
        /// The single trip has no name, sequence 0, PENDING status and default times and miles, and
        /// it holds every transferred stop.
        /// </summary>
        private List<Trip> CreateTrips()
        {
            var trips = new List<Trip>();
            var trip = new Trip();
            trips.Add( trip );
            trip.Name = null;
            trip.Sequence = 0;
            trip.Status = RoutingStatus.PENDING;
            trip.DepartTime = default(DateTime);
            trip.ArriveTime = default(DateTime);
            trip.TripMiles = default(Decimal);
            trip.Stops = CreateStops();

            return trips;
        }
        List<Stop> CreateStops()
        {
            var stops = new List<Stop>();

            foreach ( var stop in TransferredStops)
            {
                // The trimming below runs on the clone returned by CloneStop, not on the entry in
                // TransferredStops.
                var newStop = stop.CloneStop( true );

                RemoveInvalidItemsAndJobs( newStop );

                stops.Add( newStop );
            }

            return stops;
        }


        /// <summary>
        /// Removals are gathered in lists and applied after each loop, so no collection changes
        /// while its own foreach is running.
        /// </summary>
        void RemoveInvalidItemsAndJobs( Stop stop )
        {
            //Make sure no empty items or jobs go to 'the man'
            if ( stop.HasJobs )
            {
                var emptyJobs = new List<Job>();

                foreach ( Job job in stop.Jobs )
                {
                    if ( job.HasItems )
                    {
                        var emptyItems = new List<Item>();

                        foreach ( var item in job.Items )
                        {
                            if ( item.IsEmpty || item is PalletSurrogate )
                            {
                                emptyItems.Add( item );
                            }
                        }

                        emptyItems.ForEach( i => job.Items.Remove( i ) );
                    }

                    // This check runs after item trimming, so a job left reporting no items is
                    // removed unless its own IsEmpty is true.
                    if ( !job.IsEmpty && !job.HasItems )
                    {
                        emptyJobs.Add( job );
                    }
                }

                emptyJobs.ForEach( j => stop.Jobs.Remove( j ) );
            }
        }
    }
}
