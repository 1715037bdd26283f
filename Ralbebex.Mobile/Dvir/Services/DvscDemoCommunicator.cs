/*
 * Fakes the DVSC server for demo mode: after a one-second wait, each request is answered by
 * publishing a response chosen by its command. Alternate login and logout get built-in success
 * responses serialized to JSON, and sent inspection records are echoed back as their own response.
 * Asset requests publish a demo file whose name carries the request's AssetKey. That key is kept
 * in RequestedAssetId so BuildErrorResponse can return an empty review for the same asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Rest.Helpers;
using Ralbebex.Mobile.Communication.Rest.Messages;
using Ralbebex.Mobile.Communication.Rest.Services;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Dvir.Messages;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Persistence.Entities;
using GARVEVEX.Foundation.Core.Utils;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Dvir.Services
{
    /// <summary>
    /// Demo communicator which replays responses for demo mode.  
    /// </summary>
    public class DvscDemoCommunicator : RestDemoCommunicatorBase<MessageQueueEntity>, IDvscCommunicator
    {
        /// <summary>
        /// "{}" is replaced with the request's AssetKey, so asset key 123 gives Review_123.json.
        /// </summary>
        protected const string REVIEW_FILE = "Review_{}.json";

        protected const string ASSET_FILE = "AssetId_{}.xml";

        protected const string ASSET_LIECYCLE_FILE = "Lifecycle_{}.xml";

        protected override string DemoLogName => "RestDemoComm";

        /// <summary>
        /// Holds only the most recent asset request's key; it is null when that request had no
        /// AssetKey entry.
        /// </summary>
        string RequestedAssetId { get; set; }

        /// <summary>
        /// Demo mode has no server channel, so there is no metadata to return.
        /// </summary>
        public SyncResponseServerMetaDataBase MetaData => null;


        private async Task PublishAssetResp<TReq>(TReq request, string body, string filename) where TReq : IRequest
        {
            // Enum.Parse throws ArgumentException if Cmd is not a Commands name.
            var cmd = (Commands)Enum.Parse(typeof(Commands), request.Cmd);

            var vals = request.SerializeToDictionary();
            RequestedAssetId = vals.FirstOrDefault(x => x.Key == "AssetKey").Value;
            // With a null key, string.Replace removes the placeholder, so the review file becomes
            // Review_.json.
            string fname = filename.Replace("{}", RequestedAssetId);
            await PublishDemoData(cmd, body,fname);
        }

        private void PublishSendInspectionRecordResp(Commands cmd, string requestBody)
        {
            // The request body is passed as both request and response, so the demo echoes the
            // record back unchanged.
            PublishEvent(cmd,requestBody, requestBody);
        }

        private async Task PublishAltLoginResponse(Commands cmd, string request)
        {
            // Fixed demo identity; the timestamp is the current UTC time, and the version and mode
            // come from the running application, with the mode written as its integer value.
            var resp = new AltDriverAuthenticationResponse()
            {
                DvscResponse = new AltResponse()
                {
                    Res = WirelessResponseCodes.Success,
                    GroupName = "DEMO GROUP",
                    Name = "DEMO DRIVER",
                    OrgName = "DEMO ORG",
                    TStamp = DateTimeUtil.UtcNowString(),
                    Ver = Config.ApplicationInfo.AppVersion,
                    AppMode = string.Format("{0}",(int) Config.ApplicationInfo.ApplicationMode)
                }
            };
            PublishEvent(cmd, request, JsonConvert.SerializeObject(resp));
        }

        private void PublishAltLogoutResponse(Commands cmd, string request)
        {
            // Only the success code is set; every other field keeps its default.
            var resp = new AltDriverAuthenticationResponse()
            {
                DvscResponse = new AltResponse()
                {
                    Res = WirelessResponseCodes.Success,

                }
            };
            PublishEvent(cmd, request, JsonConvert.SerializeObject(resp));
        }

        /// <summary>
        /// reads the demo data and publishes the response for the given request.
        /// </summary>
        /// <typeparam name="TReq">Type of the request</typeparam> 
        /// <param name="request">Request which generated the event</param>
        /// <param name="body">Body of the request</param>
        /// <returns></returns>
        protected override async Task PublishDemoResponse<TReq>(TReq request, string body)
        {
            // Blocks the calling thread for one second to mimic network latency before any
            // response is published.
            Task.Delay(1000).Wait();
            LogInfo($"publish demo response for {request.Cmd}");
            var cmd = CommandsUtil.Parse(request.Cmd);
            // LogoutAlt_Device and any command not listed here publish nothing.
            switch (cmd)
            {
                case Commands.LoginAlt:
                    await PublishAltLoginResponse(cmd, body);
                    break;
                case Commands.LogoutAlt:
                    PublishAltLogoutResponse(cmd, body);
                    break;
                case Commands.ReviewInspectionRecord:
                    await PublishAssetResp(request, body, REVIEW_FILE);
                    break;
                case Commands.AssetScanAndLock:
                    await PublishAssetResp(request, body, ASSET_FILE);
                    break;
                case Commands.AssetGetLifecycleInspectionInfo:
                    await PublishAssetResp(request, body, ASSET_LIECYCLE_FILE);
                    break;
                case Commands.SendInspectionRecord:
                    PublishSendInspectionRecordResp(cmd,body);
                    break;
                case Commands.LifecycleInspectionRecord:
                    PublishSendInspectionRecordResp(cmd, body);
                    break;
                case Commands.LogoutAlt_Device:
                    break;
            }
        }

        protected override string BuildErrorResponse(Commands cmd, string demoFilename)
        {
            // For a review request, returns an empty reviewable record with report ID "0" for the
            // last requested asset instead of the base error response.
            if (cmd == Commands.ReviewInspectionRecord)
            {
                return JsonConvert.SerializeObject(new ReviewInspectionRecordResponse
                {

                    ReviewableRecord = new ReviewableRecord()
                    {
                        AssetKey = RequestedAssetId,
                        ReportID = "0",
                        ReviewablePoints = new List<ReviewableInspectionPoint>()
                    }
                });

            }
            return base.BuildErrorResponse(cmd, demoFilename);
        }
    }
}
