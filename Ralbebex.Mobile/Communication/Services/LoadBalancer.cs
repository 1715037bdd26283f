/*
 * Maps each command to the server URL it is sent to, a numeric priority, whether it goes through
 * the message queue, and the HTTP method to use. URLs come from four sources: a fixed
 * per-environment handler that an environment variable can redirect, the server metadata held in
 * configuration, the inspection communicator's metadata split into named groups, and the image
 * storage service from the REST settings. Each dependency is resolved from the injected container
 * at the moment it is read, so the container must be set before any lookup runs and later
 * registration changes are picked up on the next call.
 */
using System;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;
using Environment = Ralbebex.Mobile.Core.Enums.Environment;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using GARVEVEX.Foundation.Core;

namespace Ralbebex.Mobile.Communication.Services
{
    /// <summary>
    /// Only command values with an explicit case get a URL or a priority; any other value throws,
    /// while the queue and HTTP method lookups fall back to defaults instead.
    /// </summary>
    public class LoadBalancer : ILoadBalancer
    {
        /// <summary>
        /// These three group names are passed as the second argument to the inspection metadata's
        /// CreateUrl, choosing which service group a service name is looked up in.
        /// </summary>
        private const string DvscConfigurationGroup = "Configuration";
        private const string DvscInspectionReportGroup = "InspectionReport";
        private const string DvscSecurityGroup = "Security";

        /// <summary>
        /// Property injection: Unity fills this when the class is resolved through the container,
        /// and every lookup below depends on it.
        /// </summary>
        [Dependency]
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// No value is cached; each access asks the container again.
        /// </summary>
        private IConfiguration Config => Container.Resolve<IConfiguration>();

        private IDvscCommunicator DvscCommunicator => Container.Resolve<IDvscCommunicator>();

        private IAlternateLoginService DvscLoginService => Container.Resolve<IAlternateLoginService>();

        /// <summary>
        /// ServerData is cast to the concrete metadata type, so a configuration holding another
        /// type fails here; no group is given for these service names.
        /// </summary>
        private string TrackingUrl => ((SyncResponseServerMetaDataBase)Config.ServerData).CreateUrl("Tracking Service", null);

        private string MlwUrl => ((SyncResponseServerMetaDataBase)Config.ServerData).CreateUrl("MLW Service", null);

        private string InspectionReportUrl(string serviceName) => DvscCommunicator.MetaData.CreateUrl(serviceName, DvscInspectionReportGroup);

        private string InspectionConfigurationUrl(string serviceName) => DvscCommunicator.MetaData.CreateUrl(serviceName, DvscConfigurationGroup);

        private string DvscSecurityUrl(string serviceName) => DvscCommunicator.MetaData.CreateUrl(serviceName, DvscSecurityGroup);
         
        /// <summary>
        /// Several differently named commands share one endpoint, so adding a command means adding
        /// a case here or callers get the exception below.
        /// </summary>
        public string GetServerUrlForCommand(Commands command)
        {
            switch (command)
            {
                case Commands.AuthTicket:
                case Commands.Sync:
                case Commands.GetProfile:
                case Commands.DeviceConnect:
                case Commands.VerifyPhoneNumber:
                    // Authentication, sync, profile and device setup go to the environment's
                    // handler page rather than to a named service.
                    return GetEnvironmentUrl();
                case Commands.Login:
                case Commands.RequestRoute:
                case Commands.Poll:
                case Commands.Gps:
                case Commands.Depart:
                case Commands.Enroute:
                case Commands.Arrive:
                case Commands.Complete:
                case Commands.Missed:
                case Commands.Skip:
                case Commands.Begin:
                case Commands.Leave:
                case Commands.Exception:
                case Commands.EndofTrip:
                case Commands.TextMessage:
                case Commands.Logout:
                case Commands.Acknowledgment:
                case Commands.WirelessStop:
                case Commands.Delay:
                case Commands.Reconcile:
                case Commands.MissWithoutAttempt:
                case Commands.UpdateJob:
                case Commands.ManageStop:
                case Commands.Glympse:
                case Commands.MissedDueToReconcile:
                case Commands.Image:
                case Commands.FieldData:
                case Commands.ScanRouteSubmit:
                case Commands.ScanRouteValidate:
                case Commands.ConfirmLoad:
                case Commands.AdHocPayment:
                    // Route, stop activity, messaging and field data all go to the MLW service
                    // URL.
                    return MlwUrl;
                case Commands.AltLogin:
                    return DvscSecurityUrl("Login");
                case Commands.RequestPreviousAssetLifeCycle:
                    return InspectionReportUrl("OrgAssetPrevious");
                case Commands.RequestAssetReviewInspection:
                    return InspectionReportUrl("OrgAssetReview");
                case Commands.RequestMultipleInspectionAsset:
                    return InspectionConfigurationUrl("SubOrg");
                case Commands.RequestInspectionAsset:
                    return InspectionConfigurationUrl("Asset");
                case Commands.SubmitInspection:
                case Commands.SubmitUnsafeInspection:
                    return InspectionReportUrl("SubmitInspection");
                case Commands.SubmitReviewInspection:
                    return InspectionReportUrl("SubmitReviewableAssetStatus");
                case Commands.TrackingGps:
                    return TrackingUrl;
                case Commands.AltLogout:
                    return DvscSecurityUrl("Logout");
                case Commands.UploadImageMedia:
				    // The null-conditional means a missing image storage service yields a null URL
				    // rather than an exception.
				    return Config.RestServices.GetImageStorageService()?.CurrentURL;
                default:
                    // Reached for commands such as UploadImageMedia's neighbours that have no
                    // mapping; callers see the failure at send time.
                    throw new NotImplementedException("Please specify url for this message");
            }
        }
        
		/// <summary>
		/// Only UploadImageMedia has an alternative; it returns whatever the image storage
		/// service's ChangeURL gives, or null if no such service exists, and every other command
		/// gets null.
		/// </summary>
		public string ChangeUrlForCommand(Commands command)
		{
            if (command == Commands.UploadImageMedia)
            { 
			    return Config.RestServices.GetImageStorageService()?.ChangeURL();
            }
			else
			{
				return null;
			}
		}

        /// <summary>
        /// The setting RALBEBEX_ENVIRONMENT_HOST (scheme, host and port, e.g. http://127.0.0.1:8085)
        /// takes the place of the fixed host of each environment; the path stays.
        /// </summary>
        private string GetEnvironmentUrl()
        {
            // Read on each call, so changing the variable takes effect without a restart of this
            // object.
            var host = System.Environment.GetEnvironmentVariable("RALBEBEX_ENVIRONMENT_HOST");
            var url = GetFixedEnvironmentUrl();
            // Example: an override ending in a slash has that slash trimmed, then the fixed URL's
            // path "/Enterprise/LocateService/dochandler.aspx" is appended, so the path never
            // doubles its slash; an unset or empty variable keeps the fixed URL unchanged.
            return string.IsNullOrEmpty(host) ? url : host.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        private string GetFixedEnvironmentUrl()
        {
            // Any environment value not listed, including new enum members, falls through to the
            // test host.
            switch (Config.ApplicationInfo.Environment)
            {
                case Environment.Production:
                    return "https://prod.mobilehost.example/Enterprise/LocateService/dochandler.aspx";
                case Environment.PreProduction:
                    return "https://uat.mobilehost.example/Enterprise/LocateService/dochandler.aspx";
                case Environment.DisasterRecovery:
                    return "https://dr.mobilehost.example/Enterprise/LocateService/dochandler.aspx";
                default:
                    return "https://test.mobilehost.example/Enterprise/LocateService/dochandler.aspx";
            }
        }

        /// <summary>
        /// Values run from 1 for Poll to 20 for DeviceConnect, and many commands share a value;
        /// UploadImageMedia has no case here, so asking for its priority throws.
        /// </summary>
        public int GetPriorityForCommand(Commands command)
        {
            switch (command)
            {
                case Commands.DeviceConnect:
                    return 20;
                case Commands.VerifyPhoneNumber:
                    return 19;
                case Commands.Login:
                case Commands.AltLogin:
                    return 18;
                // Logout pairs share Login's value of 18, placed in a separate case group.
                case Commands.Logout:
                case Commands.AltLogout:
                    return 18;
                case Commands.AuthTicket:
                case Commands.Sync:
                    return 19;
                case Commands.Poll:
                    return 1;
                case Commands.Gps:
                    return 4;
                case Commands.TrackingGps:
                    return 4;
                case Commands.RequestRoute:
                case Commands.GetProfile:
                    return 17;
                case Commands.Acknowledgment:
                    return 16;
                case Commands.EndofTrip:
                    return 7;
                case Commands.Depart:
                    return 15;
                case Commands.Enroute:
                case Commands.Glympse:
                    return 13;
                case Commands.Arrive:
                case Commands.Begin:
                case Commands.Leave:
                case Commands.UpdateJob:
                    return 14;
                case Commands.Missed:
                    return 12;
                // These share Missed's value of 12, as does ManageStop further down.
                case Commands.MissWithoutAttempt:
                case Commands.MissedDueToReconcile:
                    return 12;
                case Commands.Skip:
                    return 10;
                case Commands.Complete:
                case Commands.Reconcile:
                case Commands.ConfirmLoad:
                    return 9;
                case Commands.Exception:
                    return 8;
                case Commands.WirelessStop:
                    return 6;
                case Commands.Image:
                case Commands.FieldData:
                    return 5;
                // TextMessage at 3 sits just above Poll, below Gps and TrackingGps at 4.
                case Commands.TextMessage:
                    return 3;
                case Commands.ManageStop:
                    return 12;
                case Commands.Delay:
                    return 16;
                case Commands.RequestInspectionAsset:
                case Commands.SubmitInspection:
                case Commands.RequestMultipleInspectionAsset:
                case Commands.RequestPreviousAssetLifeCycle:
                case Commands.SubmitUnsafeInspection:
                case Commands.RequestAssetReviewInspection:
                case Commands.SubmitReviewInspection:
                    return 17;
                case Commands.ScanRouteSubmit:
                case Commands.ScanRouteValidate:
                    return 15;
                case Commands.AdHocPayment:
                    return 9;
                default:
                    // The command name is included in the message so the missing case can be
                    // identified from the log.
                    throw new NotImplementedException($"Please specify priority for this message: {command}");
            }
        }

        /// <summary>
        /// Unlike the URL and priority lookups this never throws: the listed login, sync, lookup
        /// and image upload commands return false and every other value, including unmapped ones,
        /// returns true.
        /// </summary>
        public bool QueueMessage(Commands command)
        {
            switch (command)
            {
                case Commands.Login:
                case Commands.RequestRoute:
                case Commands.Logout:
                case Commands.AuthTicket:
                case Commands.Sync:
                case Commands.GetProfile:
                case Commands.DeviceConnect:
                case Commands.VerifyPhoneNumber:
                // ScanRouteSubmit returns false here while ScanRouteValidate, which shares its URL
                // and priority, returns true.
                case Commands.ScanRouteSubmit:
                case Commands.AltLogin:
                case Commands.AltLogout:
                case Commands.RequestInspectionAsset:
                case Commands.RequestMultipleInspectionAsset:
                case Commands.RequestPreviousAssetLifeCycle:
                case Commands.RequestAssetReviewInspection:
                case Commands.UploadImageMedia:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Get the Http method to use for the given command
        /// </summary>
        public System.Net.Http.HttpMethod GetHttpRequestMethod(Commands command)
        {
			// Only the submit commands are fixed to POST; the two alternate session commands
			// depend on the login service, and everything else gets GET.
			switch (command)
            {
				case Commands.SubmitInspection:
				case Commands.SubmitUnsafeInspection:
                case Commands.SubmitReviewInspection:
					return System.Net.Http.HttpMethod.Post;

				case Commands.AltLogin:
					// IsLoginEnabled is read on every call, so the method can differ between two
					// sends of the same command if the setting changes.
					return (DvscLoginService.IsLoginEnabled ? System.Net.Http.HttpMethod.Post : System.Net.Http.HttpMethod.Get);

				case Commands.RequestInspectionAsset:
                case Commands.RequestAssetReviewInspection:
					return System.Net.Http.HttpMethod.Get;

				case Commands.AltLogout:
					return (DvscLoginService.IsLoginEnabled ? System.Net.Http.HttpMethod.Post : System.Net.Http.HttpMethod.Get);

				// These cases are listed explicitly but fall into the default, which returns GET
				// for them and for every command with no case here.
				case Commands.RequestMultipleInspectionAsset:
				case Commands.RequestPreviousAssetLifeCycle:
				default:
					return System.Net.Http.HttpMethod.Get;
			}
		}
    }
}
