using GARVEVEX.Foundation.Core.Enums;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// Device facts and settings screens of the platform the app runs on.
    /// </summary>
    public interface IPlatformService
    {
        string AppName { get; }
        string PackageName { get; }
        string DeviceInfo { get; }
        string OSInfo { get; }
        int ActiveThreadCount { get; }
        DeviceOrientation DeviceOrientation { get; }
        bool IsGpsEnabled { get; }
        bool IsNetworkConnected { get; }
        bool IsTelephonyAvailable { get; }
        bool IsAndroid { get; }
        bool IsIOS { get; }
        /// <summary>
        /// Memory in MB.
        /// </summary>
        double AvailableMemory { get; }
        double AppConsumedMemory { get; }
        IBatteryMonitor BatteryMonitor { get; }

        void CallNumber(string number);
        bool OpenAppByLink(string url);
        void CloseApp();

        void OpenGpsSettings();
        void OpenNFCSettings();
        void OpenTimeSettings();
    }
}
