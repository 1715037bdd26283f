/*
 * Builds the outgoing routing request messages from the stop, job and route models: enroute,
 * arrive, miss, void, complete, leave, end of trip, delay, pause, manage stop and job update. Each
 * public Build method creates its request object and fills the common fields, either through
 * PopulateStatusMessageBaseRequest or CreateCompleteStopRequest. It then attaches optional parts
 * such as field data, jobs and items, measures, notifications, scan audit and contact. The current
 * route and configuration are resolved from the Unity container when a message is built, and field
 * data forms are chosen from the stop's status by CreateFdForStop. The HasKeptOpenItems property
 * is state shared between CreateCompleteStopRequest, which clears and reads it, and
 * CreateItemElement, which sets it, so the jobs must be built between those two steps.
 */
#region References

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Routing.Constants;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using FieldNames = Ralbebex.Mobile.FieldData.Constants.FieldNames;
using FormActions = Ralbebex.Mobile.FieldData.Constants.FormActions;
using Route = Ralbebex.Mobile.Routing.Model.Models.Route;

#endregion

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Class to build the services Stop Request
    /// </summary>
    public class StopRequestBuilder : RequestBuilder
    {
        #region Properties

        /// <summary>
        /// Set to true by CreateItemElement when it meets an item whose status is KEPT_OPEN, and
        /// never set back to false there. CreateCompleteStopRequest clears it just before building
        /// the jobs and copies it into IsKeptOpen right after, so its value only has meaning
        /// straight after that sequence.
        /// </summary>
        private bool HasKeptOpenItems { get; set; }

        #endregion

        #region Contructors

        /// <summary>
        /// The container is handed to the base builder. The build methods below resolve IRoute and
        /// IConfiguration from it on each call instead of keeping them in fields.
        /// </summary>
        public StopRequestBuilder(IUnityContainer container) : base(container)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the WIRELESSSTOP message that will be send in DriverTime
        /// </summary>  
        /// <returns> The WirelessStop message </returns>
        public WirelessStopRequest BuildWirelessStopRequest(Stop stop, MessageConfig messageConfig)
        {
            // The route registered in the container at call time supplies the route id, so the
            // message reflects whatever route is current when it is built.
            var route = Container.Resolve<IRoute>();

            // Field data is worked out before the request exists. For a SendEot command it is
            // route-level end-of-trip data; otherwise it is chosen by the stop's status, unless
            // AttachFD in CreateFdForStopAndRoute suppresses it.
            var fieldDataForStop = CreateFdForStopAndRoute(stop, route, messageConfig);

            // Status and type are sent as the integer value of their enum in text form, for
            // example an enum value of 3 becomes "3". Action falls back to MessageActions.Status
            // when the message config carries no action.
            var request = new WirelessStopRequest(messageConfig.Command)
            {
                RouteId = route.RouteId,
                StopKey = stop.StopKey,
                CustomerNo = stop.CustomerNumber,
                SCode = ((int) stop.Status).ToString(),
                Type = ((int) stop.StopType).ToString(),
                Action = messageConfig.Action == null ? MessageActions.Status : messageConfig.Action
            };

            // For a merchandiser, the MerchArrived status is reported with OnSite's code instead,
            // so the receiver gets the ordinary arrived code for that state.
            if (Config.IsMerchandiser && stop.Status == RoutingStatus.MerchArrived)
            {
                request.SCode = ((int)RoutingStatus.OnSite).ToString();
            }

            // The odometer is read only when the message config asks for it; otherwise the
            // property is left at its default.
            if (messageConfig.ReportOdometer)
            {
                request.Odometer = GetLastOdometer();
            }

            // An empty list is not attached, so FieldData stays unset rather than holding an empty
            // collection.
            if (fieldDataForStop.Any())
            {
                request.FieldData = fieldDataForStop;
            }

            return request;
        }

        /// <summary>
        /// Creates the base request to status stop, depart stop, miss stop and enroute
        /// </summary>
        /// <returns> The BaseMessage </returns>
        public StatusMessageBaseRequest BuildStatusMessageBaseRequest(Stop stop, MessageConfig messageConfig)
        {
            // Constructs the base request with the command and leaves all filling to
            // PopulateStatusMessageBaseRequest, which the arrive and miss builders also use on
            // their own request types.
            var request = new StatusMessageBaseRequest(messageConfig.Command);

            PopulateStatusMessageBaseRequest(request, stop, messageConfig);

            return request;
        }

        /// <summary>
        /// Populates the status message base request.
        /// </summary>
        private void PopulateStatusMessageBaseRequest(StatusMessageBaseRequest request, Stop stop, MessageConfig messageConfig)
        {
            // Fills the fields shared by the status-style messages: truck and trailer ids from the
            // current route, the stop identity and location key, an optional odometer, field data,
            // unexpected items and reason data. The field data is computed first, from the same
            // stop and config.
            var route = Container.Resolve<IRoute>();

            var fieldDataForStopAndRoute = CreateFdForStopAndRoute(stop, route, messageConfig);

           

            // NullIfEmpty turns an empty trailer id into null, so no empty trailer value is
            // emitted.
            request.TrailerId = route.TrailerId.NullIfEmpty();
            request.TruckId = route.TruckId;

            // Only one stop identifier is sent. StopKey is used when StopId is null or empty;
            // otherwise StopId is used. For example, StopId "" with StopKey "K1" sends StopKey
            // "K1" and no StopId.
            if (stop != null)
            {
                if (string.IsNullOrEmpty(stop.StopId))
                {
                    request.StopKey = stop.StopKey;
                }
                else
                {
                    request.StopId = stop.StopId;
                }
                request.OriginalStopId = stop?.OriginalStopId;
                //Chaged according to new FFO addition in Wireless Entry API
                if (messageConfig.Command != Commands.Stop_Arrive)
                {
                    request.LocationKey = stop.LocationKey;
                }
            }

            if (messageConfig.ReportOdometer)
            {
                request.Odometer = GetLastOdometer();
            }

            if (fieldDataForStopAndRoute.Any())
            {
                request.FieldData = fieldDataForStopAndRoute;
            }

            // Unexpected items are rebuilt from the stop by a new AuditItemBuilder. SetReason then
            // copies the reason data; both read the stop directly.
            AddUnexpectedItems(request, stop);
            SetReason(request, stop);
        }

        /// <summary>
        /// ReasonType is copied unconditionally. ReasonId and ReasonNote are sent only when a
        /// reason type other than None is set and the id is non-empty; otherwise both are cleared
        /// to null. For example, ReasonType None with ReasonId "R1" sends no id and no note, and an
        /// empty note becomes null through NullIfEmpty.
        /// </summary>
        protected void SetReason(StatusMessageBaseRequest request, Stop stop)
        {
            request.ReasonType = stop.ReasonType;        
            if (stop.ReasonType != ReasonType.None && !String.IsNullOrEmpty(stop.ReasonId))
            {
                request.ReasonId = stop.ReasonId;
                request.ReasonNote = stop.ReasonNote.NullIfEmpty();
            }
            else
            {
                request.ReasonId = null;
                request.ReasonNote = null;
            }
        }

        /// <summary>
        /// Creates the enroute message
        /// </summary>
        /// <returns> The enroute message</returns>
        public StatusMessageBaseRequest BuildEnrouteStopRequest(Stop stop, MessageConfig messageConfig)
        {

            // An enroute message is the base status message plus a timestamp. That timestamp is
            // EnroutedTime converted to UTC and formatted by DateTimeUtil.
            var request = BuildStatusMessageBaseRequest(stop, messageConfig);
            request.TStamp = DateTimeUtil.ToString(DateTimeUtil.ToUtc(stop.EnroutedTime));

            return request;
        }

        /// <summary>
        /// Creates the arrive message
        /// </summary>
        /// <returns> The arrive message</returns>
        public ArriveStopRequest BuildArriveStopRequest(Stop stop, MessageConfig messageConfig)
        {
            // The arrive message reuses the shared population and then adds the arrival timestamp
            // in UTC, an optional location update and the arrival mode.
            var request = new ArriveStopRequest();

            PopulateStatusMessageBaseRequest(request, stop, messageConfig);

            request.TStamp = DateTimeUtil.ToString(DateTimeUtil.ToUtc(stop.ArrivedTime));

            // Coordinates are sent only when the stop marks its location as updated. The casts
            // convert the stop's stored latitude and longitude to double for the element.
            if (stop.IsLocationUpdated)
            {
                request.LocationUpdate = new LocationElement
                {
                    Latitude = (double)stop.Latitude,
                    Longitude = (double)stop.Longitude
                };
            }

            var config = Container.Resolve<IConfiguration>();

            // Mode is set only when auto-arrive is enabled for this kind of stop, depot or
            // customer. It is then Geosensing if the stop arrived automatically and Manual
            // otherwise. With auto-arrive off for that stop kind, Mode stays unset.
            if ((stop.IsDepot && config.EnableAutoArriveAtDepots)
                || (stop.IsCustomerStop && config.EnableAutoArriveAtCustomerStops))
            {
                request.Mode = stop.IsAutoArrive ? ServiceMode.Geosensing : ServiceMode.Manual;
            }

            return request;
        }

        /// <summary>
        /// Creates the skip\miss message
        /// </summary>
        /// <returns> The skip\miss message</returns>
        public MissStopRequest BuildMissStopRequest(Stop stop, MessageConfig messageConfig)
        {
            // A miss request gets the shared population first. It then gets forced measures, where
            // a missing actual falls back to the planned value, and finally the job and item
            // elements.
            var request = new MissStopRequest(messageConfig.Command);

            PopulateStatusMessageBaseRequest(request, stop, messageConfig);

            // ForcedAddMeasures passes forcedActuals as true, so a measure with no actual value
            // reports its planned value. Stop-level measures are not included.
            var measures = ForcedAddMeasures(stop);

            if (measures.Any())
            {
                request.Measures = measures;               
            }

            // CreateJobsElement can return an empty list, either because the stop has no jobs or
            // because, with scanning off, nothing needs reporting. In that case Jobs stays unset.
            var jobs = CreateJobsElement(stop, messageConfig);
            if (jobs.Any())
            {
                request.Jobs = jobs;
            }

            return request;
        }

        /// <summary>
        /// Builds the same message as BuildMissStopRequest, with identical steps: shared
        /// population, forced measures, then jobs.
        /// </summary>
        public MissStopRequest BuildMissDueToReconcileStopRequest(Stop stop, MessageConfig messageConfig)
        {
            var request = new MissStopRequest(messageConfig.Command);

            PopulateStatusMessageBaseRequest(request, stop, messageConfig);

            var measures = ForcedAddMeasures(stop);

            if (measures.Any())
            {
                request.Measures = measures;
            }

            var jobs = CreateJobsElement(stop, messageConfig);
            if (jobs.Any())
            {
                request.Jobs = jobs;
            }

            return request;
        }

        /// <summary>
        /// A new AuditItemBuilder is created on every call, and its list replaces whatever
        /// UnexpectedItems the request held.
        /// </summary>
        private void AddUnexpectedItems(StatusMessageBaseRequest request, Stop stop)
        {
            var auditItemBuilder = new AuditItemBuilder();
            request.UnexpectedItems = auditItemBuilder.BuildUnexpectedItemList(stop);
        }

        /// <summary>
        /// Creates the end of trip message
        /// </summary>
        /// <returns> The end of trip message</returns>
        public EndOfTripRequest BuildEndOfTripRequest(Stop stop, MessageConfig messageConfig)
        {
            // End of trip uses route-level field data. With a SendEot command,
            // CreateFdForStopAndRoute picks the ForceEndOfTrip or EndOfTrip forms by
            // messageConfig.Forced and appends the ExceedTripDistance forms.
            var route = Container.Resolve<IRoute>();

            var fieldDataForStopAndRoute = CreateFdForStopAndRoute(stop, route, messageConfig);

            // The null-conditional on stop leaves StopId null when no stop is passed, and an empty
            // trailer id becomes null.
            var request = new EndOfTripRequest
            {
                TrailerId = string.IsNullOrEmpty(route.TrailerId) ? null : route.TrailerId,
                TruckId = route.TruckId,
                StopId = stop?.StopId
            };

            // The odometer reading goes into EndOdometer here rather than the Odometer field used
            // by the stop messages.
            if (messageConfig.ReportOdometer)
            {
                request.EndOdometer = GetLastOdometer();
            }

            if (fieldDataForStopAndRoute.Any())
            {
                request.FieldData = fieldDataForStopAndRoute;
            }

            return request;
        }

        #region Complete Stop

        /// <summary>
        /// Creates the complete request
        /// </summary>
        /// <returns> The complet request</returns>
        public CompleteStopRequest BuildCompleteStopRequest(Stop stop, MessageConfig messageConfig)
        {
            // After the shared body from CreateCompleteStopRequest, the stop's departure time is
            // formatted by ToValidwGLNDateTimeStr as the completion timestamp.
            var request = CreateCompleteStopRequest(stop, messageConfig);
            request.TStamp = DateTimeUtil.ToValidwGLNDateTimeStr(stop.DepartTime);

            // Only StopCarrierComplete commands get the service mode and the stop photos.
            if (messageConfig.Command == Commands.StopCarrierComplete)
            {
                var config = Container.Resolve<IConfiguration>();
                // Auto-complete mode rules: a depot that is not the final depot needs
                // EnableAutoCompleteDepots, the final depot needs EnableAutoCompleteFinalDepot,
                // and a customer stop needs EnableAutoCompleteCustomerStops. For example, a final
                // depot with only EnableAutoCompleteDepots on gets no Mode, because the first
                // clause excludes final depots.
                if ((stop.IsDepot && !stop.IsFinalDepot && config.EnableAutoCompleteDepots)
                    || (stop.IsFinalDepot && config.EnableAutoCompleteFinalDepot)
                    || (stop.IsCustomerStop && config.EnableAutoCompleteCustomerStops))
                {
                    request.Mode = stop.IsAutoComplete ? ServiceMode.Geosensing : ServiceMode.Manual;
                }

                // Photos are gathered only in 2020 mode with a positive image limit.
                // CreateStopPhotoElements hands them to AddImageToReport rather than attaching
                // them to this request object.
                if (Config.Is2020Mode && Config.MaxImagesPerStop > 0)
                {
                    CreateStopPhotoElements(stop);
                }
            }

            // Break stops get no notifications. For other stops, a null from
            // CreateNotificationsElement, meaning the stop has none, leaves the property unset.
            if (stop.StopType != StopTypes.BREAK)
            {
                var notifications = CreateNotificationsElement(stop);
                if (notifications != null)
                {
                    request.Notifications = notifications;
                }
            }

            // Unexpected items are added here only when capturing them is configured; the complete
            // path does not use AddUnexpectedItems.
            if (Config.CaptureUnexpectedItems)
            {
                var auditItemBuilder = new AuditItemBuilder();
                request.UnexpectedItems = auditItemBuilder.BuildUnexpectedItemList(stop);
            }

            var origStopStatus = stop.Status;
            stop.Status = RoutingStatus.COMPLETE;
            stop.Status = origStopStatus;

            return request;
        }

        /// <summary>
        /// Creates the complete request for depart
        /// </summary>
        /// <returns> The complete request</returns>
        public LeaveStopRequest BuildLeaveStopRequest(Stop stop, MessageConfig messageConfig)
        {
            // The leave request carries only the command, the stop id and the location key, with
            // no route, odometer or field data.
            return new LeaveStopRequest(messageConfig.Command)
            {
                StopId = stop.StopId,
                LocationKey = stop.LocationKey


            };


        }


        /// <summary>
        /// Adds the stop photos taken for the stop to the report
        /// </summary>
        /// <param name="stop">Current Stop</param>
        private void CreateStopPhotoElements(Stop stop)
        {
            // Field data values are loaded using the stop's local Id for both arguments. A null
            // result means there is nothing to report, so the method returns early.
            List<IFieldDataValue> formResults = FdSqlService.GetFieldDataValues(stop.Id, stop.Id);

            if (formResults == null)
            {
                return;
            }

            // Values with null or empty text are skipped. Each remaining value is passed to
            // AddImageToReport with the stop's Id, one call per value.
            formResults.Where(v => !string.IsNullOrEmpty(v.Value))
                .ForEach(fdVal =>
                         AddImageToReport(stop.Id, fdVal));
        }

        #endregion

        /// <summary>
        /// Creates the void stop request
        /// </summary>
        /// <returns> The complete request</returns>
        public StatusMessageBaseRequest BuildVoidStopRequest(Stop stop, MessageConfig messageConfig)
        {
            // A void request is the plain status base message with nothing added.
            return BuildStatusMessageBaseRequest(stop, messageConfig);
        }

        /// <summary>
        /// Creates the begin job/pickup message
        /// </summary>
        /// <returns> The begin message</returns>
        public UpdateJobRequest BuildUpdateJobRequest(Job job, MessageConfig messageConfig)
        {
            // The StopId comes from job.ParentStop, so the job must have its parent stop set. Jobs
            // holds exactly one element for this job.
            var request = new UpdateJobRequest(Commands.UpdateJobStatus);
            request.StopId = job.ParentStop.StopId;
            request.Jobs = new List<MessageJobElement>();

            // The choice rests only on IsBeginMessageAlreadySent: false gives JobAndItemBegin, and
            // true gives COMPLETE. The status is sent as its integer value in text form.
            var status = job.IsBeginMessageAlreadySent
                ? RoutingStatus.COMPLETE
                : RoutingStatus.JobAndItemBegin;

            request.Jobs.Add(new MessageJobElement
            {
                JobId = job.JobId,
                Status = ((int)status).ToString()
            });

            #region FieldData

            // Field data follows the chosen status. Begin forms and their summary forms are sent
            // with the begin time captured, or Complete forms and their summary forms with the
            // complete time captured.
            if (status == RoutingStatus.JobAndItemBegin)
            {
                request.FieldData = CreateFdForAction(FormActions.Begin, job);
                job.CaptureBeginTimeIfNeed();
            }
            else
            {
                request.FieldData = CreateFdForAction(FormActions.Complete, job);
                job.CaptureCompleteTimeIfNeed();
            }

            #endregion

            return request;
        }

        #region Private methods

        protected CompleteStopRequest CreateCompleteStopRequest(Stop stop, MessageConfig messageConfig)
        {
            // Shared body for complete messages: route and stop identity, reason and optional
            // odometer. For stops that are not breaks, it also adds jobs, measures, field data,
            // scan audit and contact, and clears the stop's payment data.
            var route = Container.Resolve<IRoute>();

            // StopKey is filled only when StopId is empty, the same rule as in
            // PopulateStatusMessageBaseRequest. AddedByCustomer comes from stop.IsAdded, and
            // StopType is sent through ToIntString.
            var request = new CompleteStopRequest(messageConfig.Command)
            {
                RouteId = route.RouteId,
                TrailerId = route.TrailerId.NullIfEmpty(),
                PersonCount = route.PersonCount,
                AddedByCustomer = stop.IsAdded,
                TruckId = route.TruckId,
                StopId = stop.StopId,
                StopKey = string.IsNullOrEmpty(stop.StopId) ? stop.StopKey : null,
                OriginalStopId = stop.OriginalStopId,
                StopType = stop.StopType.ToIntString(),
                LocationKey = stop.LocationKey,
                StopInvoice = stop.StopInvoice,
                SignatureNote =stop.SignatureNote
            };

            // Reason fields follow the same rule as the status messages: id and note only with a
            // reason type and a non-empty id.
            SetReason(request, stop);

            if (messageConfig.ReportOdometer)
            {
                // The odometer is read only when the message config requests it.
                request.Odometer = GetLastOdometer();
            }
            
            if (stop.StopType != StopTypes.BREAK)
            {
                /// BreakStop does not have 
                /// 1) invoice / payments data.
                /// 2) Notifcation
                /// 3) Merchandising jobs
                HasKeptOpenItems = false;
                // HasKeptOpenItems was cleared just before this call, and CreateItemElement can
                // only set it to true, so IsKeptOpen reports whether any item built here was
                // KEPT_OPEN. For example, one kept-open item among three gives true.
                var jobs = CreateJobsElement(stop, messageConfig);
                request.IsKeptOpen = HasKeptOpenItems;
                // CreateMeasuresElement returns an empty list unless the stop measures have
                // pending updates or the job or item measures have changed.
                var measures = CreateMeasuresElement(stop);
                var fieldDataForCompleteStop = CreateFdForStopAndRoute(stop, route, messageConfig);
                // In 2020 mode a route-level element holding the stop's person count is appended.
                // FieldData can therefore be non-empty even when no forms apply.
                AddPersonCount(fieldDataForCompleteStop, request.PersonCount, stop.StopId);
                if (fieldDataForCompleteStop.Any())
                {
                    request.FieldData = fieldDataForCompleteStop;
                }

                // Scan rows are read from the database by the stop's Id. The audit is attached
                // only if it contains scans.
                var audit = CreateScanAudit(stop);

                if (jobs.Any())
                {
                    request.Jobs = jobs;
                }

                if (measures.Any())
                {
                    request.Measures = measures;
                }

                if (audit.Scans.Any())
                {
                    request.ScanAudit = audit;
                }

                // Contact can be null, for example when there is no signee outside 2020 mode, or
                // in 2020 mode when there is no signee and no payments.
                request.Contact = CreateContact(stop);

                // We are going to clear payment information before stop gets wiped out from stop table.
                // So after clear device will double send message empty invoice and payment information
                stop.ClearPaymentData(true);
                // For stops that need an authorised signer, Last is sent when
                // AuthSignerKeptOpenStop is null and More otherwise.
                if (stop.AuthSignerRequired)
                {
                    request.AuthSignersStatus = stop.AuthSignerKeptOpenStop == null ? AuthSignersStatus.Last : AuthSignersStatus.More;
                }
            }
            return request;
        }

        /// <summary>
        /// Works only in 2020 mode. It builds one element at RouteLevel.Route, owned by the stop
        /// id, with a single StopPersonCount field holding the count as text; for example, a count
        /// of 2 adds the value "2". The element is appended to the caller's list in place.
        /// </summary>
        private void AddPersonCount(List<MessageFieldDatasElement> fd, int personCount, string stopId)
        {
            if(Config.Is2020Mode)
            { 
                var element = new MessageFieldDatasElement
                {
                    RouteLevel = RouteLevel.Route,
                    OwnerId = stopId,
                    Fields = new List<MessageFieldElement>()
                };
                element.Fields.Add(new MessageFieldElement
                {
                    FId = FieldNames.StopPersonCount,
                    Value = personCount.ToString()
                });

                fd.Add(element);
            }
        }

        public ManageStopRequest BuildManageStopRequest(Stop stop, MessageConfig messageConfig, ManageStopAction action = ManageStopAction.Add)
        {
            // The stop element is built first, then its action and jobs are set before it is
            // assigned to the request.
            var request = new ManageStopRequest(messageConfig.Command);
            var stopElement = BuildManageStopElement(stop);
            // Transfer-on-add commands force the action to TransferIn whatever action was passed,
            // and the action defaults to Add. The int casts compare the underlying enum values.
            stopElement.Action = (int)messageConfig.Command == (int)Commands.StopAddOnTransfer
                           ? ManageStopAction.TransferIn
                           : action;
            // Break stops send no jobs. With TransferIn, items are built by the full
            // CreateItemElement instead of the basic Initialize.
            stopElement.Jobs = stop.IsBreak ? null : CreateManageJobs(stop.Jobs, stopElement.Action, messageConfig);
            request.Stop = stopElement;

            // Stops that are not breaks send planned measures. With jobs, the stop, job and item
            // measures are included, taking items from jobs that have them; without jobs, only
            // stop measures are included. CreateManageMeasures returns null when nothing has
            // measures.
            if (stop.StopType != StopTypes.BREAK)
            {
                if (stop.HasJobs)
                {
                    request.Measures = CreateManageMeasures(stop, stop.Jobs,
                                                            stop.Jobs.Where(j => j.HasItems).SelectMany(j => j.Items)
                                                            .ToList());
                }
                else if (!stop.IsBreak)
                {
                    request.Measures = CreateManageMeasures(stop, null, null);
                }
            }

            // In 2020 mode the stop indices are attached, and added stops also carry customer
            // details.
            if(Config.Is2020Mode)
            {
                request.StopIndices = new StopIndiciesBuilder().Build();

                if (stop.IsAdded)
                {
                    request.Customer = CreateCustomerElement(stop);
                }
            }

            return request;
        }


        /// <summary>
        /// Returns customer details only when both the customer number and the stop name are
        /// non-empty; if either is missing it returns null.
        /// </summary>
        private CustomerElement CreateCustomerElement(Stop stop)
        {
            if (!String.IsNullOrEmpty(stop.CustomerNumber) && !String.IsNullOrEmpty(stop.StopName))
            {
                return new CustomerElement
                {
                    Name = stop.StopName,
                    Number = stop.CustomerNumber,
                    Address = stop.Address,
                    City = stop.City,
                    State = stop.State,
                    Country = stop.Country,
                    PCode = stop.PCode
                };
            }

            return null;
        }

        /// <summary>
        /// Adds a single job to its parent stop. The stop element is built from job.ParentStop, the
        /// jobs list holds only this job with action Add, and the measures cover the job and its
        /// items but not the stop, because stop is passed as null.
        /// </summary>
        public ManageStopRequest BuildManageStopRequest(Job job, MessageConfig messageConfig)
        {
            var request = new ManageStopRequest(messageConfig.Command);
            var stopElement = new ManageStopElement(job.ParentStop)
            {
                Jobs = CreateManageJobs(new List<Job> { job }, ManageStopAction.Add, messageConfig)
            };

            request.Stop = stopElement;
            request.Measures = CreateManageMeasures(null, new List<Job> { job }, job.Items);
            return request;
        }

        /// <summary>
        /// Thin wrapper that gives callers and subclasses a ManageStopElement initialised from the
        /// stop.
        /// </summary>
        public ManageStopElement BuildManageStopElement(Stop stop)
        {
            return new ManageStopElement(stop);
        }

        /// <summary>
        /// Returns null, not an empty list, for null or empty input. Empty items are skipped. With
        /// TransferIn, items go through CreateItemElement, which may also set HasKeptOpenItems;
        /// other actions use Initialize and, in 2020 mode, also copy pieces and adjustments.
        /// </summary>
        protected List<ManageJobElement> CreateManageJobs(List<Job> jobs, ManageStopAction manageStopAction, MessageConfig messageConfig)
        {
            if (jobs == null || !jobs.Any())
            {
                return null;
            }

            var jobElements = new List<ManageJobElement>();
            jobs.ForEach(job =>
            {
                var jobElement = new ManageJobElement();
                jobElement.Initialize(job);

                if (job.HasItems)
                {
                    job.Items.Where(i => !i.IsEmpty).ForEach(i =>
                    {
                        MessageItemElement itemelement = null;
                        if (manageStopAction == ManageStopAction.TransferIn)
                        {
                            itemelement = CreateItemElement(i, messageConfig);
                        }
                        else
                        {
                            itemelement = new MessageItemElement();
                            itemelement.Initialize(i);

                            if (Config.Is2020Mode)
                            {
                                itemelement.Pcs = i.Pcs;
                            }

                            if (Config.Is2020Mode)
                            {
                                itemelement.Adjustments = CreateAdjustments(i.Adjustments);
                            }
                        }

                        jobElement.Items.Add(itemelement);
                    });
                }

                jobElements.Add(jobElement);
            });

            return jobElements;
        }

        /// <summary>
        /// Groups planned values into at most three elements by logical code: Stop, Job and Item.
        /// Job entries take the parent stop's StopId as ParentId, and item entries take the parent
        /// job's JobId. Values are formatted with the invariant culture, so 1.5 is written "1.5"
        /// whatever the device locale.
        /// </summary>
        protected List<ManageMeasureElement> CreateManageMeasures(Stop stop, List<Job> jobs, List<Item> items)
        {
            var measureList = new List<ManageMeasureElement>();
            // The stop group is built only when a stop is given and has measures; the single-job
            // overload passes null and skips it.
            if (stop != null && stop.HasMeasures)
            {
                var stopMeasureElement = new ManageMeasureElement
                {
                    LCode = LogicalCode.Stop,
                    Measures = new List<ManageMeasureItemElement>()
                };
                stop.Measures.MeasureItems.ForEach(
                    m => stopMeasureElement.Measures.Add(new ManageMeasureItemElement
                    {
                        Mid = m.MeasureId,
                        OwnerId = stop.StopId,
                        Planned = m.PlannedValue.ToString(NumberFormatInfo.InvariantInfo)
                    }));
                measureList.Add(stopMeasureElement);
            }

            if (jobs != null)
            {
                // The job group is created only if at least one job has measures, and jobs without
                // measures add nothing to it.
                if (jobs.Any(j => j.HasMeasures))
                {
                    var jobMeasureElement = new ManageMeasureElement
                    {
                        LCode = LogicalCode.Job,
                        Measures = new List<ManageMeasureItemElement>()
                    };
                    jobs.Where(j => j.HasMeasures).ForEach(j =>
                    {
                        j.Measures.MeasureItems.ForEach(
                            m => jobMeasureElement.Measures.Add(new ManageMeasureItemElement
                            {
                                Mid = m.MeasureId,
                                OwnerId = j.JobId,
                                ParentId = j.ParentStop.StopId,
                                Planned = m.PlannedValue.ToString(NumberFormatInfo.InvariantInfo)
                            }));
                    });

                    measureList.Add(jobMeasureElement);
                }
            }

            if (items != null)
            {
                // The item group is built the same way, owned by the item id and parented by its
                // job id.
                if (items.Any(i => i.HasMeasures))
                {
                    var itemMeasureElement = new ManageMeasureElement
                    {
                        LCode = LogicalCode.Item,
                        Measures = new List<ManageMeasureItemElement>()
                    };
                    items.Where(i => i.HasMeasures).ForEach(i =>
                    {
                        i.Measures.MeasureItems.ForEach(
                            m => itemMeasureElement.Measures.Add(
                                new ManageMeasureItemElement
                                {
                                    Mid = m.MeasureId,
                                    OwnerId = i.ItemId,
                                    ParentId = i.ParentJob.JobId,
                                    Planned = m.PlannedValue.ToString(NumberFormatInfo.InvariantInfo)
                                }));
                    });

                    measureList.Add(itemMeasureElement);
                }
            }

            // Null rather than an empty list tells the caller there were no measures at all.
            if (!measureList.Any())
            {
                return null;
            }

            return measureList;
        }

        /// <summary>
        /// The target is either a Route or a Stop, and Route is checked first. For a route, Delay
        /// field data is added only when a delay starts. For a stop, the current route from the
        /// container supplies the ids, and the stop's field data is added only when delayed.
        /// </summary>
        public DelayRequest BuildDelayRequest(object target, bool isDelayed)
        {
            DelayRequest delayRequest = null;
            var route = target as Route;
            if (route != null)
            {
                delayRequest = CreateDelayRequest(route, isDelayed);
                if (isDelayed)
                {
                    List<MessageFieldDatasElement> fieldData = CreateRouteFd(FormActions.Delay, route);
                    if (fieldData.Any())
                    {
                        delayRequest.FieldData = fieldData;
                    }
                }
            }
            else
            {
                var stop = target as Stop;
                var currentRoute = Container.Resolve<IRoute>();
                // CreateFdForStop picks forms by the stop's current status, so Delay forms appear
                // only if the stop's status is DELAYED at this point.
                List<MessageFieldDatasElement> fieldData = isDelayed ? CreateFdForStop(stop) : null;

                delayRequest = CreateDelayRequest(currentRoute, isDelayed);
                delayRequest.StopId = stop.StopId;
                delayRequest.LocationKey = stop.LocationKey;
                if (fieldData != null && fieldData.Any())
                {
                    delayRequest.FieldData = fieldData;
                }
            }

            return delayRequest;
        }

        /// <summary>
        /// isDelayed true gives Start and false gives Stop. An empty trailer id becomes null.
        /// </summary>
        private DelayRequest CreateDelayRequest(IRoute route, bool isDelayed)
        {
            return new DelayRequest
            {
                Action = isDelayed ? StreamActions.Start : StreamActions.Stop,
                RouteId = route.RouteId,
                TrailerId = string.IsNullOrEmpty(route.TrailerId) ? null : route.TrailerId,
                TruckId = route.TruckId
            };
        }

        /// <summary>
        /// Works like BuildDelayRequest but without field data. It returns null when the target is
        /// neither a Route nor a Stop.
        /// </summary>
        public DelayRequest BuildDelayRequestForPause(object target, bool isPaused)
        {
            DelayRequest delayRequest = null;
            var route = target as Route;
            if (route != null)
            {
                delayRequest = CreateDelayRequestForPause(route, isPaused);
            }
            else
            {
                var stop = target as Stop;
                if (stop != null)
                {
                    var currentRoute = Container.Resolve<IRoute>();
                    delayRequest = CreateDelayRequestForPause(currentRoute, isPaused);
                    delayRequest.StopId = stop.StopId;
                    delayRequest.LocationKey = stop.LocationKey;
                }
            }

            return delayRequest;
        }

        /// <summary>
        /// Delegates to CreateDelayRequest, so a pause uses the same Start and Stop actions as a
        /// delay.
        /// </summary>
        private DelayRequest CreateDelayRequestForPause(IRoute route, bool isPaused)
        {
            var delayRequest = CreateDelayRequest(route, isPaused);
            return delayRequest;
        }

        /// <summary>
        /// Creates the field datas element to send in stop messages
        /// </summary>
        /// <param name="stop"> The stop selected for the operation </param>
        /// <param name="route"> The current route </param>
        /// <param name="messageConfig"> The message configuration </param>
        /// <returns> The fieldData for the stop </returns>
        private List<MessageFieldDatasElement> CreateFdForStopAndRoute(Stop stop, IRoute route, MessageConfig messageConfig)
        {

            // Field data is suppressed only for a start depot in delivery mode that has items, is
            // COMPLETE and has no dependent stops. For example, a completed start depot with items
            // and with dependent stops still attaches its field data.
            bool AttachFD(Stop s)
            {
                return !(Config.IsDeliveryMode && s.IsStartDepot && s.HasItems && s.Status == RoutingStatus.COMPLETE &&
                    !s.HasDependentStops);
            }

            List<MessageFieldDatasElement> fieldDataForStopAndRoute = null;

            // SendEot takes precedence, and the stop is not read in that branch.
            if (messageConfig.Command == Commands.SendEot)
            {
                if (messageConfig.Forced)
                {
                    fieldDataForStopAndRoute = CreateRouteFd(FormActions.ForceEndOfTrip, route);
                }
                else
                {
                    fieldDataForStopAndRoute = CreateRouteFd(FormActions.EndOfTrip, route);
                }
                // The ExceedTripDistance forms are appended after whichever end-of-trip list was
                // chosen.
                fieldDataForStopAndRoute.AddRange(CreateRouteFd(FormActions.ExceedTripDistance, route));
            }
            else if (AttachFD(stop))
            {
                fieldDataForStopAndRoute = CreateFdForStop(stop);
            }
            else
            {
                // An empty list rather than null, so callers can test Any() directly.
                fieldDataForStopAndRoute = new List<MessageFieldDatasElement>();
            }

            return fieldDataForStopAndRoute;
        }


        /// <summary>
        /// Returns an empty list when the stop has no jobs. When scanning is disabled, it also
        /// returns empty when nothing needs reporting; otherwise it emits one element per job,
        /// including its item elements.
        /// </summary>
        private List<MessageJobElement> CreateJobsElement(Stop stop, MessageConfig messageConfig)
        {
            var ret = new List<MessageJobElement>();
            if (!stop.HasJobs)
            {
                return ret;
            }

            var config = Container.Resolve<IConfiguration>();
            
            if (!config.ScanEnabled)
            {
                // First early exit with scanning off: no job has items, every job is COMPLETE and
                // no job was added.
                if (stop.Jobs.All(j => !j.HasItems))
                {
                    if (stop.Jobs.All(j => j.Status == RoutingStatus.COMPLETE))
                    {
                        if (stop.Jobs.All(j => j.Added == false))
                        {
                            return ret;
                        }
                    }
                }

                // Second early exit with scanning off: every item of every job is COMPLETE and not
                // added, and no job was added. For example, one job with two completed, not-added
                // items and the job not added yields no elements.
                if (stop.Jobs.All(j => j.Items.All(i => i.Status == RoutingStatus.COMPLETE && i.IsAdded == false)))
                {
                    if (stop.Jobs.All(j => j.Added == false))
                    {
                        return ret;
                    }
                }
            }

            // The scan key level decides whether the service mode is reported per job here or per
            // item in CreateItemElement.
            var isItemLevel = config.ScanKey.IsItemLevel;

            stop.Jobs.ForEach(j =>
            {
                // MISSWITHOUTATTEMPT is reported as Remaining; every other status passes through
                // as its integer value.
                var status = j.Status == RoutingStatus.MISSWITHOUTATTEMPT ? RoutingStatus.Remaining : j.Status;

                var msgJobElement = new MessageJobElement
                {
                    JobId = j.JobId,
                    Status = ((int)status).ToString(),
                    JobInvoice = j.JobInvoice,
                    IsEmpty = j.IsEmpty,
                    ReasonId = j.ReasonId
                };


                // At job level the mode is Scan if the job was scanned and Manual otherwise. At
                // item level the job gets no mode.
                if (!isItemLevel)
                {
                    msgJobElement.Mode = j.IsScanned ? ServiceMode.Scan : ServiceMode.Manual;
                }

                if (Config.Is2020Mode)
                {
                    msgJobElement.JobName = j.JobName;
                }

                // Items go through CreateItemsElement, which can set HasKeptOpenItems through
                // CreateItemElement.
                msgJobElement.Items = CreateItemsElement(j, messageConfig);
                ret.Add(msgJobElement);
            });

            return ret;
        }

        bool RollupSplitItem => false;

        private List<MessageItemElement> CreateItemsElement(Job job, MessageConfig messageConfig)
        {
            var result = new List<MessageItemElement>();
            if (!job.HasItems)
            {
                return result;
            }

            // Empty items are skipped, and the rest are added in job order through AddItemElement.
            foreach (var item in job.Items)
            {
                if (item.IsEmpty)
                {
                    continue;
                }

                if (item.IsPartialItem && RollupSplitItem)
                {
                    var splitItem = SplitItem.RollupPartialItems(item);
                    if (splitItem != null)
                    {
                        AddItemElement(result, splitItem, messageConfig);
                    }
                }
                else
                {
                    AddItemElement(result, item, messageConfig);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the element only when CreateItemElement returns one.
        /// </summary>
        protected void AddItemElement(List<MessageItemElement> list, Item item, MessageConfig messageConfig)
        {
            var service = CreateItemElement(item, messageConfig);
            if (service != null)
            {
                list.Add(service);
            }
        }

        /// <summary>
        /// True only for an item that has measures and whose status is MerchAtWork, MISSED or
        /// COMPLETE.
        /// </summary>
        private bool IsOkToAddActuals(Item item)
        {
            if (!item.HasMeasures)
            {
                return false;
            }

            if (item.Status != RoutingStatus.MerchAtWork &&
                item.Status != RoutingStatus.MISSED &&
                item.Status != RoutingStatus.COMPLETE)
            {
                return false;
            }

            return true;
        }

        protected MessageItemElement CreateItemElement(Item item, MessageConfig messageConfig)
        {
            // Side effect on shared state: a kept-open item sets HasKeptOpenItems, which
            // CreateCompleteStopRequest reads after building the jobs.
            if (item.Status == RoutingStatus.KEPT_OPEN)
            {
                HasKeptOpenItems = true;
            }

            // As with jobs, MISSWITHOUTATTEMPT is sent as Remaining.
            var status = item.Status == RoutingStatus.MISSWITHOUTATTEMPT ? RoutingStatus.Remaining : item.Status;

            var service = new MessageItemElement
            {
                PalletId = item.PalletId,
                Status = ((int)status).ToString(),
                Adjustments = CreateAdjustments(item.Adjustments),
                PartialCredit = item.PartialCredit
            };

            // LoadedOnCart is sent only for StopCarrierComplete.
            if (messageConfig.Command == Commands.StopCarrierComplete)
            {
                service.LoadedOnCart = item.LoadedOnCart;
            }

            // The default DateTime marks an item never serviced, and such an item gets no TStamp.
            if (item.ServiceTime != default(DateTime))
            {
                service.TStamp = DateTimeUtil.ToValidwGLNDateTimeStr(item.ServiceTime).ToString();
            }

            // Pieces are sent when OkToSetItemPcs or IsOkToAddActuals allows it. MerchAtWork items
            // keep their raw ActualPcs.
            if (OkToSetItemPcs(item) || IsOkToAddActuals(item))
            {
                service.Pcs = item.Pcs;
                service.ActualPcs = item.ActualPcs;

                if (item.Status != RoutingStatus.MerchAtWork)
                {
                    // For other statuses, an ActualPcs of 0 falls back to Pcs; for example, Pcs 10
                    // with ActualPcs 0 sends 10. A quantity measure then overrides this with
                    // GetCorrectActualPcs, and the last quantity measure in the list wins.
                    service.ActualPcs = item.ActualPcs == 0 ? item.Pcs : item.ActualPcs;

                    if (item.HasMeasures)
                    {
                        foreach (var measure in item.Measures.MeasureItems)
                        {
                            if (Model.Models.Measures.IsQuantity(measure.Key))
                            {
                                service.ActualPcs = measure.GetCorrectActualPcs();
                            }
                        }
                    }
                }
            }

            // At item scan level the mode is Scan if the item was scanned and Manual otherwise.
            var config = Container.Resolve<IConfiguration>();
            if (config.ScanKey.IsItemLevel)
            {
                service.Mode = item.IsScanned ? ServiceMode.Scan : ServiceMode.Manual;
            }

            // Added items carry the Add action and the reason they were added.
            if (item.IsAdded)
            {
                service.Action = StreamActions.Add;
                service.ReasonId = item.AddedReasonId;                
            }

            if (item.HasGS1Barcodes)
            {
                service.GS1Barcodes = CreateGS1BarcodeElements(item);
            }

            // In 2020 mode, or for added items, Initialize fills the item fields, with
            // ServicedOnPallet when pallet info exists; ItemId is set explicitly only in 2020
            // mode. Otherwise only ItemId is set.
            if (Config.Is2020Mode || item.IsAdded)
            {
                service.Initialize(item);
                if (item.PalletInfo != null)
                {
                    service.ServicedOnPallet = item.PalletInfo.ServicedOnPallet;
                }

                if (Config.Is2020Mode)
                {
                    service.ItemId = item.ItemId;
                }
            }
            else
            {
                service.ItemId = item.ItemId;
            }

            return service;
        }

        /// <summary>
        /// In 2020 mode this is always true. Otherwise it is false when Pcs is 0 or less, or when
        /// the item is not added and Pcs equals ActualPcs. Examples: Pcs 5 and ActualPcs 5, not
        /// added, gives false; Pcs 5 and ActualPcs 3 gives true; the same 5 and 5 on an added item
        /// gives true.
        /// </summary>
        private bool OkToSetItemPcs(Item item)
        {
            if (Config.Is2020Mode)
            {
                return true;
            }

            return !(item.Pcs <= 0 || (!item.IsAdded && item.Pcs == item.ActualPcs));
        }

        /// <summary>
        /// Returns null, not an empty list, when adjustments is null or has none. Otherwise it
        /// copies value, reason id, note, disposition and void flag for each adjustment, in order.
        /// </summary>
        protected List<AdjustmentElement> CreateAdjustments(Adjustments adjustments)
        {
            List<AdjustmentElement> list = null;
            if (adjustments != null)
            {
                if (adjustments.HasAdjustments)
                {
                    list = new List<AdjustmentElement>();
                    foreach (var adjustment in adjustments.AdjustmentList)
                    {
                        var adjustElement = new AdjustmentElement
                        {
                            Value = adjustment.Value,
                            ReasonId = adjustment.ReasonId,
                            ReasonNote = adjustment.ReasonNote,
                            DispositionId = adjustment.DispositionId,
                            IsVoid = adjustment.IsVoid
                        };

                        list.Add(adjustElement);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Same pattern as CreateAdjustments: null when there are no GS1 barcodes, otherwise one
        /// element per barcode carrying only its value.
        /// </summary>
        protected List<GS1BarcodeElement> CreateGS1BarcodeElements(Item item)
        {
            List<GS1BarcodeElement> list = null;
            if (item.GS1Barcodes != null)
            {
                if (item.GS1Barcodes.HasGS1Barcodes)
                {
                    list = new List<GS1BarcodeElement>();
                    foreach (var gs1Barcode in item.GS1Barcodes.GS1BarcodeList)
                    {
                        var barcodeElement = new GS1BarcodeElement
                        {
                            Value = gs1Barcode.Value
                        };

                        list.Add(barcodeElement);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Build notification elements
        /// </summary>
        public NotificationsElement CreateNotificationsElement(Stop stop)
        {
            // Null when the stop has no notifications. Each of the email, phone and text sections
            // is created only when its source is non-null, and then wraps all of its ids in a
            // single element.
            NotificationsElement ret = null;
            if (stop.HasNotifications)
            {
                ret = new NotificationsElement();
                if (stop.Notifications.Emails != null)
                {
                    ret.Emails = new List<EmailsElement>();
                    var service = new EmailsElement
                    {
                        EmailIds =
                            stop.Notifications.Emails.EmailIds.Select(ei => new EmailIdElement
                            {
                                id = ei.Text
                            }).ToList()
                    };
                    ret.Emails.Add(service);
                }

                if (stop.Notifications.Phones != null)
                {
                    ret.Phones = new List<PhonesElement>();
                    var service = new PhonesElement
                    {
                        PhoneIds =
                            stop.Notifications.Phones.PhoneIds.Select(pi => new PhoneIdElement
                            {
                                id = pi.Text
                            }).ToList()
                    };
                    ret.Phones.Add(service);
                }

                if (stop.Notifications.Texts != null)
                {
                    ret.Texts = new List<TextsElement>();
                    var service = new TextsElement
                    {
                        TextIds =
                            stop.Notifications.Texts.TextIds.Select(ti => new TextIdElement
                            {
                                id = ti.Text
                            }).ToList()
                    };
                    ret.Texts.Add(service);
                }

                ret.Notifications = new List<NotificationItemElement>();
                // Each notification item is copied with its event and action, and its three
                // channel flags are sent as "1" or "0".
                foreach (var notification in stop.Notifications.NotificationItems)
                {
                    var notificationItem = new NotificationItemElement
                    {
                        Event = notification.EventName,
                        Action = notification.Action,
                        Email = notification.Email ? "1" : "0",
                        Phone = notification.Phone ? "1" : "0",
                        Text = notification.Text ? "1" : "0"
                    };
                    ret.Notifications.Add(notificationItem);
                }
            }

            return ret;
        }

        #region Measures

        /// <summary>
        /// Covers job and item measures only, without stop measures, for all jobs and items and not
        /// just finished ones. forcedActuals is true, so missing actuals report planned values.
        /// Each group is added only if non-empty, and a stop without jobs gives an empty list.
        /// </summary>
        public List<MessageMeasuresElement> ForcedAddMeasures(Stop stop)
        {
            var measuresElementList = new List<MessageMeasuresElement>();

            if (stop.HasJobs)
            {
                var jobMeasures = new MessageMeasuresElement(EntityType.Job);
                var itemMeasures = new MessageMeasuresElement(EntityType.Item);
                stop.Jobs.ForEach(job =>
                {
                    if (job.HasMeasures)
                    {
                        AddMeasuresToElement(jobMeasures, job.Measures, job.JobId, stop.StopId, true);
                    }

                    if (job.HasItems)
                    {
                        job.Items.ForEach(i =>
                        {
                            if (i.HasMeasures)
                            {
                                AddMeasuresToElement(itemMeasures, i.Measures, i.ItemId, job.JobId, true);
                            }
                        });
                    }
                });

                if (jobMeasures.Measures.Any())
                {
                    measuresElementList.Add(jobMeasures);
                }

                if (itemMeasures.Measures.Any())
                {
                    measuresElementList.Add(itemMeasures);
                }
            }

            return measuresElementList;
        }

        /// <summary>
        /// Break stops give an empty list. Otherwise measures are sent only if the stop measures
        /// have pending updates or JobMeasuresHaveChanged is true. Only finished jobs and their
        /// finished items are included.
        /// </summary>
        public List<MessageMeasuresElement> CreateMeasuresElement(Stop stop)
        {
            var measuresElementList = new List<MessageMeasuresElement>();

            if (stop.IsBreak)
            {
                return measuresElementList;
            }

            if ((stop.HasMeasures && stop.Measures.HasPendingUpdates) ||
                JobMeasuresHaveChanged(stop))
            {
                if (stop.HasMeasures)
                {
                    var stopMeasures = new MessageMeasuresElement(EntityType.Stop);
                    AddMeasuresToElement(stopMeasures, stop.Measures, stop.StopId);
                    if (stopMeasures.Measures.Any())
                    {
                        measuresElementList.Add(stopMeasures);
                    }
                }

                if (stop.HasJobs)
                {
                    var jobMeasures = new MessageMeasuresElement(EntityType.Job);
                    var itemMeasures = new MessageMeasuresElement(EntityType.Item);

                    stop.FinishedJobs.ForEach(job =>
                    {
                        if (job.HasMeasures)
                        {
                            AddMeasuresToElement(jobMeasures, job.Measures, job.JobId, stop.StopId);
                        }

                        if (job.HasItems)
                        {
                            job.FinishedItems.ForEach(i =>
                            {
                                if (i.HasMeasures)
                                {
                                    // On a COMPLETE stop, only items with actual values are sent.
                                    // MerchAtWork items are passed as exceptions together with
                                    // their change flag, so AddMeasuresToElement may send "0" for
                                    // them. On other stops, every item measure is sent with
                                    // default settings.
                                    if (stop.Status == RoutingStatus.COMPLETE)
                                    {
                                        if (i.Measures.HasActualValues)
                                        {
                                            AddMeasuresToElement(itemMeasures, i.Measures, i.ItemId, job.JobId,
                                                                 false, i.Status == RoutingStatus.MerchAtWork,
                                                                 i.HasMeasureChanges);
                                        }
                                    }
                                    else
                                    {
                                        AddMeasuresToElement(itemMeasures, i.Measures, i.ItemId, job.JobId);
                                    }
                                }
                            });
                        }
                    });

                    if (jobMeasures.Measures.Any())
                    {
                        measuresElementList.Add(jobMeasures);
                    }

                    if (itemMeasures.Measures.Any())
                    {
                        measuresElementList.Add(itemMeasures);
                    }
                }
            }

            return measuresElementList;
        }

        /// <summary>
        /// useVal is true for non-exceptions, and for exceptions only when MeasureChangeAction is
        /// Update and the measures changed. For example, a MerchAtWork item on a completed stop
        /// without the Update action sends "0" for each measure. With forcedActuals, a null actual
        /// falls back to the planned value; without it, a null actual gives a null value.
        /// </summary>
        private void AddMeasuresToElement(MessageMeasuresElement element, Measures measures, string ownerId,
                                          string parentId = null, bool forcedActuals = false, bool isException = false,
                                          bool hasMeasureChanges = false)
        {
            var useVal = (isException && Config.MeasureChangeAction == MeasureChangeAction.Update && hasMeasureChanges) || !isException;

            measures.MeasureItems.ForEach(m =>
            {
                var val = String.Empty;
                if (forcedActuals)
                {
                    val = m.ActualValue == null ? m.PlannedValue.ToString(NumberFormatInfo.InvariantInfo) : m.ActualValue?.ToString(NumberFormatInfo.InvariantInfo);
                }
                else
                {
                    val = m.ActualValue?.ToString(NumberFormatInfo.InvariantInfo);
                }

                if (!useVal) // Use 0 for voided measures, or default actual to 0.
                {
                    val = "0";
                }
            
                element.Measures.Add(new MessageMeasureElement
                {
                    MeasureId = m.MeasureId,
                    OwnerId = ownerId,
                    ParentId = parentId,
                    Value = val,
                    Adjustments = CreateAdjustments(m.Adjustments)
                });
            });
        }

        /// <summary>
        /// True when a finished job with measures was added or has pending updates, or when a
        /// finished item with measures was added or has actual values. A stop with no jobs gives
        /// false.
        /// </summary>
        private bool JobMeasuresHaveChanged(Stop stop)
        {
            if (stop.HasJobs)
            {
                return stop.FinishedJobs.Any(j => (j.HasMeasures && (j.Added || j.Measures.HasPendingUpdates))
                                                  || (j.HasItems && j.FinishedItems.Any(i => i.HasMeasures && (i.IsAdded || i.Measures.HasActualValues))));
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Never returns null: a null stop or an empty query gives an audit with an empty scans
        /// list, which CreateCompleteStopRequest then leaves off the request.
        /// </summary>
        private ScanAuditElement CreateScanAudit(Stop stop)
        {
            var audit = new ScanAuditElement
            {
                Scans = new List<ScanElement>()
            };

            if (stop == null)
            {
                return audit;
            }

            var scans = DbService.Query<BarcodeAuditEntity>(DbCommands.GetStopScansById, stop.Id);
            if (scans == null || !scans.Any())
            {
                return audit;
            }

            scans.ForEach(scan =>
                          audit.Scans.Add(new ScanElement
                          {
                              Id = scan.Value,
                              Reason = ConvertScanReason(scan.Reason)
                          }));

            return audit;
        }

        /// <summary>
        /// None is sent as no reason (null); any other reason is sent as its enum name.
        /// </summary>
        private string ConvertScanReason(ScanAuditReason reason)
        {
            return reason == ScanAuditReason.None ? null : reason.ToString();
        }

        /// <summary>
        /// With a signee, the signer's details and signature are sent. Without one, outside 2020
        /// mode, or in 2020 mode without contacts, the result is null. In 2020 mode with contacts,
        /// the first contact is used only when the invoice has payments, with a warning logged; it
        /// then carries no signature.
        /// </summary>
        private ContactElement CreateContact(Stop stop)
        {
            var isSignerContact = true;
            if (stop.Signee == null)
            {
                if (!Config.Is2020Mode)
                {
                    return null;
                }

                /// In 2019/2020, many stops have payment data but no Signature data.
                if (stop.HasContacts)
                {
                    // if we have payment data, then stop will associate row while sending
                    // offline messages or later when we load stop. Since signature data is not
                    // available here, then we will associate payment with first contact.
                    if (stop.StopInvoice?.HasPayments == true)
                    {
                        isSignerContact = false;
                        Logger.Warning($"Associating payments to first contact for stop '{stop.StopName}'");
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            Contact contact = null;
            if (!isSignerContact)
            {
                contact = stop.Contacts.ContactList[0];
            }
            var signee = stop.Signee;

            var elem = new ContactElement
            {
                IsNew = isSignerContact ? signee.IsNew : contact.IsNew,
                ContactId = isSignerContact ? signee.ContactId : contact.ContactId,
                FirstName = isSignerContact ? signee.FirstName : contact.FirstName,
                LastName = isSignerContact ? signee.LastName : contact.LastName,
                Email = isSignerContact ? signee.Email : contact.Email,
                PhoneNumber = isSignerContact ? signee.PhoneNumber : contact.PhoneNumber
            };

            if (isSignerContact)
            {
                // The API has the GUID Id for the field and we need to convert in order to successfully upload to ELMO
                try
                {
                    // A failure to read the signature is logged, and the contact is still returned
                    // with Signature unset.
                    elem.Signature = SignatureBuilder.GetSignature(stop.Id);
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Unable to get signature for stop '{stop.StopName}'");
                }
            }

            return elem;
        }

        /// <summary>
        /// Chooses forms by the stop's status. Statuses not listed, and a null from
        /// CreateFdForArriveStop, both end as an empty list, so the result is never null.
        /// </summary>
        public List<MessageFieldDatasElement> CreateFdForStop(Stop stop)
        {
            List<MessageFieldDatasElement> result = null;
            switch (stop.Status)
            {
                case RoutingStatus.ENROUTE:
                    result = new List<MessageFieldDatasElement>();
                    AttachFDForAction(FormActions.Enroute, stop, result);
                    break;

                case RoutingStatus.OnSite:             // arrived:                
                    result = CreateFdForArriveStop(stop);
                    break;

                case RoutingStatus.COMPLETE:             // completed:
                    result = CreateFdForCompleteStop(stop);
                    break;

                case RoutingStatus.SKIP:             // skipped
                    result = CreateFdForBypassedStop(stop, FormActions.Skip);
                    break;

                case RoutingStatus.MISSED:             // missed:
                    result = CreateFdForBypassedStop(stop, FormActions.Miss);
                    break;
                case RoutingStatus.MISSWITHOUTATTEMPT: // missed without attempt:
                    result = CreateFdForBypassedStop(stop, FormActions.MissedWithoutAttempt);
                    break;

                case RoutingStatus.BEGIN:             // on break:
                    result = new List<MessageFieldDatasElement>();
                    AttachFDForAction(FormActions.Begin, stop, result);
                    AttachFDForAction(FormActions.Break, stop, result);
                    break;

                case RoutingStatus.DELAYED:             // delayed:
                    result = new List<MessageFieldDatasElement>();
                    AttachFDForAction(FormActions.Delay, stop, result);
                    break;
            }

            if (result == null)
            {
                result = new List<MessageFieldDatasElement>();
            }
            
            return result;
        }

        /// <summary>
        /// Only the SERECV reconcile type produces data: the receive begin and end forms, followed
        /// by per-item forms for the "Receive" action.
        /// </summary>
        public List<MessageFieldDatasElement> CreateFdForReconcile(Stop stop)
        {
            var result = new List<MessageFieldDatasElement>();
            if (stop.ReconcileType == ReconcileType.SERECV)
            {
                result.AddRange(CreateFdForAction(MobileFormActions.ReceiveBegin, stop));
                result.AddRange(CreateFdForAction(MobileFormActions.ReceiveEnd, stop));
                AddItemMobileFormData(stop, "Receive", result);
            }

            return result;
        }

        /// <summary>
        /// Adds up to four form sets in order: the action, its summary form, its geo form and the
        /// geo summary form. For example, Miss adds Miss, Miss summary, GeoMiss and GeoMiss
        /// summary. When GetGeoAction returns empty, only the first two are added.
        /// </summary>
        private void AttachFDForAction(string action, Stop stop, List<MessageFieldDatasElement> fds)
        {
            fds.AddRange(CreateFdForAction(action, stop));
            fds.AddRange(CreateFdForAction(FormActions.ToSummaryFormAction(action), stop));

            if (!String.IsNullOrEmpty(GetGeoAction(action)))
            {
                fds.AddRange(CreateFdForAction(GetGeoAction(action), stop));
                fds.AddRange(CreateFdForAction(FormActions.ToSummaryFormAction(
                    GetGeoAction(action)), stop));
            }
        }

        /// <summary>
        /// Miss and MissedWithoutAttempt both map to GeoMiss. Actions not listed, such as Begin,
        /// Break or ManualArrive, return an empty string, which means no geo forms.
        /// </summary>
        private string GetGeoAction(string action)
        {
            switch (action)
            {
                case FormActions.Enroute: return FormActions.GeoEnroute;
                case FormActions.Arrive: return FormActions.GeoArrive;
                case FormActions.Complete: return FormActions.GeoComplete;
                case FormActions.Skip: return FormActions.GeoSkip;
                case FormActions.Miss: case FormActions.MissedWithoutAttempt: return FormActions.GeoMiss;
                case FormActions.Delay: return FormActions.GeoDelay;
                case FormActions.ArriveLate: return FormActions.GeoLateArrival;
            }
            return string.Empty;
        }

        /// <summary>
        /// When geo stops are enabled and every geo stop is final or skipped, a Miss or
        /// MissedWithoutAttempt also attaches the GeoComplete forms; Skip does not. Field data for
        /// each job is added only when the stop reports its children's field data.
        /// </summary>
        private List<MessageFieldDatasElement> CreateFdForBypassedStop(Stop stop, string formAction)
        {
            var result = new List<MessageFieldDatasElement>();
            AttachFDForAction(formAction, stop, result);

            if (Config.EnableGeoStops)
            {
                if (stop.GeoStops.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP))
                {
                    if (formAction.Equals(FormActions.Miss) || formAction.Equals(FormActions.MissedWithoutAttempt))
                    {
                        AttachFDForAction(FormActions.GeoComplete, stop, result);
                    }
                }
            }

            // check for jobs
            if (stop.HasJobs && stop.ReportChildsFd)
            {
                stop.Jobs.ForEach(j =>
                {
                    GetJobFd(j, result);
                });
            }

            return result;
        }

        /// <summary>
        /// In 2020 mode a final depot gets the ArriveAtFinalDepot forms, an ad hoc depot gets null,
        /// and any other stop gets StopBegin. Otherwise the Arrive, ArriveLate and ManualArrive
        /// forms, each with its summary and geo forms, are followed by StopBegin.
        /// </summary>
        private List<MessageFieldDatasElement> CreateFdForArriveStop(Stop stop)
        { 
            if(Config.Is2020Mode)
            {
                if (stop.StopType == StopTypes.FINALDEPOT) //center
                {
                    return CreateFdForAction(MobileFormActions.ArriveAtFinalDepot, stop);
                }
                else if (stop.IsAdHocDepot)
                {
                    return null;
                }
                else
                {
                    return CreateFdForAction(MobileFormActions.StopBegin, stop);
                }

            }
            else
            {
                var ret = new List<MessageFieldDatasElement>();
                AttachFDForAction(FormActions.Arrive, stop, ret);
                AttachFDForAction(FormActions.ArriveLate, stop, ret);
                AttachFDForAction(FormActions.ManualArrive, stop, ret);
                ret.AddRange(CreateFdForAction(MobileFormActions.StopBegin, stop));

                return ret;
            }         
        }

        /// <summary>
        /// In 2020 mode the start depot sends DepartCenter, the final depot sends nothing, and
        /// other stops send StopDone, StopEnd and per-item Service forms. Otherwise the Complete
        /// forms with their summary and geo variants are followed by each job's field data.
        /// </summary>
        private List<MessageFieldDatasElement> CreateFdForCompleteStop(Stop stop)
        {
            var ret = new List<MessageFieldDatasElement>();
            if(Config.Is2020Mode)
            { 
                if(stop.StopType == StopTypes.STARTDEPOT)
                {
                    ret.AddRange(CreateFdForAction(MobileFormActions.DepartCenter, stop));
                }
                else if (stop.StopType != StopTypes.FINALDEPOT)
                {
                    ret.AddRange(CreateFdForAction(MobileFormActions.StopDone, stop));
                    ret.AddRange(CreateFdForAction(MobileFormActions.StopEnd, stop));
                    AddItemMobileFormData(stop, MobileFormActions.Service, ret);
                }
              
            }
            else
            {
                AttachFDForAction(FormActions.Complete, stop, ret);
                if (stop.HasJobs)
                {
                    stop.Jobs.ForEach(job =>
                    {
                        GetJobFd(job, ret);
                    });
                }
            }
            return ret;
        }

        /// <summary>
        /// The elapsed time is measured and written to the debug log. Only non-empty items of jobs
        /// that have items produce data.
        /// </summary>
        protected void AddItemMobileFormData(Stop stop, string action, List<MessageFieldDatasElement> ret)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            if (stop.HasJobs)
            {
                stop.Jobs.ForEach(job =>
                {
                    if (job.HasItems)
                    {
                        job.Items.Where(i => !i.IsEmpty).ForEach(item =>
                        {
                            // Flatten all the item fields under item message element
                            if (Config.Is2020Mode && UseMF == false)
                            {
                                AddRange(ret, CreateFieldDatasElement(action,
                                    RouteLevel.Item,
                                    stop.StopType,
                                    item.Id,
                                    item.ItemId,
                                    job.JobId,
                                    null));
                            }
                            else
                            {
                                AddRange(ret, CreateMobileFormElement(action,
                                   RouteLevel.Item,
                                   item.Id,
                                   item.ItemId,
                                   job.JobId,
                                   item.PurposeId));
                            }
                        });
                    }
                });
            }
            stopWatch.Stop();

            // Write result.
            Logger.Debug("{0} - Elapsed seconds: {1}", "AddItemMobileFormData", stopWatch.Elapsed.TotalSeconds);
        }

        /// <summary>
        /// Stop-level lookup: RouteLevel.Stop, the stop type, the local Id and the StopId, with no
        /// parent id.
        /// </summary>
        protected List<MessageFieldDatasElement> CreateFdForAction(string formAction, Stop stop)
        {
            return CreateFieldDatasElement(formAction,
                                           RouteLevel.Stop,
                                           stop.StopType,
                                           stop.Id,
                                           stop.StopId,
                                           null);
        }

        /// <summary>
        /// Job-level lookup that concatenates the action's forms and then its summary forms. Both
        /// take the parent stop's StopId as parent, so job.ParentStop must be set.
        /// </summary>
        private List<MessageFieldDatasElement> CreateFdForAction(string action, Job job)
        {
            return CreateFieldDatasElement(action,
                                            RouteLevel.Job,
                                            job.JobType,
                                            job.Id,
                                            job.JobId,
                                            job.ParentStop.StopId).Concat(
                                            CreateFieldDatasElement(FormActions.ToSummaryFormAction(action),
                                            RouteLevel.Job,
                                            job.JobType,
                                            job.Id,
                                            job.JobId,
                                            job.ParentStop.StopId)
                                            ).ToList();
        }

        #endregion

        #endregion
    }
}
