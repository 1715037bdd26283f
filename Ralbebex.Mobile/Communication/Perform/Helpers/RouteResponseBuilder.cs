// ***********************************************************************
// Assembly Ralbebex.Mobile.Communication.Perform
// ***********************************************************************

using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Class RouteResponseBuilder.
    /// </summary>
    public class RouteResponseBuilder
    {
        /// <summary>
        /// The logger
        /// </summary>
        protected ILoggerService Logger { get; } = new T2020LoggerProxy();
        /// <summary>
        /// Assigned only in BuildResponse when Config.PaymentEnabled is true; while it is null, the
        /// ?. calls in CreateJobs and CreateItems skip adding payment data to jobs and items.
        /// </summary>
        protected InboundPaymentManager PaymentManager;

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>The container.</value>
        [Dependency]
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        [Dependency]
        public IConfiguration Config { get; set; }

        /// <summary>
        /// Gets or sets the localization.
        /// </summary>
        /// <value>The localization.</value>
        [Dependency]
        public ILocalizationService Localization { get; set; }

        /// <summary>
        /// Only schedule entries whose scheduleEntryTypeId equals this value become delivery stops
        /// in CreateStops or feed jobs into the final depot in AddArrivalReconcileItems; entries of
        /// other types are ignored there.
        /// </summary>
        protected const int SCHEDULE_ENTRY_TYPE_STOP_ID = 6;

        /// <summary>
        /// Looked up by customer address id to get its contact records; CreateJobs, AddCustomerData
        /// and AddContacts all read it, and the shown constructor does not create it.
        /// </summary>
        protected CustomerMap CustomerMap { get; set; }
        /// <summary>
        /// Maps a schedule entry id to its order records; CreateJobs and AddContacts use it, and
        /// CreateJobs treats a null list as "no orders".
        /// </summary>
        protected StopOrderMap StopOrderMap { get; set; }
        /// <summary>
        /// Gives the order item records for an order id, and the owning order id for an order item
        /// id, where AddPalletItems treats 0 as "no order".
        /// </summary>
        protected OrderItemMap OrderItemMap { get; set; }
        /// <summary>
        /// Gives the expected workflow item records for either an order or an order item, chosen by
        /// the isItem flag in CreateVerifyItems.
        /// </summary>
        protected WorkflowItemsMap WorkflowItemMap { get; set; }
        protected PreferenceMap PrefMap { get; set; }

        /// <summary>
        /// Anchored at both ends, so it matches only the exact extension names 2020.ITEM.SEQUENCE
        /// or FOOD.ITEM.SEQUENCE; CreateItems uses the value of the matching extension as an
        /// explicit item sequence.
        /// </summary>
        protected Regex itemSeqPropRegex = new Regex("^(2020|FOOD)\\.ITEM\\.SEQUENCE$");

        /// <summary>
        /// The stop, item and workflow maps are created once here and reused by every BuildResponse
        /// call made on this builder instance.
        /// </summary>
        public RouteResponseBuilder()
        {
            StopOrderMap = new StopOrderMap();
            OrderItemMap = new OrderItemMap();
            WorkflowItemMap = new WorkflowItemsMap();
            PrefMap = PreferenceMap.GetMap();
        }
        /// <summary>
        /// Builds the response.
        /// </summary>
        /// <param name="req">The req.</param>
        /// <returns>System.String.</returns>
        public string BuildResponse(RequestRouteRequest req)
        {
            // The request's Cmd is passed through unchanged and becomes the response Type.
            return BuildResponse(req.Cmd);
        }

        /// <summary>
        /// Builds the response.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>System.String.</returns>
        public string BuildResponse(string cmd)
        {
            // RouteExists is set to true even when no schedule record exists; in that case
            // CreateRoute returns a route without driver, truck, route id or trips.
            RequestRouteResponse resp = new RequestRouteResponse
            {
                Type = cmd, // This is to be Set like this only
                OrgId = Config.DeviceInfo.OrgId,
                TStamp = DateTimeUtil.UtcNowString(),
                UTCOffset = null,
                RouteExists = true
            };


            // Must happen before CreateRoute, because CreateJobs and CreateItems call into
            // PaymentManager while the route is built; BuildUp injects the container's
            // dependencies into the new instance.
            if (Config.PaymentEnabled)
                PaymentManager = Container.BuildUp<InboundPaymentManager>(new InboundPaymentManager());

            // Exceptions thrown while building the route are outside the try block below, so they
            // reach the caller rather than being logged here.
            resp.Route = CreateRoute();
            resp.Res = WGlnCommHelper.RESP_OK;

            // A serialization failure is logged and turned into an empty string, so callers must
            // treat "" as a failed response.
            try
            {
                return WGlnCommHelper.SerializeBody(resp);
            }
            catch (Exception e)
            {
                Logger.Error(e, "BuildResponse exception");
                return "";
            }
        }

        /// <summary>
        /// Gets the vehicle number.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <returns>System.String.</returns>
        protected string GetVehicleNumber(int assetId)
        {
            // Linear scan of the in-memory vehicle table where the first record with a matching
            // vehicleId wins; an empty string comes back when no vehicle matches.
            SyncStoreInterface store = MemTableStore.getMemRecordStore(VehicleRecord.tableName);

            string number = string.Empty;

            foreach (VehicleRecord rec in store)
            {
                if (rec.vehicleId == assetId)
                {
                    number = rec.vehicleNumber;
                    break;
                }
            }

            return number;
        }

        /// <summary>
        /// Updates the vehicle information.
        /// </summary>
        /// <param name="schedule">The schedule.</param>
        /// <returns>System.String.</returns>
        protected string UpdateVehicleInfo(ScheduleRecord schedule)
        {
            // This has a side effect beyond the return value: the driver options are overwritten
            // with the schedule's vehicle id and number and saved, even when the number lookup
            // found nothing and VehicleKey becomes empty.
            IDriverOptionsService optionsService = Container.Resolve<IDriverOptionsService>();
            DriverOptions options = optionsService.GetDriverOptions();

            options.VehicleId = schedule.vehicleIdAsStr;
            options.VehicleKey = GetVehicleNumber(schedule.vehicleId);

            optionsService.SaveDriverOptions(options);

            return options.VehicleKey;
        }


        /// <summary>
        /// Creates the route.
        /// </summary>
        /// <returns>Route.</returns>
        protected Route CreateRoute()
        {
            // The name is resolved first, through GetRouteName, which subclasses may override;
            // driver, truck and trips are only filled in below when a schedule exists.
            Route route = new Route()
            {
                wGlnGuid = null,
                TrailerId = null,
                MeasureConfiguration = null,
                Extensions = null,
                Crew = null,
                ArriveTime = default(DateTime),
                DepartTime = default(DateTime),
                OrgId = Config.DeviceInfo.OrgId,
                GroupId = Config.DeviceInfo.GroupId,
                Name = GetRouteName(),
                Trackable = "DriverOnly"
            };


            // Only the first schedule record is used; with an empty schedule table the route keeps
            // its header fields but gets no trips or stops.
            SyncStoreInterface store = MemTableStore.getMemRecordStore(ScheduleRecord.tableName);
            if (store.GetCount() > 0)
            {
                ScheduleRecord scheduleRec = store.GetRecordByIndex(0) as ScheduleRecord;
                route.DriverId = scheduleRec.userId.ToString();
                // UpdateVehicleInfo also saves the driver options, so building a route updates the
                // stored vehicle for the driver.
                route.TruckId = UpdateVehicleInfo(scheduleRec);
                route.TimeStamp = scheduleRec.createdDateTime;
                route.RouteId = scheduleRec.scheduleId.ToString();
                route.Trip = CreateTrips();
            }

            return route;
        }

        /// <summary>
        /// Gets the name of the route.
        /// </summary>
        /// <returns>System.String.</returns>
        protected virtual string GetRouteName()
        {
            // A route template key from the driver options takes priority, and the first entry
            // wins; for example keys ["R12", "R30"] give "R12".
            IDriverOptionsService driverOptionsService = Container.Resolve<IDriverOptionsService>();
            DriverOptions driverOptions = driverOptionsService.GetDriverOptions();

            if (driverOptions != null && driverOptions.RouteTemplateKeys != null && driverOptions.RouteTemplateKeys.Count > 0)
                return driverOptions.RouteTemplateKeys[0];

            string routeName = "";

            // With no template keys, a name is derived from the stops only in Auto entry mode; any
            // other mode yields an empty name.
            if (Config.RouteEntryOption == RouteEntryOption.Auto)
                routeName = GetRouteNameFromStops();

            return routeName;
        }

        protected string GetRouteNameFromStops()
        {
            // Returns the first non-empty primaryRouteNumber in store order; unlike CreateStops it
            // does not filter entries by type, and "" is returned when none has one.
            var scheduleEntryRec = MemTableStore.getMemRecordStore(ScheduleEntryRecord.tableName);
            if (scheduleEntryRec.GetCount() > 0)
            {
                foreach (var scheduleEntry in scheduleEntryRec)
                {
                    if (!String.IsNullOrEmpty((scheduleEntry as ScheduleEntryRecord).primaryRouteNumber))
                        return (scheduleEntry as ScheduleEntryRecord).primaryRouteNumber;
                }
            }

            return "";
        }

        /// <summary>
        /// Creates the trips.
        /// </summary>
        /// <returns>List&lt;Trip&gt;.</returns>
        protected List<Trip> CreateTrips()
        {
            // Always exactly one trip with sequence 0, holding every stop and the pallets.
            List<Trip> trips = new List<Trip>();
            Trip trip = new Trip();
            trips.Add(trip);
            trip.Name = null;
            trip.Sequence = 0;
            trip.Status = RoutingStatus.NEW;
            trip.DepartTime = default(DateTime);
            trip.ArriveTime = default(DateTime);
            trip.TripMiles = 0;
            // Stops are built before pallets; CreatePallets also records the sent pallet ids in
            // RouteInfoManager as a side effect.
            trip.Stops = CreateStops();
            trip.Pallets = CreatePallets();

            return trips;
        }

        /// <summary>
        /// Creates the stops.
        /// </summary>
        /// <returns>List&lt;Stop&gt;.</returns>
        protected virtual List<Stop> CreateStops()
        {
            List<Stop> stops = new List<Stop>();

            // Receiver-only users get no delivery stops; their route consists of the depot stops
            // alone, with the reconcile jobs on the final depot.
            bool isReceiverOnly = Container.Resolve<IDriverOptionsService>().GetDriverOptions().UserIsReceiverOnly;

            if (!isReceiverOnly)
            {
                SyncStoreInterface store = MemTableStore.getMemRecordStore(ScheduleEntryRecord.tableName);

                if (store.GetCount() > 0)
                {
                    foreach (EMobileRecord stopRec in store)
                    {
                        ScheduleEntryRecord schEntryRec = stopRec as ScheduleEntryRecord;
                        // Entries of any other type are skipped, so they never appear as stops.
                        if (schEntryRec.scheduleEntryTypeId == SCHEDULE_ENTRY_TYPE_STOP_ID)
                        {
                            Stop stop = CreateMlxStopFromScheduleEntry(schEntryRec);
                            stops.Add(stop);
                        }
                    }
                }

                // Sorting uses the Sequence that CreateMlxStopFromScheduleEntry copied from
                // expectedSequence; it must run before the depots are added so the start depot
                // stays first and the final depot last.
                SortStops(stops);
            }

            AddDepotStops(stops, isReceiverOnly);

            // Sequences are renumbered densely from 0; for example a start depot plus stops with
            // expected sequences 5, 2 and 9 and a final depot become 0 (depot), 1 (was 2), 2 (was
            // 5), 3 (was 9) and 4 (final depot).
            for (int i = 0; i < stops.Count; i++)
            {
                stops[i].Sequence = i;
            }

            return stops;
        }

        /// <summary>
        /// Creates the MLX stop from schedule entry.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <returns>Stop.</returns>
        protected Stop CreateMlxStopFromScheduleEntry(ScheduleEntryRecord src)
        {
            // Sequence holds expectedSequence only until CreateStops sorts and renumbers the list;
            // coordinates go through MapCoord.ToDegrees, and the geofence is fixed at 400 feet.
            Stop stop = new Stop()
            {
                GeoStop = 0,
                Extensions = null,
                Measures = null,
                LocationUse = LocationUse.Stop,
                StopId = src.scheduleEntryId.ToString(),
                LocationKey = src.customerAddressId.ToString(),
                Sequence = src.expectedSequence,
                Latitude = MapCoord.ToDegrees(src.latitude),
                Longitude = MapCoord.ToDegrees(src.longitude),
                Comment = src.serviceInstructions,
                AllowMiss = true,
                NoMiss = false,
                LocationType = LocationType.Address,
                StopType = StopTypes.DELIVERY,
                Status = RoutingStatus.NEW,
                Geofence = 400,
                GeofenceUnits = DistanceUnits.Feet,
                Jobs = CreateJobs(src.scheduleEntryId)
            };
            // Runs after the initializer because AddContacts parses stop.StopId, which must
            // already hold the schedule entry id.
            AddCustomerData(stop, src.customerAddressId);

            stop.PlannedArrive = src.expectedStartDateTime;
            stop.PlannedComplete = src.expectedEndDateTime;

            return stop;
        }

        /// <summary>
        /// Sorts the stops.
        /// </summary>
        /// <param name="stops">The stops.</param>
        protected void SortStops(List<Stop> stops)
        {
            // List.Sort is not a stable sort, so stops with equal Sequence values may come out in
            // any relative order.
            stops.Sort(delegate (Stop s1, Stop s2)
            {
                return s1.Sequence.CompareTo(s2.Sequence);
            });
        }

        /// <summary>
        /// Adds the depot stops.
        /// </summary>
        /// <param name="stops">The stops.</param>
        protected void AddDepotStops(List<Stop> stops, bool isReceiverOnly)
        {
            // Only the first center record is used; with no center record neither depot stop is
            // added, and receiver-only users then get an empty stop list.
            SyncStoreInterface store = MemTableStore.getMemRecordStore(CenterRecord.tableName);
            if (store.GetCount() > 0)
            {
                CenterRecord rec = store.GetRecordByIndex(0) as CenterRecord;
                if (rec != null)
                {
                    Stop depotStart = new Stop()
                    {
                        StopId = StopTypes.STARTDEPOT.ToString(),
                        StopType = StopTypes.STARTDEPOT,
                        Status = RoutingStatus.NEW,
                        StopName = rec.centerNumber,
                        CustomerNumber = rec.centerNumber,
                        Address = rec.address,
                        City = rec.city,
                        State = rec.state,
                        PCode = rec.zipCode,
                        Country = rec.country,
                        Latitude = MapCoord.ToDegrees(rec.latitude),
                        Longitude = MapCoord.ToDegrees(rec.longitude)
                    };

                    // The final depot starts as a copy of the start depot's fields and then gets
                    // its own id and stop type.
                    Stop depotEnd = depotStart.CloneStop(true);
                    depotEnd.StopId = StopTypes.FINALDEPOT.ToString();
                    depotEnd.StopType = StopTypes.FINALDEPOT;

                    // Normal drivers get the start depot at the front. Receiver-only users get no
                    // start depot; their final depot instead carries the arrival reconcile jobs
                    // and starts in ARRIVE status.
                    if (!isReceiverOnly)
                    {
                        stops.Insert(0, depotStart);
                    }
                    else
                    {
                        AddArrivalReconcileItems(depotEnd);
                        depotEnd.Status = RoutingStatus.ARRIVE;
                    }

                    // The final depot is appended in both cases, after any delivery stops.
                    stops.Add(depotEnd);
                }
            }
        }

        /// <summary>
        /// Adds the departure reconcile items.
        /// </summary>
        /// <param name="startDepot">The start depot.</param>
        /// <param name="stops">The stops.</param>
        protected void AddDepartureReconcileItems(Stop startDepot, List<Stop> stops)
        {
            // Only items whose PurposeId is in this set are copied onto the start depot; an empty
            // set leaves the depot untouched.
            HashSet<string> purposeIds = GetDepartureReconcilePurposeIds();

            if (purposeIds.Count > 0)
            {
                List<Job> reconcileJobs = new List<Job>();
                foreach (Stop stop in stops)
                {
                    if (stop.HasJobs)
                    {
                        foreach (Job job in stop.Jobs)
                        {
                            if (job.HasItems)
                            {
                                // Each job with items is cloned against the start depot and marked
                                // as a reconcile job, then kept only if at least one of its items
                                // has a matching purpose.
                                Job newJob = job.CloneJob(startDepot, false, false);
                                newJob.IsReconcileJob = true;

                                List<Item> items = new List<Item>();
                                foreach (Item item in job.Items)
                                {
                                    if (purposeIds.Contains(item.PurposeId))
                                        items.Add(item.CloneItem(newJob));
                                }

                                if (items.Count > 0)
                                {
                                    newJob.Items = items;
                                    reconcileJobs.Add(newJob);
                                }
                            }
                        }
                    }
                }

                // Existing start depot jobs are replaced only when at least one reconcile job was
                // found.
                if (reconcileJobs.Count > 0)
                    startDepot.Jobs = reconcileJobs;
            }
        }

        /// <summary>
        /// Adds the arrival reconcile items.
        /// </summary>
        /// <param name="finalDepot">The final depot.</param>
        protected void AddArrivalReconcileItems(Stop finalDepot)
        {

            // Nothing is added to the final depot when no expected reconcile records exist.
            RecordStore<ReconcileExpectedRecord> store = MemTableStore.getRecordStore<ReconcileExpectedRecord>();
            if (store.GetCount() > 0)
            {
                Dictionary<string, ReconcileExpectedRecord> recExpItemMap = new Dictionary<string, ReconcileExpectedRecord>();

                foreach (var rec in store)
                {
                    // Keyed by the order item id as a string, to match Item.ItemId; Dictionary.Add
                    // throws if two expected records share an orderItemId.
                    recExpItemMap.Add((rec.orderItemId).ToString(), rec);
                }

                SyncStoreInterface scheduleEntryStore = MemTableStore.getMemRecordStore(ScheduleEntryRecord.tableName);
                if (scheduleEntryStore.GetCount() > 0)
                {
                    foreach (var rec in scheduleEntryStore)
                    {
                        ScheduleEntryRecord scheduleEntryRec = rec as ScheduleEntryRecord;
                        if (scheduleEntryRec.scheduleEntryTypeId == SCHEDULE_ENTRY_TYPE_STOP_ID)
                        {
                            // Jobs are rebuilt through CreateJobs exactly as for delivery stops,
                            // including payment data, and then adjusted for reconciliation.
                            List<Job> rJobs = CreateJobs(scheduleEntryRec.scheduleEntryId);
                            ReconcileExpectedRecord expRec = null;

                            // expRec is shared across the lambdas, but TryGetValue resets it to
                            // null on a miss, so a previous item's quantity never carries over.
                            // Matching items get Pcs from expectedQuantity, with 0 passed to
                            // StringUtil.ToInt as the fallback; unmatched items keep their service
                            // quantity.
                            rJobs.ForEach(j => j.Items.ForEach(i =>
                            {
                                recExpItemMap.TryGetValue(i.ItemId, out expRec);
                                if (expRec != null)
                                {
                                    i.Pcs = StringUtil.ToInt(expRec.expectedQuantity, 0);
                                }
                            }));

                            // Jobs from every stop-type entry are gathered onto the single final
                            // depot.
                            rJobs.ForEach(j => finalDepot.AddJob(j));
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Gets the departure reconcile purpose ids.
        /// </summary>
        /// <returns>HashSet&lt;System.String&gt;.</returns>
        protected HashSet<string> GetDepartureReconcilePurposeIds()
        {
            HashSet<string> ids = new HashSet<string>();
            // An empty set is returned when no purposes are configured or none has departure
            // reconcile enabled.
            if (Config.Purposes != null && Config.Purposes.HasData)
            {
                foreach (var purpose in Config.Purposes.Purpose)
                {
                    if (purpose.DepartureReconcileEnabled)
                        ids.Add(purpose.PurposeId);
                }
            }

            return ids;
        }

        /// <summary>
        /// Creates the jobs.
        /// </summary>
        /// <param name="scheduleEntryId">The schedule entry ID.</param>
        /// <returns>List&lt;Job&gt;.</returns>
        protected List<Job> CreateJobs(int scheduleEntryId)
        {
            List<Job> jobs = new List<Job>();
            // A null order list yields an empty job list.
            List<OrderRecord> orderRecs = StopOrderMap.GetList(scheduleEntryId);
            if (orderRecs != null)
            {
                foreach (var orderRec in orderRecs)
                {
                    // The job contact is the contact under the order's customer address whose
                    // contactId matches the order; when none is found, both Contact and
                    // CustomerLocation stay null.
                    List<ContactRecord> contactRecs = CustomerMap.GetList(orderRec.customerAddressId);
                    var contactRec = contactRecs?.FirstOrDefault(cr => cr.contactId == orderRec.contactId);
                    var contact = ContactFromContactRecord(contactRec);
                    var customerLocation = CreateCustomerLocation(contactRec);

                    // Open and Close become HHmm strings through ToJobTime, and
                    // SignatureCaptureMode falls back to None when the numeric id does not parse.
                    Job job = new Job()
                    {
                        JobId = orderRec.orderId.ToString(),
                        Extensions = PropertyToExtensionConverter.ToExtensions(orderRec.orderProperties),
                        JobKey = null,
                        Measures = null,
                        Dependencies = null,
                        Pcs = 0,
                        Vol = 0,
                        Wt = 0,
                        ProjectedBegin = default(DateTime),
                        ProjectedComplete = default(DateTime),
                        JobName = orderRec.orderNumber,
                        DispId = orderRec.orderNumber,
                        Comment = orderRec.alertText,
                        Desc = orderRec.serviceInstructions,
                        Open = ToJobTime(orderRec.serviceWindowStart),
                        Close = ToJobTime(orderRec.serviceWindowEnd),
                        IsEmpty = ByteUtil.ToBool(orderRec.scheduledEmptyFl),
                        JobType = StopTypes.DELIVERY,
                        Status = RoutingStatus.NEW,
                        SignatureRequired = ByteUtil.ToBool(orderRec.signatureRequiredFl),
                        SignatureCaptureMode = EnumUtil.Parse(orderRec.signatureCaptureTypeId.ToString(), SignatureCaptureMode.None),
                        PurposeMatchRequired = ByteUtil.ToBool(orderRec.purposeMatchRequiredFl),
                        AuthSignerRequired = ByteUtil.ToBool(orderRec.authorizedSignerRequiredFl),
                        PONumber = orderRec.pONumber,
                        OrderDate = orderRec.orderDate,
                        Items = CreateItems(orderRec.orderId),
                        Contact = contact,
                        CustomerLocation = customerLocation,
                        ExpectedPayment = null,
                        JobInvoice = null,
                        VerifyItems = CreateVerifyItems(orderRec.orderId)
                    };

                    // Payment data is added only when payments are enabled and BuildResponse
                    // created the manager.
                    PaymentManager?.AddJobPaymentData(orderRec, job);

                    jobs.Add(job);
                }
            }

            int seq = 0;
            // Ordering uses string comparison of JobId, not numeric comparison; for example ids 9
            // and 10 give "10" sequence 0 and "9" sequence 1.
            jobs = jobs.OrderBy(j => j.JobId).ToList();
            jobs.ForEach(j => j.Sequence = seq++);

            return jobs;
        }

        /// <summary>
        /// Creates the items.
        /// </summary>
        /// <param name="orderId">The order ID.</param>
        /// <returns>List&lt;Item&gt;.</returns>
        protected List<Item> CreateItems(int orderId)
        {
            List<Item> items = new List<Item>();

            // Order items with neither a positive service nor a positive ordered quantity are
            // dropped. If the map has no list, the ?. skips the whole chain, the result is null
            // and an empty list is returned.
            List<OrderItemRecord> orderItemRecs = OrderItemMap.GetList(orderId)
                ?.Where(oi => oi.serviceQuantity > 0 || oi.orderedQuantity > 0)
                .ToList();

            if (orderItemRecs != null)
            {
                foreach (var orderItemRec in orderItemRecs)
                {
                    Item item = new Item()
                    {
                        ItemId = orderItemRec.orderItemId.ToString(),
                        ItemName = orderItemRec.itemName,
                        PurposeId = orderItemRec.purposeId.ToString(),
                        Status = RoutingStatus.NEW,
                        Pcs = (int)Math.Round(orderItemRec.serviceQuantity),
                        Desc = !String.IsNullOrEmpty(orderItemRec.description) ? orderItemRec.description : orderItemRec.itemDescription,
                        Comment = orderItemRec.note,
                        OrderedPcs = orderItemRec.orderedQuantity,
                        ProductKey = orderItemRec.itemName,
                        ProductDesc = orderItemRec.itemDescription,
                        Barcodes = CreateBarcodes(orderItemRec.lineNumber, orderItemRec.barcodeNumber),
                        GTIN = orderItemRec.gs1Number,
                        ItemKey = orderItemRec.lineNumber,
                        Extensions = PropertyToExtensionConverter.ToExtensions(orderItemRec.orderItemProperties),
                        PartialCredit = null,
                        Vol = 0,
                        Wt = 0,
                        Measures = null,
                        VerifyItems = CreateVerifyItems(orderItemRec.orderItemId, true)
                    };

                    // -1 marks a missing or unparsable sequence extension; in that case the item
                    // keeps its default Sequence for the numbering step below.
                    var seqProp = item.Extensions?.GetByNameRegex(itemSeqPropRegex);
                    var seq = StringUtil.ToInt(seqProp?.Value, -1);
                    if (seq != -1)
                    {
                        item.Sequence = seq;
                    }

                    // The expected measure wins; the catch weight measure, labeled "catchweight",
                    // is tried only when the expected value is empty or not a decimal.
                    if (!AddMeasure(item, orderItemRec, orderItemRec.expectedMeasure, orderItemRec.minMeasure, orderItemRec.maxMeasure))
                    {
                        AddMeasure(item, orderItemRec, orderItemRec.catchWeight, orderItemRec.minCatchWeight, orderItemRec.maxCatchWeight, true);
                    }

                    PaymentManager?.AddItemPaymentData(orderItemRec, item);

                    items.Add(item);
                }

                // Items are ordered by ItemKey, the line number string, so the same string
                // ordering applies as for job ids.
                items = items.OrderBy(i => i.ItemKey).ToList();

                // Set item sequence, if it wasn't specified in the message.
                if (items.Any(i => i.Sequence != 0))
                {
                    // An explicit sequence of 0 counts as unspecified. For example sequences 3, 0,
                    // 5, 0 become 3, 6, 5, 7 in ItemKey order; if every item is 0, all stay 0.
                    var seq = items.Max(i => i.Sequence);
                    items.Where(i => i.Sequence == 0).ToList().ForEach(i => i.Sequence = ++seq);
                }

            }

            return items;
        }

        /// <summary>
        /// Adds the measure.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="oi">The oi.</param>
        /// <param name="expectedValue">The expected value.</param>
        /// <param name="minVal">The minimum value.</param>
        /// <param name="maxVal">The maximum value.</param>
        /// <param name="useCatchweightLabel"></param>
        protected bool AddMeasure(Item item, OrderItemRecord oi, string expectedValue, string minVal, string maxVal, bool useCatchweightLabel = false)
        {
            // A measure is added only when expectedValue parses as a decimal; min and max become
            // null when they are missing or do not parse, and the bool return tells CreateItems
            // whether to try the catch weight.
            if (!string.IsNullOrEmpty(expectedValue) && StringUtil.ToDecimal(expectedValue, out decimal measureP))
            {
                Measure measure = new Measure
                {
                    PlannedValue = measureP,
                    MeasureName = useCatchweightLabel ? "catchweight" : oi.measureLabel,
                    MinValue = StringUtil.ToNullableDecimal(minVal),
                    MaxValue = StringUtil.ToNullableDecimal(maxVal),
                    Units = oi.unitOfMeasure,
                    ManualPrompt = ByteUtil.ToBool(oi.manualPromptOnMeasureFl),
                };

                item.AddMeasure(measure);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts the time to Job time format.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>System.String.</returns>
        protected string ToJobTime(DateTime dateTime)
        {
            // 24-hour hours and minutes with the date dropped; for example 14:05 becomes "1405".
            return dateTime.ToString("HHmm");
        }

        /// <summary>
        /// Create the verify items from workflowitem_expected
        /// </summary>
        /// <param name="entityId"></param>
        /// <param name="isItem"></param>
        /// <returns></returns>
        protected VerifyItems CreateVerifyItems(int entityId, bool isItem = false)
        {
            // Returns null rather than an empty container when no workflow items are expected, so
            // callers see VerifyItems as absent.
            VerifyItems verifyItems = null;
            // CreateJobs passes an order id with isItem false, and CreateItems passes an order
            // item id with isItem true.
            List<WorkflowItemExpectedRecord> recs = WorkflowItemMap.GetListForEntity(entityId, isItem);

            if (recs != null && recs.Any())
            {
                verifyItems = new VerifyItems()
                {
                    VerifyItemList = new List<VerifyItem>()
                };

                recs.ForEach(itemRec =>
                {
                    VerifyItem verifyItem = new VerifyItem()
                    {
                        Key = itemRec.mobileFormTagName,
                        Pcs = itemRec.expectedQuantity,
                        VerifyItemId = itemRec.workflowItemExpectedId.ToString(),
                        Value = itemRec.workflowItemNumber
                    };
                    verifyItems.VerifyItemList.Add(verifyItem);
                });
            }

            return verifyItems;
        }

        /// <summary>
        /// Creates the pallets.
        /// </summary>
        /// <returns>Pallets.</returns>
        protected Pallets CreatePallets()
        {
            // Stays null when the pallet table is empty.
            Pallets pallets = null;

            SyncStoreInterface palletStore = MemTableStore.getMemRecordStore(PalletRecord.tableName);
            if (palletStore.GetCount() > 0)
            {
                // Pallet ids already recorded by RouteInfoManager are skipped, so each pallet goes
                // into at most one response. Because each id is added to the set as soon as it is
                // used, a repeated palletId in the store is also skipped instead of making
                // palletMap.Add throw.
                var existingPallets = RouteInfoManager.GetPalletHashSet();
                var existingPalletCount = existingPallets.Count;

                pallets = new Pallets();
                pallets.PalletList = new List<Pallet>();

                Dictionary<string, Pallet> palletMap = new Dictionary<string, Pallet>();

                foreach (var rec in palletStore)
                {
                    PalletRecord pRec = rec as PalletRecord;
                    if (!existingPallets.Contains(pRec.palletId.ToString()))
                    {
                        Pallet p = CreatePallet(pRec);
                        pallets.PalletList.Add(p);
                        palletMap.Add(p.PalletId, p);
                        existingPallets.Add(pRec.palletId.ToString());
                    }
                }

                // Pallet items are attached only to pallets created in this call; items of
                // previously sent pallets are not included.
                AddPalletItems(palletMap);

                // The stored set is rewritten only when new pallet ids were added.
                if (existingPalletCount < existingPallets.Count)
                    RouteInfoManager.UpdatePalletHashSet(existingPallets);
            }

            return pallets;
        }

        /// <summary>
        /// Creates the pallet.
        /// </summary>
        /// <param name="palletRec">The pallet rec.</param>
        /// <returns>Pallet.</returns>
        protected Pallet CreatePallet(PalletRecord palletRec)
        {
            return new Pallet
            {
                PalletId = palletRec.palletId.ToString(),
                PalletKey = palletRec.palletNumber,
                PurposeId = palletRec.purposeId.ToString(),
                Description = palletRec.description,
                BreakType = (PalletBreakType)palletRec.palletBreakTypeId,
                Barcodes = CreateBarcodes(palletRec.palletNumber, palletRec.barCodeNumber),
                PalletItems = new List<PalletItem>()
            };
        }

        /// <summary>
        /// Adds the pallet items.
        /// </summary>
        /// <param name="palletMap">The pallet map.</param>
        protected void AddPalletItems(Dictionary<string, Pallet> palletMap)
        {
            SyncStoreInterface palletOrderItemStore = MemTableStore.getMemRecordStore(PalletOrderItemRecord.tableName);

            foreach (var rec in palletOrderItemStore)
            {
                PalletOrderItemRecord poiRec = rec as PalletOrderItemRecord;
                // Pallet order items whose order item is unknown, where the lookup returns 0, or
                // whose pallet is not in this response are skipped; quantities are rounded to
                // whole pieces.
                int orderId = OrderItemMap.GetOrderIdForItem(poiRec.orderItemId);

                if (orderId != 0)
                {
                    Pallet p = null;
                    if (palletMap.TryGetValue(poiRec.palletId.ToString(), out p))
                    {
                        PalletItem pi = new PalletItem() { JobId = orderId.ToString(), ItemId = poiRec.orderItemId.ToString(), Pcs = (int)Math.Round(poiRec.quantity) };

                        p.PalletItems.Add(pi);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the barcodes.
        /// </summary>
        /// <param name="lineNumber">The line number.</param>
        /// <param name="barcodeStr">The barcode string.</param>
        /// <returns>Barcodes.</returns>
        protected Barcodes CreateBarcodes(string lineNumber, string barcodeStr)
        {
            // The line number or pallet number is always the first barcode, followed by each
            // comma-separated entry untrimmed; for example "A1" with "111,222" gives A1, 111, 222.
            Barcodes codes = new Barcodes();
            codes.BarcodeList = new List<Barcode>();
            codes.BarcodeList.Add(new Barcode(lineNumber));

            if (!String.IsNullOrEmpty(barcodeStr))
            {
                string[] barcodes = barcodeStr.Split(',');
                foreach (string barcode in barcodes)
                {
                    codes.BarcodeList.Add(new Barcode(barcode));
                }
            }

            return codes;
        }

        /// <summary>
        /// Adds the customer data.
        /// </summary>
        /// <param name="stop">The stop.</param>
        /// <param name="customerAddrId">The customer addr ID.</param>
        protected void AddCustomerData(Stop stop, int customerAddrId)
        {
            // Contacts and customer details are filled only when the address has contacts, and the
            // first contact record supplies the stop's customer fields.
            List<ContactRecord> contactRecs = CustomerMap.GetList(customerAddrId);
            if (contactRecs != null && contactRecs.Count > 0)
            {
                AddContacts(stop);
                AddCustomerInfo(stop, contactRecs[0]);
            }
        }

        private CustomerLocation CreateCustomerLocation(ContactRecord cr)
        {
            if (cr == null)
                return null;

            return new CustomerLocation()
            {
                City = cr.city,
                Country = cr.country,
                Zip = cr.zipCode,
                State = cr.state,
                Name = cr.customerName,
                Number = cr.customerNumber,
                Street = cr.addressLine1
            };
        }


        private Contact ContactFromContactRecord(ContactRecord cr)
        {
            if (cr == null)
                return null;

            return new Contact()
            {
                ContactId = cr.contactId.ToString(),
                FirstName = cr.firstName,
                LastName = cr.lastName,
                Email = cr.emailAddress1,
                PhoneNumber = cr.phoneNumber1,
                Password = cr.password,
                AuthorizationIdsXml = cr.purposeCategoryIds,
            };
        }


        protected void AddContacts(Stop stop)
        {
            // Contacts are gathered from the customer addresses of every order at this stop and
            // deduplicated by contactId, keeping the first occurrence.
            List<OrderRecord> recsByStop = StopOrderMap.GetList(IntUtil.Parse(stop.StopId));

            stop.Contacts = new Contacts()
            {
                ContactList = recsByStop
                          .SelectMany(o => CustomerMap.GetList(o.customerAddressId))
                          .DistinctBy(r => r.contactId)
                          .Select(r => ContactFromContactRecord(r)).ToList()
            };
        }

        protected void AddCustomerInfo(Stop stop, ContactRecord contactRec)
        {
            stop.StopName = contactRec.customerName;
            stop.CustomerNumber = contactRec.customerNumber;
            stop.PrintReceipt = ByteUtil.ToBool(contactRec.printReceiptFl);

            stop.Address = contactRec.addressLine1;
            stop.Address2 = contactRec.addressLine2;

            if (!String.IsNullOrEmpty(contactRec.addressLine3))
            {
                stop.Address2 += ", " + contactRec.addressLine3;
            }

            stop.City = contactRec.city;
            stop.State = contactRec.state;
            stop.PCode = contactRec.zipCode;
            stop.Country = contactRec.country;
            stop.PhoneNumber = contactRec.phoneNumber1;
            stop.MobileNumber = contactRec.phoneNumber2;
            // First and last name are joined with a single space only when both are present; for
            // example "Ann" and "Lee" give "Ann Lee", and a last name alone gives "Lee".
            stop.ContactName = (contactRec.firstName ?? "");

            if (!String.IsNullOrEmpty(contactRec.lastName))
            {
                if (stop.ContactName.Length > 0) stop.ContactName += " ";
                stop.ContactName += contactRec.lastName;
            }

            AddRestrictedPurposes(stop, contactRec);

            // AlternateCustomers is assigned only when non-empty, otherwise the stop keeps its
            // existing value.
            if (!String.IsNullOrEmpty(contactRec.alternateCustomers))
            {
                stop.AlternateCustomers = contactRec.alternateCustomers;
            }
        }

        private void AddRestrictedPurposes(Stop stop, ContactRecord contactRec)
        {
            // Null, empty or whitespace-only id lists leave RestrictedPurposes unset.
            if (String.IsNullOrEmpty(contactRec.restrictedPurposeIds?.Trim()))
                return;

            // Ids are separated by semicolons, and each is resolved through PurposeMap to take its
            // PurposeId and Key; for example "3;7" adds two restricted purposes in that order.
            var restrictedPurposeIds = contactRec.restrictedPurposeIds.Split(';');
            if (restrictedPurposeIds.Length > 0)
            {
                stop.RestrictedPurposes = new RestrictedPurposes()
                {
                    Purposes = new List<RestrictedPurpose>()
                };

                foreach (var restrictedPurposeId in restrictedPurposeIds)
                {
                    var restrictedPurpose = PurposeMap.GetById(restrictedPurposeId);
                    stop.RestrictedPurposes.Purposes.Add(
                        new RestrictedPurpose
                        {
                            PurposeId = restrictedPurpose.PurposeId,
                            Key = restrictedPurpose.Key
                        }
                    );
                }
            }
        }
    }
}
