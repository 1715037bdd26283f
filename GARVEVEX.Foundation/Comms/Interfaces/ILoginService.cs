/*
 * Contract for a login service that handles incoming messages, reports login state, logs in online
 * or offline and sends login requests.
 */
using GARVEVEX.Foundation.Comms.Events;

namespace GARVEVEX.Foundation.Comms.Interfaces
{
    public interface ILoginService
    {
        void OnMessage(object sender,MessageEventArgs e);
        bool IsLoggedIn { get; }
        void Login(string driverId, bool loginFromOutside = false);
        void LoginOffline(string driverId, string driverName);
        void OnLoginSuccess(LoginSuccessfulEventArgs args = null);
        void SendLoginRequest(bool forceQueue = false);
    }
}
