/*
 * Simulates a communicator for demo mode by answering requests with stored XML replies instead of
 * a live connection. SendMessage serializes and logs a request, then hands it to
 * PublishDemoResponse, which subclasses override to choose a reply. PublishDemoData loads the
 * reply file for the configured driver id, either from the device file system or, when DemoWebPath
 * is set, over HTTPS. Replies go out as MessageEventArgs through EventUtil on
 * MessageReceivedEvent. When no driver or file content is available, BuildErrorResponse may supply
 * a reply instead. The HttpClient and the host-logging flag are static, so all instances and
 * subclasses share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Demo.Services;
using Unity;

namespace Ralbebex.Mobile.Communication.Demo.Services
{
	public abstract class DemoBaseCommunicator
	{
		protected const string DEMO_ORG_ID = "01010101";
		protected const string DEMO_ORG_NAME = "DEMO ORG";
		protected const string DEMO_GROUP_ID = "1010101";
		protected const string DEMO_GROUP_NAME = "DEMO GROUP";
		protected const string DEMO_DRIVER_NAME = "DEMO DRIVER";
        private const string GROUP_NAME = "name";

		/// <summary>
		/// Created on the first web request by GetHttpClient and then reused, so the handler and
		/// timeout chosen on that first call hold for every later download.
		/// </summary>
		private static System.Net.Http.HttpClient _httpClient;

		/// <summary>
		/// Static, so the host is logged once per process rather than once per instance.
		/// </summary>
		private static bool showHost = true;

		protected abstract string DemoLogName { get; }

		[Dependency] public IUnityContainer Container { get; set; }
		[Dependency] public IConfiguration Config { get; set; }
		[Dependency] public IDemoService DemoService { get; set; }
		[Dependency] public IMLFileSystemService FileSystemService { get; set; }
		[Dependency] public ILoggerService Logger { get; set; }
		[Dependency] public IEventUtil EventUtil { get; set; }

		[Publishes("CommMessageReceived")]
		public event EventHandler<MessageEventArgs> MessageReceivedEvent;

		/// <summary>
		/// The base version publishes nothing, so a subclass that does not override it never raises
		/// MessageReceivedEvent from SendMessage. The serialized body is passed so an override can
		/// report it as the request text.
		/// </summary>
		protected virtual async System.Threading.Tasks.Task PublishDemoResponse<TReq>(TReq request, string body) where TReq : IRequest
		{
			await System.Threading.Tasks.Task.CompletedTask;
		}

		public virtual async System.Threading.Tasks.Task SendMessage<TReq>(TReq request, bool forceQueue = false) where TReq : IRequest
		{
		    // Any exception from serialization, logging or the override is logged and swallowed,
		    // so callers never see a send fail.
		    try
		    {
                // The runtime type of the request is passed rather than TReq, so the body follows
                // the actual request object.
                var postedData = WGlnCommHelper.SerializeBody(request.GetType(), request);

                LogInfo("SendMessage");
                Logger.Information(postedData);

                await PublishDemoResponse(request, postedData);
		    }
		    catch (Exception ex)
		    {
                LogError(ex, "SendMessage failed");
            }
        }

        protected void PublishEvent(Commands cmd, string reqBody, string respBody)
        {
            LogInfo($"publish demo response for {cmd} (type={(int)cmd})");
            PublishEvent(new MessageEventArgs(cmd, reqBody, respBody));
        }

        protected void PublishEvent(MessageEventArgs eventArgs)
        {
            EventUtil.PublishEvent(this, MessageReceivedEvent, eventArgs);
        }

        /// <summary>
        /// Loads the demo reply file for the configured driver and publishes it for cmd. A missing
        /// driver id or an empty result falls through to the shared error path below.
        /// </summary>
        protected async System.Threading.Tasks.Task PublishDemoData(Commands cmd, string requestBody, string demoFilename)
        {
            string errMsg = null;
            var demoDriverId = Config.DeviceInfo.DriverId;
            if (!String.IsNullOrEmpty(demoDriverId))
            {
                var resp = await GetDemoData(demoDriverId, demoFilename);
                // A null result also lands here, which covers both a missing local file and a
                // failed web download, since GetDemoDataFromWeb returns null on any exception.
                if (!String.IsNullOrEmpty(resp))
                {
                    // change RouteExists to true
                    if (cmd == Commands.Routing_ReportRoute)
                    {
                        resp = CleanupRouteResp(resp);
                    }
                    PublishEvent(cmd, requestBody, resp);
                }
                else
                {
                    errMsg = $"Unable to load demo file {demoFilename}";
                }
            }
            else
            {
                errMsg = "Demo driver not defined";
            }

            if (errMsg != null)
            {
                LogError($"{errMsg} for '{cmd}'");
                // BuildErrorResponse returns null unless a subclass overrides it, and then no
                // event is published, so the requester gets no reply at all.
                var respXml = BuildErrorResponse(cmd, demoFilename);
                if (respXml != null)
                {
                    PublishEvent(cmd, requestBody, respXml);
                }
            }
        }

        private string CleanupRouteResp(string resp)
        {
            // The replacement is applied only when the reply contains "<MLRoute ". It matches only
            // the exact text RouteExists = "false" with spaces around the equals sign, and any
            // other spelling is left unchanged.
            if (resp.Contains("<MLRoute "))
            {
                return resp.Replace("RouteExists = \"false\"", "RouteExists = \"true\"");
            }
            return resp;
        }

        private async System.Threading.Tasks.Task<string> GetDemoData(string demoDriverId, string demoFilename)
        {
            string demoData;

            // An empty DemoWebPath selects the local files, and any other value selects the web
            // source. DemoService makes the same choice when it lists files.
            if (String.IsNullOrEmpty(Config.DeviceInfo.DemoWebPath))
            {
                demoData = await GetDemoDataFromFile(demoDriverId, demoFilename);
            }
            else
            {
                demoData = await GetDemoDataFromWeb(demoDriverId, demoFilename);
            }

            return demoData;
        }

        private System.Threading.Tasks.Task<string> GetDemoDataFromFile(string demoDriverId, string demoFilename)
        {
            // The file read is synchronous. It is wrapped in an already completed task so both
            // sources share the same awaitable signature.
            var xml = FileSystemService.ReadDemoFile(demoDriverId, demoFilename);

            var tcs = new System.Threading.Tasks.TaskCompletionSource<string>();
            tcs.SetResult(xml);

            return tcs.Task;
        }

        private async System.Threading.Tasks.Task<string> GetDemoDataFromWeb(string demoDriverId, string demoFilename)
        {
            // For example, DemoWebPath "v2", driver "123" and file "route.xml" give
            // "MLXDemo/v2/123/route.xml". Replacing "//" collapses a doubled separator, such as
            // one from a DemoWebPath ending in a slash. An empty file name leaves a trailing "/",
            // which requests the driver's folder itself.
            var relPath = "MLXDemo" + "/" + Config.DeviceInfo.DemoWebPath + "/" + demoDriverId + "/" + demoFilename;

            var builder = new UriBuilder
            {
                Scheme = "https",
                Host = "content.example",
                Path = relPath.Replace("//", "/")
            };

            // we only want this logged the first time
            if (showHost)
            {
                showHost = false;
                LogInfo("Demo data host: " + builder.Host);
            }
            LogInfo("Retrieve demo data from web: " + builder.Path);

            try
            {
                // Timeouts, HTTP errors and any other failures become null, which callers treat as
                // missing data.
                return await GetHttpClient().GetStringAsync(builder.Uri);
            }
            catch(Exception ex)
            {
                LogError(ex, "error retrieving data from web: " + builder.Path);
                return null;
            }
        }

        public async System.Threading.Tasks.Task<List<string>> GetDemoFilesFromWeb(string demoDriverId)
        {
            var files = new List<string>();
            // Captures, in the group named by GROUP_NAME, the href target of each anchor ending in
            // ".xml" in the HTML returned for the driver's folder.
            var regex = new System.Text.RegularExpressions.Regex("<a href=\"(?<name>.*\\.xml)\">.*</a>");
            var html = await GetDemoDataFromWeb(demoDriverId, String.Empty);
            // A failed download yields an empty list, not null.
            if (html != null)
            {
                foreach(System.Text.RegularExpressions.Match match in regex.Matches(html))
                {
                    if (match.Success)
                    {
                        var group = match.Groups[GROUP_NAME];
                        files.Add(group.Value);
                    }
                }
            }
            return files;
        }

        protected virtual string BuildErrorResponse(Commands cmd, string demoFilename)
        {
            return null;
        }

        /// <summary>
        /// Modifies the object passed in, setting Type from cmd and always setting Res to the
        /// success code, before serializing it.
        /// </summary>
        protected string SerializeResp<W>(Commands cmd, W resp) where W : IResponse
        {
            resp.Type = CommandsUtil.ToIntString(cmd);
            resp.Res = WirelessResponseCodeUtil.ToIntString(WirelessResponseCodes.Success);
            return Serializer.Serialize(resp);
        }

        protected System.Net.Http.HttpClient GetHttpClient()
        {
            // The client is created lazily, the first time any instance needs it.
            if (_httpClient == null)
            {
                // A registered handler is used if the container has one; otherwise HttpClient uses
                // its default handler.
                System.Net.Http.HttpClientHandler httpClientHandler = Container.ResolveOrNull<System.Net.Http.HttpClientHandler>();
                _httpClient = httpClientHandler != null ? new System.Net.Http.HttpClient(httpClientHandler) : new System.Net.Http.HttpClient();
                // Every demo download, including folder listings, is cut off after 10 seconds.
                _httpClient.Timeout = TimeSpan.FromSeconds(10);
            }

            return _httpClient;
        }

        /// <summary>
        /// Each message is prefixed with the subclass's DemoLogName so entries from different demo
        /// communicators can be told apart.
        /// </summary>
        protected void LogInfo(string msg)
		{
			Logger.Information(DemoLogName + " -- " + msg);
		}

        protected void LogError(string msg)
		{
			Logger.Error(DemoLogName + " -- " + msg);
		}

        protected void LogError(Exception ex, string msg)
		{
			Logger.Error(ex, DemoLogName + " -- " + msg);
		}
	}
}
