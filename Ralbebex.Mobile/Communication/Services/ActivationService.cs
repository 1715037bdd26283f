/*
 * Activates the device with the server and tracks activation through a file in local storage.
 * ActivateDevice builds a DeviceConnectRequest from the configured device and application settings
 * and passes it to the communicator. The reply comes back later through OnMessage, which is
 * subscribed to "CommMessageReceived". OnMessage copies the returned ids into Config, writes the
 * activation file, and then publishes success or failure. The device counts as activated when the
 * activation file exists. ReactivateDevice reverses this: it deletes the stored files, blanks the
 * device settings, and publishes events that start reactivation and stop GPS listening.
 */
using System;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Unity;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Events;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Enums;

namespace Ralbebex.Mobile.Communication.Services
{
    public class ActivationService : IActivationService
    {
        [Dependency]
        public IMLFileSystemService FileSystem { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ICommunicator Comm { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IEventUtil EventUtil { get; set; }

        /// <summary>
        /// The argument is true when raised after a successful connect response and false when
        /// raised on a connectivity change for an already activated device.
        /// </summary>
        [Publishes("DeviceActivated", typeof(EventHandler<ActivationEventArgs>))]
        public event EventHandler<ActivationEventArgs> DeviceActivatedEvent;

        /// <summary>
        /// Carries the server's result code, or a local WirelessResponseCodes value as an integer
        /// string when the response could not be processed.
        /// </summary>
        [Publishes("DeviceActivationFailed", typeof(EventHandler<MessageFailEventArgs>))]
        public event EventHandler<MessageFailEventArgs> DeviceActivationFailedEvent;

        [Publishes("StopGpsListening")]
        public event EventHandler StopGpsEvent;

        [Publishes("StartReactivation")]
        public event EventHandler SttartReactivationEvent;

        /// <summary>
        /// The task returned by SendMessage is not awaited, so this returns once sending has
        /// started. The outcome reaches this class only through OnMessage.
        /// </summary>
        public void ActivateDevice()
        {
            try
            {
                this.Logger.Information(Resolver.Resolve<IPlatformService>().DeviceInfo);
                this.Logger.Information("Activating Device");
                DeviceConnectRequest request = CreateRequest();
                this.Comm.SendMessage<DeviceConnectRequest>(request, false);
            }
            catch (Exception ex)
            {
                // Failures here are only logged at information level; no DeviceActivationFailed
                // event is raised on this path.
                this.Logger.Information(ex, ex.Message);
            }
        }

        /// <summary>
        /// Every credential comes from Config.DeviceInfo, so OrgId, DeviceId and Password must be
        /// set before ActivateDevice. Cmd is the integer string form of the command, and TStamp is
        /// the current UTC time.
        /// </summary>
        protected DeviceConnectRequest CreateRequest()
        {
            return new DeviceConnectRequest
            {
                Cmd = CommandsUtil.ToIntString(Commands.DeviceConnect),
                OrgId = Config.DeviceInfo.OrgId,
                Application = new MLWApplication
                {
                    Name = this.Config.ApplicationInfo.AppName,
                    Version = this.Config.ApplicationInfo.AppVersion
                },
                HardwareId = Config.DeviceInfo.DeviceId,
                DevT = Config.DeviceInfo.DeviceType,
                Name = Config.DeviceInfo.DeviceName,
                Pwd = Config.DeviceInfo.Password,
                TStamp = DateTimeUtil.UtcNowString()
            };
        }

        /// <summary>
        /// Every received message arrives here, but only DeviceConnect responses are handled; all
        /// others fall through untouched.
        /// </summary>
        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (e.Command == Commands.DeviceConnect)
            {
                string code = null;

                try
                {
                    // The body is deserialized before the validity check, so an unparseable or
                    // null body throws into the catch below and becomes a local error code.
                    DeviceConnectResponse message = Serializer.Deserialize<DeviceConnectResponse>(e.ResponseBody);

                    Logger.Information("Device connect response processing");

                    // A rejected response raises the failure with the server's Res code and
                    // returns early. That path skips the warning log and sets no TrustException or
                    // HttpErrorStatusCode.
                    if (!e.IsValid || !Comm.ProcessResponse<DeviceConnectResponse>(e.ResponseBody, e.Command))
                    {
                        DeviceActivationFailedEvent?.Invoke(this, new MessageFailEventArgs(message.Res));
                        return;
                    }

                    // Config must be updated first, because the activation file content is built
                    // from Config.
                    UpdateDeviceInfo(message);
                    UpdateActivationFileContent();

                    // Success is judged by whether the file now exists; if it does not, the
                    // server's Res code is reported as a failure below.
                    if (IsDeviceActivated())
                    {
                        DeviceActivatedEvent?.Invoke(this, new ActivationEventArgs(true));
                    }
                    else
                    {
                        code = message.Res;
                    }
                }
                catch
                {
                    // This catches any exception from the try, including ones thrown by
                    // DeviceActivated handlers. The HTTP status is checked first, so a reply with
                    // status 500 and no body reports HTTP_RESPONSE_ERROR, not NO_MESSAGE_BODY.
                    // Status 0 with a null body gives NO_MESSAGE_BODY, and anything else gives
                    // MESSAGE_EXCEPTION.
                    WirelessResponseCodes processCode = WirelessResponseCodes.MESSAGE_EXCEPTION;
                    if (e.HttpErrorStatusCode != 0)
                    {
                        processCode = WirelessResponseCodes.HTTP_RESPONSE_ERROR;
                    }
                    else if (e.ResponseBody == null)
                    {
                        processCode = WirelessResponseCodes.NO_MESSAGE_BODY;
                    }

                    code = ((int)processCode).ToString();
                }

                // code stays null after a successful activation and after the early return above,
                // so no second failure event is raised.
                if (code != null)
                {
                    Logger.Warning("Device connect response error: " + code);
                    DeviceActivationFailedEvent?.Invoke(this, new MessageFailEventArgs(code) { TrustException = e.TrustException, HttpErrorStatusCode = e.HttpErrorStatusCode });
                }
            }
        }

        public bool IsDeviceActivated()
        {
            return FileSystem.ActivationFileExists;
        }

        /// <summary>
        /// Loads the activation file's content into Config through ActivationFile.ExtractContent.
        /// Returns false when the file is missing or when reading or parsing it throws.
        /// </summary>
        public bool GetActivatedDetails()
        {
            try
            {
                if (FileSystem.ActivationFileExists)
                {
                    return ActivationFile.ExtractContent(FileSystem.ReadActivationFile(), Config);
                }

                Logger.Warning("Activation file does not exist");
            }
            catch (Exception error)
            {
                Logger.Error(error, "Activation file formatting error");
            }

            return false;
        }

        public DateTime GetSplashTStampFromFile()
        {
            return FileSystem.GetSplashTStampFromFile();
        }

        public DateTime GetFieldDataTStampFromFile()
        {
            return FileSystem.GetFieldDataTStampFromFile();
        }

        /// <summary>
        /// Calls GetActivatedDetails, which may overwrite Config from the file. If that succeeds,
        /// AppVersion is read from Config afterwards; otherwise the platform's full version is
        /// returned.
        /// </summary>
        public string GetActivationVersion()
        {
            return GetActivatedDetails() ? Config.ApplicationInfo.AppVersion : Resolver.Resolve<IPlatformSpecificService>().MLVersionFull();
        }

        public void PublishStartReactivationEvent()
        {
            this.EventUtil.PublishEvent(this, SttartReactivationEvent);
        }

        [SubscribesTo("ApplicationStatus", typeof(EventHandler<ApplicationEventArgs>))]
        public void OnApplicationStatus(object sender, ApplicationEventArgs e)
        {
            // Only the connectivity-change status is handled, and only for an activated device. It
            // re-announces activation with false, unlike the true sent after a connect response.
            if (e != null && e.Status == ApplicationStatus.OnConnectivityChange && IsDeviceActivated())
            {
                DeviceActivatedEvent?.Invoke(this, new ActivationEventArgs(false));
            }
        }

        public void ReactivateDevice(bool skipDeviceName = false)
        {
            Logger.Information("Reactivating Device");

            FileSystem.RemoveDeviceActivationFile();
            FileSystem.RemoveMLConfig();
            FileSystem.RemoveServersConfig();
            FileSystem.RemoveMasterData();
            FileSystem.RemoveModules();
            FileSystem.RemoveAssets();
            FileSystem.RemovePurposes();
            FileSystem.RemovePurposeCategories();
            FileSystem.RemoveReasons();
            FileSystem.RemoveDispositions();
            FileSystem.RemoveRouteTemplates();
            FileSystem.RemoveUsers();
            FileSystem.RemoveReceiptFormats();
            FileSystem.RemoveLicenses();
            // The corrupted-config flag is cleared once the stored configuration files have been
            // removed.
            FileSystem.ConfigFilesCorrupted = false;

            Config.DeviceInfo.OrgId = string.Empty;

            Config.DeviceInfo.GroupId = string.Empty;
            Config.DeviceInfo.GroupName = string.Empty;
            Config.DeviceInfo.DriverPassword = string.Empty;
            Config.DeviceInfo.DriverPasswordSet = string.Empty;
            Config.DeviceInfo.Password = string.Empty;
            Config.DeviceInfo.CenterKey = string.Empty;
            Config.DeviceInfo.PhoneNumber = string.Empty;
            Config.DeviceInfo.DemoWebPath = string.Empty;
            // StartReactivation is published after the credentials are blanked but before the
            // demo-mode reset and the version and URL changes. Handlers therefore see an empty
            // OrgId and Password but the old DeviceId and AppVersion.
            PublishStartReactivationEvent();
            // Only in demo mode are DeviceId blanked and DeviceName replaced by the platform's
            // device name; otherwise both are kept.
            if (Config.IsDemoMode)
            {
                Config.DeviceInfo.DeviceId = string.Empty;
                Config.DeviceInfo.DeviceName = Resolver.Resolve<IPlatformSpecificService>().GetDeviceName();
            }
            Resolver.Resolve<IPlatformSpecificService>().UpdateCameraScanningService(CameraScanningServiceType.ZXing,null);
            // This runs after RemoveDeviceActivationFile, and its GetActivatedDetails call may
            // reload Config from the file if one is still found.
            Config.ApplicationInfo.AppVersion = GetActivationVersion();
            Config.ApplicationInfo.ServiceUrl = string.Empty;
            Config.ApplicationInfo.OrderUrl = string.Empty;
            Resolver.Resolve<IPollService>().SaveDriverInfo(null);

            // Cancelling the break timer and publishing StopGpsListening come last, after all
            // settings have been reset.
            Resolver.Resolve<IBreakTimer>().CancelTimer();
            EventUtil.PublishEvent(this, StopGpsEvent);
        }

        /// <summary>
        /// Config always receives the new DevId. Outside demo mode it is also saved through
        /// DeviceIdUtil, and a failed save is only logged.
        /// </summary>
        private void UpdateDeviceInfo(DeviceConnectResponse response)
        {
            Logger.Information("Updating device Info");
            Config.DeviceInfo.DeviceId = response.DevId;

            if (!Config.IsDemoMode && !DeviceIdUtil.UpdateDeviceId(response.DevId))
            {
                Logger.Warning("Unable to save DevId");
            }

            Config.DeviceInfo.GroupId = response.GroupId;
            Config.DeviceInfo.GroupName = response.GroupName;
            Config.DeviceInfo.OrgId = response.OrgId;
        }

        private string CreateActivationFileContent()
        {
            return ActivationFile.CreateContent(Config, this.Logger);
        }

        /// <summary>
        /// The content is built from the current Config, so call this after Config holds the values
        /// to be saved.
        /// </summary>
        public void UpdateActivationFileContent()
        {
            FileSystem.WriteDeviceActivationFile(CreateActivationFileContent());
        }
    }
}
