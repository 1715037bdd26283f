using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Services;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Scanning.Services;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Persistence.Services;
using Ralbebex.Mobile.Persistence.SummaryForms.Services;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.App.Container;
using Ralbebex.Tests.Core;
using Ralbebex.Tests.Foundation;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Services;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Tests.Ui
{
    /// <summary>
    /// The app's container as RegisteredBaseAppContainer builds it, with what AppContainer's
    /// platform part registers replaced by the portable services on a temp folder.
    /// </summary>
    class UiTestContainer : RegisteredBaseAppContainer
    {
        readonly string folder;
        static string version;

        /// <summary>The page stack the app's navigation pushes onto.</summary>
        public static NavigationPage Pages { get; private set; }

        UiTestContainer(string folder) { this.folder = folder; }

        /// <summary>
        /// A start of the app; a folder of an earlier start keeps its data, and the version is the
        /// installed one.
        /// </summary>
        public static IUnityContainer Create(string folder = null, string installedVersion = "1.0.0")
        {
            FormsTestPlatform.Init();
            version = installedVersion;
            var container = new UnityContainer().AddNewExtension<SimpleEventBrokerExtension>();
            new UiTestContainer(folder ?? CoreTestContainer.NewFolder()).InitContainer(container);
            // The navigation XNavigation.Setup registers when the app starts, on a plain root page.
            Pages = new NavigationPage(new ContentPage());
            var navigation = new PageNavigation(Pages.Navigation);
            container.RegisterInstance<INavigation>(navigation);
            container.RegisterInstance<IPageNavigation>(navigation);
            // A received route, registered as RoutingService does.
            container.RegisterInstance<IRoute>(new Route { Id = "route-1" });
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
            Resolver.RegisterSingleton<INetworkService>(new NetworkService());
            Resolver.RegisterSingleton<HttpClientHandler>(new HttpClientHandler());
            Resolver.RegisterSingleton<IScanningService, TestScanner>();
            Resolver.RegisterSingleton<IGpsListener, NoGpsListener>();
            Resolver.RegisterSingleton<IGlympseEnrouteFactory, TestGlympseFactory>();
            Resolver.RegisterSingleton<IGlympseFactory, TestGlympseFactory>();
        }

        protected override void AddPlatformInfo(ApplicationInfo applicationInfo, DeviceInfo deviceInfo, SystemInfo systemInfo, IUnityContainer container)
        {
            applicationInfo.AppVersion = version;
            deviceInfo.DeviceId = "TEST-DEVICE";
        }

        class TestGlympseFactory : IGlympseEnrouteFactory, IGlympseFactory
        {
            public Glympse.EnRoute.GEnRouteManager CreateManager() => new Glympse.EnRoute.Android.EnRouteFactory(null).createEnRouteManager();
            public Glympse.GGlympseFactory CreateFactory() => new Glympse.EnRoute.Android.GlympseFactory(null);
        }

        class TestScanner : AbstractScanningService
        {
            public override string ServiceName => "Test";
            public override void ConnectScanner() { }
            public override void DisconnectScanner() { }
            public override bool EnableScanner(bool enable) => true;
            public override bool HasPhysicalScanner() => false;
            public override bool IsEnabled() => true;
            public override void ShutdownScanner() { }
            public override SymbologyConfig GetSymbologyConfig() => null;
            public override void SetSymbologyConfig(SymbologyConfig symbologyConfig) { }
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
            public string MLVersionFull() => version;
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
