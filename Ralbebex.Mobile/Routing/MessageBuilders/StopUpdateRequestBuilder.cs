/*
 * Builds routing request messages from Stop models and sends each one through the injected
 * communicator, awaiting the send. Group, ungroup and resequence requests attach stop indices from
 * StopIndiciesBuilder. Resequence builds them from the supplied stops, while the others call the
 * parameterless Build. Accept and reject both go through SendStopDispatchAckRequest with different
 * commands. The payments request marks payments reconciled on the local models before sending.
 */
using System;
namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Unity;
    using GARVEVEX.Foundation.Core.Interfaces;
    using Ralbebex.Mobile.Communication.Enums;
    using Ralbebex.Mobile.Communication.Interfaces;
    using Ralbebex.Mobile.Routing.Model.Models;
    using Ralbebex.Mobile.Routing.Messages;

    public class StopUpdateRequestBuilder
    {
        #region Strongly-typed dependency injection (auto-constructed)
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public ICommunicator Comm { get; set; }
        #endregion

        /// <summary>
        /// Each source stop becomes its own StopUpdateElement next to the target's element. An
        /// empty source list still sends a request with an empty SourceStops list.
        /// </summary>
        public async Task SendGroupStopsRequest(Stop targetStop, List<Stop> sourceStops)
        {
            var request = new GroupStopsRequest();
            request.Stop = new StopUpdateElement(targetStop);
            request.SourceStops = new List<StopUpdateElement>();
            foreach (var stop in sourceStops)
            {
                request.SourceStops.Add(new StopUpdateElement(stop));
            }
            // add list of updated stop indices
            request.StopIndices = new StopIndiciesBuilder().Build();
            await Comm.SendMessage(request);
            return;
        }

        public async Task SendUngroupStopRequest(Stop sourceStop, Stop newStop)
        {
            // build and send ungroup stop request to the server
            UngroupStopRequest req = new UngroupStopRequest();
            req.Stop = new StopUpdateElement(sourceStop);
            req.CreatedStop = new StopUpdateElement(newStop);
            req.Jobs = new List<ManageJobElement>();
            req.StopIndices = new StopIndiciesBuilder().Build();
            // create a collection of stop, items
            newStop.Jobs.ForEach(job =>
            {
                var mje = new ManageJobElement();
                mje.Initialize(job);
                req.Jobs.Add(mje);
            });
            // add the request for sending
            await Comm.SendMessage(req);
            return;
        }

        public async Task SendAcceptStopRequest(Stop stop)
        {
            await SendStopDispatchAckRequest(stop, Commands.DispatchAcceptStop);
        }

        public async Task SendRejectStopRequest(Stop stop)
        {
            await SendStopDispatchAckRequest(stop, Commands.DispatchRejectStop);
        }

        public async Task SendVehicleChangeRequest(string vehicleId)
        {
            var req = new VehicleChangeRequest
            {
                VehicleId = vehicleId
            };
            await Comm.SendMessage(req);
        }

        public async Task SendStopResequenceRequest(IEnumerable<Stop> stops)
        {
            var request = new StopResequenceRequest();

            request.StopIndices = new StopIndiciesBuilder().Build(stops);

            await Comm.SendMessage(request);
        }

        public async Task SendRouteVerifyRequest(string routeNames)
        {
            var request = new RouteVerifyRequest
            {
                RouteNames = routeNames
            };

            await Comm.SendMessage(request);

        }
        public async Task SendDepartStopRequest(Stop stop)
        {
            // The depart time comes from the stop itself, so it must be set before this is called.
            var req = new DepartStopRequest
            {
                Stop = new StopUpdateElement(stop),
                DepartTime = stop.DepartTime
            };
            await Comm.SendMessage(req);
        }

        public async Task SendStopUpdateRequest(Stop stop, Commands cmd)
        {
            var request = new StopUpdateRequest(cmd);
            request.Stop = new StopUpdateElement(stop);
            await Comm.SendMessage(request);
        }

        public async Task SendStopDispatchAckRequest(Stop stop, Commands cmd)
        {
            // build and send dispatch stop accept/decline request to the server
            var req = new StatusMessageBaseRequest(cmd);
            req.StopId = stop.StopId;
            // need to send the decline reason if rejecting the stop
            if ( stop.ReasonType == Ralbebex.Mobile.Routing.Model.Enums.ReasonType.TripRejectStop && !string.IsNullOrEmpty(stop.ReasonId) )
            {
                req.ReasonType = stop.ReasonType;
                req.ReasonId = stop.ReasonId;
                req.ReasonNote = GARVEVEX.Foundation.Core.Utils.StringUtil.NullIfEmpty(stop.ReasonNote);
            }
            await Comm.SendMessage(req);
        }

        public async Task SendPaymentsReconcileRequest(Stop stop, bool forStopOnly = false)
        {
            PaymentsReconcileRequest req = new PaymentsReconcileRequest();
            req.StopPayments = new List<StopUpdateElement>();
            // Mark payments as being reconciled to the server. We need to do this before the RouteSync (GetRouteMessage) happens.
            // Otherwise RouteUpdate will reset payments and insert new records
            if ( forStopOnly )
            {
                if (stop.IsCustomerStop && stop.StopInvoice != null && stop.StopInvoice.HasPayments)
                {
                    foreach (var pmt in stop.StopInvoice.Payments.List)
                        pmt.IsReconciled = true;
                    req.StopPayments.Add(new StopUpdateElement(stop));
                }
            }
            else
            {
                foreach (var currStop in stop.ParentTrip.Stops)
                {
                    if (currStop.IsCustomerStop && currStop.StopInvoice != null && currStop.StopInvoice.HasPayments)
                    {
                        foreach (var pmt in currStop.StopInvoice.Payments.List)
                            pmt.IsReconciled = true;
                        req.StopPayments.Add(new StopUpdateElement(currStop));
                    }
                }
            }
            // The request is sent even when no stop qualified, with an empty StopPayments list.
            await Comm.SendMessage(req);
        }

    }
}
