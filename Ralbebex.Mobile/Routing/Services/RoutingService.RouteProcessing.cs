using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Unity.Resolution;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Helpers;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Services
{
    public partial class RoutingService : IRoutingService
    {
        private void HandleBeginStatus(Route route)
        {
            Trip trip = route.ServicedTrip;

            if (trip == null)
                return;

            List<Stop> stops = trip.Stops;

            if (stops == null)
                return;

            var changedStops = stops.Where(s => s.Status == RoutingStatus.BEGIN);

            // Where never returns null, so this check never returns early.
            if (changedStops == null)
                return;

            // Every Begin stop on the serviced trip becomes Arrived. Begin stops on other trips
            // are not changed.
            changedStops.ForEach(s =>
            {
                // BEGIN status should be changed to ARRIVED, because depot stop has just been created,
                // so there is no other way to change a status to ARRIVED (we are not there yet).
                s.Status = RoutingStatus.ARRIVE;
                LogInfo($"Changing Stop routing status from BEGIN to ARRIVED stop id: {s.StopId}");
            });
        }

        private void PublishRouteRequestFailedEvent(bool isDemoError, int httpErrorStatusCode = 0)
        {
            EventUtil.PublishEvent(this, RouteRequestFailedEvent, new RouteRequestFailedEventArgs { IsDemoError = isDemoError, HttpErrorStatusCode = httpErrorStatusCode });
        }

        /// <summary>
        /// Remove any empty Depots from the initial route
        /// </summary>
        /// <param name="route"></param>
        private void HandleEmptyDepots(Route route)
        {
            // Exclude Delivery 2020-mode because it has a mix
            // of GPS depots and client-controlled depots in one route.
            if (!Config.Is2020Mode)
            {
                // Only Begin and Final depots without a LocationKey are removed. Other stop types
                // are kept even when their LocationKey is null.
                var count = route.ServicedTrip?.Stops?.RemoveAll(s => (s.StopType == StopTypes.STARTDEPOT || s.StopType == StopTypes.FINALDEPOT) && s.LocationKey == null);

                // count is null when there is no serviced trip or no stop list. Null is not equal
                // to 0, so that case also logs, with an empty number.
                if (count != 0)
                {
                    Logger?.Information($"{count} depots have been removed from route.");
                }
            }
        }

        private void ProcessPollResp(MessageEventArgs e)
        {
            if (!e.IsValid)
            {
                return;
            }

            LogInfo($"Processing {e.Command} response");

            Route route = GetRouteFromResponse(e.ResponseBody);

            if (route != null)
            {
                HandleBeginStatus(route);
                HandleEmptyDepots(route);

                // HandleBeginStatus and HandleEmptyDepots change the route even when the update is
                // then rejected.
                if (!acceptRouteUpdates)
                {
                    LogInfo("Accept route updates is disabled - route update rejected");
                    return;
                }

                LogInfo($"Received route in {e.Command} response");
                RouteUpdateProcessingHelper(route);
            }
        }

        private void ProcessTransferStopsIn(MessageEventArgs e)
        {
            if (!e.IsValid)
            {
                return;
            }

            LogInfo($"Processing {e.Command} response");

            Route route = GetRouteFromResponse(e.ResponseBody);

            if (route != null)
            {
                LogInfo($"Received route in {e.Command} response");

                // Fix for duplicated stop ids between wireless transfers
                // If this is not done, 2 stops with same ids get added to the re-activated trip
                // In transfer mode it can happen that same stops will be transfered
                // -> this creates 2 different stops with same stop id property
                // this does not happen in normal update, that's why it won't be fixed in route manager
                List<Stop> stops = route?.Trip?[0].Stops;

                // create new stop ids
                stops?.ForEach(stop => stop.StopId = Guid.NewGuid().ToString());

                // process new transfer
                RouteUpdateProcessingHelper(route);

                // send received stops to support
                TransferStopsInRequest transferRequest = new TransferStopsInRequest
                {
                    Stops = stops
                };

                // This is fire-and-forget. A failure to send is not observed here, and the method
                // returns before the message is sent.
                Task.Run(async () => await Comm.SendMessage(transferRequest));
            }
        }

        private void RouteUpdateProcessingHelper(Route route)
        {
            if (!IsRouteInService)
            {
                PublishRouteReceivedEvent(route);
                HandleDepartStatus(route);
                return;
            }

            HandleRouteUpdate(route);
        }

        public Route GetRouteFromResponse(string responseBody)
        {
            if (!string.IsNullOrEmpty(responseBody))
            {
                // Any deserialization or conversion failure is swallowed and treated the same as
                // an empty body: the method returns null.
                try
                {
                    var response = Serializer.Deserialize<PollResponse>(responseBody);

                    ConvertPaymentMeasures(response?.Route);

                    return response?.Route;
                }
                catch
                {
                }
            }

            return null;
        }

        private void ConvertPaymentMeasures(Route route)
        {
            route?.ForEachStop(stop =>
            {
                if (stop.IsCustomerStop)
                {
                    stop.ForEachItem(item =>
                    {
                        var dpayment = item.ExpectedPayment;

                        // A zero ExpectedValue leaves the payment untouched. Otherwise the
                        // existing measures are replaced by the single payment measure, and
                        // PaymentMeasure is cleared so the conversion cannot run twice.
                        if (dpayment?.PaymentMeasure != null && dpayment.PaymentMeasure.ExpectedValue != decimal.Zero)
                        {
                            dpayment.UnitOfMeasure = dpayment.PaymentMeasure.Units;

                            if (item.HasMeasures)
                            {
                                item.Measures.Clear();
                            }

                            item.AddMeasure(dpayment.PaymentMeasure.ToMeasure());

                            dpayment.PaymentMeasure = null;
                        }
                    });
                }
            });
        }

        private void ProcessRouteVerifyResp(MessageEventArgs e)
        {
            if (!e.IsValid)
            {
                return;
            }

            LogInfo("Route verify response arrived");

            // This is not wrapped in a try block, unlike GetRouteFromResponse. A malformed body
            // throws out of the handler.
            var response = Serializer.Deserialize<RouteVerifyResponse>(e.ResponseBody);

            var args = new RouteVerifyArgs()
            {
                ResponseCode = EnumUtil.Parse(response.Res, WirelessResponseCodes.OK),
                MissingRoutes = response.MissingRoutes
            };

            EventUtil.PublishEvent(this, RouteVerifyEvent, args);
        }

        [SubscribesTo("LogoutSuccessfull", typeof(EventHandler<LogoutSuccessfulEventArgs>))]
        public void OnLogoutSuccessful(object sender, LogoutSuccessfulEventArgs e)
        {
            Glympse.Stop();
        }

        private void HandleDepartStatus(Route route)
        {
            Stop startStop = route.ServicedTrip?.Stops?.FirstOrDefault(s => s.StopType == StopTypes.STARTDEPOT);

            // Only a start depot in Ready status is touched, so calling this again after the
            // status has changed does nothing.
            if (startStop != null && startStop.Status == RoutingStatus.Ready)
            {
                RoutingStatus updatedStatus = startStop.Status;

                LogInfo("Handling depart status for start depot");

                // Any non-start stop already in progress or finished moves the start depot to NA.
                // Otherwise it departs if it has jobs or On_Enroute forms, and completes if it has
                // neither.
                if (route.ServicedTrip.Stops.Where(st => !st.IsStartDepot).Any(s => s.InProgress || s.HasFinalStatus))
                {
                    updatedStatus = RoutingStatus.NA;
                }
                else if (startStop.HasJobs || StopHasFdForms(startStop, "On_Enroute"))
                {
                    updatedStatus = RoutingStatus.DEPART;
                }
                else
                {
                    updatedStatus = RoutingStatus.COMPLETE;
                }

                LogInfo($"Changing start depot status: {startStop.Status} -> {updatedStatus}");

                startStop.Status = updatedStatus;

                SaveStop(startStop);
            }
        }

        public bool StopHasFdForms(Stop stop, string action, string ownerId = null)
        {
            try
            {
                var fdService = Container.Resolve<IFieldDataSqlService>();

                if (fdService != null)
                {
                    if (ownerId == null)
                    {
                        // By default the forms are looked up by the stop's own Id. Callers can
                        // pass an ownerId to look them up under a different owner.
                        ownerId = stop.Id;
                    }

                    return fdService.GetFieldDataForms(action, RouteLevel.Trip, stop.StopType, ownerId, false).Count > 0;
                }
            }
            catch
            {
            }

            // A resolve or query failure reports no forms instead of throwing.
            return false;
        }

        private void HandleRouteUpdate(Route route)
        {
            // The suffixes mark the stages of each route in the log. [R] means received, [S] means
            // started applying and [A] means applied.
            routeUpdateLog.Add(route.RouteId + "[R]");

            IRoute activeRoute = Container.Resolve<IRoute>();

            var stopsInService = activeRoute?.StopsInService;

            // stopsInService comes from a null-conditional call and is not null-checked before
            // FirstOrDefault. A missing active route therefore throws here.
            bool updateStopExists = stopsInService.FirstOrDefault(s => IsForceUpdateStop(s)) != null;

            RouteUpdateManager.SaveUpdate(route);

            // Deferral only happens when no depot or arrived ad hoc depot is in service. If one
            // is, the update is applied or flagged immediately.
            if (RouteUpdateManager.Defer && !updateStopExists)
            {
                // No pending event is raised while a mandatory break delivery is in service. The
                // update is still saved, so it stays available.
                if (!stopsInService.Any(st => st.IsMandatoryBreakDelivery))
                {
                    // ignore eop pending update if there mandatory break delivery
                    PublishRouteUpdatePendingEvent(new RouteUpdatePendingEventArgs());
                }
            }
            else
            {
                if (Config.Is2020Mode)
                {
                    // In 2020 mode the next saved update is applied straight away. Other modes
                    // only raise a pending event and let a subscriber decide when to apply it.
                    ApplyRouteUpdate(RouteUpdateManager.GetNextUpdate() as Route, updateStopExists);
                }
                else
                {
                    PublishRouteUpdatePendingEvent(new RouteUpdatePendingEventArgs { ApplyUpdateOnDepot = updateStopExists });
                }
            }

            // The acknowledgement is sent in every branch, including when the update is only
            // deferred.
            SendAckMessage(route);
        }

        private bool IsForceUpdateStop(Stop stop)
        {
            return stop.StopType == StopTypes.FINALDEPOT
                || stop.StopType == StopTypes.STARTDEPOT
                || (stop.IsAdHocDepot && stop.Status == RoutingStatus.ARRIVE);
        }

        private void ApplyRouteUpdate(Route newRoute, bool forceEvent = false, bool isAdHocDepotUpdate = false)
        {
            CheckForDemoModeEmptyJobs(newRoute);

            routeUpdateLog.Add(newRoute.RouteId + "[S]");

            SetParents(newRoute);
            
            UpdateRoute(Container.ResolveOrNull<IRoute>(), newRoute, forceEvent, isAdHocDepotUpdate);
            // a start depot may need change it status as depart
            HandleDepartStatus(newRoute);

            routeUpdateLog.Add(newRoute.RouteId + "[A]");
        }

        /// <summary>
        /// Prior to 2020, IsEmpty was always missing from jobs with no items
        /// because IsEmpty never existed. In 2020 IsEmpty was added to fix
        /// 430407.
        /// 
        /// For 2020 demo mode we need to fix missing IsEmpty by checking the
        /// job for items. If it has no items, then it can only be empty.
        /// </summary>
        /// <param name="newRoute">The route just recieved, possibly with missing IsEmpty fields.</param>
        private void CheckForDemoModeEmptyJobs(Route newRoute)
        {
            if (Config.IsDemoMode && Config.Is2020Mode)
            {
                newRoute.ForEachStop(stop =>
                {
                    if (stop.IsCustomerStop)
                    {
                        stop.ForEachJob(job =>
                        {
                            // Only jobs with no items are marked empty. A job that has items but
                            // IsEmpty false is left as it is.
                            if (job.IsEmpty == false && job.HasItems == false)
                            {
                                job.IsEmpty = true;

                                Logger.Warning("JobId '" + job.JobId + "' is OBSOLETE -- the IsEmpty property is missing. See ticket 430407 for details.");
                            }
                        });
                    }
                });
            }
        }

        private void PublishRouteReceivedEvent(Route route)
        {
            // in RouteUpdateProcessingHelper - because event is published on save...
            // we need decrypted values but we will get raw encrypted values
            // we don't want unencrypted vals on save because it could save unencrypted values to DB
            // so decrypt before save but after activity check in that helper method
            DecryptRouteData(route);

            CancelShortPolling();

            // The current route is removed before validation. A route that fails validation still
            // leaves the device with no route.
            RemoveRoute();

            CheckForDemoModeEmptyJobs(route);

            //Invalid Route on POP, cannot contain a Service Trip and Depot stop without Jobs
            if (!Helpers.RouteValidator.ValidateRoute(route, out string routeError) )
            {
                EventUtil.PublishEvent(this, RouteReceivedEvent, new RouteReceivedArgs { Route = null, RouteRejected = true, RouteRejectedErrorMessage = routeError });
                return;
            }

            SetParents(route);

            SaveRoute(route);

            SendAckMessage(route);

            LogInfo("Publishing route Received event");

            EventUtil.PublishEvent(this, RouteReceivedEvent, new RouteReceivedArgs { Route = route });

            if (Config.GlympseEnableNotificationOnRouteReceive && Config.GlympseEnabled)
            {
                // send ticket for all stops - send the message based on the stop
                route.ServicedTrip.Stops.ForEach(s =>
                {
                    Glympse.SendTicket(s);
                });
            }
        }

        [SubscribesTo("RouteReceived", typeof(EventHandler<RouteReceivedArgs>))]
        public void OnRouteReceived(object sender, RouteReceivedArgs e)
        {
            if (e.RouteRejected)
            {
                return;
            }

            // This assumes an active route with a serviced trip. Either one being null throws
            // here.
            Stop depotStop = Container.Resolve<IRoute>().ServicedTrip.StartDepot;

            var reconcileService = Container.Resolve<IReconcileService>();

            // Optimize route_status, eventlog by removing the reconcile step for merchandiser.
            if (!Config.IsMerchandiser && depotStop != null && depotStop.Status == RoutingStatus.ARRIVE)
            {
                reconcileService.CheckStop(depotStop);
            }

            if (Config.Is2020Mode)
            {
                // 360429 - After route is received (which may be be handled as route update or be a first route in POP), save route to backup
                var msFileSystemService = Resolver.Resolve<IMLFileSystemService>();

                msFileSystemService.BackupConfigFiles();
            }
        }

        private void DecryptExtensions(IDecryptionTransaction tran, Model.Models.Extensions extensions)
        {
            if (extensions != null && extensions.HasExtensions)
            {
                foreach (var ext in extensions.ExtensionItems)
                {
                    tran.CollectEncryptedObjectProperties(ext);
                }
            }
        }

        private void DecryptRouteData(IRoute route)
        {
            if (Config.FieldEncryptEnabled && route != null)
            {
                try
                {
                    var service = Resolver.Resolve<IFieldEncryptionService>();
                    var decryptTrans = service.BeginDecryptionTransaction();

                    // Properties are only collected here, level by level: route, trips, stops,
                    // jobs and items, each with their extensions. Nothing is decrypted until
                    // DecryptCollectedProperties runs.
                    decryptTrans.CollectEncryptedObjectProperties(route);

                    DecryptExtensions(decryptTrans, route.Extensions);

                    foreach (var trip in route.Trip)
                    {
                        decryptTrans.CollectEncryptedObjectProperties(trip);

                        foreach (var stop in trip.Stops)
                        {
                            decryptTrans.CollectEncryptedObjectProperties(stop);

                            DecryptExtensions(decryptTrans, stop.Extensions);

                            foreach (var job in stop.Jobs)
                            {
                                decryptTrans.CollectEncryptedObjectProperties(job);
                                DecryptExtensions(decryptTrans, job.Extensions);


                                foreach (var item in job.Items)
                                {
                                    decryptTrans.CollectEncryptedObjectProperties(item);
                                    DecryptExtensions(decryptTrans, item.Extensions);
                                }
                            }
                        }
                    }

                    // Decryption runs on a background task, so this method returns before the
                    // values are decrypted. The route is then saved, acknowledged and published
                    // while decryption may still be running.
                    Task.Run(() =>
                    {
                        try
                        {
                            // The callback runs on the worker thread and blocks it until the user
                            // answers the dialog. The bool it returns is the user's choice, Ok
                            // giving true and Cancel giving false.
                            decryptTrans.DecryptCollectedProperties(() =>
                            {
                                var answer = new TaskCompletionSource<bool>(false);

                                YesNoDialog cb = new YesNoDialog()
                                {
                                    Message = Localization.GetString("Encrypt_DecryptionFailed", false),
                                    OnOk = () =>
                                    {
                                        answer.SetResult(true);
                                    },
                                    OnCancel = () => answer.SetResult(false)
                                };

                                // This blocks on the UI dialog. It is only safe because it runs
                                // inside Task.Run and never on the UI thread.
                                cb.ShowAsyncOnUI().GetAwaiter().GetResult();

                                return answer.Task.Result;
                            });
                        }
                        catch (KnownEncryptionException kee)
                        {
                            new AlertDialog()
                            {
                                Message = kee.Message
                            }.ShowOnUI();
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e, "Decryption failed");
                        }
                    });
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error collecting decrypted fields");
                }
            }
        }

        [SubscribesTo("RouteRequestTimeOut", typeof(EventHandler<RouteRequestTimeOutArgs>))]
        public void OnRequestRouteTimeOut(object sender, RouteRequestTimeOutArgs e)
        {
            LogInfo("Stop aggresive poll : route timeout");

            CancelShortPolling();
        }

        public void SetParents(Route route)
        {
            LogInfo($"Setting dependencies for {route}");

            try
            {
                // Any exception from here on is logged and swallowed. The route can be left partly
                // initialized, and the caller carries on with saving and publishing.
                route.Initialize();

                if (Config.IsDeliveryMode)
                {
                    var list = route.ServicedTrip?.StartDepot?.Jobs;

                    if (list != null)
                    {
                        foreach (Job job in list)
                        {
                            if (job.HasDependencies)
                            {
                                if (job.JobType == StopTypes.DELIVERY ||
                                    job.JobType == StopTypes.Accompanying)
                                {
                                    // Only delivery and accompanying jobs with dependencies on the
                                    // start depot become reconcile jobs.
                                    job.IsReconcileJob = true;
                                }
                            }
                        }
                    }
                }

                if (route.Trip.Any())
                {
                    route.Trip.ForEach(t =>
                    {
                        t.Initialize(route);

                        if (t.Stops.Any())
                        {
                            InitializeStopsOnTrip(t);
                        }
                    });
                }

                // if there is at least one stop with status delivered or higher - route started time is the arrive time
                if (route.ServicedTrip != null && route.ServicedTrip.HasStops)
                {
                    // When any serviced stop is past pending, the start time is taken from
                    // ArriveTime rather than left unset.
                    if (route.ServicedTrip.Stops.Any(s => s.Status.NotPending()))
                    {
                        route.RouteStartedTime = route.ArriveTime;
                    }
                }

                SetGeoStops(route);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Routing -- Route dependency error");
            }
        }

        private void InitializeStopsOnTrip(Trip trip)
        {
            // One pallet map spans the whole trip. Because SetCurrentStop and SetCurrentJob move
            // its position, stops and jobs must be processed in trip order.
            PalletInfoMap palletMap = new PalletInfoMap(trip);

            trip.Stops.ForEach(stop =>
            {
                // The order matters. A break that arrived becomes Begin, and BreakDelivery becomes
                // NA, before stop.Initialize sees the status.
                if (stop.IsBreak && stop.Status == RoutingStatus.ARRIVE)
                {
                    // route breaks that are processed should get status BEGIN
                    stop.Status = RoutingStatus.BEGIN;
                }

                if (stop.Status == RoutingStatus.BreakDelivery)
                {
                    stop.Status = RoutingStatus.NA;
                }

                if (Config.Is2020Mode)
                {
                    if (stop.IsCustomerStop)
                    {
                        /// <see cref="IStop.AuthSignerRequired"/> - set this before other Initialize() code 
                        /// because other field types may be dependent on AuthSignerRequired.
                        stop.AuthSignerRequired = Config.AuthSignersEnabled && stop.HasJobs && stop.Jobs.Any(j => j.AuthSignerRequired);

                        if (stop.AuthSignerRequired)
                        {
                            AppCenter.TrackFeature(AppFeatures.FT_AUTHORIZED_SIGNERS);
                        }
                    }
                    else if (stop.IsFinalDepot && Container.Resolve<IDriverOptionsService>().GetDriverOptions().UserIsReceiverOnly)
                    {
                        /// <see cref="IStop.IsReconcileJob"/> - set this before other Initialize() code 
                        /// because other field types may be dependent on IsReconcileJob.
                        /// 
                        /// 2020 - To be able to get a final depot signature we must show the EOP screen in 
                        /// 2020 modes for both demo receivers and devices that are used in receive 
                        /// only scenario
                        stop.Jobs.ForEach(j => j.IsReconcileJob = true);

                        // Both times share one timestamp, so the final depot's arrived time and
                        // the route's start time match.
                        DateTime time = DateTime.Now;

                        // Final depot will never get ARRIVED status, so it needs to have
                        // arrived time to be able to show time on RouteStatus screen.
                        // This will be updated on change status to COMPLETE
                        stop.ArrivedTime = time;

                        // Needs to be set to enable reconcile/eop start arrived - 
                        // in mercu mode route.ArriveTime is never set so must be set in 2020 mode.
                        trip.ParentRoute.ArriveTime = time;
                        trip.ParentRoute.RouteStartedTime = time;
                    }
                }

                // Stop.Initialize runs after the 2020-mode flags are set, so it sees
                // AuthSignerRequired and IsReconcileJob.
                stop.Initialize(trip);

                if (stop.HasJobs)
                {
                    palletMap.SetCurrentStop(stop.StopId);

                    // Each stop gets its own surrogate factory, and its surrogates are assigned to
                    // that stop alone.
                    PalletSurrogateFactory psFactory = Container.BuildUp(new PalletSurrogateFactory(trip));

                    stop.Jobs.ForEach(j =>
                    {
                        j.Initialize(stop);

                        if (j.HasItems)
                        {
                            // IList<Item>.Remove() does not get along with the iterator behind a ForEach(); instead
                            // we create a set to remove; and a set to add from after the ForEach() has otherwise completed.
                            HashSet<Item> itemsToRemove = null;
                            List<Item> addedItems = null;

                            palletMap.SetCurrentJob(j.JobId);

                            j.Items.ForEach(i => 
                            {
                                i.Initialize(j, true);

                                // A null result keeps the item and registers it with the factory.
                                // A non-null result replaces the item with the returned items, and
                                // those returned items are not passed to AddItem.
                                var items = SetItemPalletInfo(j, i, palletMap, psFactory);
                                
                                if (items == null)
                                {
                                    psFactory.AddItem(i);
                                }
                                else
                                {
                                    if (itemsToRemove == null)
                                        itemsToRemove = new HashSet<Item>();

                                    itemsToRemove.Add(i);

                                    if (addedItems == null)
                                        addedItems = new List<Item>();

                                    addedItems.AddRange(items);
                                }
                            });
                            
                            // Removal and addition are applied after the loop, so the items list
                            // is not changed while it is being iterated.
                            if (itemsToRemove != null)
                                j.Items.RemoveAll(i => itemsToRemove.Contains(i));

                            if (addedItems != null)
                                j.Items.AddRange(addedItems);
                        }
                    });

                    stop.PalletSurrogates = psFactory.Surrogates;
                }
            });

            // Stop ids are added to the pallets only after every stop has been visited, and pallet
            // items are cleared last.
            palletMap.AddStopIdsToPallets(trip);

            ClearPalletItems(trip);
        }
    }
}
