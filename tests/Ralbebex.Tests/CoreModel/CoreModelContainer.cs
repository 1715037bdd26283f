using System;
using System.IO;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Services;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Tests.Core;

namespace Ralbebex.Tests.CoreModel
{
    /// <summary>
    /// The start-up part of BaseAppContainer that these parts rest on: the config files read from
    /// the private folder and registered, the info objects, and Configuration as IConfiguration.
    /// </summary>
    static class CoreModelContainer
    {
        public static string Folder { get; private set; }

        public static IMLFileSystemService Files => Resolver.Resolve<IMLFileSystemService>();

        /// <summary>Writes AdminConfig.xml (a wGlnResponseCfg element) first when one is given.</summary>
        public static IConfiguration Start(string adminConfigXml = null, string driverId = "D1")
        {
            Folder = CoreTestContainer.NewFolder();
            CoreTestContainer.Create(Folder);
            Resolver.RegisterSingleton<IPermissionService>(new NoPermissions());
            Resolver.RegisterSingleton<IScanningService>(new NoScanner());
            Resolver.RegisterSingleton<IProgressIndicator>(new NoProgressIndicator());
            Resolver.RegisterSingleton<ISettingsService>(new NoSettings());
            Resolver.RegisterSingleton<IMLFileSystemService>(new TestFileSystemService());
            if (adminConfigXml != null)
            {
                File.WriteAllText(Path.Combine(Folder, "AdminConfig.xml"), adminConfigXml);
                Resolver.RegisterSingleton<SyncResponseCfg>(Files.ReadMLConfig());
            }
            Resolver.RegisterSingleton<IApplicationInfo>(new ApplicationInfo { AppName = "MobileLink X", AppVersion = "1.0.0.B1" });
            Resolver.RegisterSingleton<IDeviceInfo>(new DeviceInfo { DriverId = driverId, DriverPassword = "pw" });
            Resolver.RegisterSingleton<ISystemInfo>(new SystemInfo());
            Resolver.RegisterSingleton<IConfiguration, Configuration>();
            return Resolver.Resolve<IConfiguration>();
        }

        class TestFileSystemService : MLFileSystemService
        {
            public override string GetReceiptPrintPath() => Folder;
            public override void DeleteReceiptPrintDir() { }
            public override string GetSharedMessagesDir() => Folder;
        }

        class NoSettings : ISettingsService
        {
            public string DeveloperOptionKey => null;
            public string BypassActivationKey => null;
            public bool BypassActivation { get; set; }
            public string FeaturesTrackingKey => null;
            public bool FeaturesTracking => false;
            public DateTime SafeConfirmationPageLastTrigger { get; set; }
            public int DaysInterval => 0;
            public System.Threading.Tasks.Task EnableDeveloperOptions() => System.Threading.Tasks.Task.CompletedTask;
            public bool IsDeveloperOptionsEnabled => false;
            public bool SetSetting(string key, bool value) => false;
            public void ReactivateDevice() { }
            public bool RemindSafePage() => false;
        }

        class NoPermissions : IPermissionService
        {
            public bool HasStoragePermission => false;
            public bool HasRequiredPermissions(Action onGranted) => false;
        }

        class NoScanner : AbstractScanningService
        {
            public override string ServiceName => "None";
            public override void ConnectScanner() { }
            public override void DisconnectScanner() { }
            public override bool EnableScanner(bool enable) => false;
            public override bool HasPhysicalScanner() => false;
            public override bool IsEnabled() => false;
            public override void ShutdownScanner() { }
            public override SymbologyConfig GetSymbologyConfig() => null;
            public override void SetSymbologyConfig(SymbologyConfig symbologyConfig) { }
        }
    }
}
