using System;
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Locations;
using Android.OS;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Plugin.Connectivity;

namespace GARVEVEX.Foundation.Core.Droid.Services
{
    /// <summary>
    /// The device as Android reports it: app, OS, memory, battery, network, and the system apps
    /// (dialer, settings, link viewers) started by intent.
    /// </summary>
    public class AndroidPlatformService : IPlatformService
    {
        private const double MB = 1024 * 1024;

        private static Context Context => Application.Context;

        public string AppName => Context.PackageManager.GetApplicationLabel(Context.ApplicationInfo);

        public string PackageName => Context.PackageName;

        public string DeviceInfo => $"{Build.Manufacturer} {Build.Model}";

        public string OSInfo => $"Android {Build.VERSION.Release} (API {(int)Build.VERSION.SdkInt})";

        public int ActiveThreadCount => Process.GetCurrentProcess().Threads.Count;

        public DeviceOrientation DeviceOrientation
        {
            get
            {
                switch (Context.Resources.Configuration.Orientation)
                {
                    case Orientation.Portrait:
                        return DeviceOrientation.Portrait;
                    case Orientation.Landscape:
                        return DeviceOrientation.Landscape;
                    default:
                        return DeviceOrientation.Undefined;
                }
            }
        }

        public bool IsGpsEnabled => (Context.GetSystemService(Context.LocationService) as LocationManager)?.IsProviderEnabled(LocationManager.GpsProvider) ?? false;

        public bool IsNetworkConnected => CrossConnectivity.Current.IsConnected;

        public bool IsTelephonyAvailable => Context.PackageManager.HasSystemFeature("android.hardware.telephony");

        public bool IsAndroid => true;

        public bool IsIOS => false;

        public double AvailableMemory
        {
            get
            {
                var info = new ActivityManager.MemoryInfo();
                (Context.GetSystemService(Context.ActivityService) as ActivityManager)?.GetMemoryInfo(info);
                return info.AvailMem / MB;
            }
        }

        public double AppConsumedMemory => Process.GetCurrentProcess().WorkingSet64 / MB;

        public IBatteryMonitor BatteryMonitor => AndroidBatteryMonitor.Instance;

        public void CallNumber(string number) => Start(new Intent(Intent.ActionDial, Android.Net.Uri.Parse("tel:" + number)));

        /// <summary>
        /// Opens the app that handles the link; false when none does.
        /// </summary>
        public bool OpenAppByLink(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            if (intent.ResolveActivity(Context.PackageManager) == null)
                return false;
            Start(intent);
            return true;
        }

        /// <summary>
        /// Closes the app's task; the process ends with its last activity.
        /// </summary>
        public void CloseApp()
        {
            var activity = Resolver.Resolve<Android.App.Activity>();
            if (activity != null)
                activity.FinishAndRemoveTask();
        }

        public void OpenGpsSettings() => Start(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));

        public void OpenNFCSettings() => Start(new Intent(Android.Provider.Settings.ActionNfcSettings));

        public void OpenTimeSettings() => Start(new Intent(Android.Provider.Settings.ActionDateSettings));

        private static void Start(Intent intent)
        {
            intent.AddFlags(ActivityFlags.NewTask);
            Context.StartActivity(intent);
        }
    }
}
