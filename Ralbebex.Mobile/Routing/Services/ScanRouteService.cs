/*
 * Sends scan-route order validation and submission requests, and turns the matching responses from
 * the communicator into ScanRouteSubmitJobs events that carry per-job results. It also keeps one
 * cached placeholder stop that holds scanned jobs, loading or creating it through the routing
 * service and saving every status change back. All reads and writes of that cached stop go through
 * dummyStopLock. When a trip ends or a route is abandoned, the vehicle assignment is cleared and
 * the cached stop is dropped, so the next access reloads it.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
    public class ScanRouteService : IScanRouteService
    {
        /// <summary>
        /// Guards dummyStop, which message handling, event subscribers and UI calls can all reach.
        /// </summary>
        private object dummyStopLock = new object();
        private Stop dummyStop = null;

        [Dependency]
        public Unity.IUnityContainer Container { get; set; }

        [Dependency]
        public ICommunicator Comm { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IEventUtil EventUtil { get; set; }

        [Dependency]
        public IRoutingService Routing { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public IDriverOptionsService DriverOptionsService { get; set; }

        [Publishes("ScanRouteSubmitJobs", typeof(EventHandler<ScanRouteJobEventArgs>))]
        public event EventHandler<ScanRouteJobEventArgs> OnSubmitOrders;

        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Both commands go to the same handler, which works out from the command which
            // response it is.
            switch (e.Command)
            {
                case (Commands.ScanRouteSubmit | Commands.Request):
                    ProcessResp(e);
                    break;
                case (Commands.ScanRouteValidate | Commands.Request):
                    ProcessResp(e);
                    break;
            }
        }

        private void ProcessResp(MessageEventArgs e)
        {
            bool isValidation = ((Commands)e.Command) == (Commands.ScanRouteValidate | Commands.Request);

            ScanRouteResponse response = Serializer.Deserialize<ScanRouteResponse>(e.ResponseBody);

            // An invalid message becomes CommsFail; otherwise the response's Res text is parsed,
            // with Normal passed as the default.
            WirelessResponseCodes resCode = e.IsValid ? EnumUtil.Parse(response.Res, WirelessResponseCodes.Normal) : WirelessResponseCodes.CommsFail;

            if (Config.IsDemoMode && Routing.IsRouteInService)
            {
                //This is a dummy logic to complete a scan route for demo mode in route in service because there isn't messaging involved
                resCode = WirelessResponseCodes.Normal;
            }

            var driverOptions = DriverOptionsService.GetDriverOptions();
            // Validation responses carry no vehicle; submission responses carry the vehicle
            // currently held in the driver options.
            var vehicleId = isValidation ? null : driverOptions.VehicleId;

            //Another device is logged into this vehicle after this device submits orders,
            //reset vehicle to jettison this route save the dummy stop with jobs so user can print label for them later
            if (resCode == WirelessResponseCodes.VehicleAssignedToAnother)
            {
                // Clears the vehicle and saves it at once, so the assignment stays cleared after a
                // restart.
                driverOptions.ResetVehicleInfo();
                DriverOptionsService.SaveDriverOptions(driverOptions);
            }

            // Job results are keyed by each job's Key, and Status is true only when the returned
            // status is 0. Duplicate keys in the response make ToDictionary throw.
            ScanRouteJobEventArgs args = new ScanRouteJobEventArgs()
            {
                IsValidationResp = isValidation,
                ResponseCode = resCode,
                ScanIdResults = response.Jobs.ToDictionary(o => o.Key, o =>
                    new ScanRouteJobEventArgs.ScanIdResult() { Status = o.Status == 0, Desc = o.Desc }),
                VehicleId = vehicleId
            };

            EventUtil.PublishEvent(this, OnSubmitOrders, args);
        }

        public void CompleteDummyStop()
        {
            lock (dummyStopLock)
            {
                // Does nothing when no stop is cached or it is already complete, so the stop is
                // not saved twice.
                if (dummyStop == null || dummyStop.Status == RoutingStatus.COMPLETE)
                {
                    return;
                }
                dummyStop.Status = RoutingStatus.COMPLETE;
                Routing.SaveStop(dummyStop);
            }
        }

        public void ResetDummyStop()
        {
            lock (dummyStopLock)
            {
                // GetDummyStop loads or creates the stop for the current route state first; the
                // nested lock is allowed because Monitor locks are reentrant on the same thread.
                if (this.GetDummyStop().HasJobs)
                {
                    // Jobs are removed from routing before the list is cleared, because the same
                    // list object is passed and clearing it first would hand over an empty list.
                    Routing.RemoveJobs(dummyStop.Jobs);
                    dummyStop.Jobs.Clear();
                }
                dummyStop.Status = RoutingStatus.PENDING;
                Routing.SaveStop(dummyStop);
            }
        }

        private void ResetVehicleInfo()
        {
            var driverOptionsService = Container.Resolve<IDriverOptionsService>();
            var driverOptions = driverOptionsService.GetDriverOptions();
            driverOptions.ResetVehicleInfo();
            driverOptionsService.SaveDriverOptions(driverOptions);
        }

        [SubscribesTo("TripEnded")]
        public void OnTripComplete(object sender, EventArgs e)
        {
            ResetVehicleInfo();
            // Only the in-memory reference is dropped; the saved stop stays, and the next
            // GetDummyStop restores it by id.
            ClearDummyStop();
        }

        [SubscribesTo("AbandonRoute")]
        public void OnAbandonRoute(object sender, EventArgs e)
        {
            ResetVehicleInfo();
            ClearDummyStop();
        }

        private void ClearDummyStop()
        {
            lock (dummyStopLock)
            {
                dummyStop = null;
            }
        }

        public Stop GetDummyStop()
        {
            // For example, a route in service gives the id "ScanRoute_ScanRouteScanning", and
            // otherwise it is "ScanRoute_ScanRouteValidation".
            StopTypes type = Routing.IsRouteInService ? StopTypes.ScanRouteScanning : StopTypes.ScanRouteValidation;
            string stopId = "ScanRoute_" + type.ToString();

            lock (dummyStopLock)
            {
                // The cache is reused only when its id matches the current route state, so a
                // change of in-service state swaps in the other stop.
                if (dummyStop != null && dummyStop.Id == stopId)
                {
                    return dummyStop;
                }

                dummyStop = Routing.RestoreStop(stopId);
                // When nothing is stored under this id, a new pending scan-route stop with an
                // empty job list is created.
                if (dummyStop == null)
                {
                    dummyStop = new Stop()
                    {
                        Id = stopId,
                        StopType = type,
                        Status = RoutingStatus.PENDING,
                        IsScanRouteStop = true
                    };
                    dummyStop.Jobs = new List<Job>();
                    // Saved right away so that a later restore finds the same stop.
                    Routing.SaveStop(dummyStop);
                }

                return dummyStop;
            }
        }

        public void ValidateJobs(List<Job> orders)
        {
            // Validation sends only the orders; submission in SubmitJobs also sends the vehicle
            // id.
            var reqClear = ScanRouteRequestBuilder.BuildValidateOrdersRequest(orders);
            Comm.SendMessage(reqClear);
        }

        public void SubmitJobs(string vehicleId, List<Job> orders)
        {
            var reqClear = ScanRouteRequestBuilder.BuildSubmitOrdersRequest(vehicleId, orders);
            Comm.SendMessage(reqClear);
        }
    }
}
