/*
 * Sends a sync request when the device is activated and processes the matching Sync reply from the
 * communication message event. A reply is validated, its configuration is applied, and then
 * success or an error code is published, the device clock may be corrected, and GPS listening is
 * started or stopped. The activateInProgress flag set while building the request is read again
 * when the reply is applied, to decide whether its configuration may be skipped. Collaborators are
 * injected as Unity properties, and some services are also resolved on demand.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Geolocation.Models;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Util;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Unity;
using System;
using System.Globalization;

namespace Ralbebex.Mobile.Communication.Services
{
    public class SyncService : ISyncService
    {
        #region Properties
        /// <summary>
        /// Set to true only after a response's configuration has been applied.
        /// </summary>
        private bool _isSynced = false;

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public IMLFileSystemService FileSystem { get; set; }

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ICommunicator Comm { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IEventUtil EventUtil { get; set; }

        [Dependency]
        public IActivationService ActivationService { get; set; }

        public bool IsSynced
        {
            get { return _isSynced; }
            set { _isSynced = value; }
        }

        /// <summary>
        /// When true, a completed sync applies config and adjusts clock and GPS but publishes no
        /// success event.
        /// </summary>
        public bool FinalizeSyncInProgress { get; set; }
        #endregion

        #region Events
        [Publishes("SyncSuccessful")]
        public event EventHandler SyncSuccessfulEvent;

        [Publishes("SyncUnsuccessful", typeof(EventHandler<MessageFailEventArgs>))]
        public event EventHandler<MessageFailEventArgs> SyncUnsuccessfulEvent;

        [Publishes("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
        public event EventHandler<StartGpsEventArgs> StartGpsListenerEvent;

        [Publishes("StopGpsListening")]
        public event EventHandler StopGpsListenerEvent;

        [Publishes("ResetTime", typeof(EventHandler<ResetTimeEventArgs>))]
        public event EventHandler<ResetTimeEventArgs> ResetTimeEvent;

        [Publishes("DamagedSplash")]
        public event EventHandler DamagedSplashEvent;
        #endregion

        #region Methods

        /// <summary>
        /// Carries timestamps of the local configuration, locale, splash and master data, plus
        /// locale, app name and version.
        /// </summary>
        protected SyncRequest CreateRequest(bool isActivation)
        {
            var msg = new SyncRequest
            {
                Cmd = Commands.Sync.ToIntString(),
                DevId = Config.DeviceInfo.DeviceId,
                OrgId = Config.DeviceInfo.OrgId,
            };
            msg.CfgTStamp = (Config.MlConfiguration?.TStamp).ToValidwGLNDateTimeStr();
            var ls = Container.Resolve<ILocalizationService>();
            msg.LclTStamp = ls.GetLocaleTimeStamp().ToValidwGLNDateTimeStr(false);
            msg.LgTStamp = FileSystem.GetSplashTStampFromFile().ToValidwGLNDateTimeStr(false);
            msg.MdTStamp = (Config.MasterData?.TStamp).ToValidwGLNDateTimeStr();
            msg.Locale = CultureInfo.CurrentCulture.ToString();
            msg.TStamp = DateTimeUtil.UtcNowString();

            msg.AppN = Config.ApplicationInfo.AppName;
            msg.AppV = Config.ApplicationInfo.AppVersion;

            msg.IsActivation = isActivation;
            // Remembered for IgnoreConfigData when the reply arrives; each new request overwrites
            // it.
            activateInProgress = isActivation;

            return msg;
        }

        /// <summary>
        /// Service URLs are stored first. A false result from the config processor raises
        /// DamagedSplashEvent, but the activation file is updated either way, and app-mode tracking
        /// is skipped in demo mode.
        /// </summary>
        void UpdateConfigData(SyncResponse response)
        {
            Logger.Information("Updating config data");

            if (!string.IsNullOrEmpty(response.orderurl))
            {
                //We need to tuck this Order URL value away for the Orders app.
                Config.ApplicationInfo.OrderUrl = response.orderurl;
            }
            if (!string.IsNullOrEmpty(response.url))
            {
                //We need to tuck this value away for local use only
                Config.ApplicationInfo.ServiceUrl = response.url;
            }

            var ignoreConfigData = IgnoreConfigData(response);
            var cp = Resolver.Resolve<ConfigProcessor>();
            if (!cp.ProcessResponse(response, true, ignoreConfigData))
                DamagedSplashEvent?.Invoke(this, EventArgs.Empty);
            ActivationService.UpdateActivationFileContent();
            if (!Resolver.Resolve<IConfiguration>().IsDemoMode)
                Resolver.Resolve<IAppCenterReporterService>().TrackAppMode();
        }

        /// <summary>
        /// Skips config when Cfg is null. For a non-activation reply without Purposes, it also
        /// skips config when the parsed mode is TripSnapshotConfigRetrieval, the device is already
        /// activated and the T2020 server URL is unchanged.
        /// </summary>
        bool IgnoreConfigData(SyncResponse response)
        {
            bool ignore = false;
            if (response.Cfg == null)
                ignore = true;
            else if (!activateInProgress && response.Purposes == null)
            {
                var cp = new ConfigurationParser();
                if (cp.ParseAppMode(response.Cfg) == ApplicationMode.TripSnapshotConfigRetrieval
                    && ActivationService.IsDeviceActivated()
                    && (Config.T2020ServerUrl == cp.GetConfigStr(response.Cfg.t2020serverurl)))
                {
                    Logger.Information("Ignoring config data -- 2020 mode is already activated");
                    ignore = true;
                }
            }

            return ignore;
        }

        #endregion

        #region Event Handlers
        bool activateInProgress = false;

        /// <summary>
        /// Handles only Sync replies. Any exception publishes "MLX-200" and is then rethrown to the
        /// caller.
        /// </summary>
        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            if (e != null && e.Command == Commands.Sync)
            {
                try
                {
                    SyncResponse syncResponse = Serializer.Deserialize<SyncResponse>(e.ResponseBody);
                    if (Comm.ValidateResponse(syncResponse, e.Command))
                    {
                        //Check for no config data in the Sync response.
                        var errorMessage = ValidateConfig(syncResponse, e);
                        // A non-null result names the error code and blocks processing.
                        if (errorMessage != null)
                        {
                            PublishSyncUnsuccessfulEvent(errorMessage);
                        }
                        else
                        {
                            ProcessSyncResponse(syncResponse);
                        }
                    }
                    else
                    {
                        //Response can be from HTTP or messaging stack
                        var emsg = GetErrorMessage(e);
                        PublishSyncUnsuccessfulEvent(emsg);
                    }
                }
                catch
                {
                    PublishSyncUnsuccessfulEvent("MLX-200");
                    throw;
                }
            }
        }

        /// <summary>
        /// A non-zero HTTP status yields a localized status message. Otherwise, or if formatting
        /// throws, the code is "MLX-100".
        /// </summary>
        string GetErrorMessage(MessageEventArgs e)
        {
            try
            {
                //Response can be from HTTP or messaging stack
                if (e.HttpErrorStatusCode != 0)
                {
                    var ls = Resolver.Resolve<ILocalizationService>();
                    return ls.Format("Common_HTTPStatus", new object[] { e.HttpErrorStatusCode });
                }
            }
            catch { }
            return "MLX-100";
        }
        
        /// <summary>
        /// Success is published before the clock check and GPS step. Exceptions are logged and
        /// rethrown.
        /// </summary>
        protected void ProcessSyncResponse(SyncResponse syncResponse)
        {
            try
            {
                UpdateConfigData(syncResponse);
                _isSynced = true;
                if (!FinalizeSyncInProgress)
                    EventUtil.PublishEvent(this, SyncSuccessfulEvent);

                if (!string.IsNullOrEmpty(syncResponse?.TStamp))
                {
                    // For example, a server stamp of 12:00 UTC with device UTC at 13:30 gives a
                    // diff of 90, which exceeds 60, so the clock is reset to the server time in
                    // local form.
                    var diff = (DateTime.UtcNow - DateTime.Parse(syncResponse.TStamp)).TotalMinutes;
                    if (Math.Abs(diff) > 60)
                    {
                        Logger.Information("Incorrect time on device found -- diff = " + diff.ToString() + " minutes");
                        ResetTimeEvent?.Invoke(this, new ResetTimeEventArgs(DateTime.Parse(syncResponse.TStamp).ToLocalTime()));
                    }
                }
                // GPS listening starts only when GPS is enabled in trip-based mode. Otherwise a
                // stop is published, so each sync leaves GPS in a definite state.
                if (Config.GpsEnabled && Config.ApplicationInfo.ApplicationMode == ApplicationMode.TripBasedMonitoring)
                    StartGpsListenerEvent?.Invoke(this, new StartGpsEventArgs());
                else
                    EventUtil.PublishEvent(this, StopGpsListenerEvent);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Sync error");
                throw ex;
            }
        }

        /// <summary>
        /// An empty response has null Cfg, so its config is ignored, and it has no TStamp, so no
        /// clock check runs. The stored settings and the success and GPS steps still apply.
        /// </summary>
        public void BypassStartupSync()
        {
            Logger.Information("Using previous Sync response settings");
            ProcessSyncResponse(new SyncResponse());
        }

        protected string ValidateConfig(SyncResponse syncResponse, MessageEventArgs e)
        {
            string errorMessage = null;
            try
            {
                if (syncResponse.Cfg == null)
                {
                    if (IsActivation(e))
                    {
                        Logger.Error("No config data in Sync response");
                        errorMessage = "MLX-NoConfig";
                    }
                }
                else if (syncResponse.Cfg.appMode == null && IsActivation(e))
                {
                    Logger.Error("AppMode not set in Sync response");
                    errorMessage = "MLX-NoConfig";
                }
                else
                {
                    var appVersion = Config.ApplicationInfo.AppVersion;
                    var recVersion = syncResponse.Cfg.Ver;
                    if (!string.IsNullOrEmpty(appVersion) && !string.IsNullOrEmpty(recVersion) && !appVersion.Contains(recVersion))
                    {
                        Logger.Warning("The app version ({0}) does not match the version in Sync Cfg ({1})", appVersion, recVersion);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error validating Sync configuration");
            }

            return errorMessage;
        }

        /// <summary>
        /// Reads the flag from the original request body rather than activateInProgress. An empty
        /// body means false.
        /// </summary>
        protected bool IsActivation(MessageEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(e.RequestBody))
                {
                    SyncRequest syncRequest = Serializer.Deserialize<SyncRequest>(e.RequestBody);
                    return syncRequest.IsActivation;
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger?.Error("Error deserializing Sync request");
                throw ex;
            }
        }

        [SubscribesTo("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        public void OnDeviceActivated(object sender, ActivationEventArgs e)
        {
            Logger.Information("Syncing device");
            // Null args produce a non-activation sync.
            var request = CreateRequest(e?.IsActivation ?? false);
            Comm.SendMessage(request, false);
        }

        #endregion

        #region Published Events
        public void PublishSyncUnsuccessfulEvent(string code)
        {
            EventUtil.PublishEvent<MessageFailEventArgs>(this, SyncUnsuccessfulEvent, new MessageFailEventArgs(code, null));
        }
        #endregion
    }
}
