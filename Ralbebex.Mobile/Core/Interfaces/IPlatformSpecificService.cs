/*
 * Declares the device features that shared code reaches through one interface: dialing, device and
 * version names, feedback beeps, log sending, network checks, file broadcasts, permission checks
 * and camera scanning setup. An implementation supplies the behaviour behind each call.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Constants;
using GARVEVEX.Foundation.Scanning.Enums;

namespace Ralbebex.Mobile.Core.Interfaces
{
    public interface IPlatformSpecificService
    {
        bool IsDualApp();
        void CallNumber(string uri);
        string GetDeviceName();
        string MLVersionFull();
        /// <summary>
        /// Passing no argument is the same as passing false, both here and in BadBeep.
        /// </summary>
        void GoodBeep( bool aggressive = false );
        void BadBeep(bool aggressive = false);
        void CompleteBeep();
        /// <summary>
        /// The toast callback is optional and defaults to null.
        /// </summary>
        void SendLogs(ToastAction toast = null);
        /// <summary>
        /// Both action and args default to null, so a call with no arguments is allowed.
        /// </summary>
        void OpenHOSApplication(string action = null, Dictionary<string, string> args = null);
        void DisableAnimationsTemporary();
        bool NetworkIsConnected();
        void BroadcastPaymentMessage(List<string> files);
        void BroadcastStatusMessage(BroadcastServiceActions action, List<string> files);
        void BroadcastArriveStopMessage(BroadcastServiceActions action, List<string> files);
        void BroadcastStopWithRouteMessage(List<string> files);
        void InitializeItemSounds(bool aggressiveTones);
        bool HasRequiredPermissions();
        void CloseMLX();
        void UpdateCameraScanningService(CameraScanningServiceType serviceType, string licenseKey);
    }
}
