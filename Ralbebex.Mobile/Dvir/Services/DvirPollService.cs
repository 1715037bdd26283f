/*
 * Connects the inspection screens to the DVSC back end by sending requests and turning the
 * asynchronous replies into typed events. Requests for asset templates, asset and review life
 * cycles, and inspection and review records are built with request builders and sent through
 * RestfulComm. Replies come back separately through the broker-wired OnMessage handler, which
 * routes each one by its Command to a private Publish method. That method rejects an empty body,
 * deserializes the reply (with the Serializer helper or Newtonsoft JSON, depending on the reply
 * type), stores what it carries through InspectionService and raises the matching event. Each
 * Publish method catches its own exceptions and still raises its event, with empty or error-only
 * arguments, so callers learn the outcome of a request only through these events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Events;
using Ralbebex.Mobile.Communication.Rest.Messages;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Dvir.Events;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Messages;
using Ralbebex.Mobile.Dvir.Model.Helpers;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.MessageBuilders;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Xml;
using Newtonsoft.Json;
using Unity;

namespace Ralbebex.Mobile.Dvir.Services
{
    /// <summary>
    /// Holds no state of its own beyond the injected services; inspection data lives behind
    /// InspectionService and DatabaseService, and two further services are looked up on access.
    /// </summary>
    public class DvirPollService : IDvirPollService
    {
        #region DI
        /// <summary>
        /// Passed to every request builder this class creates.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ICommunicator Comm { get; set; }

        [Dependency]
        public IDvscCommunicator RestfulComm { get; set; }

        [Dependency]
        public IEventUtil EventUtil { get; set; }

        [Dependency]
        public IInspectionService InspectionService { get; set; }

        [Dependency]
        public IAssetStateService AssetStateService { get; set; }

        [Dependency]
        public IDvirDatabaseService DatabaseService { get; set; }
        #endregion

        /// <summary>
        /// These two services are resolved from the global Resolver on every read instead of being
        /// injected, so each access does a fresh lookup.
        /// </summary>
        public IAuthTicketService AuthTicketService { get { return Resolver.Resolve<IAuthTicketService>(); } }
        public IUploadMediaService UploadMediaService { get { return Resolver.Resolve<IUploadMediaService>(); } }
        // Events

        [SimpleEventBroker.Publishes("AlternateLoginSuccessfulEvent", typeof(EventHandler<AltDriverAuthenticationReceivedEventArgs>))]
        public event EventHandler<AltDriverAuthenticationReceivedEventArgs> AlternateLoginSuccessful;

        /// <summary>
        /// Login and logout replies share one argument type: a set ErrorDescription means failure,
        /// and a set DvscResponse means success.
        /// </summary>
        [SimpleEventBroker.Publishes("AlternateLogoutSuccessfulEvent", typeof(EventHandler<AltDriverAuthenticationReceivedEventArgs>))]
        public event EventHandler<AltDriverAuthenticationReceivedEventArgs> AlternateLogoutSuccessful;

        /// <summary>
        /// Raised for both normal and unsafe record uploads; an argument with no InspectionRecord
        /// signals a failed or unreadable reply.
        /// </summary>
        [SimpleEventBroker.Publishes("InspectionRecordUploadReceivedEvent", typeof(EventHandler<InspectionRecordUploadAckArgs>))]
        public event EventHandler<InspectionRecordUploadAckArgs> InspectionRecordUploadReceivedEvent;

        /// <summary>
        /// This broker topic string has no Event suffix, unlike the others, so subscribers must use
        /// this exact topic string.
        /// </summary>
        [SimpleEventBroker.Publishes("InspectionFormReceived", typeof(EventHandler<InspectionFormRecievedArgs>))]
        public event EventHandler<InspectionFormRecievedArgs> InspectionFormReceivedEvent;

        [SimpleEventBroker.Publishes("AssetLifeCycleReceivedEvent", typeof(EventHandler<LastInspectionFormRecievedArgs>))]
        public event EventHandler<LastInspectionFormRecievedArgs> AssetLifeCycleReceivedEvent;

        [SimpleEventBroker.Publishes("ReviewLifeCycleReceivedEvent", typeof(EventHandler<ReviewLifeCycleRecievedArgs>))]
        public event EventHandler<ReviewLifeCycleRecievedArgs> ReviewLifeCycleReceivedEvent;
       
        // End Events

        // Event Subscriptions

        [SimpleEventBroker.SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            // A null argument is ignored, and so is any command not listed below.
            if (e != null)
            {
                // The checks are independent rather than chained with else-if, but a message
                // carries one Command, so at most one handler runs.
                if (e.Command == Commands.CT_DVIR_GET_ASSET)
                {
                    PublishInspectionFormReceivedEvent(e.ResponseBody);
                }

                if (e.Command == Commands.CT_DVIR_POST_ASSET_LIFECYCLE)
                {
                    PublishAssetLifeCycleReceivedEvent(e.ResponseBody);
                }

                if (e.Command == Commands.CT_DVIR_POST_INSPECTION_RECORD)
                {
                    PublishInspectionRecordUploadRecievedEvent(e.ResponseBody);
                }

                if (e.Command == Commands.CT_DVIR_POST_UNSAFE_INSPECTION_RECORD)
                {
                    PublishUnsafeInspectionRecordUploadRecievedEvent(e.ResponseBody);
                }

                if (e.Command == Commands.CT_DVIR_POST_ASSET_REVIEW_LIFECYCLE)
                {
                    PublishReviewLifeCycleReceivedEvent(e.ResponseBody);
                }
                // Alternate driver login and logout replies are read with Newtonsoft JSON, while
                // most other replies go through Serializer.
                if (e.Command == Commands.CT_DVSC_ALT_DRIVER_LOGIN)
                {
                    PublishAlternateLoginResponse(e.ResponseBody);
                }

                if (e.Command == Commands.CT_DVSC_ALT_DRIVER_LOGOUT)
                {
                    PublishAlternateLogoutResponse(e.ResponseBody);
                }
            }
        }

        /// <summary>
        /// Turns an alternate-driver login reply into one AlternateLoginSuccessful event. There are
        /// three outcomes: a non-empty Error passes the server's text as ErrorDescription, a reply
        /// without an error passes its DvscResponse, and an empty body, a failed parse or any other
        /// exception passes the fixed key Dvsc_LoginFailed.
        /// </summary>
        private void PublishAlternateLoginResponse(string responseBody)
        {
            try
            {
                // Throwing here sends empty bodies into the catch, so they still produce a failure
                // event.
                if (string.IsNullOrEmpty(responseBody))
                {
                    throw new Exception("No Response : AltDriverAuthenticationResponse");
                }

                var altDriverAuthenticationResponse =
                    JsonConvert.DeserializeObject<AltDriverAuthenticationResponse>(responseBody);

                if (altDriverAuthenticationResponse == null)
                {
                    throw new Exception("Error De-serializing Login response AltDriverAuthenticationResponse");
                }

                AltResponse altResponse = altDriverAuthenticationResponse.DvscResponse;
                string error = altDriverAuthenticationResponse.Error;
                Logger.Information("Publishing Dvsc login response event");

                // Only a non-empty Error marks failure; a null or empty Error is treated as
                // success even when DvscResponse is null.
                if (!string.IsNullOrEmpty(error))
                {
                    // This branch reads altResponse.Res, so it relies on DvscResponse being
                    // present alongside the error. If it is null, control reaches the catch and
                    // the fixed failure key replaces the server's description.
                    Logger.Information("Error Code: "+ altResponse.Res.ToString() + "\tError Description: "+ error);
                    EventUtil.PublishEvent(this, AlternateLoginSuccessful,
                        new AltDriverAuthenticationReceivedEventArgs() { ErrorDescription = error });
                }
                else
                {
                    EventUtil.PublishEvent(this, AlternateLoginSuccessful,
                        new AltDriverAuthenticationReceivedEventArgs() { DvscResponse = altResponse });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Request processing of Dvsc Login response exception");
                EventUtil.PublishEvent(this, AlternateLoginSuccessful,
                    new AltDriverAuthenticationReceivedEventArgs() { ErrorDescription = "Dvsc_LoginFailed" });
            }
        }

        /// <summary>
        /// Follows the same steps as the regular upload handler below and differs only in its log
        /// text. Both raise InspectionRecordUploadReceivedEvent, so listeners cannot tell the two
        /// kinds of upload apart by the event.
        /// </summary>
        private void PublishUnsafeInspectionRecordUploadRecievedEvent(string responseBody)
        {
            InspectionRecordUploadResponse ack = null;
            try
            {
                Logger.Information("Request unsafe inspection record upload response arrived");

                if (String.IsNullOrEmpty(responseBody))
                {
                    throw new DvscNoResponseException("InspectionRecordUploadResponse");
                }

                // In demo mode the body is replaced before deserialization; outside demo mode it
                // passes through unchanged.
                responseBody = GetDemoUploadResponse(responseBody);

                // A null result is turned into an exception so that the catch publishes the
                // failure event.
                ack = Serializer.Deserialize<InspectionRecordUploadResponse>(responseBody, null);
                if (ack == null)
                {
                    throw new DvscSerializationException("InspectionRecordUploadResponse");
                }

                Logger.Information("Publishing unsafe inspection record uploaded successful event");
                EventUtil.PublishEvent(this, InspectionRecordUploadReceivedEvent, new InspectionRecordUploadAckArgs { InspectionRecord = ack.InspectionRecordReponse});

            }
            catch (Exception e)
            {
                Logger.Error(e, "Request processing exception");

                // The empty argument, with InspectionRecord unset, is the failure signal.
                EventUtil.PublishEvent(this, InspectionRecordUploadReceivedEvent, new InspectionRecordUploadAckArgs());
            }
        }

        /// <summary>
        /// Handles the reply to a normal record upload. It rejects an empty body, applies the demo
        /// substitution, deserializes the reply and publishes the per-form acknowledgements held in
        /// InspectionRecordReponse.
        /// </summary>
        private void PublishInspectionRecordUploadRecievedEvent(string responseBody)
        {
            InspectionRecordUploadResponse ack = null;
            try
            {
                Logger.Information("Request inspection record upload response arrived");

                if (String.IsNullOrEmpty(responseBody))
                {
                    throw new DvscNoResponseException("InspectionRecordUploadResponse");
                }

                responseBody = GetDemoUploadResponse(responseBody);

                ack = Serializer.Deserialize<InspectionRecordUploadResponse>(responseBody, null);
                if (ack == null)
                {
                    throw new DvscSerializationException("InspectionRecordUploadResponse");
                }

                Logger.Information("Publishing inspection record uploaded successful event");
                EventUtil.PublishEvent(this, InspectionRecordUploadReceivedEvent, new InspectionRecordUploadAckArgs {InspectionRecord = ack.InspectionRecordReponse });
            }
            catch (Exception e)
            {
                Logger.Error(e, "Request processing exception");

                EventUtil.PublishEvent(this, InspectionRecordUploadReceivedEvent, new InspectionRecordUploadAckArgs());
            } 
        }

        /// <summary>
        /// In demo mode the body is read as the upload request itself, and an acknowledgement is
        /// built from it with one entry per form. Each entry pairs the request's InspectionRecordID
        /// with that form's AssetId as its FormID. For example, a request with record ID R1 and
        /// forms for assets A and B becomes a response listing (R1, A) and (R1, B). The result is
        /// serialized again, so the caller's normal deserialization path does not change.
        /// </summary>
        private string GetDemoUploadResponse(string responseBody)
        {
            // If in demo mode override the response body because demo will not response with the correct id's.
            if (Config.IsDemoMode)
            {
                List<InspectionRecordReponse> listReponse = new List<InspectionRecordReponse>();
                var request = Serializer.Deserialize<InspectionRecordUploadRequest>(responseBody, null);

                // Assumes the body carries ListInspectionForms and its list; a null here throws
                // into the caller's catch, which publishes a failure.
                foreach (var form in request.ListInspectionForms.InspectionForms)
                {
                    var rsp = new InspectionRecordReponse() { InspectionRecordID = request.InspectionRecordID, FormID = form.AssetId};
                    listReponse.Add(rsp);
                }

                var response = new InspectionRecordUploadResponse() { InspectionRecordReponse = listReponse };
                
                responseBody = Serializer.Serialize(response);
            }

            return responseBody;
        }

        /// <summary>
        /// Handles the last-inspection (asset life cycle) reply. An AssetError takes precedence and
        /// is published as a description only. Otherwise the record must carry an InspectionForm;
        /// it is stored as the last inspection and then published. Any failure publishes empty
        /// arguments.
        /// </summary>
        private void PublishAssetLifeCycleReceivedEvent(string responseBody)
        {
            LastInspectionRecordResponse lifeCycleResponse = null;
            try
            {
                Logger.Information("Request asset life cycle asset response arrived");

                if (String.IsNullOrEmpty(responseBody))
                {
                    throw new DvscNoResponseException("LastInspectionRecordResponse");
                }


                lifeCycleResponse = Serializer.Deserialize<LastInspectionRecordResponse>(responseBody, null);
                if (lifeCycleResponse == null)
                {
                    throw new DvscSerializationException("LastInspectionRecordResponse");
                }

                // Read before the error check but used only in the success branch.
                var inspectionRecord = lifeCycleResponse?.InspectionRecord;

                if (lifeCycleResponse.AssetError != null)
                {
                    Logger.Information("Publishing asset life cycle received event");
                    Logger.Information("Error code: "+lifeCycleResponse?.AssetError?.ErrorID+", Description: "+ lifeCycleResponse?.AssetError?.ErrorDescription);
                    EventUtil.PublishEvent(this, AssetLifeCycleReceivedEvent, 
                        new LastInspectionFormRecievedArgs() 
                        { AssetErrorDescription = lifeCycleResponse?.AssetError?.ErrorDescription });
                }
                else
                {
                    // A missing record or form is treated like a parse failure: the whole response
                    // is logged, and the throw sends control to the catch.
                    if (inspectionRecord == null || inspectionRecord?.InspectionForm == null)
                    {
                        Logger.Error("PublishAssetLifeCycleReceivedEvent: Error serializing inspection record. " + Serializer.Serialize(lifeCycleResponse));
                        throw new Exception("Error serializing inspection record.");
                    }
                    Logger.Information("Publishing asset life cycle received event");

                    // The record is saved, together with the current VehicleSafetyCheckState,
                    // before the event is raised, so listeners that query InspectionService find
                    // it already stored.
                    InspectionService.SaveLastInspectionRecordFromCurrentInspectionType(inspectionRecord, InspectionService.VehicleSafetyCheckState);
                    EventUtil.PublishEvent(this, AssetLifeCycleReceivedEvent, 
                        new LastInspectionFormRecievedArgs() { InspectionRecord = inspectionRecord });
                }
            }
            catch (Exception e)
            {
                // Every failure in this handler, including errors thrown by the save, ends here
                // with arguments that carry neither a record nor an error description.
                Logger.Error(e, "Request processing exception");

                EventUtil.PublishEvent(this, AssetLifeCycleReceivedEvent, new LastInspectionFormRecievedArgs());
            } 
        }

        /// <summary>
        /// Handles the review life cycle reply, which is deserialized with Newtonsoft JSON. Unlike
        /// the login handlers, any non-null Error counts as failure, even an empty string. On
        /// success the reviewable record replaces any stored review record for the same AssetKey
        /// and is then published. Failures publish either the server's text or Common_AssetError.
        /// </summary>
        private void PublishReviewLifeCycleReceivedEvent(string responseBody)
        {
            ReviewInspectionRecordResponse lifeCycleResponse = null;
            try
            {
                Logger.Information("Request asset review life cycle - review response arrived");

                if (String.IsNullOrEmpty(responseBody))
                {
                    throw new DvscNoResponseException("ReviewInspectionRecordResponse");
                }
                lifeCycleResponse =
                    JsonConvert.DeserializeObject<ReviewInspectionRecordResponse>(responseBody);

                if (lifeCycleResponse == null)
                {
                    throw new DvscSerializationException("ReviewInspectionRecordResponse");
                }

                var record = lifeCycleResponse.ReviewableRecord;
                string error = lifeCycleResponse?.Error;

                if (error != null)
                {
                    Logger.Information("Publishing asset review life cycle received event");
                    Logger.Information("Description: " + error);
                    EventUtil.PublishEvent(this, ReviewLifeCycleReceivedEvent,
                        new ReviewLifeCycleRecievedArgs() { AssetErrorDescription = error });
                }
                else
                {
                    // Both the record and its ReviewablePoints are required; otherwise the
                    // response is logged and handled as a failure.
                    if (record == null || record.ReviewablePoints == null)
                    {
                        Logger.Error("PublishReviewLifeCycleReceivedEvent: Error serializing reviewable points. " + Serializer.Serialize(lifeCycleResponse));
                        throw new Exception("Error serializing reviewable points.");
                    }
                    Logger.Information("Publishing asset review life cycle received event");

                    // The stored review record for this asset key is deleted first, so the newly
                    // saved record takes its place.
                    if (InspectionService.IsReviewRecordAvailableForAsset(record.AssetKey))
                    {
                        InspectionService.DeleteCompleteReviewRecordByAssetKey(record.AssetKey);
                    }

                    InspectionService.SaveReviewInspectionRecord(record);
                    EventUtil.PublishEvent(this, ReviewLifeCycleReceivedEvent,
                        new ReviewLifeCycleRecievedArgs() { ReviewInspectionRecord = record });
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Request processing exception");

                EventUtil.PublishEvent(this, ReviewLifeCycleReceivedEvent,
                    new ReviewLifeCycleRecievedArgs() { AssetErrorDescription = "Common_AssetError" });
            }
        }

        /// <summary>
        /// Handles the asset template reply. It is async void, so OnMessage returns before the
        /// template deletions below finish, and exceptions in the method are handled only by its
        /// own catch.
        /// </summary>
        private async void PublishInspectionFormReceivedEvent(string responseBody)
        {
            InspectionFormResponse inspection;
            try
            {
                Logger.Information("Request inspection asset response arrived");

                if (String.IsNullOrEmpty(responseBody))
                {
                    throw new DvscNoResponseException("InspectionFormResponse");
                }


                inspection = Serializer.Deserialize<InspectionFormResponse>(responseBody, null);
                if (inspection == null)
                {
                    throw new DvscSerializationException("InspectionFormResponse");
                }

                // The null-conditional chain gives null for a missing response or form list, so
                // the case reaches the validation branch instead of throwing.
                var forms = inspection?.InspectionResponse?.ListInspectionForms?.InspectionForms;

                if (inspection.AssetError != null)
                {
                    Logger.Information("Publishing inspection form received event");
                    Logger.Information("Error code: "+inspection.AssetError.ErrorID+ ", Description: "+ inspection.AssetError.ErrorDescription);
                    EventUtil.PublishEvent(this, InspectionFormReceivedEvent, 
                        new InspectionFormRecievedArgs() { AssetErrorDescription = inspection.AssetError.ErrorDescription });
                }
                else if (forms == null || forms.Count == 0 || forms.Any(form => form.AssetId == null || form.ListZones?.Zones == null))
                {
                    // Reached when there is no AssetError but the form list is null or empty, or
                    // any form lacks an AssetId or zones. Every returned form is checked before
                    // the list is cut to one below.
                    Logger.Error("PublishInspectionFormReceivedEvent: Error serializing inspection forms. " + Serializer.Serialize(inspection));
                    throw new Exception("Error serializing inspection forms.");
                }
                else
                {
                    // Stored templates are deleted for every returned form's AssetKey, including
                    // forms that the following restriction drops.
                    foreach (var inspectionForm in forms)
                    {
                        await InspectionService.DeleteTemplateInspectionFormForAsset(inspectionForm.AssetKey);            
                    }

                    // Restrict number of forms to 1.
                    if (forms.Count > 1)
                    {
                        // For example, with three returned forms, the templates of all three
                        // assets are deleted, but only the first form is kept, saved and
                        // published.
                        forms = new List<InspectionForm>() { forms.First() };     
                    }

                    // The order is: set the active template state, save, set the hook and drop
                    // flags and config values, then raise the events. Listeners therefore get the
                    // event only after everything is stored.
                    AssetStateService.SetActiveTemplateState(forms);
                    
                    InspectionService.SaveInspectionForms(forms);

                    // Extract the InspectionProperties
                    InspectionService.IsInspectionForHookMandatory = ConfigurationParser.ParseBool(inspection.InspectionForHook, true);
                    // The hook and drop flags come from string fields on the response root, not
                    // from the form.
                    InspectionService.IsInspectionForDropMandatory = ConfigurationParser.ParseBool(inspection.InspectionForDrop, true);
                    // Config values come from the first form, which after the restriction is the
                    // only form.
                    InspectionProperties inspectionProperties = forms.First().InspectionProperties;
                    InspectionService.SetConfigValues(inspectionProperties);

                    Logger.Information("Publishing inspection form received event");
                    // After the restriction this loop raises exactly one event.
                    foreach (var form in forms)
                    {
                        EventUtil.PublishEvent(this, InspectionFormReceivedEvent, 
                            new InspectionFormRecievedArgs() { InspectionForm = form, AssetId = form.AssetId, AssetKey = form.AssetKey });
                    }
                }
            }
            catch (Exception e)
            {
                // Logs only the exception's message; listeners receive the key Common_AssetError.
                Logger.Error("PublishInspectionFormReceivedEvent: Error Publishing inspection form received event. "+e.Message);
                EventUtil.PublishEvent(this, InspectionFormReceivedEvent, 
                    new InspectionFormRecievedArgs() { AssetErrorDescription = "Common_AssetError" });
            } 
        }

        /// <summary>
        /// Works like the login handler but for logout replies: it raises AlternateLogoutSuccessful
        /// and uses Dvsc_LogoutFailed as the fallback key.
        /// </summary>
        private void PublishAlternateLogoutResponse(string responseBody)
        {
            try
            {
                if (string.IsNullOrEmpty(responseBody))
                {
                    throw new Exception("No Response : AltDriverAuthenticationResponse");
                }

                var altDriverAuthenticationResponse =
                    JsonConvert.DeserializeObject<AltDriverAuthenticationResponse>(responseBody);

                if (altDriverAuthenticationResponse == null)
                {
                    throw new Exception("Error De-serializing Logout response AltDriverAuthenticationResponse");
                }

                AltResponse altResponse = altDriverAuthenticationResponse.DvscResponse;
                string error = altDriverAuthenticationResponse.Error;
                Logger.Information("Publishing Dvsc logout response event");

                if (!string.IsNullOrEmpty(error))
                {
                    Logger.Information("Error Code: "+altResponse.Res.ToString()+ "\tError Description: "+error);
                    EventUtil.PublishEvent(this, AlternateLogoutSuccessful,
                        new AltDriverAuthenticationReceivedEventArgs { ErrorDescription = error });
                }
                else
                {
                    EventUtil.PublishEvent(this, AlternateLogoutSuccessful,
                        new AltDriverAuthenticationReceivedEventArgs() { DvscResponse = altResponse });
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Request processing of Dvsc Logout response exception");
                EventUtil.PublishEvent(this, AlternateLogoutSuccessful,
                    new AltDriverAuthenticationReceivedEventArgs() { ErrorDescription = "Dvsc_LogoutFailed" });
            }
        }

        /// <summary>
        /// Requests the asset's inspection template, whose reply later reaches OnMessage as
        /// CT_DVIR_GET_ASSET. Cancellation before the call throws, while cancellation noticed after
        /// the request is built skips the send without an exception.
        /// </summary>
        public async Task GetAsset(string assetKey, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            Logger.Information("Requesting asset");

            var builder = new InspectionFormRequestBuilder(Container);
            InspectionFormRequest req = builder.BuildAssetRequest(Commands.CT_DVIR_GET_ASSET, assetKey);
            if (!cancellationToken.IsCancellationRequested)
            {
                await RestfulComm.SendMessage(req, cancellationToken);
            }
        }

        /// <summary>
        /// Requests the asset's last inspection record; the reply is handled by
        /// PublishAssetLifeCycleReceivedEvent.
        /// </summary>
        public async Task GetAssetLifeCycle(string assetKey, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            Logger.Information("Requesting asset life cycle");

            var builder = new InspectionFormRequestBuilder(Container);
            InspectionFormRequest req = builder.BuildAssetLifeCycleRequest(Commands.CT_DVIR_POST_ASSET_LIFECYCLE, assetKey);

            if (!cancellationToken.IsCancellationRequested)
            {
                // We have to clear the old inspection record as we are checking for a unsent inspection record
                // if the inspection record is there, then it won't send the next time the user tries to inspect.
                // This happens because the inspection would never actually come back from the API
                await InspectionService.DeleteAssetLifeCycle(assetKey);

                // The stored life cycle is removed before the send, so it is gone even if the send
                // then fails or is cancelled.
                await RestfulComm.SendMessage(req, cancellationToken);
            }
        }

        /// <summary>
        /// Uses the same life cycle builder method but with the review command. It also clears the
        /// stored asset life cycle before sending. The reply is handled by
        /// PublishReviewLifeCycleReceivedEvent.
        /// </summary>
        public async Task GetAssetReviewLifeCycle(string assetKey, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            Logger.Information("Requesting asset review life cycle");

            var builder = new InspectionFormRequestBuilder(Container);
            InspectionFormRequest req = builder.BuildAssetLifeCycleRequest(Commands.CT_DVIR_POST_ASSET_REVIEW_LIFECYCLE, assetKey);

            if (!cancellationToken.IsCancellationRequested)
            {
                // We have to clear the old inspection record as we are checking for a unsent inspection record
                // if the inspection record is there, then it won't send the next time the user tries to inspect.
                // This happens because the inspection would never actually come back from the API
                await InspectionService.DeleteAssetLifeCycle(assetKey);

                await RestfulComm.SendMessage(req, cancellationToken);
            }
        }

        /// <summary>
        /// Runs on a background task and returns at once. Each call handles at most one completed
        /// record, so several stored records need several calls. The steps run in order: load the
        /// record and its signature, send it, queue its media, then delete it locally. The task is
        /// not awaited, so its exceptions do not reach the caller.
        /// </summary>
        public void SendCompletedInspectionRecords()
        {
            Task.Factory.StartNew(() =>
            {
                var record = InspectionService.GetSingleCompleteInspectionRecord();
                if (record != null)
                {
                    // Populate record
                    InspectionService.GetInspectionRecordAndSignature(record);
                    // Send record
                    SendInspectionRecord(record, Commands.CT_DVIR_POST_INSPECTION_RECORD);
                    // Upload media
                    UploadMediaOfRecord(record);
                    // Remove the record and children from the database to prevent double-sending.
                    InspectionService.DeleteInspectionRecordAndChildren(record.Id);
                }
            }).ConfigureAwait(true);

        }

        /// <summary>
        /// Builds the reviewed-record upload, logs it as JSON and sends it without a cancellation
        /// token. OnMessage has no branch for this command, so no reply event follows.
        /// </summary>
        public void SendCompleteReviewRecord(ReviewableRecord record)
        {
            Logger.Information("Sending review inspection record");

            var builder = new ReviewRecordRequestBuilder(Container);
            ReviewRecordUploadRequest msg = builder.BuildReviewRecordUploadRequest(Commands.CT_DVIR_POST_ASSET_REVIEWED_RCD, record);

            string infoMsg = JsonConvert.SerializeObject(msg);
            Logger.Information("Review record complete: " + infoMsg);

            RestfulComm.SendMessage(msg);
        }

        /// <summary>
        /// Used by both the normal and the unsafe path; the command only changes the log text here
        /// and is passed on to the builder.
        /// </summary>
        private void SendInspectionRecord(InspectionRecord inspectionRecord, Commands command)
        {
            if (command == Commands.CT_DVIR_POST_UNSAFE_INSPECTION_RECORD)
            {
                Logger.Information("Sending unsafe inspection record");
            }
            else
            {
                Logger.Information("Sending inspection record");
            }

            var builder = new InspectionRecordRequestBuilder(Container);
            InspectionRecordUploadRequest msg = builder.BuildInspectionRecordUploadRequest(command, inspectionRecord);

            // The whole request is serialized just for logging, so the log holds the full record
            // body.
            string infoMsg = Serializer.Serialize(msg);
            Logger.Information("Inspection inspectionRecord complete: " + infoMsg);

            RestfulComm.SendMessage(msg);
        }

        /// <summary>
        /// Reports one asset as unsafe ahead of the rest of the current inspection. The asset's
        /// stored template and life cycle are cleared, and the form is marked inactive and stripped
        /// of its transition flag and properties. It is then wrapped in a new unsafe record built
        /// from the current one and sent on its own. Finally the form is detached from the current
        /// record and the optional callback refreshes the asset list.
        /// </summary>
        public async Task SendUnsafeAsset(InspectionForm form, Action RefreshAssetList = null)
        {
            await InspectionService.DeleteTemplateInspectionFormForAsset(form.AssetKey);
            await InspectionService.DeleteAssetLifeCycle(form.AssetKey);

            // 1. Join the forms
            var currentRecord = await InspectionService.GetCurrentInspectionRecordAndForms();
            // Loads the signature onto the current record before the unsafe record is built from
            // it.
            currentRecord = InspectionService.GetInspectionRecordAndSignature(currentRecord);
            form = AssetStateService.SetInspectionFormActiveAssetState(form, false);

            form.IsInTransition = false;
            form.InspectionProperties = null;

            // The inactive, stripped form is stored before the unsafe record is built.
            DatabaseService.Update(form);

            var completedForms = new List<InspectionForm>();
            completedForms.Add(form);

            // 2. Build a valid inspection request (clears state, inspection forms, and sets unsafe state)
            InspectionRecord inspectionRecord = new InspectionRecordBuilder(Container).BuildUnsafeInspectionRecord(currentRecord, completedForms);

            // Points the signature's owner at the new unsafe record's Id, so the stored signature
            // belongs to that record.
            inspectionRecord.UserSignature.OwnerId = inspectionRecord.Id;

            DatabaseService.Update(inspectionRecord.UserSignature);

            // 3. Delete the current inspection record
            if (currentRecord?.ListInspectionForms?.InspectionForms?.Count == 1)
            {
                DatabaseService.Delete(currentRecord);
            }

            // 4. Send the unsafe record
            SendInspectionRecord(inspectionRecord, Commands.CT_DVIR_POST_UNSAFE_INSPECTION_RECORD);

            // 5. Upload media
            UploadMediaOfRecord(inspectionRecord);

            // 6. Check if there is any more asset forms in the current inspection record, if not, delete the inspection record as we no longer need it.
            var record = InspectionService.GetCurrentInspectionRecord(); // Get the record again, as it's been updated.
            // If no current record remains after the steps above, the detach step is skipped.
            if (record != null)
            {
                foreach (var f in completedForms)
                {
                    // A form is removed only when its ParentId equals the record's Id, so a form
                    // that belongs to another record is left alone.
                    if (string.Equals(f.ParentId, record.Id))
                    {
                        // Remove any child form from record
                        await InspectionService.DeleteInspectionFormAndChildren(f);
                    }
                }
            }

            // We need to refresh the asset list
            RefreshAssetList?.Invoke();
        }

        /// <summary>
        /// Queues the record's scaled signature at default priority, then every defect image of
        /// every inspection point. Only the innermost access is null-guarded. UserSignature,
        /// ListInspectionForms, each form's ListZones and Zones, and each zone's
        /// ListInspectionPoints and InspectionPoints must all be non-null.
        /// </summary>
        private void UploadMediaOfRecord(InspectionRecord record)
        {
            // Upload the signature
            ImageServerMedia imageServerMedia = new ImageServerMedia(SignatureScalingUtil.ScaleSignatureImage(record.UserSignature.Content), null);
            imageServerMedia.Priority = UploadQueueItemPriority.Default;
            UploadMediaService.UploadMedia(imageServerMedia);

            // Upload the media
            record.ListInspectionForms.InspectionForms.ForEach(form =>
            {
                form.ListZones.Zones.ForEach(z =>
                {
                    z.ListInspectionPoints.InspectionPoints.ForEach(ip =>
                    {
                        // A null point or a null image list passes null to UploadMedias.
                        UploadMediaService.UploadMedias(ip?.DefectImages?.DefectImages);
                    });
                });
            });
        }
    }
}
