/*
 * One trip of a route, read from XML with its stops and pallets and written to JSON with a
 * filtered stop list. Initialize must run with the owning Route before ReceiptStops is read; it
 * also passes the trip Id down to navigation properties and pallets. OnXmlDeserialized fixes the
 * trip times and cascades to each stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.Utils;
using Newtonsoft.Json;
using SQLite;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Trip : EntityBase, IComparable
    {
        #region XmlAttributes

        [XmlAttribute("Id")]
        public string TripId { get; set; }
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Seq", DataType = "int")]
        public int Sequence { get; set; }

        [XmlIgnore]
        public RoutingStatus Status { get; set; }

        /// <summary>
        /// XML carries the status as an integer; SQLite skips this property and maps Status
        /// instead. Enum.Parse on the number's text accepts values that RoutingStatus does not
        /// define, so 99 becomes (RoutingStatus)99 without error.
        /// </summary>
        [XmlAttribute("Status", DataType = "int")]
        [Ignore]
        public int StatusInt
        {
            get
            {
                return (int)Status;
            }
            set
            {
                Status = (RoutingStatus)Enum.Parse(typeof(RoutingStatus), value.ToString());
            }
        }

        [XmlAttribute("DepTime", DataType = "dateTime")]
        public DateTime DepartTime { get; set; }

        [XmlAttribute("ArrTime", DataType = "dateTime")]
        public DateTime ArriveTime { get; set; }

        [XmlAttribute("PMiles", DataType = "decimal")]
        public decimal TripMiles { get; set; }
        #endregion

        #region Navigation Properties

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        public RouteNavigationProperties RouteNavigationProperties { get; set; }

        [XmlElement("Stop", Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        [JsonIgnore]
        public List<Stop> Stops { get; set; }

        // Required, because the final depot might hold a temporary stop of stops to receipt
        [JsonProperty("Stops")]
        public IEnumerable<Stop> ReceiptStops
        {
            // JSON writes this under the name Stops, because Stops itself is JsonIgnore.
            // ParentRoute and its SelectedStop must be set, or the getter throws. At the final
            // depot it returns every stop.
            get
            {
                var currentStop = ParentRoute.SelectedStop;

                if (currentStop.IsFinalDepot) return this.Stops;
                // When DependentStops is null, the result is just the selected stop. Otherwise it
                // lists dependent stops, then geo stops, drops any that share the selected stop's
                // StopId, and Distinct removes repeats.
                var otherStops = currentStop.DependentStops?.Concat(currentStop.GeoStops).Where(otherStop => otherStop.StopId != currentStop.StopId).Distinct();
                return new[] { ParentRoute.SelectedStop }.Concat(otherStops ?? Enumerable.Empty<Stop>());
            }
        }


        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        public Pallets Pallets { get; set; }

        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public Route ParentRoute { get; set; }

        #endregion

        #region Computed Properties

        [JsonIgnore]
        public bool HasStops => Stops != null && Stops.Any();
        public bool HasPallets => Pallets != null && Pallets.HasPallets;
        [JsonIgnore]
        public bool HasSkippedStops => HasStops && Stops.Any(s => s.Status == RoutingStatus.SKIP);
        [JsonIgnore]
        public bool HasMissedStops => HasStops && Stops.Any(s => s.Status.IsMissed());
        [JsonIgnore]
        public bool HasStopInService => HasStops && Stops.Any(s => s.Status == RoutingStatus.ARRIVE);
        /// <summary>
        /// True for a trip with no stops.
        /// </summary>
        [JsonIgnore]
        public bool HasAllStopsCompleted => !HasStops || Stops.All(s => s.HasFinalStatus == true);
        [JsonIgnore]
        public List<Stop> FinishedStops => !HasStops ? new List<Stop>() : Stops.Where(s => s.HasFinalStatus).ToList();
        [JsonIgnore]
        public int FinalStatusedStopCount => !HasStops ? 0 : Stops.Count(s => s.HasFinalStatus);
        [JsonIgnore]
        public int FinalStatusedCustomerStopCount => !HasStops ? 0 : Stops.Count(s => s.HasFinalStatus && s.IsCustomerStop);
        [JsonIgnore]
        public int SkipStatusedStopCount => !HasStops ? 0 : Stops.Count(s => s.Status == RoutingStatus.SKIP);
        [JsonIgnore]
        public int MissedStatusedStopCount => !HasStops ? 0 : Stops.Count(s => s.Status.IsMissed());
        /// <summary>
        /// Null unless the first stop is a STARTDEPOT; FinalDepot makes the same check on the last
        /// stop only.
        /// </summary>
        public Stop StartDepot => HasStops && Stops.First().StopType == StopTypes.STARTDEPOT ? Stops.First() : null;
        public Stop FinalDepot => HasStops && Stops.Last().StopType == StopTypes.FINALDEPOT ? Stops.Last() : null;

        /// <summary>
        /// Flattens the items of every stop that is not a reconcile stop and has items; returns an
        /// empty list when Stops is null.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public List<Item> Items => Stops?.Where(s => !s.IsReconcileStop && s.HasItems).SelectMany(s => s.Items).ToList() ?? new List<Item>();
        #endregion // Computed Properties

        #region Methods
        /// <summary>
        /// Both pallet lookups return null or false when the trip has no pallets, without calling
        /// into Pallets.
        /// </summary>
        public Pallet GetPallet(string palletId)
        {
            if (!HasPallets)
                return null;
            return Pallets.GetPallet(palletId);
        }

        public bool PalletIsBroken(string palletId)
        {
            if (!HasPallets)
                return false;
            return Pallets.PalletIsBroken(palletId);
        }
        #endregion

        #region IInitializable Overrides

        /// <summary>
        /// Links the trip to its route and hands the trip Id to RouteNavigationProperties and
        /// Pallets as their owner id. The stops themselves are not initialized here.
        /// </summary>
        public void Initialize(Route route)
        {
            ParentRoute = route;

            RouteNavigationProperties?.InitializeDbIds(Id);

            if (HasPallets)
                Pallets.Initialize(Id);
        }

        #endregion

        #region IComparable
        /// <summary>
        /// Orders trips by TripId using string.CompareTo. Anything that is not a Trip, including
        /// null, raises ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return obj is Trip ? TripId.CompareTo((obj as Trip).TripId) : throw new ArgumentException("not supported Trip");
        }
        #endregion

        #region CommonXmlSerialization

        /// <summary>
        /// Normalizes both times through FixWGlnDateTime, then runs each stop's own
        /// post-deserialization step; a null Stops list is skipped.
        /// </summary>
        public override void OnXmlDeserialized()
        {
            ArriveTime = ArriveTime.FixWGlnDateTime();
            DepartTime = DepartTime.FixWGlnDateTime();

            Stops?.ForEach(s => s.OnXmlDeserialized());
        }
        #endregion // CommonXmlSerialization
    }
}
