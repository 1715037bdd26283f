using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SQLite;
using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "MLRoute", IsNullable = false)]
    public class Route : RoutingEntity, IRoute, IComparable
    {
        /// <remarks/>
        [XmlAttribute("Id")]
        public string RouteId { get; set; }
        /// <remarks/>
        [XmlAttribute()]
        public string Name { get; set; }

  
        /// <remarks/>
        [JsonIgnore]
        [XmlAttribute()]
        public string OrgId { get; set; }

        /// <remarks/>
        [JsonIgnore]
        [XmlAttribute()]
        public string GroupId { get; set; }

        /// <remarks/>
        [XmlAttribute()]
        public string wGlnGuid { get; set; }
  
        /// <remarks/>
        [XmlAttribute("DId")]
        public string DriverId { get; set; }
 
        /// <remarks/>
        [XmlAttribute()]
        public string TruckId { get; set; }

        /// <remarks/>
        [XmlAttribute()]
        public string TrailerId { get; set; }
       
        /// <remarks/>
        [XmlAttribute()]
        public string Trackable { get; set; }
        /// <remarks/>
        [XmlAttribute("ArrTime", DataType = "dateTime")]
        public System.DateTime ArriveTime { get; set; }
        /// <remarks/>
        [XmlAttribute("DepTime", DataType = "dateTime")]
        public System.DateTime DepartTime { get; set; }
        /// <remarks/>
        [XmlAttribute("TStamp", DataType = "dateTime")]
        public System.DateTime TimeStamp { get; set; }
        /// <remarks/>
        [XmlElement("MeasureConfiguration", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public MeasureConfiguration MeasureConfiguration { get; set; }

        /// <remarks/>
        [XmlElement("Crew", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<Crew> Crew { get; set; }

        /// <summary>
        /// Container for any extensions defined in this namespace
        /// </summary>
        [XmlElement("Extensions", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Extensions Extensions { get; set; }

        /// <remarks/>
        [XmlElement("Trip", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<Trip> Trip { get; set; }


        /// <summary>
        /// Indicates if the driver has swiped in
        /// </summary>
        [XmlIgnore]
        public bool IsRouteInService { get; set; }

        #region Route Calculated Properties

        /// <summary>
        /// Indicates if there are related measure configuration items
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool HasMeasureConfiguration
        {
            get
            {
                // All three checks are needed: the configuration, its item list, and at least one
                // item.
                return MeasureConfiguration != null && MeasureConfiguration.MeasureConfigurationItems != null && MeasureConfiguration.MeasureConfigurationItems.Any();
            }
        }

        /// <summary>
        /// Indicates if there are related extensions
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool HasExtensions
        {
            get
            {
                return Extensions != null && Extensions.HasExtensions;
            }
        }

        /// <summary>
        /// Gets the trip that needs to be serviced
        /// In special cases there may be more than one set of trips, one is for tablet used to record the stops
        /// be serviced. The other set of trip records the actual service from the tracking device.
        /// For now, the tablet is responsible for all the stops to be serviced. The tracking device only
        /// sends route in-service;route delay and route complete message to HostManager.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public Trip ServicedTrip
        {
            get
            {
                // A route can arrive without any trip, so callers must allow for a null trip.
                if (Trip == null || !Trip.Any())
                    return null;

                return Trip.First();
            }
        }

        /// <summary>
        /// Stores the route started time
        /// This is used to define trip actual start time
        /// </summary>
        [XmlIgnore]
        public DateTime RouteStartedTime { get; set; }

        /// <summary>
        /// Indicates if the route has been started and the actual start time is valid
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public bool IsTripStarted
        {
            get
            {
                return RouteStartedTime.IsValidDateTime();
            }
        }

        /// <summary>
        /// Indicates if the stop has been servicing
        /// If the route has not been started or in service, it can not be servicing
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool IsTripInProgress
        {
            get
            {
                return IsRouteInService && IsTripStarted;
            }
        }

        /// <summary>
        /// Tracks the selected stop
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public Stop SelectedStop { get; set; }

        /// <summary>
        /// Tracks the selection job
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public Job SelectedJob { get; set; }

        /// <summary>
        /// Tracks the selection item
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public Item SelectedItem { get; set; }

        /// <summary>
        /// Indicates the stops need to be screen presented.
        /// return all the stops regardless status
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [JsonIgnore]
        public List<Stop> StopsInService
        {
            get
            {
                // Special case:
                // some early version of SSP top management microservice( and gateway)  does not always send trip element when
                // RREQ exists. In this case, the trip and stop will be added to the route dynamically after the RREQ is processed.

                if (ServicedTrip == null || ServicedTrip.Stops == null) return new List<Stop>();

                // Only stops that are in progress or delayed are returned, whatever the summary
                // above says.
                return ServicedTrip.Stops.Where(s => s.InProgress || s.Status == RoutingStatus.DELAYED)
                                         .ToList();
            }
        }

        /// <summary>
        /// Indicates if there are any employee assignments for the route
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool HasCrew
        {
            get
            {
                return Crew != null && Crew.Any();
            }
        }

        /// <summary>
        /// Indicates the a RREC message with LM info has been uploaded for the route
        /// </summary>
        [XmlIgnore]
        public bool IsRouteReceivedReported { get; set; }

        /// <summary>
        /// Indicates if the route is delayed
        /// </summary>
        [XmlIgnore]
        public bool IsDelayed { get; set; }

        public bool IsStartDepotNotDeparted
        {
            get
            {
                // True until the trip has started and the start depot has a final status. A
                // missing start depot counts as departed once the trip has started.
                if (!IsTripStarted || ServicedTrip?.StartDepot?.HasFinalStatus == false)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Throws if there is no serviced trip or its stop list is null. An empty stop list gives
        /// true.
        /// </summary>
        [XmlIgnore]
        public bool FinalStatusMessageQueuedForAllStops => ServicedTrip.Stops.TrueForAll(s => s.IsFinalStatusMessageQueued);

        [XmlIgnore]
        public DateTime LastRouteAddTime { get; set; }

        public DateTime LastUpdateAppliedTime { get; set; }

        [XmlIgnore]
        public DateTime ConfirmLoadTime { get; set; }

        [XmlIgnore]
        public int ConfirmLoadSuccCount { get; set; }

        [XmlIgnore]
        public int ConfirmLoadUnsuccCount { get; set; }

        [XmlIgnore]
        public int PersonCount { get; set; }
        #endregion Route Calculated Properties

        /// <summary>
        /// Order matters: measure configuration and extensions are set up first, then sequences are
        /// numbered.
        /// </summary>
        public void Initialize()
        {
            if (HasMeasureConfiguration)
            {
                MeasureConfiguration.Initialize(this);
            }

            if (HasExtensions)
            {
                Extensions.IntializeItems(Id);
            }

            InitJobsAndItemsSequence();
        }

        /// <summary>
        /// Some host system may not generate appropriate job and item sequence set
        /// This method will take care of this case
        ///     In pickup mode, item sequence will always be respected
        ///     In delivery mode, if all items have the same sequence number based on their sorting order,
        ///         we will set the item sequence based on their job sequences
        ///         otherwise, ignore the items without sequence info
        /// </summary>
        private void InitJobsAndItemsSequence()
        {
            // Throws when the route has no trip or no stops, because ServicedTrip.Stops is used
            // without a check.
            bool isDelivery = Resolver.Resolve<IConfiguration>().IsDeliveryMode;
            ServicedTrip.Stops.ForEach(s =>
            {
                if (s.HasJobs)
                {
                    // Jobs are numbered only when there is more than one and every sequence is 0.
                    // For example, three jobs all at 0 become 0, 1 and 2. A single job keeps 0.
                    bool generateJobSequence = s.Jobs.Count() > 1 && s.Jobs.All(i => i.Sequence == 0);
                    int jseq = 0;
                    s.Jobs.ForEach(j =>
                    {
                        if (generateJobSequence)
                        {
                            j.Sequence = jseq++;
                        }

                        if (j.HasItems)
                        {
                            // In delivery mode, items whose sequences are all 0 are numbered in
                            // list order. Mixed lists push their unnumbered items to the end.
                            if (isDelivery && j.Items.Count() > 1 && j.Items.All(i => i.Sequence == 0))
                            {
                                int iseq = 0;
                                j.Items.ForEach(i => i.Sequence = iseq++);
                            }
                            else
                            {
                                // In pickup mode, item sequences are always left as sent.
                                if (isDelivery)
                                {
                                    // sorting based on sequence, items without sequence should be the last.
                                    // we set these sequence number to int.MaxVale so they will be after last item
                                    j.Items.Where(i => i.Sequence == 0).ToList().ForEach(i => i.Sequence = Int32.MaxValue);

                                }
                            }
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Orders routes by RouteId with the current culture's string comparison. Throws for any
        /// other type, and when RouteId is null.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Route)
                return RouteId.CompareTo((obj as Route).RouteId);

            throw new ArgumentException("not supported Route");
        }

        public override string ToString()
        {
            string str = string.Empty;
            if (!string.IsNullOrEmpty(RouteId))
            {
                str += "Route id:" + RouteId;
            }

            if (str != string.Empty)
            {
                return str;
            }

            return "No Name route";
        }

        /// <summary>
        /// A BOTH stop gets two entries, delivery first and then pickup. Other stop types get at
        /// most one.
        /// </summary>
        List<DependencyInfo> IRoute.getStopDependency(Stop stop)
        {
            List<DependencyInfo> list = new List<DependencyInfo>();

            StopTypes type = stop.StopType;

            if (StopTypesUtil.IsDelivery(type) || type == StopTypes.FINALDEPOT || type == StopTypes.BOTH)
            {
                list.Add(getStopDependency(stop, true));
            }
            if (StopTypesUtil.IsPickup(type) || type == StopTypes.STARTDEPOT || type == StopTypes.BOTH)
            {
                list.Add(getStopDependency(stop, false));
            }
            return list;
        }

        private DependencyInfo getStopDependency(Stop stop, bool delivery)
        {
            List<DepStopInfo> depStopInfo = new List<DepStopInfo>();
            int itemCount = 0;
            DependencyInfo depInfo;

            List<Job> jobs = new List<Job>();
            foreach (Job job in stop.Jobs)
            {
                // The && operator binds tighter than ||, so each clause pairs the direction with
                // the matching job type.
                if (delivery && StopTypesUtil.IsDelivery(job.JobType) || !delivery && StopTypesUtil.IsPickup(job.JobType))
                {
                    jobs.Add(job);
                    itemCount += job.Items.Count;
                }
            }

            depInfo = new DependencyInfo();
            depInfo.jobCount = jobs.Count;
            depInfo.itemCount = itemCount;
            depInfo.delivery = delivery;

            foreach (Job d in jobs)
            {
                foreach (RouteDependency dep in d.Dependencies)
                {
                    // Dependencies are grouped per depended-on stop. Each job met for that stop is
                    // added to the group's job list.
                    DepStopInfo existing = depStopInfo.FirstOrDefault(e => e.stopId.Equals(dep.DepStopId));
                    if (existing == null)
                    {
                        DepStopInfo dInfo = new DepStopInfo();
                        List<Job> jds = new List<Job>();
                        // Assumes the depended-on stop and job both exist in the serviced trip; a
                        // missing one causes a NullReferenceException.
                        Stop s = ServicedTrip.Stops.FirstOrDefault(e => e.StopId.Equals(dep.DepStopId));
                        dInfo.stopId = dep.DepStopId;
                        dInfo.stopName = s.StopName;
                        dInfo.stopStatus = s.Status.ToString();
                        Job j = s.Jobs.FirstOrDefault(e => e.JobId.Equals(dep.DepJobId));
                        jds.Add(j);
                        dInfo.jobList = jds;
                        // The item count is taken only from the first job found for this stop.
                        // Jobs added later do not change it.
                        dInfo.itemCount = j.Items.Count;
                        depStopInfo.Add(dInfo);
                    }
                    else
                    {
                        DepStopInfo dInfo = existing;
                        Stop s = ServicedTrip.Stops.FirstOrDefault(e => e.StopId.Equals(dep.DepStopId));
                        dInfo.stopName = s.StopName;
                        dInfo.stopStatus = s.Status.ToString();
                        Job j = s.Jobs.FirstOrDefault(e => e.JobId.Equals(dep.DepJobId));
                        dInfo.jobList.Add(j);
                    }
                }
                depInfo.depStopInfo = depStopInfo;
            }
            return depInfo;
        }

        /// <summary>
        /// This action supports the internal ForEachStop pattern
        /// </summary>
        /// <param name="stopAction"></param>
        public void ForEachStop(StopAction stopAction)
        {
            if (ServicedTrip != null && ServicedTrip.HasStops)
            {
                ServicedTrip.Stops.ForEach((s) =>
                {
                    stopAction(s);
                });
            }
        }

        /// <summary>
        /// Fixes the date attributes read from XML, then passes the call on to each trip so nested
        /// entities are fixed too.
        /// </summary>
        public override void OnXmlDeserialized()
        {
            ArriveTime = DateTimeUtil.FixWGlnDateTime(ArriveTime);
            DepartTime = DateTimeUtil.FixWGlnDateTime(DepartTime);
            TimeStamp = DateTimeUtil.FixWGlnDateTime(TimeStamp);

            Trip?.ForEach((t) =>
            {
                t.OnXmlDeserialized();
            });
        }
    }
}
