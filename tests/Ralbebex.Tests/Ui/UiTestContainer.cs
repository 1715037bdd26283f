using System.Collections.Generic;
using System.IO;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using GARVEVEX.Foundation.Scanning.Enums;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Persistence.Services;
using Ralbebex.Mobile.Persistence.SummaryForms.Services;
using Ralbebex.Mobile.Ui.App.Container;
using Ralbebex.Tests.Core;
using Ralbebex.Tests.Foundation;
using Unity;

namespace Ralbebex.Tests.Ui
{
    /// <summary>
    /// The app's container as RegisteredBaseAppContainer builds it, with what AppContainer's
    /// platform part registers replaced by the portable services on a temp folder.
    /// </summary>
    class UiTestContainer : RegisteredBaseAppContainer
    {
        readonly string folder = CoreTestContainer.NewFolder();

        public static IUnityContainer Create()
        {
            FormsTestPlatform.Init();
            var container = new UnityContainer().AddNewExtension<SimpleEventBrokerExtension>();
            new UiTestContainer().InitContainer(container);
            return container;
        }

        protected override void RegisterPlatformTypes(IUnityContainer container)
        {
            Resolver.RegisterSingleton<IFileService>(new CoreTestContainer.TempFileService(folder));
            Resolver.RegisterSingleton<IPlatformService>(new CoreTestContainer.TestPlatformService());
            Resolver.RegisterSingleton<IPlatformSpecificService, TestPlatformSpecificService>();
            Resolver.RegisterSingleton<IMLFileSystemService, TestFileSystemService>();
            Resolver.RegisterSingleton<IDatabaseService, DatabaseService>();
            Resolver.RegisterSingleton<IRoutingDatabaseService, RoutingDatabaseService>();
            Resolver.RegisterSingleton<ISummaryFormsDatabaseService, SummaryFormsDatabaseService>();
            Resolver.RegisterSingleton<IFieldDataDatabaseService, FieldDataDatabaseService>();
            Resolver.RegisterSingleton<IKeyValueStoreService, KeyValueStoreService>();
        }

        protected override void AddPlatformInfo(ApplicationInfo applicationInfo, DeviceInfo deviceInfo, SystemInfo systemInfo, IUnityContainer container)
        {
            applicationInfo.AppVersion = "1.0.0";
            deviceInfo.DeviceId = "TEST-DEVICE";
        }

        class TestFileSystemService : MLFileSystemService
        {
            public override string GetReceiptPrintPath() => Path.Combine(privatePath, "ReceiptPrint");
            public override void DeleteReceiptPrintDir() { }
            public override string GetSharedMessagesDir() => Path.Combine(privatePath, "Messages");
        }

        class TestPlatformSpecificService : IPlatformSpecificService
        {
            public bool IsDualApp() => false;
            public void CallNumber(string uri) { }
            public string GetDeviceName() => "Test";
            public string MLVersionFull() => "1.0.0";
            public void GoodBeep(bool aggressive = false) { }
            public void BadBeep(bool aggressive = false) { }
            public void CompleteBeep() { }
            public void SendLogs(ToastAction toast = null) { }
            public void OpenHOSApplication(string action = null, Dictionary<string, string> args = null) { }
            public void DisableAnimationsTemporary() { }
            public bool NetworkIsConnected() => false;
            public void BroadcastPaymentMessage(List<string> files) { }
            public void BroadcastStatusMessage(BroadcastServiceActions action, List<string> files) { }
            public void BroadcastArriveStopMessage(BroadcastServiceActions action, List<string> files) { }
            public void BroadcastStopWithRouteMessage(List<string> files) { }
            public void InitializeItemSounds(bool aggressiveTones) { }
            public bool HasRequiredPermissions() => true;
            public void CloseMLX() { }
            public void UpdateCameraScanningService(CameraScanningServiceType serviceType, string licenseKey) { }
        }
    }
}
