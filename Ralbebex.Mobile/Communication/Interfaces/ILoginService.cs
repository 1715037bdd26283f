/*
 * Declares the driver login contract: online and offline login, password reset, SSO logout,
 * logout, login requests and the logged-in state. OnMessage is bound to the CommMessageReceived
 * topic, so incoming communication messages reach the service through the event broker rather than
 * through direct calls. Optional flags such as forceResetDriverID, loginFromOutside,
 * logoutFromOutside, offline and forceQueue all default to false, so callers that omit them get
 * the plain path.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface ILoginService
    {
        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        void OnMessage(object sender, MessageEventArgs e);

        void ResetDriverData(bool forceResetDriverID = false);

        bool IsLoggedIn { get; }

        bool IsForceEndOfTripStarted { get; set; }

        void Login(string driverId, bool loginFromOutside = false);
        void LoginOffline(string driverId, string driverName);
        void OnLoginSuccess(LoginSuccessfulEventArgs args = null);
        void ResetPassword();
        void SsoLogout();
        void Logout(bool logoutFromOutside = false);
        void PublishLogoutEvent(bool offline = false);
        void SendLoginRequest(bool forceQueue = false);
    }
}
