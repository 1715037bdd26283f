using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Unity;

namespace Ralbebex.Tests.Routing
{
    /// <summary>
    /// The routing part of the app container, registered as BaseAppContainer registers it, over a
    /// data folder; the server's side is a communicator that keeps what is sent.
    /// </summary>
    internal static class RoutingApp
    {
        static readonly string DataDir = Core.CoreTestContainer.NewFolder();

        static readonly AppMainThread MainThread = new AppMainThread();
        static Xamarin.Forms.Internals.IPlatformServices FormsPlatform;

        /// <summary>
        /// Gives Xamarin.Forms back the platform the other tests use.
        /// </summary>
        public static void Close() => Xamarin.Forms.Device.PlatformServices = FormsPlatform;

        public static IUnityContainer Build(out SentMessages comm, Mobile.Core.Messages.SyncResponseCfg adminConfig = null)
        {
            Foundation.FormsTestPlatform.Init();
            FormsPlatform = Xamarin.Forms.Device.PlatformServices;
            Xamarin.Forms.Device.PlatformServices = MainThread;
            var container = new UnityContainer().AddNewExtension<SimpleEventBrokerExtension>();
            Resolver.SetResolver(container);
            container.RegisterInstance<IUnityContainer>(container);
            Resolver.RegisterSingleton<IFileService>(new Core.CoreTestContainer.TempFileService(DataDir));
            Resolver.RegisterSingleton<IPlatformService>(new Core.CoreTestContainer.TestPlatformService());
            Resolver.RegisterSingleton<IPermissionService>(new DefaultPermissionService());
            Resolver.RegisterSingleton<IPictureService>(new Pictures());
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IMLFileSystemService, AppFiles>();
            CoreRegistrar.RegisterServices(new ILocalizationDictionary[0]);
            comm = new SentMessages();
            container.RegisterInstance<ICommunicator>(comm);
            container.BuildUp(comm);

            Resolver.RegisterSingleton<GARVEVEX.Foundation.Scanning.Interfaces.IScanningService>(new NoScanner());
            container.RegisterInstance(adminConfig ?? new Mobile.Core.Messages.SyncResponseCfg());
            container.RegisterInstance(new Mobile.Core.Messages.SyncResponsePurposes { Purpose = new List<Mobile.Core.Messages.SyncResponsePurpose>() });
            container.RegisterInstance(new Mobile.Core.Messages.SyncResponsePurposeCategories { PurposeCategory = new List<Mobile.Core.Messages.SyncResponsePurposeCategory>() });
            container.RegisterInstance<Mobile.Core.Interfaces.Models.IDeviceInfo>(new Mobile.Core.Models.DeviceInfo { DriverId = "D1" });
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IConfiguration, Mobile.Core.Models.Configuration>();
            Resolver.RegisterSingleton<IAppCenterReporterService>(new Reports());
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.ISettingsService, Mobile.Ui.Services.SettingsService>();
            container.RegisterInstance<Mobile.Core.Interfaces.Models.IApplicationInfo>(new Mobile.Core.Models.ApplicationInfo { AppVersion = "1.0.B1" });
            container.RegisterInstance<Mobile.Core.Interfaces.Models.ISystemInfo>(new Mobile.Core.Models.SystemInfo());
            Resolver.RegisterSingleton<IDatabaseService, Mobile.Persistence.Services.DatabaseService>();
            Resolver.RegisterSingleton<Mobile.Persistence.Routing.Services.IRoutingDatabaseService, Mobile.Persistence.Routing.Services.RoutingDatabaseService>();
            Resolver.RegisterSingleton<Mobile.FieldData.Interfaces.IFieldDataSqlService, Mobile.Persistence.FieldData.Services.FieldDataServiceSQLite>();
            Resolver.RegisterSingleton<Mobile.GlympseInterfaces.IGlympseService, Mobile.GlympseServices.LegacyGlympseService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IRouteUpdateManager, Mobile.Routing.Helpers.RouteUpdateManager>();
            Resolver.RegisterSingleton<Mobile.Persistence.FieldData.Services.IFieldDataDatabaseService, Mobile.Persistence.FieldData.Services.FieldDataDatabaseService>();
            Resolver.RegisterSingleton<Mobile.Persistence.Interfaces.ICustomerSignatureService, Mobile.Persistence.Services.CustomerSignatureService>();
            Resolver.RegisterSingleton<Mobile.Persistence.Interfaces.IImageServerMediaDBService, Mobile.Persistence.Services.ImageServerMediaDBService>();
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IFieldEncryptKeyStore, Mobile.Core.Models.FieldEncryptKeyStorePortable>();
            Resolver.RegisterSingleton<Mobile.Core.Interfaces.IFieldEncryptionService, Mobile.Core.Services.FieldEncryptionService>();
            Resolver.RegisterSingleton<Mobile.Communication.Interfaces.IPollService, Mobile.Routing.Services.MLPollService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IRoutingService, Mobile.Routing.Services.RoutingService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IGeosenseService, Mobile.Routing.Services.GeosenseService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IScanRouteService, Mobile.Routing.Services.ScanRouteService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IReconcileService, Mobile.Routing.Services.ReconcileService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.ICustomerService, Mobile.Routing.Services.CustomerService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IAdHocPaymentService, Mobile.Routing.Services.AdHocPaymentService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IStatusMessageBroadcastService, Mobile.Routing.Services.StatusMessageBroadcastService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.ITextMessageService, Mobile.Routing.Services.TextMessageService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IOdometerConfigService, Mobile.Routing.Services.OdometerConfigService>();
            Resolver.RegisterSingleton<Mobile.Routing.Interfaces.IDriverOptionsService, Mobile.Routing.Services.DriverOptionsService>();
            // The start's database version check opens the app's database and its tables.
            container.Resolve<IDatabaseService>();
            return container;
        }

        /// <summary>
        /// The app's main thread: work handed to it from other threads runs there in turn, as on
        /// the device.
        /// </summary>
        private class AppMainThread : Foundation.FormsTestPlatform, Xamarin.Forms.Internals.IPlatformServices
        {
            readonly System.Collections.Concurrent.BlockingCollection<Action> queue = new System.Collections.Concurrent.BlockingCollection<Action>();
            readonly System.Threading.Thread thread;

            public AppMainThread()
            {
                thread = new System.Threading.Thread(() => { foreach (var action in queue.GetConsumingEnumerable()) action(); }) { IsBackground = true };
                thread.Start();
            }

            public new bool IsInvokeRequired => System.Threading.Thread.CurrentThread != thread;

            public new void BeginInvokeOnMainThread(Action action)
            {
                if (IsInvokeRequired) queue.Add(action); else action();
            }
        }

        /// <summary>
        /// The app's own folders, in the data folder.
        /// </summary>
        private class AppFiles : Mobile.Core.Services.MLFileSystemService
        {
            public override string GetReceiptPrintPath() => Path.Combine(DataDir, "ReceiptPrint");
            public override void DeleteReceiptPrintDir() => Directory.Delete(GetReceiptPrintPath(), true);
            public override string GetSharedMessagesDir() => Directory.CreateDirectory(Path.Combine(DataDir, "Messages")).FullName;
        }

        /// <summary>
        /// The device's pictures: images are kept as they come, already small enough.
        /// </summary>
        private class Pictures : IPictureService
        {
            public byte[] ScaleImage(byte[] image, int maxSizeKb, int maxPixelSize, int stepSize) => image;
            public byte[] ScalePngImage(byte[] image, int maxPixelSize) => image;
            public bool SaveJpgImageToFile(byte[] image, string filePath) { File.WriteAllBytes(filePath, image); return true; }
            public byte[] GetThumbFromImage(byte[] image, bool rotate = false) => image;
            public void ImportImage(string filePath, ref byte[] image, ref byte[] thumb, int resolution, bool rotate, bool compress) => image = thumb = File.ReadAllBytes(filePath);
            public void ImportImage(string filePath, out byte[] image, out byte[] thumb, int resolution) => image = thumb = File.ReadAllBytes(filePath);
            public void RemoveImageFile(string filePath) => File.Delete(filePath);
            public byte[] ConvertTextToImage(string text, int width, int height, string colorHex) => System.Text.Encoding.UTF8.GetBytes(text);
        }

        /// <summary>
        /// App Center reporting without keys: nothing leaves the device.
        /// </summary>
        private class Reports : GARVEVEX.Foundation.Core.Utils.AppCenterReporter
        {
            protected override string IOSKey => null;
            protected override string AndroidKey => null;
            protected override string DeviceId => "test";
        }

        /// <summary>
        /// A device without a barcode scanner.
        /// </summary>
        private class NoScanner : GARVEVEX.Foundation.Scanning.Services.AbstractScanningService
        {
            public override string ServiceName => "none";
            public override void ConnectScanner() { }
            public override void DisconnectScanner() { }
            public override bool EnableScanner(bool enable) => false;
            public override bool HasPhysicalScanner() => false;
            public override bool IsEnabled() => false;
            public override void ShutdownScanner() { }
        }

    }

    /// <summary>
    /// The server's side of the communicator: keeps each request sent and hands replies to the app
    /// as the communicator does.
    /// </summary>
    internal class SentMessages : ICommunicator
    {
        public readonly List<IRequest> Requests = new List<IRequest>();

        [Dependency]
        public IEventUtil EventUtil { get; set; }

        [Publishes("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public event EventHandler<MessageEventArgs> MessageReceivedEvent;

        public void Reply(Commands command, string body)
        {
            EventUtil.PublishEvent(this, MessageReceivedEvent, new MessageEventArgs { Command = command, ResponseBody = body, IsValid = true });
        }

        public Task SendMessage<TReq>(TReq request, bool forceQueue = false) where TReq : IRequest
        {
            lock (Requests) Requests.Add(request);
            return Task.CompletedTask;
        }

        public bool ProcessResponse<TRsp>(string responseBody, Commands command) where TRsp : IResponse => true;
        public bool ValidateResponse(IResponse response, Commands command) => true;
        public long? Latency => null;
        public DateTime LastSendTime => DateTime.MinValue;
        public Commands LastCommand => Commands.None;
        public int? MessageQueueCount => 0;
    }
}
