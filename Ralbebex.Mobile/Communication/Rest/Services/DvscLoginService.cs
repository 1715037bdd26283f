/*
 * Logs a driver into and out of the vehicle safety check. Each request is sent through RestComm,
 * and the calling method then awaits a TaskCompletionSource, held in LoginResult or LogoutResult,
 * until the matching broker event handler completes it with the reply. IsLoggedIn is the state
 * shared across calls: Logout sends a request only once a login has set it, and Login may set it
 * without any request when configuration does not call for the check.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Messages;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Communication.Rest.Events;

namespace Ralbebex.Mobile.Communication.Rest.Services
{
    public class DvscLoginService : IAlternateLoginService
    {
        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public IDvscCommunicator RestComm { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        public bool IsLoggedIn { get; set; }

        #region Variables

        /// <summary>
        /// True when either the DVSC flag or the inspection flag is set; Login itself tests
        /// EnableDVSCInspection together with CanUseDvsc instead.
        /// </summary>
        public bool IsLoginEnabled => Config.IsDVSC || Config.EnableDVSCInspection;
        private bool IsLoginSuccessful { get; set; }
        private bool IsLogoutSuccessful { get; set; }

        /// <summary>
        /// Login reads this only in 2020 mode while the network is disconnected; when it is true
        /// there, the login succeeds locally without contacting the server.
        /// </summary>
        public bool IsRouteInServiceForFoodOfflineLogin { get; set; } = false;

        public string LoginFailedAlert => nameof(LingualString.Dvsc_LoginFailed);
        public string LogoutFailedAlert => nameof(LingualString.Dvsc_LogoutFailed);
        #endregion

        #region RestCommunication

        /// <summary>
        /// Non-null only while StartLogin awaits a reply. OnAlternateLoginSuccessful completes it
        /// and StartLogin clears it afterwards, so a reply that arrives with no login pending is
        /// dropped.
        /// </summary>
        public TaskCompletionSource<AltDriverAuthenticationReceivedEventArgs> LoginResult;

        public TaskCompletionSource<AltDriverAuthenticationReceivedEventArgs> LogoutResult;

        #endregion

        #region ILoginService Members
        
        /// <summary>
        /// Chooses between a server login and a local one. Example: with onlyAlternateLogin false
        /// and EnableDVSCInspection false, it returns (true, "") and sets IsLoggedIn without
        /// sending anything; with inspection on, CanUseDvsc true and the network up, it sends a
        /// request and awaits the reply.
        /// </summary>
        public async Task<(bool IsSuccessful, string ErrorDescription)> Login(string driverId, bool loginFromOutside = false, bool onlyAlternateLogin = false)
        {
            if (onlyAlternateLogin)
            {
                return await StartLogin(driverId);
            }
            if (Config.EnableDVSCInspection && Config.CanUseDvsc)
            {
                // In 2020 mode with no network connection, a route flagged for offline login is
                // logged in locally instead of waiting on a server reply.
                if (Config.Is2020Mode && !Resolver.Resolve<INetworkService>().IsConnected && IsRouteInServiceForFoodOfflineLogin)
                {
                    return await SetIsLoggedIn();
                }
                else
                {
                    return await StartLogin(driverId); 
                }                
            }
            return await SetIsLoggedIn();

        }

        private async Task<(bool IsSuccessful, string ErrorDescription)> SetIsLoggedIn()
        {
            IsLoggedIn = true;
            return await Task.FromResult((true, ""));
        }

        private async Task<(bool IsSuccessful, string ErrorDescription)> StartLogin(String driverId)
        {
            Logger.Information($"DVSC: Login driver ({driverId}) into vehicle safety check");
            Resolver.Resolve<IKeyValueStoreService>().RemoveEntity<GeotabSession>();
            //reset the task in case we lost network connection the first time
            if (LoginResult != null)
            {
                // A StartLogin call still awaiting the earlier source then throws
                // TaskCanceledException rather than waiting on a lost reply.
                LoginResult.TrySetCanceled();
            }

            var dvscAuthenticationeReceivedTask = new TaskCompletionSource<AltDriverAuthenticationReceivedEventArgs>();
            // The source is stored before the request is sent, so a reply raised immediately by
            // the event handler finds it.
            LoginResult = dvscAuthenticationeReceivedTask;
            SendDriverAuthenticationRequest(Commands.DriverLogin);
            // Completes only when OnAlternateLoginSuccessful supplies a reply or a later
            // StartLogin cancels this source; there is no timeout here.
            AltDriverAuthenticationReceivedEventArgs dvscResponse = await dvscAuthenticationeReceivedTask.Task;
            LoginResult = null;

            // Reset first so that a success from an earlier login is never reported for this
            // attempt.
            IsLoginSuccessful = false;
            if (dvscResponse != null && dvscResponse.DvscResponse != null)
            {
                // Only a Success result code counts as logged in. A null response or a null
                // DvscResponse counts as a failed login.
                IsLoginSuccessful = dvscResponse.DvscResponse.Res == WirelessResponseCodes.Success;
                if (IsLoginSuccessful)
                {
                    IsLoggedIn = true;
                }
            }
            return (IsLoginSuccessful, dvscResponse.ErrorDescription);
        }

        /// <summary>
        /// Start Logout.
        /// </summary>
        public async Task<(bool IsSuccessful, string ErrorDescription)> Logout(bool logoutFromOutside = false)
        {
            Logger.Information("DVSC: Logout driver from vehicle safety check");
            string errorDescription = string.Empty;
            // Without a prior login no request is sent, and the error description stays empty.
            if (IsLoggedIn)
            {
                //reset the task in case we lost network connection the first time
                if (LogoutResult != null)
                {
                    LogoutResult.TrySetCanceled();
                }

                // Uses the same handshake as StartLogin: store the source, send DriverLogout,
                // await OnAlternateLogoutSuccessful, then clear the source.
                var logoutResultTask = new TaskCompletionSource<AltDriverAuthenticationReceivedEventArgs>();
                LogoutResult = logoutResultTask;
                SendDriverAuthenticationRequest(Commands.DriverLogout);
                var dvscResponse = await logoutResultTask.Task;
                LogoutResult = null;
                if (dvscResponse != null && dvscResponse.DvscResponse != null)
                {
                    IsLogoutSuccessful = dvscResponse.DvscResponse.Res == WirelessResponseCodes.Success;
                }
                errorDescription = dvscResponse?.ErrorDescription;
                // Local login state is cleared whatever the server answered, even when the reply
                // is null or not a success.
                IsLoggedIn = false;
                IsLoginSuccessful = false;
            }
            else
            {
                Logger.Warning("DVSC: Logout won't be performed. Driver is not logged in.");
            }
            return (IsLogoutSuccessful, errorDescription);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Send driver login/logout request
        /// </summary>
        /// <param name="command">Login or logout</param>
        private void SendDriverAuthenticationRequest(Commands command)
        {
            var request = CreateDvscLoginRequest(command);
            RestComm.SendMessage(request);
        }

        /// <summary>
        /// Create driver login request type frame
        /// </summary>
        /// <param name="command">frame command</param>
        /// <returns>dvsc authentication request with appropriate properties</returns>
        private AltDriverAuthenticationRequest CreateDvscLoginRequest(Commands command)
        {
           return new AltDriverAuthenticationRequest(command) {AppV = Config.ApplicationInfo.AppVersion};
        }

        private void SetDriverDetailsAndConfigData(AltResponse dvscResponse)
        {
            // Driver and organisation names are copied from the reply only when CanUseDvsc is
            // false, and DeviceInfo is then registered as the IDeviceInfo instance.
            if (!Config.CanUseDvsc)
            {
                Config.DeviceInfo.DriverName = dvscResponse.Name;
                Config.DeviceInfo.OrgName = dvscResponse.OrgName;
                Resolver.RegisterInstance<IDeviceInfo>(Config.DeviceInfo);
            }
        }

        #endregion


        #region Message Handling

        /// <summary>
        /// Event run on receive of MDT_DriverAuthenticationResponseMessage
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the process data..</param>
        [SubscribesTo("AlternateLoginSuccessfulEvent", typeof(EventHandler<AltDriverAuthenticationReceivedEventArgs>))]
        public void OnAlternateLoginSuccessful(object sender, AltDriverAuthenticationReceivedEventArgs e)
        {
            // Completes the pending login with any reply, successful or not, and StartLogin then
            // judges success from the result code. Driver details are copied first, so they are in
            // place before the login resumes.
            if (e.DvscResponse != null)
            {
                SetDriverDetailsAndConfigData(e.DvscResponse);
            }

            LoginResult?.SetResult(e);
        }

        [SubscribesTo("AlternateLogoutSuccessfulEvent", typeof(EventHandler<AltDriverAuthenticationReceivedEventArgs>))]
        public void OnAlternateLogoutSuccessful(object sender, AltDriverAuthenticationReceivedEventArgs e)
        {

            // When no logout is pending, the reply is ignored.
            LogoutResult?.SetResult(e);
        }

        #endregion
    }
}
