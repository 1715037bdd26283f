/*
 * Builds outgoing server requests from the current route, the driver options, device info and
 * configuration flags. The base RequestBuilder supplies the container, the config, the UseMF
 * switch and the form helpers (CreateRouteFd, CreateMobileFormElement, CreateFieldDatasElement,
 * GetLastOdometer). Each Build method stands alone and keeps no state between calls, so they can
 * be called in any order. Route data is either passed in or resolved from the container at build
 * time, so results follow whatever route is registered at that moment.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Core;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Unity;
using System;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Creates a messages to send to the server
    /// </summary>
    public class SimpleRequestBuilder : RequestBuilder
    {
        public SimpleRequestBuilder(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Creates a StartTripRequest from route info
        /// </summary>
        /// <param name="route"></param>
        /// <param name="reportOdometer">Whether the last odometer reading is reported</param>
        /// <returns></returns>
        public StartTripRequest BuildStartTripRequest(IRoute route, bool reportOdometer, DateTime preTripStartTime)
        {
            // A null route yields a null request instead of throwing, so callers must check the
            // result before sending.
            if (route == null)
            {
                return null;
            }
            var fd = CreateRouteFd("On_StartOfTrip", route);
            // Safety Inspection forms are appended only in 2020 mode with inspection enabled and
            // UseMF on. The vehicle-number element is added in 2020 mode with inspection whether
            // or not UseMF is on.
            if (Config.Is2020Mode && Config.EnableInspection)
            {
                if (UseMF)
                {
                    fd.AddRange(CreateRouteFd("Safety Inspection", route));
                }

                AddVehicleNumberFdElement(fd, route.RouteId);
            }

            var startTripRequest =  new StartTripRequest
            {
                RouteId = route.RouteId,
                TrailerId = string.IsNullOrEmpty(route.TrailerId)? null: route.TrailerId,
                TruckId = route.TruckId,
            };

            // The pre-trip start time depends only on EnableInspection, not on 2020 mode, so it
            // can be sent without any inspection field data.
            if (Config.EnableInspection)
            {
                startTripRequest.PreTripStartTime = preTripStartTime;
            }

            if (reportOdometer)
            {
                startTripRequest.Odometer = GetLastOdometer();
            }
            // When no field data was gathered, FieldData is left at its default rather than set to
            // an empty list.
            if (fd.Any())
            {
                startTripRequest.FieldData = fd;
            }
            return startTripRequest;
        }

        /// <summary>
        /// Adds one route-level element owned by ownerId that holds a single "2020D-VehicleNumber"
        /// field. When the driver options have no vehicle key, it only logs a warning and adds
        /// nothing to fd.
        /// </summary>
        private void AddVehicleNumberFdElement(List<MessageFieldDatasElement> fd, string ownerId)
        {
            string vehicleKey = Container.Resolve<IDriverOptionsService>().GetDriverOptions().VehicleKey;
            if (!string.IsNullOrEmpty(vehicleKey))
            {
                var formElement = new MessageFieldDatasElement
                {
                    RouteLevel = RouteLevel.Route,
                    OwnerId = ownerId,
                    Fields = new List<MessageFieldElement>()
                };
                formElement.Fields.Add(new MessageFieldElement()
                {
                    FId = "2020D-VehicleNumber",
                    Value = vehicleKey
                });

                fd.Add(formElement);
            }
            else
            {
                Logger.Warning("CreateVehicleNumberFdElement vehicle key not defined");
            }
        }

        /// <summary>
        /// Builds a new message requesting a route from server
        /// </summary>
        /// <returns></returns>
        public RequestRouteRequest BuildRequestRouteRequest()
        {
            var message = new RequestRouteRequest();
            var options = Container.Resolve<IDriverOptionsService>().GetDriverOptions();
            // When no driver options exist, the message is returned with route, vehicle and trip
            // date left unset.
            if (options != null)
            {
                message.RouteKey = options.RouteTemplateKeyCsl;
                message.VehicleKey = options.VehicleKey;
                message.TripDate = options.TripDateAsString;
            }
            return message;
        }

        /// <summary>
        /// Builds a Ack request
        /// </summary>
        /// <param name="route"></param>
        /// <param name="ackFCode"></param>
        /// <returns></returns>
        public AckRequest BuildAckRequest(IRoute route, eAckFCodes ackFCode)
        {
            // Each route value is sent twice, under an Id name and a Key name. With a null route
            // these all become null through ?., while DKey, FCode and Failure are still set. FCode
            // is the enum's integer value as a string.
            var ackRequest = new AckRequest
            {
                RouteId = route?.RouteId,
                RouteKey = route?.RouteId,
                TrailerId = route?.TrailerId,
                TrailerKey = route?.TrailerId,
                TruckId = route?.TruckId,
                TruckKey = route?.TruckId,
                DKey = DeviceInfo.DriverId,
                extDocKey = route?.wGlnGuid,
                wGlnGUID = route?.wGlnGuid,
                FCode = ((int)ackFCode).ToString(),
                Failure = ""
            };

            // The device id is kept only for NotForDevice acks. For every other code it is cleared
            // to null, through the BaseRequest view of the property.
            if (ackFCode == eAckFCodes.NotForDevice)
            {
                ((BaseRequest)ackRequest).DeviceId = DeviceInfo.DeviceId;
            }
            else
            {
                ((BaseRequest)ackRequest).DeviceId = null;
            }

            return ackRequest;
        }

        /// <summary>
        /// Builds a poll request
        /// </summary>
        /// <returns></returns>
        public PollRequest BuildPollRequest(bool aggressive)
        {
            var message = new PollRequest();
            // An aggressive poll sends a bare request with no route identifiers. Otherwise
            // ResolveOrNull lets a poll go out with no route registered, and an empty trailer id
            // is sent as null.
            if (!aggressive)
            {
                var route = Container.ResolveOrNull<IRoute>();
                if (route != null)
                {
                    message.RouteId = route.RouteId;
                    message.TruckId = route.TruckId;
                    message.TrailerId = string.IsNullOrEmpty(route.TrailerId)? null: route.TrailerId;
                }
            }
            return message;
        }

        /// <summary>
        /// Builds a new driver activity request to send to the server.
        /// </summary>
        /// <param name="workflowId">The workflow id to use as the activity type.</param>
        /// <param name="startTime">The time the workflow was started.</param>
        /// <param name="ownerId">The local id of the workflow stop (activityId, which supplies the reportId).</param>
        /// <returns>A driver activity request.</returns>
        public DriverActivityRequest BuildDriverActivityRequest(string workflowId, DateTime startTime, string ownerId)
        {
            // The start stamp comes from the given time, while the end stamp is taken from the UTC
            // clock when this method runs.
            var request = new DriverActivityRequest
            {
                ActivityType = workflowId,
                StartTStamp = startTime.ToValidwGLNDateTimeStr(),
                EndTStamp = DateTimeUtil.UtcNowString(),
                ActivityId = ownerId,
            };
            // With UseMF, an "Activity" mobile form tagged with workflowId is attached; otherwise
            // "On_None" field data with StopTypes.NONE is used. Both pass ownerId for all three id
            // arguments.
            if (UseMF)
            {
                request.FieldData = CreateMobileFormElement("Activity", RouteLevel.Route, ownerId, ownerId, ownerId, null, workflowId);
            }
            else
            {
                request.FieldData = CreateFieldDatasElement("On_None", RouteLevel.Route, StopTypes.NONE, ownerId, ownerId, ownerId, null);
            }
            return request;
        }

        /// <summary>
        /// Builds the ReceiptDataReady message to send to the server.
        /// </summary>
        /// <returns>A base request.</returns>
        public BaseRequest BuildReceiptDataReadyRequest()
        {
            // Carries only the ReceiptDataAvailable command, with no payload of its own.
            return new BaseRequest(Commands.ReceiptDataAvailable);
        }

    }
}
