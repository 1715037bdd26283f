using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Actions;

namespace Ralbebex.Mobile.Routing.Model.Interfaces
{
    /// <summary>
    /// This is the contract shared by route implementations. Time members use DateTime, and "not
    /// yet happened" is shown by DateTime.MinValue, as ArriveTime describes.
    /// </summary>
    public interface IRoute
    {
        string Id { get; set; }
        string RouteId { get; set; }
        /// <summary>
        /// An easily known name for the route. 
        /// Usually the combination of truck, driver and id with certain splitting and spacing
        /// </summary>
        string Name { get; set; }
        string OrgId { get; set; }
        string GroupId { get; set; }
        string wGlnGuid { get; set; }
        string DriverId { get; set; }
        string TruckId { get; set; }
        string TrailerId { get; set; }
        string Trackable { get; set; }
        /// <summary>
        /// Arrive time. Will be DateTime.Min if not yet arrived back
        /// at the end of the trip.
        /// </summary>
        DateTime ArriveTime { get; set; }
        DateTime DepartTime { get; set; }
        // Timestamp indicating when this trip was originated on the server
        DateTime TimeStamp { get; set; }
        bool IsRouteInService { get; set; }
        bool HasMeasureConfiguration { get; }
        bool HasExtensions { get; }

        // Time that indicates that the Route has been started
        DateTime RouteStartedTime { get; set; }
        bool IsTripStarted { get; }
        bool IsTripInProgress { get; }
        bool IsStartDepotNotDeparted { get; }

        /// <summary>
        /// Example
        /// <mc>305#Stop#Feet#2#17-25-19.6#293.9#0.08#0#10#5.8(mm)#107#7(minutes)</mc>
        /// <t>Trip Generation Name#Distance Units#Service Minutes/Units#Truck Height (feet)#Fuel Rate#Route Max Distance#Service Minute Format</t>
        /// 
        /// Trip generation mileage key
        /// Units used for distances
        /// The numeric
        /// Truck height
        /// Fuel rate used to calculate galons needed
        /// Max distance calculated by the routing service
        /// Xml String of how the service minutes string shouold be formated
        /// <para date="4/6/2016">Created for trip generation 8.0</para>  
        /// </summary>
        MeasureConfiguration MeasureConfiguration { get; set; }
        List<Crew> Crew { get; set; }
        List<Trip> Trip { get; set; }
        Extensions Extensions { get; set; }
        /// <summary>
        /// This is get-only and derived by the implementation, so it cannot be assigned through the
        /// interface.
        /// </summary>
        Trip ServicedTrip { get; }
        Stop SelectedStop { get; set;}
        Job SelectedJob { get; set; }
        Item SelectedItem { get; set; }
        List<Stop> StopsInService { get;}
        bool IsDelayed { get; set; }
        /// <summary>
        /// XmlSerializer reads attributes from the concrete class's members, not from the
        /// interface. An implementation needs its own XmlIgnore to keep these runtime-only counters
        /// and times out of the XML.
        /// </summary>
        [XmlIgnore]
        DateTime LastRouteAddTime { get; set; }
        [XmlIgnore]
        DateTime LastUpdateAppliedTime { get; set; }
        [XmlIgnore]
        DateTime ConfirmLoadTime { get; set; }
        [XmlIgnore]
        int ConfirmLoadSuccCount { get; set; }
        [XmlIgnore]
        int ConfirmLoadUnsuccCount { get; set; }       
        [XmlIgnore]
        int PersonCount { get;  set; }
        [XmlIgnore]
        bool IsRouteReceivedReported { get; set; }

        /// <summary>
        /// This returns the dependency entries for the given stop.
        /// </summary>
        List<DependencyInfo> getStopDependency(Stop stop);
       
        /// <summary>
        /// The callback is a StopAction delegate run per stop; how stops are visited is up to the
        /// implementation.
        /// </summary>
        void ForEachStop(StopAction stopAction);
        /// <summary>
        /// Used to determine if a status message to the server is queued for each stop.
        /// This is used in edge case situation for report open trip.
        /// </summary>
        [XmlIgnore]
        bool FinalStatusMessageQueuedForAllStops { get; }



    }
}
