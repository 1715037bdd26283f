/*
 * Rebuilds the single saved route from the local routing database into one object graph, and
 * deletes it again. RestoreRoute loads the route row and then its trip, pallets, stops, jobs and
 * items, wiring parent links as it goes. RestoreStop reloads one stop on its own through the same
 * GetStopData path. Each level is filled by a small owner-id helper. Most helpers return null
 * rather than an empty wrapper when there are no rows. Payment data is loaded only when
 * Config.PaymentEnabled is true. RemoveRoute clears every table that restore reads from, plus
 * scan-route sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Helpers
{
    /// <summary>
    /// Loads and clears the persisted route. The injected properties must be set by the Unity
    /// container before any method is called.
    /// </summary>
    public class RouteDbReader
    {
        [Dependency]
        public IUnityContainer Container { get; set; }
        [Dependency]
        public IConfiguration Config { get; set; }
        [Dependency]
        public ILoggerService Logger { get; set; }
        [Dependency]
        public IRoutingDatabaseService DbService { get; set; }

        /// <summary>
        /// Each of these properties runs a fresh GetRoute query, so each can throw the "Too many
        /// routes" exception when more than one Route row exists.
        /// </summary>
        public bool HasSavedRoute => GetRoute() != null;

        public bool IsRouteInService => GetRoute()?.IsRouteInService == true;

        public bool IsTripStarted => GetRoute()?.IsTripStarted == true;

        public bool IsTripInProgress => GetRoute()?.IsTripInProgress == true;

        /// <summary>
        /// Fills the object graph top-down: route, trip, pallets, then stops. Pallets must be
        /// attached before GetStopsForTrip runs, because GetPalletSurrogatesForStop resolves each
        /// surrogate's pallet through route.ServicedTrip.GetPallet. Any exception is logged and
        /// swallowed. The caller then gets null if GetRoute itself failed, or a partly filled route
        /// if a later step failed.
        /// </summary>
        public Route RestoreRoute()
        {
            Route route = null;
            try
            {
                route = GetRoute();
                if (route == null)
                {
                    return null;
                }

                // GetMeasureConfiguration returns null when the table is empty. The back-reference
                // is set only when a configuration exists.
                route.MeasureConfiguration = GetMeasureConfiguration();
                if (route.HasMeasureConfiguration)
                {
                    route.MeasureConfiguration.OwnerRoute = route;
                }
                route.Extensions = GetExtensionsForOwnerId(route.Id);
                route.Crew = GetCrew();
                route.Trip = GetTrip();
                // Stop loading happens only when the trip list yields a serviced trip, so a route
                // saved without a trip comes back with only route-level data.
                var trip = route.ServicedTrip;
                if (trip != null)
                {
                    trip.RouteNavigationProperties = GetRouteNavigationPropertiesForOwnerId(trip.Id);
                    trip.Pallets = GetPalletsForTrip();
                    trip.Initialize(route);
                    trip.Stops = GetStopsForTrip(route);
                    // Jobs already receive ParentStop and ParentTrip in GetJobsForStop.
                    // SetDependencies here runs after the whole stop list has been built, shadow
                    // stops included.
                    if (trip.HasStops)
                    {
                        trip.Stops.ForEach(s => 
                        {
                            if (s.HasJobs)
                            {
                                s.Jobs.ForEach(j => j.SetDependencies(s));
                            }
                        });
                    }
                }

                // Runs last so that it sees the final, sequence-ordered stop list.
                SetGeoStops(route);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Restore route error");
            }

            return route;
        }

        /// <summary>
        /// Looks up one stop by id and rebuilds it with its owned data. It returns null when no row
        /// matches. When no route is passed, it falls back to an IRoute registered in the
        /// container. If neither exists, the stop gets no ParentTrip and its pallet surrogates get
        /// no pallet.
        /// </summary>
        public Stop RestoreStop(IRoute route, string stopId)
        {
            var result = DbService.Query<Stop>("SELECT * FROM Stop WHERE Id=@id", stopId);
            if (!result.Any())
            {
                return null;
            }

            if (route == null && Container.IsRegistered<IRoute>())
            {
                route = Container.Resolve<IRoute>();
            }

            return GetStopData(route, result[0]);
        }

        /// <summary>
        /// Shared by RestoreStop and GetStopsForTrip, and it fills the stop in place. ParentTrip is
        /// set first because GetJobsForStop copies it onto each job. The pallet surrogate map is
        /// built before the jobs so that GetItemsForJob can attach each item to its surrogate.
        /// </summary>
        private Stop GetStopData(IRoute route, Stop stop)
        {
            stop.ParentTrip = route?.ServicedTrip;
            stop.StopNavigationProperties = GetStopNavigationPropertiesForOwnerId(stop.Id);
            stop.Extensions = GetExtensionsForOwnerId(stop.Id);
            stop.Notifications = GetNotificationsForOwnerId(stop.Id);
            stop.Measures = GetMeasuresForOwnerId(stop.Id);
            stop.Contacts = GetContactsForOwnerId(stop.Id);
            stop.Signee = GetSigneeForOwnerId(stop.Id);
            stop.RestrictedPurposes = GetRestrictedPurposesForOwnerId(stop.Id);
            PalletSurrogateMap palletSurrogateMap = GetPalletSurrogatesForStop(route, stop);
            stop.Jobs = GetJobsForStop(stop, palletSurrogateMap);
            GetStopPaymentData(stop);
            return stop;
        }

        /// <summary>
        /// Wipes the whole route model, table by table, including payment tables and scan-route
        /// sessions. It deletes every Stop row, including the restore-point and scan-route stops
        /// that GetStopsForTrip filters out.
        /// </summary>
        public void RemoveRoute()
        {
            Logger.Information("Removing current route from DB");

            DbService.DeleteAll<Route>();
            DbService.DeleteAll<MeasureConfigurationItem>();
            DbService.DeleteAll<Crew>();
            DbService.DeleteAll<Ralbebex.Mobile.Routing.Model.Models.Extension>();
            DbService.DeleteAll<Notification>();
            DbService.DeleteAll<Measure>();
            DbService.DeleteAll<RouteDependency>();
            DbService.DeleteAll<Trip>();
            DbService.DeleteAll<RouteNavigationProperties>();
            DbService.DeleteAll<Stop>();
            DbService.DeleteAll<StopNavigationProperties>();
            DbService.DeleteAll<Job>();
            DbService.DeleteAll<Item>();
            DbService.DeleteAll<Adjustment>();
            DbService.DeleteAll<Contact>();
            DbService.DeleteAll<RestrictedPurpose>();
            DbService.DeleteAll<Signee>();
            DbService.DeleteAll<Pallet>();
            DbService.DeleteAll<PalletItem>();
            DbService.DeleteAll<PalletInfo>();
            DbService.DeleteAll<PalletSurrogate>();
            DbService.DeleteAll<PartialItemInfo>();
            DbService.DeleteAll<Barcode>();
            DbService.DeleteAll<GS1Barcode>();
            DbService.DeleteAll<Customer>();
            DbService.DeleteAll<ADR>();
            DbService.DeleteAll<ADRItem>();

            DbService.DeleteAll<AdHocPayment>();
            DbService.DeleteAll<AuthorizedPayment>();
            DbService.DeleteAll<ExpectedPaymentAdjustment>();
            DbService.DeleteAll<ItemExpectedPayment>();
            DbService.DeleteAll<ItemPackage>();
            DbService.DeleteAll<ItemPartialCredit>();
            DbService.DeleteAll<JobExpectedPayment>();
            DbService.DeleteAll<JobInvoice>();
            DbService.DeleteAll<JobPaymentAdjustment>();
            DbService.DeleteAll<JobServiceReceipt>();
            DbService.DeleteAll<Payment>();
            DbService.DeleteAll<PaymentSplit>();
            DbService.DeleteAll<ProductPaymentAdjustment>();
            DbService.DeleteAll<ProductServiceReceipt>();
            DbService.DeleteAll<StopInvoice>();
            DbService.DeleteAll<Tax>();
            DbService.DeleteAll<UnitOfMeasureQty>();

            DbService.DeleteAll<ScanRouteSession>();
            Logger.Information("Route removed from DB");
        }

        /// <summary>
        /// Expects route.ServicedTrip to be non-null. The geo-stop flag is read from the
        /// IConfiguration resolved from the container, not from the injected Config property.
        /// </summary>
        public void SetGeoStops(IRoute route)
        {
            if (route.ServicedTrip.HasStops)
            {
                var geoStopsEnabled = Container.Resolve<IConfiguration>().EnableGeoStops;
                route.ServicedTrip.Stops.ForEach(s => s.SetGeoStops(geoStopsEnabled));
            }
        }

        /// <summary>
        /// Only one saved route is allowed. Zero rows gives null, one row gives that route, and two
        /// or more rows throws.
        /// </summary>
        public Route GetRoute()
        {
            var result = DbService.Query<Route>("SELECT * FROM Route");
            if (result.Count > 1)
            {
                throw new Exception("Too many routes");
            }

            if (result.Any())
            {
                return result[0];
            }

            return null;
        }

        /// <summary>
        /// Rows come from the MeasureConfiguration table and map to MeasureConfigurationItem.
        /// Returns null instead of an empty configuration when there are no rows.
        /// </summary>
        MeasureConfiguration GetMeasureConfiguration()
        {
            var configItems = DbService.Query<MeasureConfigurationItem>("SELECT * FROM MeasureConfiguration");

            if (!configItems.Any())
            {
                return null;
            }

            return new MeasureConfiguration()
            {
                MeasureConfigurationItems = configItems
            };
        }

        /// <summary>
        /// Returns the trip list of at most one element, or null when there is no row. Route.Trip
        /// takes a list even though only one trip is allowed.
        /// </summary>
        private List<Trip> GetTrip()
        {
            var result = DbService.Query<Trip>("SELECT * FROM Trip");
            if (result.Count > 1)
            {
                throw new Exception("Too many trips");
            }

            return result.Any() ? result : null;
        }

        /// <summary>
        /// Keyed by each surrogate's ItemId, as filled in GetPalletSurrogatesForStop.
        /// AddItemToSurrogate matches the item's PalletInfo.PalletId against that key. Items with
        /// no PalletInfo, or with a PalletId that has no key, are skipped without error.
        /// </summary>
        public class PalletSurrogateMap : Dictionary<string, PalletSurrogate>
        {
            public void AddItemToSurrogate(Item item)
            {
                if (item.PalletInfo != null)
                {
                    PalletSurrogate surrogate = null;
                    if (TryGetValue(item.PalletInfo.PalletId, out surrogate))
                    {
                        surrogate.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Groups partial items by their SourceItemId within one job. GetPartialItemDataForItem
        /// fills it.
        /// </summary>
        public class PartialItemMap : Dictionary<string, Item>
        {
        }

        /// <summary>
        /// Restore-point and scan-route stops are dropped before anything is loaded. Shadow stops,
        /// marked by a non-empty ShadowStopParentId, are held back. A shadow that already has a
        /// final status is attached without loading its jobs and other data.
        /// </summary>
        private List<Stop> GetStopsForTrip(Route route)
        {
            var trip = route.ServicedTrip;
            var stops = DbService.Query<Stop>("SELECT * FROM Stop");

            stops.RemoveAll(s => s.IsRestorePointStop || s.IsScanRouteStop);

            if (stops.Any())
            {
                List<Stop> shadowStops = null;
                stops.ForEach(stop =>
                {
                    bool process = true;
                    if (!string.IsNullOrEmpty(stop.ShadowStopParentId))
                    {
                        shadowStops = shadowStops ?? new List<Stop>();
                        shadowStops.Add(stop);
                        process = !stop.HasFinalStatus;
                    }
                    if (process)
                    {
                        GetStopData(route, stop);
                    }
                });

                // Each shadow is taken out of the top-level list and hung on its parent stop. A
                // shadow whose parent id is not among the remaining stops is dropped from the
                // result altogether.
                if (shadowStops != null)
                {
                    shadowStops.ForEach(shadow =>
                    {
                        stops.Remove(shadow);
                        var parent = stops.FirstOrDefault(s => s.Id == shadow.ShadowStopParentId);
                        if (parent != null)
                        {
                            parent.ShadowStop = shadow;
                        }
                    });
                }
            }

            // The result is ordered by Sequence whatever order the database returned.
            return stops.OrderBy(s => s.Sequence).ToList();
        }

        /// <summary>
        /// Loads every pallet row for the single trip, then each pallet's barcodes and pallet
        /// items. Returns null when there are none, which leaves trip.Pallets null.
        /// </summary>
        private Pallets GetPalletsForTrip()
        {
            var palletList = DbService.Query<Pallet>("SELECT * FROM Pallet");
            if (!palletList.Any())
            {
                return null;
            }

            var pallets = new Pallets()
            {
                PalletList = palletList
            };

            pallets.PalletList.ForEach(p =>
            {
                p.Barcodes = GetBarcodesForOwnerId(p.Id);
                p.PalletItems = GetPalletItems(p.Id);
            });

            return pallets;
        }

        private List<PalletItem> GetPalletItems(string ownerId)
        {
            var palletItems = DbService.SelectListByOwnerId<PalletItem>(ownerId);

            if (!palletItems.Any())
            {
                return null;
            }

            return palletItems;
        }

        /// <summary>
        /// Groups split items by SourceItemId. The first item seen for a source becomes the holder,
        /// and only its PartialItemInfo.Siblings list collects the group. For example, items A, B
        /// and C with the same source give A.Siblings = [A, B, C]. The map is created lazily and
        /// must be passed back in, so grouping holds only within one job.
        /// </summary>
        private PartialItemMap GetPartialItemDataForItem(Item item, PartialItemMap piMap)
        {
            var partialItem = DbService.SelectObjByOwnerId<PartialItemInfo>(item.Id);
            if (partialItem != null)
            {
                item.PartialItemInfo = partialItem;
                if (piMap == null)
                {
                    piMap = new PartialItemMap();
                }

                Item source = null;
                if (!piMap.TryGetValue(partialItem.SourceItemId, out source))
                {
                    piMap.Add(partialItem.SourceItemId, item);
                    item.PartialItemInfo.Siblings = new List<Item>();
                    source = item;
                }
                source.PartialItemInfo.Siblings.Add(item);
            }

            return piMap;
        }

        /// <summary>
        /// This helper and the other owner-id helpers below return null, not an empty wrapper, when
        /// the owner has no rows. Callers must null-check before reading the list.
        /// </summary>
        private Adjustments GetAdjustmentsForOwnerId(string ownerId)
        {
            var adjList = DbService.SelectListByOwnerId<Adjustment>(ownerId);
            if (!adjList.Any())
            {
                return null;
            }

            return new Adjustments()
            {
                AdjustmentList = adjList
            };
        }

        private Barcodes GetBarcodesForOwnerId(string ownerId)
        {
            var barList = DbService.SelectListByOwnerId<Barcode>(ownerId);
            if (!barList.Any())
            {
                return null;
            }

            return new Barcodes()
            {
                BarcodeList = barList
            };
        }

        private Extensions GetExtensionsForOwnerId(string id)
        {
            var extList = DbService.Query<Extension>("SELECT * FROM Extension WHERE OwnerId = @ownerId", id);
            if (!extList.Any())
            {
                return null;
            }

            return new Extensions()
            {
                ExtensionItems = extList
            };
        }

        /// <summary>
        /// Returns null when there are no notification rows. The email, phone and text id lists are
        /// loaded inside a try block whose exceptions are ignored. If one of those queries throws,
        /// the later lists stay unset, yet the notification items are still returned.
        /// </summary>
        private Notifications GetNotificationsForOwnerId(string id)
        {
            var notifications = DbService.Query<Notification>("SELECT * FROM Notification WHERE OwnerId = @ownerId", id);
            if (!notifications.Any())
            {
                return null;
            }

            var notif = new Notifications();
            try
            {
                var emailIds = DbService.Query<EmailId>("SELECT * FROM EmailId WHERE OwnerId = @ownerId", id);
                notif.Emails = new Emails { EmailIds = emailIds };

                var ids = DbService.Query<PhoneId>("SELECT * FROM PhoneId WHERE OwnerId = @ownerId", id);
                notif.Phones = new Phones { PhoneIds = ids };

                var textIds = DbService.Query<TextId>("SELECT * FROM TextId WHERE OwnerId = @ownerId", id);
                notif.Texts = new Texts { TextIds = textIds };
            }
            catch (Exception) { }

            notif.NotificationItems = notifications;
            return notif;
        }

        /// <summary>
        /// Each measure also gets its own adjustments, keyed by the measure's id.
        /// </summary>
        private Measures GetMeasuresForOwnerId(string id)
        {
            var measures = DbService.Query<Measure>("SELECT * FROM Measure WHERE OwnerId = @ownerId", id);
            if (!measures.Any())
            {
                return null;
            }

            measures.ForEach(m => m.Adjustments = GetAdjustmentsForOwnerId(m.Id));

            return new Measures()
            {
                MeasureItems = measures
            };
        }

        /// <summary>
        /// Returns the job list even when it is empty. For each job, only the first stored contact
        /// and the first customer location are kept.
        /// </summary>
        private List<Job> GetJobsForStop(Stop stop, PalletSurrogateMap palletSurrogateMap)
        {
            var jobs = DbService.Query<Job>("SELECT * FROM Job WHERE StopId = @stopId", stop.Id);
            if (jobs.Any())
            {
                jobs.ForEach(job =>
                {
                    job.ParentStop = stop;
                    job.ParentTrip = stop.ParentTrip;
                    job.Measures = GetMeasuresForOwnerId(job.Id);
                    job.Extensions = GetExtensionsForOwnerId(job.Id);
                    job.Dependencies = GetDependenciesForJob(job);
                    job.Items = GetItemsForJob(job, palletSurrogateMap);
                    job.Contact =  GetContactsForOwnerId(job.Id)?.ContactList?.FirstOrDefault();
                    job.CustomerLocation = DbService.SelectListByOwnerId<CustomerLocation>(job.Id).FirstOrDefault();
                    job.VerifyItems = GetVerifyItemsForOwnerId(job.Id);
                    GetJobPaymentData(job);
                });
            }

            return jobs;
        }

        /// <summary>
        /// Reads from the Dependency table. Unlike most helpers here, it returns the list as is,
        /// even when empty.
        /// </summary>
        List<RouteDependency> GetDependenciesForJob(Job job)
        {
            return DbService.Query<RouteDependency>("SELECT * FROM Dependency WHERE OwnerId = @ownerId", job.Id);
        }

        /// <summary>
        /// Items are read by JobId. Partial-item grouping, PalletInfo and surrogate linking happen
        /// only when the stop produced a surrogate map. PalletInfo must be loaded before
        /// AddItemToSurrogate, which reads it.
        /// </summary>
        private List<Item> GetItemsForJob(Job job, PalletSurrogateMap palletSurrogateMap)
        {
            var items = DbService.Query<Item>("SELECT * FROM Item WHERE JobId = @ownerId", job.Id);
            if (items.Any())
            {
                PartialItemMap partialItemDataMap = null;
                items.ForEach(i =>
                {
                    i.SetDependencies(job);
                    i.Measures = GetMeasuresForOwnerId(i.Id);
                    i.Extensions = GetExtensionsForOwnerId(i.Id);
                    i.Barcodes = GetBarcodesForOwnerId(i.Id);
                    i.Adjustments = GetAdjustmentsForOwnerId(i.Id);
                    i.GS1Barcodes = GetGS1BarcodesForOwnerId(i.Id);
                    i.VerifyItems = GetVerifyItemsForOwnerId(i.Id);
                    i.ADR = GetADRForOwnerId(i.Id);
                    if (palletSurrogateMap != null)
                    {
                        partialItemDataMap = GetPartialItemDataForItem(i, partialItemDataMap);
                        i.PalletInfo = DbService.SelectObjByOwnerId<PalletInfo>(i.Id);
                        palletSurrogateMap.AddItemToSurrogate(i);
                    }

                    GetItemPaymentData(i);
                });
            }

            return items;
        }

        private GS1Barcodes GetGS1BarcodesForOwnerId(string ownerId)
        {
            var gsList = DbService.SelectListByOwnerId<GS1Barcode>(ownerId);
            if (!gsList.Any())
            {
                return null;
            }

            return new GS1Barcodes()
            {
                GS1BarcodeList = gsList
            };
        }

        private VerifyItems GetVerifyItemsForOwnerId(string id)
        {
            var verifyItems = DbService.SelectListByOwnerId<VerifyItem>(id);
            if (!verifyItems.Any())
            {
                return null;
            }

            return new VerifyItems()
            {
                VerifyItemList = verifyItems
            };
        }

        /// <summary>
        /// The ADR items are loaded only when an ADR row exists for the owner. They share the same
        /// owner id as the ADR, not the ADR's own id.
        /// </summary>
        private ADR GetADRForOwnerId(string id)
        {
            var result = DbService.SelectObjByOwnerId<ADR>(id);
            if (result != null)
            {
                result.ADRItems = DbService.SelectListByOwnerId<ADRItem>(id).ToArray();
            }

            return result;
        }

        private Contacts GetContactsForOwnerId(string id)
        {
            var conList = DbService.SelectListByOwnerId<Contact>(id);
            if (!conList.Any())
            {
                return null;
            }

            return new Contacts()
            {
                ContactList = conList
            };
        }

        private RestrictedPurposes GetRestrictedPurposesForOwnerId(string id)
        {
            var restrictedPurposes = DbService.SelectListByOwnerId<RestrictedPurpose>(id);
            if (!restrictedPurposes.Any())
            {
                return null;
            }

            return new RestrictedPurposes
            {
                Purposes = restrictedPurposes
            };
        }

        private Signee GetSigneeForOwnerId(string id)
        {
            var signee = DbService.SelectObjByOwnerId<Signee>(id);
            return signee;
        }

        /// <summary>
        /// Returns every Crew row, possibly an empty list.
        /// </summary>
        private List<Crew> GetCrew()
        {
            return DbService.Query<Crew>("SELECT * FROM Crew");
        }

        private RouteNavigationProperties GetRouteNavigationPropertiesForOwnerId(string id)
        {
            return DbService.SelectObjByOwnerId<RouteNavigationProperties>(id);
        }

        private StopNavigationProperties GetStopNavigationPropertiesForOwnerId(string id)
        {
            return DbService.SelectObjByOwnerId<StopNavigationProperties>(id);
        }

        /// <summary>
        /// With payments enabled, the stop invoice is loaded along with its payments and each
        /// payment's splits. The invoice is attached even when it has no payments.
        /// </summary>
        private void GetStopPaymentData(Stop stop)
        {
            if (Config.PaymentEnabled)
            {
                var invoice = DbService.SelectObjByOwnerId<StopInvoice>(stop.Id);
                if (invoice != null)
                {
                    var paymentList = DbService.SelectListByOwnerId<Payment>(invoice.Id);
                    if (paymentList.Any())
                    {
                        invoice.Payments = new Model.Models.Payments.Payments(paymentList);
                        foreach (var payment in paymentList)
                        {
                            var paymentSplitList = DbService.SelectListByOwnerId<PaymentSplit>(payment.Id);
                            if (paymentSplitList.Any())
                            {
                                payment.PaymentSplits = new PaymentSplits(paymentSplitList);
                            }
                        }
                    }

                    stop.StopInvoice = invoice;
                }
            }
        }

        /// <summary>
        /// The invoice and the expected payment are independent. Either can be present without the
        /// other.
        /// </summary>
        private void GetJobPaymentData(Job job)
        {
            if (Config.PaymentEnabled)
            {
                GetJobInvoice(job);
                GetJobExpectedPayment(job);
            }
        }

        /// <summary>
        /// Authorized payments and adjustments are owned by the expected payment's id. Each
        /// adjustment then gets its own taxes by its id.
        /// </summary>
        void GetJobExpectedPayment(Job job)
        {
            var expectedPayment = DbService.SelectObjByOwnerId<JobExpectedPayment>(job.Id);
            if (expectedPayment != null)
            {
                var authPaymentList = DbService.SelectListByOwnerId<AuthorizedPayment>(expectedPayment.Id);
                if (authPaymentList.Any())
                {
                    expectedPayment.AuthorizedPayments = new AuthorizedPayments(authPaymentList);
                }
                var expAdjList = DbService.SelectListByOwnerId<ExpectedPaymentAdjustment>(expectedPayment.Id);
                if (expAdjList.Any())
                {
                    expectedPayment.PaymentAdjustments = new ExpectedPaymentAdjustments(expAdjList);
                    foreach(var exAdj in expAdjList)
                    {
                        exAdj.Taxes = GetTaxes(exAdj.Id);
                    }
                }

                job.ExpectedPayment = expectedPayment;
            }
        }

        private Taxes GetTaxes(string ownerId)
        {
            var taxList = DbService.SelectListByOwnerId<Tax>(ownerId);
            if (taxList.Any() == false)
            {
                return null;
            }

            return new Taxes(taxList);
        }

        /// <summary>
        /// The job invoice owns one job service receipt and a list of product service receipts,
        /// both keyed by the invoice id.
        /// </summary>
        void GetJobInvoice(Job job)
        {
            var invoice = DbService.SelectObjByOwnerId<JobInvoice>(job.Id);
            if (invoice != null)
            {
                invoice.JobServiceReceipt = GetJobServiceReceipt(invoice.Id);
                invoice.ProductServiceReceipts = GetProductServiceReceipts(invoice.Id);
                job.JobInvoice = invoice;
            }
        }

        JobServiceReceipt GetJobServiceReceipt(string ownerId)
        {
            var serviceReceipt = DbService.SelectObjByOwnerId<JobServiceReceipt>(ownerId);
            if (serviceReceipt != null)
            {
                var paymentAdjList = DbService.SelectListByOwnerId<JobPaymentAdjustment>(serviceReceipt.Id);
                if (paymentAdjList.Any())
                {
                    serviceReceipt.PaymentAdjs = new JobPaymentAdjustments(paymentAdjList);
                }
            }

            return serviceReceipt;
        }

        /// <summary>
        /// Each product receipt gets its unit-of-measure quantities and adjustments by its own id.
        /// Returns null when the invoice has no product receipts.
        /// </summary>
        ProductServiceReceipts GetProductServiceReceipts(string ownerId)
        {
            List<ProductServiceReceipt> productReceiptList = DbService.SelectListByOwnerId<ProductServiceReceipt>(ownerId);
            if (productReceiptList.Any())
            {
                foreach (var productReceipt in productReceiptList)
                {
                    var uomList = DbService.SelectListByOwnerId<UnitOfMeasureQty>(productReceipt.Id);
                    if (uomList.Any())
                    {
                        productReceipt.UnitOfMeasureQtys = new UnitOfMeasureQtys(uomList);
                    }

                    var productPaymentAdjList = DbService.SelectListByOwnerId<ProductPaymentAdjustment>(productReceipt.Id);
                    if (productPaymentAdjList.Any())
                    {
                        productReceipt.ProductAdjustments = new ProductPaymentAdjustments(productPaymentAdjList);
                    }
                }

                return new ProductServiceReceipts(productReceiptList);
            }

            return null;
        }

        /// <summary>
        /// The partial credit is loaded even when there is no expected payment. Both are skipped
        /// entirely when payments are disabled.
        /// </summary>
        private void GetItemPaymentData(Item item)
        {
            if (Config.PaymentEnabled)
            {
                var expectedPayment = DbService.SelectObjByOwnerId<ItemExpectedPayment>(item.Id);
                if (expectedPayment != null)
                {
                    expectedPayment.Taxes = GetTaxes(expectedPayment.Id);
                    expectedPayment.Package = DbService.SelectObjByOwnerId<ItemPackage>(expectedPayment.Id); 
                    var adjustmentList = DbService.SelectListByOwnerId<ExpectedPaymentAdjustment>(expectedPayment.Id);
                    if (adjustmentList.Any())
                    {
                        expectedPayment.PaymentAdjustments = new ExpectedPaymentAdjustments(adjustmentList);
                    }

                    item.ExpectedPayment = expectedPayment;
                }

                item.PartialCredit = DbService.SelectObjByOwnerId<ItemPartialCredit>(item.Id);
            }
        }

        /// <summary>
        /// Whenever the query returns a list, even an empty one, a map is built. A non-null map is
        /// what turns on pallet loading in GetItemsForJob. Each surrogate's pallet and barcodes
        /// come from the serviced trip's pallets, so a null route leaves them null. Map.Add throws
        /// if two surrogates of the stop share an ItemId.
        /// </summary>
        PalletSurrogateMap GetPalletSurrogatesForStop(IRoute route, Stop stop)
        {
            PalletSurrogateMap map = null;
            var list = DbService.SelectListByOwnerId<PalletSurrogate>(stop.Id);
            if (list != null)
            {
                map = new PalletSurrogateMap();
                list.ForEach(s => 
                {
                    s.Pallet = route?.ServicedTrip?.GetPallet(s.ItemId);
                    s.Items = new List<Item>();
                    s.SetDependencies(stop);
                    s.Barcodes = s.Pallet?.Barcodes;
                    map.Add(s.ItemId, s);
                });
                stop.PalletSurrogates = list;
            }

            return map;
        }
    }
}
