/*
 * Declares the routing service contract for getting a route, applying updates to it and recording
 * status changes on its trip, stops, jobs and items. A route is obtained by request, by polling or
 * by restoring it from the database. Implementations work through an event broker: they publish
 * route-received, route-updated, trip-started, stop-sequence and route-not-available topics, and
 * they subscribe to communication-message, route-request timeout and logout topics. A route update
 * can be held as pending and applied later through ApplyPendingRouteUpdate. Members that send
 * messages mostly return Task, so callers can await the send.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface IRoutingService
    {
        #region Public Methods

        void RequestRoute();

        void RequestRouteUpdate();

        List<StopSnapshot> ExtractStopSnapshotsFromRoute(IRoute route);

        /// <summary>
        /// The current route is passed as IRoute and the replacement as a concrete Route. Both
        /// flags default to false, so a caller must pass them to force the event or to mark an
        /// ad-hoc depot update.
        /// </summary>
        void UpdateRoute(IRoute oldRoute, Route newRoute, bool forceEvent = false, bool isAdHocDepotUpdate = false);

        void AbandonRoute();

        /// <summary>
        /// This property and PendingRouteUpdateInProgress have no setter here, so only the
        /// implementation changes them.
        /// </summary>
        bool HasPendingRouteUpdate { get; }

        bool PendingRouteUpdateInProgress { get; }

        void PublishRouteUpdatePendingEvent(RouteUpdatePendingEventArgs args);
        /// <summary>
        /// All three flags default to false. A caller that wants the update event published must
        /// pass publishUpdateEvent explicitly.
        /// </summary>
        void ApplyPendingRouteUpdate(bool isAdHocDepotUpdate = false, bool publishUpdateEvent = false, bool updateOnDepot = false);

        /// <summary>
        /// Each Publishes attribute ties an event to a named broker topic. Only RouteReceived also
        /// gives the handler type; the events below give just the topic.
        /// </summary>
        [Publishes("RouteReceived", typeof (EventHandler<RouteReceivedArgs>))]
        event EventHandler<RouteReceivedArgs> RouteReceivedEvent;

        [Publishes("RouteUpdated")]
        event EventHandler RouteUpdateEvent;

        [Publishes("TripStarted")]
        event EventHandler TripStartedEvent;

        [Publishes("StopSequenceUpdate")]
        event EventHandler StopSequenceUpdateEvent;

        [Publishes("StopSequenceCommit")]
        event EventHandler<StopSequenceCommitEventArgs> StopSequenceCommitEvent;

        [Publishes("RouteNotAvailable")]
        event EventHandler RouteNotAvailableEvent;

        /// <summary>
        /// Polling runs at the given interval, and sendImmediately defaults to false. StopPolling
        /// returns a bool that callers can test.
        /// </summary>
        void StartPolling(TimeSpan interval, bool sendImmediately = false);

        bool StopPolling();

        /// <summary>
        /// These handlers are broker subscriptions. Each topic string and argument type must match
        /// what the publisher uses.
        /// </summary>
        [SubscribesTo("RouteRequestTimeOut", typeof (EventHandler<RouteRequestTimeOutArgs>))]
        void OnRequestRouteTimeOut(object sender, RouteRequestTimeOutArgs e);

        [SubscribesTo("CommMessageReceived", typeof (EventHandler<MessageEventArgs>))]
        void OnMessage(object sender, MessageEventArgs e);

        [SubscribesTo("LogoutSuccessfull", typeof (EventHandler<LogoutSuccessfulEventArgs>))]
        void OnLogoutSuccessful(object sender, LogoutSuccessfulEventArgs e);

        /// <summary>
        /// These flags and the CurrentStop and Stops properties below are read-only through this
        /// interface.
        /// </summary>
        bool IsRouteInService { get; }

        bool IsTripStarted { get; }

        bool IsTripInProgress { get; }

        Stop CurrentStop { get; }

        List<Stop> Stops { get; }

        /// <summary>
        /// Both this method and RestoreRoute return a Route, but with different names, so callers
        /// choose between reading the database and restoring.
        /// </summary>
        Route RetrieveRouteFromDb();

        Route RestoreRoute();

        void SetParents(Route route);

        void SaveRoute(Route route);

        void SaveStop(Stop stop);

        void SaveSignee(Stop stop, bool removeSignee = false);

        void SetGeoStops(IRoute route);

        Stop RestoreStop(string stopId);

        void RemoveRoute();

        void ResetRoute();

        /// <summary>
        /// The caller supplies the pre-trip start time. Odometer reporting is off unless
        /// reportOdometer is true.
        /// </summary>
        void StartTrip(IRoute route, DateTime preTripStartTime, bool reportOdometer = false);

        void EndTrip(IRoute route, bool forced = false, bool reportOdometer = false);

        void TripComplete();

        /// <summary>
        /// The timeStamp is a string that defaults to null when the caller supplies none.
        /// </summary>
        void ForceEndOfTrip(IRoute route, bool MWA, bool reportOdometer = false, string timeStamp = null);

        void MissRemainingCustomerStops(IRoute route, bool MWA);

        void StartRouteDelay(IRoute route);

        void CompleteRouteDelay(IRoute route);

        void StartStopDelay(Stop stop);

        void CompleteStopDelay(Stop stop);

        void SetEnrouteForStop(Stop stop, bool isAutoEnroute = false);

        /// <summary>
        /// Arrive and complete return Task, but enroute, pause and depart do not. Await them before
        /// relying on the new state.
        /// </summary>
        Task SetArriveForStop(Stop stop, bool reportOdometer = false, bool invokeFinalDepotAutoComplete = true, bool isAutoArrive = false);

        void SetPauseForStop(Stop stop);

        void EndPauseForStop(Stop stop);

        void DepartStop(Stop stop);

        /// <summary>
        /// Accept and reject return a bool, and nothing is sent unless the send flag is true.
        /// </summary>
        bool SetAcceptForStop(Stop stop, bool sendAccept = false);

        bool SetRejectForStop(Stop stop, bool sendReject = false);

        void SetMissForStop(Stop stop, bool forced = false);

        void SetMWAForStop(Stop stop, bool forced = false);

        void SetSkipForStop(Stop stop);

        /// <summary>
        /// The optional callback defaults to null, and sendDepartStop defaults to false.
        /// </summary>
        Task SetCompleteForStop(Stop stop, bool reportOdometer = false, bool isAutoComplete = false, bool sendDepartStop = false, Action callback = null);
        void SetMDRForStop(Stop stop);

        void SetTransferredOutForStops(List<Stop> stops);

        void SetMissForJob(Job job);

        void SetSkipForJob(Job job);

        void SetExceptionForJob(Job job);

        void SetCompleteForJob(Job job);

        void SetBeginForJob(Job job);

        Task SendAdHocPaymentMessage(AdHocPayment payment);
        
        void SetCompleteForItem(Item item);

        void SetExceptionForItem(Item item);

        void SetReopenForItem(Item item);

        void SetBeginForBreak(Stop stop, bool isMerchandiser);

        void SetEndForBreak(Stop stop);

        void SetStatusForWirelessStop(Stop stop, RoutingStatus status, string action = null, bool forced = false, bool reportOdometer = false);

        void ChangeDependentDeliveryMeasuresForItem(Item item);

        void NotifyReopenItemOnExistingStop(Stop stop);

        /// <summary>
        /// By default the jobs are added and the manage-route request is sent, while insertStop and
        /// reportOdometer are off.
        /// </summary>
        void AddStopToRoute(IRoute route, Stop stopToAdd, RoutingStatus status, bool reportOdometer = false,
            bool addJobs = true, bool insertStop = false, bool sendManageRouteReq = true);

        Task SendStopRequest(Stop stop, MessageConfig messageConfig);

        Task SendJobRequest(Job job, MessageConfig messageConfig);

        void AddJobToRoute(IRoute route, Stop parentStop, Job jobToAdd);

        void AddItemsToRoute(IRoute route, Job parentJob, List<Item> itemsToAdd);

        void RemoveJobs(List<Job> jobsToRemove);

        void RemoveItems(List<Item> itemsToRemove);

        void SendRouteFieldData(string action);

        void SendOptionalFieldData(EntityBase routeEntity, string action, string formName);

        void SendConfirmLoadMessage(IRoute route);

        Task SendDriverActivityRequest(DateTime startTime, string workflowId, string ownerId);

        void StartManualPoll(string context = null);

        void Add2020ReconcileItemToRoute(IRoute route, Item item);
        void SetStopToPending(Stop stop);
        void SetVoidForStop(Stop stop);
        void ClearStopPaymentData(Stop stop);
        Route GetRoute();
        Route GetRouteFromResponse(string responseBody);
        Task GroupStops(Stop targetStop, List<Stop> selectedStops);
        Task UngroupStop(Stop targetStop, List<Job> selectedJobs);
        bool ScanEnabled(Stop stop);
        Task SendVehicleChangeRequest(string vehicleId);
        Task SendRouteVerifyRequest(string routeNames);
        Task CommitStopSequence(IEnumerable<Stop> stops);
        void UpdateStopSequence(IEnumerable<Stop> stops);
        bool MissOpenStopsExceptFinalDepot();
        bool AllowCompleteStop(Stop stop);
        List<string> GetRouteUpdateLog();
        /// <summary>
        /// This is the only settable property on the interface, and it holds its value as a string.
        /// </summary>
        string LastUserActionTimeStamp { get; set; }
        bool StopHasFdForms(Stop stops, string action, string ownerId = null);
        void SendUnloadCartFieldDataForStopGroup(string groupId);
        void UpdateLastActionForStop(Stop stop, RoutingStatus routingStatus);
        void UpdateLastActionForJob(Job job, RoutingStatus routingStatus);
        /// <summary>
        /// Unlike the stop and job versions, the item version also takes an integer
        /// completeOperation.
        /// </summary>
        void UpdateLastActionForItem(Item item, RoutingStatus routingStatus, int completeOperation);
        void SendReceiptDataReadyRequest();

        #endregion Public Methods
    }
}
