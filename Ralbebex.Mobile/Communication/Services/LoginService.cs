using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Geolocation.Models;
using System;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Unity;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using System.Globalization;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Communication.Util;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;

namespace Ralbebex.Mobile.Communication.Services
{
    /// <summary>
    /// Coordinates driver sign-in and sign-out with the server. Outcomes go out as published
    /// events, and the GPS listener is started on login and stopped on logout.
    /// </summary>
    public class LoginService : ILoginService
    {
        [Dependency] public IConfiguration Config { get; set; }
        [Dependency] public IUnityContainer Container { get; set; }
        [Dependency] public ICommunicator Comm { get; set; }
        [Dependency] public IPollService PollService { get; set; }
        [Dependency] public IMLFileSystemService FileSystemService { get; set; }
        [Dependency] public ILoggerService Logger { get; set; }
        [Dependency] public IEventUtil EventUtil { get; set; }              

        /// <summary>
        /// This resolves a new lookup on every access and yields null unless UseDvscLogin is set,
        /// so callers must check for null before each use.
        /// </summary>
        public IAlternateLoginService DvscLoginService => Config.UseDvscLogin ? Resolver.Resolve<IAlternateLoginService>() : null;

        /// <summary>
        /// Tells the gps service to start listenining
        /// </summary>
        [Publishes("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
        public event EventHandler<StartGpsEventArgs> StartGpsListenerEvent;

        /// <summary>
        /// Tells the gps service to stop listenining
        /// </summary>
        [Publishes("StopGpsListening")]
        public event EventHandler StopGpsEvent;

        /// <summary>
        /// Broadcasts when the driver has logged in successfully
        /// </summary>
        [Publishes("LoginSuccessfull", typeof(EventHandler<LoginSuccessfulEventArgs>))]
        public event EventHandler<LoginSuccessfulEventArgs> LoginSuccessful;

        /// <summary>
        /// Broadcasts when the driver has not logged in successfully
        /// </summary>
        [Publishes("LoginUnsuccessfull")]
        public event EventHandler<LoginUnsuccessfulEventArgs> LoginUnsuccessful;

        /// <summary>
        /// Broadcasts when the driver has logged out successfully
        /// </summary>
        [Publishes("LogoutSuccessfull", typeof(EventHandler<LogoutSuccessfulEventArgs>))]
        public event EventHandler<LogoutSuccessfulEventArgs> LogoutSuccessful;

        /// <summary>
        /// Broadcasts when a new password has been successfully set
        /// </summary>
        [Publishes("PasswordSet")]
        public event EventHandler PasswordSet;

        /// <summary>
        /// Broadcasts when a new password has been successfully reset
        /// </summary>
        [Publishes("PasswordReset")]
        public event EventHandler PasswordReset;

        /// <summary>
        /// Broadcasts when the password has expired
        /// </summary>
        [Publishes("PasswordExpired")]
        public event EventHandler PasswordExpired;

        /// <summary>
        /// Broadcasts when the wireless provides a default message
        /// </summary>
        [Publishes("DefaultError", typeof(EventHandler<ErrorCodeEventArgs>))]
        public event EventHandler<ErrorCodeEventArgs> DefaultMessage;

        /// <summary>
        /// Broadcasts when the driver is using an invalid password
        /// </summary>
        [Publishes("InvalidPassword")]
        public event EventHandler InvalidPassword;

        /// <summary>
        /// Broadcasts when a password is required
        /// </summary>
        [Publishes("PasswordRequired")]
        public event EventHandler PasswordRequired;

        /// <summary>
        /// Broadcasts when there is something wrong with our message
        /// </summary>
        [Publishes("InvalidMessage")]
        public event EventHandler InvalidMessage;

        /// <summary>
        /// Broadcasts when the current account is locked
        /// </summary>
        [Publishes("AccountLock")]
        public event EventHandler AccountLock;

        /// <summary>
        /// Broadcasts when the save splash screen is damaged
        /// </summary>
        [Publishes("DamagedSplash")]
        public event EventHandler DamagedSplashEvent;

        /// <summary>
        /// Broadcasts the driver options received in the login response
        /// </summary>
        [Publishes("DriverOptionsUpdate", typeof(EventHandler<DriverOptionsUpdateEventArgs>))]
        public event EventHandler<DriverOptionsUpdateEventArgs> DriverOptionsUpdate;

        /// <summary>
        /// Notes whether or tnot an automatic endtrip message is going to be generated
        /// Auto endtrip messages are msent under the following circumstances:
        ///     - Automatic endtrips are enabled in the configuration file
        /// </summary>
        public bool IsForceEndOfTripStarted { get; set; }

        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public async void OnMessage(object sender, MessageEventArgs e)
        {
            // A null message is ignored silently.
            if (e == null)
            {
                return;
            }

            // Commands other than Login, Logout and EndofTrip are ignored here.
            switch (e.Command)
            {
                case Commands.Login:
                    await HandleLoginResponse(e);
                    break;
                case Commands.Logout:
                    // Need to log driver out of dvsc (albeit without showing the a message in the UI)
                    await PerformIntegratedDvscLogout();
                    // An invalid logout response is still treated as a logout, but it is flagged
                    // as offline.
                    PublishLogoutEvent(!e.IsValid);
                    break;
                case Commands.EndofTrip: // Need to know if an end of trip has been sent from the driver
                    // SendLogoutRequest polls this flag to stop waiting for the end-of-trip
                    // message.
                    endOfTripSent = true;
                    break;
            }
        }

        [SubscribesTo("AbandonRoute")]
        public void OnAbandonRoute(object sender, EventArgs e)
        {
            IsRouteAbandoned = true;
        }

        [SubscribesTo("TripStarted")]
        public void OnTripStarted(object sender, EventArgs e)
        {
            IsRouteAbandoned = false;
        }

        private async Task HandleLoginResponse(MessageEventArgs e)
        {
            try
            {
                LoginResponse loginresponse;
                // The body is deserialized before validity is checked, so a body that cannot be
                // parsed throws even when the message is invalid. The catch below reports it as an
                // internal error.
                loginresponse = e.ResponseBody.Deserialize<LoginResponse>();
                WirelessResponseCodes response;

                if (e.IsValid)
                {
                    // A Res value that cannot be parsed falls back to OK.
                    response = EnumUtil.Parse<WirelessResponseCodes>(loginresponse.Res, WirelessResponseCodes.OK);
                }
                else
                {
                    response = WirelessResponseCodes.NOT_OK;
                }

                if (Config.IsDemoMode)
                {
                    // In demo mode the organisation id from the server overwrites the local one
                    // before any outcome is handled.
                    Config.DeviceInfo.OrgId = loginresponse.OrgId;
                }

                switch (response)
                {
                    case WirelessResponseCodes.NOT_OK:
                        // Do not broadcast login unsuccessful event if we are processing an offline login
                        // Offline logins have their own validation for the status, see LiveLogUpService.VerifyDriverAfterLogin function.
                        if (!_loginOffline)
                        {
                            // The HTTP status is passed on so the UI can tell transport failures
                            // apart from rejected credentials.
                            PublishLoginUnsuccessful(new LoginUnsuccessfulEventArgs() { HttpErrorStatusCode = e.HttpErrorStatusCode });
                        }
                        break;
                    case WirelessResponseCodes.DRIVER_NOT_FOUND:
                        PublishLoginUnsuccessful(new LoginUnsuccessfulEventArgs(false));
                        break;
                    case WirelessResponseCodes.INTERNAL_ERROR:
                        PublishLoginUnsuccessful(new LoginUnsuccessfulEventArgs(true));
                        break;
                    case WirelessResponseCodes.OK:
                        // Success is only reported once the optional DVSC inspection login also
                        // succeeds. Only the driver name is taken from the response.
                        await CheckDvscLoginResultAndContinue(() => SetDriverName(loginresponse.Name));
                        break;
                    case WirelessResponseCodes.MSG_ATTACHED:
                        await CheckDvscLoginResultAndContinue(() =>
                        {
                            // A response with an attached message also carries configuration,
                            // which is applied before success is announced.
                            UpdateConfigData(loginresponse);
                        });                        
                        break;
                    case WirelessResponseCodes.INVALID_PASSWORD:
                        InvalidPassword?.Invoke(this, EventArgs.Empty);
                        break;
                    case WirelessResponseCodes.PASSWORD_REQUIRED:
                        PasswordRequired?.Invoke(this, EventArgs.Empty);
                        break;
                    case WirelessResponseCodes.INVALID_MESSAGE_SYNTAX:
                        InvalidMessage?.Invoke(this, EventArgs.Empty);
                        break;
                    case WirelessResponseCodes.ACCOUNT_LOCK:
                        AccountLock?.Invoke(this, EventArgs.Empty);
                        break;
                    case WirelessResponseCodes.PASSWORD_SET:
                        PasswordSet?.Invoke(this, EventArgs.Empty);
                        break;
                    case WirelessResponseCodes.PASSWORD_RESET:
                        PasswordReset?.Invoke(this, EventArgs.Empty);
                        break;
                    case WirelessResponseCodes.PASSWORD_EXPIRED:
                        PasswordExpired?.Invoke(this, EventArgs.Empty);
                        break;
                    case WirelessResponseCodes.INVALID_DEMO_DATA:
                        PublishLoginUnsuccessful(new LoginUnsuccessfulEventArgs("Common_DemoError"));
                        break;
                    default:
                        DefaultMessage?.Invoke(this, new ErrorCodeEventArgs(response));
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Login error");
                // Listeners are told of the failure, and it ends here: OnMessage is async void, so
                // a rethrown exception would reach no caller and stop the app.
                PublishLoginUnsuccessful(new LoginUnsuccessfulEventArgs(true));
            }
        }

        private void PublishLoginUnsuccessful(LoginUnsuccessfulEventArgs args)
        {
            EventUtil.PublishEvent(this, LoginUnsuccessful, args);
        }

        private async Task PerformIntegratedDvscLogout()
        {
            // Called when a logout response is received from the wireless
            if (Config.EnableDVSCInspection && Config.CanUseDvsc)
            {
                // This requires DvscLoginService to be non-null when both flags are set.
                // Logout(false) means no message is shown in the UI.
                await DvscLoginService.Logout(false);                
            }

            if (DvscLoginService != null)
            {
                DvscLoginService.IsLoggedIn = false;
            }
        }

        public void PublishLogoutEvent(bool offline = false)
        {
            // The ID has to be captured before ResetDriverData, which may clear it.
            var driverId = Config.DeviceInfo.DriverId; // Store the driverId so that it can be passed in the message before its reset
            ResetDriverData(!Config.RememberDriverID);
            IsLoggedIn = false;
            LogoutSuccessful?.Invoke(this, new LogoutSuccessfulEventArgs(driverId, _logoutFromOutside, offline));
            // GPS tracking stops only after logout listeners have run.
            EventUtil.PublishEvent(this, StopGpsEvent);
        }

        #region ILoginService Implementation

        private bool _isLoggedIn;

        public bool IsLoggedIn
        {
            get => _isLoggedIn;
            set => _isLoggedIn = value;
        }
        private bool _loginFromOutside;
        private bool _loginOffline;
        private bool _logoutFromOutside;

        /// <summary>
        /// Indicates wheter an endOfTrip message was already sent after login
        /// </summary>
        private bool endOfTripSent;

        /// <summary>
        /// Start the login process for the user. Sends a login request
        /// </summary>
        /// <param name="driverId"></param>
        public void Login(string driverId, bool loginFromOutside = false)
        {
            Logger.Information($"Login driver ({driverId})");
            // Stored so the LoginSuccessful event can report where the login came from.
            _loginFromOutside = loginFromOutside;

            // login clears telematics sessions as conventional login expects to have no session.
            // the sso login will create a new session for a conventional login
            ClearTelematicsSessions();

            // When SSO is enabled the conventional request is sent later, from OnSsoLoginSuccess,
            // and not here.
            if (!SendSsoLoginRequest(driverId))
            {
                SendLoginRequest();
            }
        }

        public void SendLoginRequest(bool forceQueue = false)
        {
            var message = CreateLoginRequest();
            Comm.SendMessage(message, forceQueue);
        }

        protected bool SendSsoLoginRequest(string driverId)
        {
            if (Config.SsoEnabled)
            {
                // The SSO username is checked first. Names that fail validation are rejected
                // without contacting the server.
                var ssoService = Resolver.Resolve<ISsoService>();

                if (ssoService.IsValidSsoUsername(driverId))
                {
                    // fire and forget async requests
                    Task.Run(
                        async () =>
                        {
                            await ssoService.SendLoginRequest(driverId);
                        });
                }
                else
                {
                    Logger.Warning("SSO login without domain is not permitted");
                    PublishLoginUnsuccessful(new LoginUnsuccessfulEventArgs() { ErrMsg = "Login_MissingDomain" });
                }
            }

            // This returns true whenever SSO is enabled, even after a rejected username, so Login
            // never falls back to a plain login request.
            return Config.SsoEnabled;
        }

        [SubscribesTo("SsoLoginSuccess")]
        public void OnSsoLoginSuccess(object sender, EventArgs e)
        {
            SendLoginRequest();
        }

        private void ClearTelematicsSessions()
        {
            var kvStore = Resolver.Resolve<IKeyValueStoreService>();
            // Removes any stored GeotabSession so that the conventional login starts with no
            // session.
            kvStore.RemoveEntity<GeotabSession>();
        }

        public void LoginOffline(string driverId, string driverName)
        {
            // This flag suppresses the NOT_OK failure event for the queued request below. Only
            // Logout clears it.
            _loginOffline = true;
            Logger.Information($"Login driver [Offline] ({driverId})");
            
            if (Config.SsoEnabled)
            {
                var ssoAuthTicketService = Resolver.Resolve<ISsoAuthTicketService>();
                ssoAuthTicketService.RetrieveInfoFromDb();
            }
            // Force-queued so the request is sent once connectivity returns. Success is declared
            // locally without waiting for the response.
            SendLoginRequest(true);
            SetDriverName(driverName);
            OnLoginSuccess();
        }

        private void SetDriverName(string name)
        {
            if (string.IsNullOrEmpty(name) && Config.IsDemoMode)
            {
                // Demo mode shows "Demo" when the server returns no name.
                name = "Demo";
            }

            Config.DeviceInfo.DriverName = name;
        }

        private async Task CheckDvscLoginResultAndContinue(Action ContinueLoginSucess)
        {
            var dvscResponse = await PerformIntegratedDvscLogin();
            bool loggedin = dvscResponse.Item1;
            string errMessage = dvscResponse.Item2;
            // Both conditions are required: a true result that carries an error message still
            // counts as a failure.
            if (loggedin && string.IsNullOrEmpty(errMessage))
            {
                ContinueLoginSucess?.Invoke();
                OnLoginSuccess();
            }
            else
            {
                PublishLoginUnsuccessful(new LoginUnsuccessfulEventArgs(errMessage));
            }
        }

        private async Task<(bool, string)> PerformIntegratedDvscLogin()
        {
            if (DvscLoginService != null)
            {
                return await DvscLoginService.Login(Config.DeviceInfo.DriverId);
            }
            // Without DVSC the result counts as a successful login with no error.
            return await Task.FromResult((true, ""));            
        }

        /// <summary>
        /// Call method when the Driver Login was accepted.
        /// </summary>
        public void OnLoginSuccess(LoginSuccessfulEventArgs args = null)
        {
            // No success is reported and no state changes while DriverId is null. An empty string
            // still passes this check.
            if (Config.DeviceInfo.DriverId == null) return;

            IsLoggedIn = true;

            // Restore route data
            PollService.RestoreRoute();

            // Publish a LoginSuccessful event
            if (args == null)
            {
                args = new LoginSuccessfulEventArgs(_loginFromOutside);
            }
            LoginSuccessful?.Invoke(this, args);

            if (Config.ApplicationInfo.ApplicationMode == ApplicationMode.Driver && Config.GpsEnabled)
            {
                // GPS starts only in Driver application mode with GPS enabled.
                StartGpsListenerEvent?.Invoke(this, new StartGpsEventArgs());
            }
        }

        [SubscribesTo("ApplicationStatus", typeof(EventHandler<ApplicationEventArgs>))]
        public void OnApplicationStatus(object sender, ApplicationEventArgs e)
        {
            switch (e.Status)
            {
                case ApplicationStatus.Minimized:
                    // Minimizing the app always logs the driver out.
                    Logout();
                    break;
            }
        }

        /// <summary>
        /// Attempts to log the driver out
        /// </summary>
        public void Logout(bool logoutFromOutside = false)
        {
            // Clears the offline flag so later NOT_OK login responses raise failure events again.
            _loginOffline = false;
            Logger.Information("Logout driver");
            _logoutFromOutside = logoutFromOutside;

            var request = CreateLogoutRequest();

            // Once a trip has ended, logout waits in the background for the end-of-trip message
            // unless the route was abandoned.
            if (isEndOfTripStarted || IsForceEndOfTripStarted)
            {
                // if route was abandoned then no longer expecting endofTrip message,
                // hence no point waiting...
                if (!IsRouteAbandoned)
                {
                    // unawaited task - fire and forget
                    Task.Run(async () =>
                    {
                        await SendLogoutRequest(request);
                    });
                    return;
                }
            }

            // if there is no endOfTrip message then send the logout message

            Comm.SendMessage(request);
        }

        /// <summary>
        /// Send a logout request to the sso login provider
        /// </summary>
        public void SsoLogout()
        {
            if (Config.SsoEnabled)
            {
                // fire and forget async requests
                Task.Run(async () =>
                {
                    Logger.Information("SSO Logout");
                    var ssoService = Resolver.Resolve<ISsoService>();
                    await ssoService.SendLogoutRequest();
                });
            }
        }

        private async Task SendLogoutRequest(LogoutRequest request)
        {
            int count = 0;

            if (Config.IsDemoMode)
            {
                // Starting at 30 skips the wait loop and goes straight to a forced queued send.
                count = 30; // No sense in waiting in demo mode.
            }

            if (Config.Is2020Mode)
            {
                // In this mode logout is sent at once without waiting for the end-of-trip message,
                // and all trip flags are reset.
                await Comm.SendMessage(request);

                IsForceEndOfTripStarted = false;
                isEndOfTripStarted = false;
                endOfTripSent = false;
                return;
            }

            // Polls once per second for up to 30 seconds, until EndofTrip is seen.
            while (!endOfTripSent && (count != 30))
            {
                count++;
                await Task.Delay(1000);
            }

            // This warning is logged even when the end-of-trip message arrived before the timeout.
            Logger.Warning("Automatic send of logout message after 30 second timeout.");

            if (count == 30)
            {
                // After a timeout the request is force-queued. When the end-of-trip message was
                // seen, it is sent normally.
                await Comm.SendMessage(request, true);
            }
            else
            {
                await Comm.SendMessage(request);
            }

            // Resets the flags so that the next logout sends right away unless a new trip ends.
            IsForceEndOfTripStarted = false;
            isEndOfTripStarted = false;
            endOfTripSent = false;
        }

        [SubscribesTo("TripEnded")]
        public void OnTripEnded(object sender, EventArgs e)
        {
            isEndOfTripStarted = true;
        }

        public bool IsRouteAbandoned;

        private bool isEndOfTripStarted;

        /// <summary>
        /// Sends a password reset request for the user
        /// </summary>
        public void ResetPassword()
        {
            Logger.Information("Resetting password");
            var request = CreatePasswordResetRequest();
            Comm.SendMessage(request);
        }

        /// <summary>
        /// Updates the config data from the wireless response and resolves new instances of key services
        /// </summary>
        private void UpdateConfigData(LoginResponse response)
        {
            Logger.Information("Updating configuration");
            SetDriverName(response.Name);
            Config.DeviceInfo.OrgName = response.OrgName;

            // Register an instance instead of using BuildUp for IDeviceInfo since Ralbebex.Foundation does not have a reference to Container
            Container.RegisterInstance<IDeviceInfo>(Config.DeviceInfo);

            var processor = Resolver.Resolve<ConfigProcessor>();
            if (!processor.ProcessResponse(response, false))
            {
                // If the response fails processing, only the damaged splash event is raised and
                // feature logging is skipped. Driver options are still sent.
                DamagedSplashEvent?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // Features are logged from a freshly resolved configuration that reflects the
                // processed response.
                processor.LogEnabledFeatures(Resolver.Resolve<IConfiguration>());
                Resolver.Resolve<IAppCenterReporterService>().TrackAppMode();
            }

            SendDriverOptionUpdateEvent(response);
        }

        private void SendDriverOptionUpdateEvent(LoginResponse response)
        {
            if (Config.Is2020Mode)
            {
                // Driver options are published only in 2020 mode and only for the first user.
                // Extra users are logged and then ignored.
                if (response.Users?.User == null)
                {
                    return;
                }

                var user = response.Users.User.FirstOrDefault();

                if (user != null)
                {
                    if (response.Users.User.Count > 1)
                    {
                        Logger.Warning("There is more than one user in the LoginResponse's User list.");
                    }

                    var driverOptionsUpdate = new DriverOptionsUpdateEventArgs { User = user };
                    DriverOptionsUpdate?.Invoke(this, driverOptionsUpdate);
                }
                else
                {
                    Logger.Warning($"No users in LoginResponse");
                }
            }
        }

        /// <summary>
        /// Resets driver settings
        /// </summary>
        public void ResetDriverData(bool forceResetDriverID = false)
        {
            Logger.Information("Resetting driver data");

            // Name and passwords are always cleared. The ID is kept unless the caller forces a
            // reset.
            Config.DeviceInfo.DriverName = string.Empty;

            if (forceResetDriverID)
            {
                Config.DeviceInfo.DriverId = string.Empty;
            }

            Config.DeviceInfo.DriverPassword = string.Empty;
            Config.DeviceInfo.DriverPasswordSet = string.Empty;

            // Clear authentication details for the user
            var authTicketService = Resolver.Resolve<IAuthTicketService>();
            authTicketService.ResetAuthTicket();

            IsLoggedIn = false;

            // DVSC integration driver logout - not demo mode
            if (Config.NotDemoModeWithDVSC)
            {
                // Assumes that DvscLoginService is non-null whenever NotDemoModeWithDVSC holds.
                DvscLoginService.IsLoggedIn = false;
            }
        }

        private LoginRequest CreateLoginRequest()
        {
            return CreateBaseLoginRequest(false);
        }

        private LoginRequest CreatePasswordResetRequest()
        {
            var request = CreateBaseLoginRequest(true);

            // The current password moves into DriverPasswordSet and the active password is
            // cleared.
            Config.DeviceInfo.DriverPasswordSet = Config.DeviceInfo.DriverPassword;
            Config.DeviceInfo.DriverPassword = string.Empty;
            return request;
        }

        private LoginRequest CreateBaseLoginRequest(bool ignoreVersion)
        {
            var request = new LoginRequest
            {
                AppN = Config.ApplicationInfo.AppName,
                AppV = Config.ApplicationInfo.AppVersion,
                Locale = CultureInfo.CurrentCulture.ToString(),
                SyncRequired = PollService.AdminSyncRequired
            };

            // The minimum timestamp is the default so the server sends the full configuration. The
            // stored timestamp is used only when the versions match or when it is a password
            // reset.
            request.CfgTStamp = DateTimeUtil.wGlnMinDateTimeStr;

            if (ignoreVersion || VersionsAreTheSame)
            {
                if (!string.IsNullOrEmpty(Config.MlConfiguration?.TStamp))
                {
                    request.CfgTStamp = DateTimeUtil.ToValidwGLNDateTimeStr(Config.MlConfiguration.TStamp);
                }
            }

            return request;
        }

        /// <summary>
        /// Compares the config version with the app version using only as many dot-separated parts
        /// as the config has. For example, config "2.1" matches app "2.1.7", but config "2.1.7"
        /// never matches app "2.1".
        /// </summary>
        private bool VersionsAreTheSame
        {
            get
            {
                bool result = false;

                // Assumes that MlConfiguration is not null here.
                var configVersion = Config.MlConfiguration.Ver;
                var appVersion = Config.ApplicationInfo.AppVersion;

                if (!string.IsNullOrEmpty(configVersion) && !string.IsNullOrEmpty(appVersion))
                {
                    var configVersionArr = configVersion.Split('.');
                    var appVersionArr = appVersion.Split('.');

                    if (configVersionArr.Length <= appVersionArr.Length)
                    {
                        Array.Resize(ref appVersionArr, configVersionArr.Length);
                        result = configVersionArr.SequenceEqual(appVersionArr);
                    }
                }

                return result;
            }
        }

        private LogoutRequest CreateLogoutRequest()
        {
            return new LogoutRequest();
        }

        #endregion ILoginService Implementation
    }
}
