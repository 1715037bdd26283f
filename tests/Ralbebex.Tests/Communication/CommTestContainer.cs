using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Services;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Persistence.FieldData.Services;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Persistence.Services;
using Ralbebex.Mobile.Persistence.SummaryForms.Services;
using Ralbebex.Mobile.Ui.App.Container;
using Ralbebex.Tests.Core;
using Ralbebex.Tests.Foundation;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Services;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Tests.Communication
{
    /// <summary>
    /// The app's container as RegisteredBaseAppContainer builds it, with AppContainer's platform
    /// part on a temp folder: the network is up and the HttpClientHandler hands each post to the
    /// wGLN server stand-in.
    /// </summary>
    class CommTestContainer : RegisteredBaseAppContainer
    {
        readonly HttpClientHandler server;

        public static string Folder { get; private set; }

        public static IMLFileSystemService Files => Resolver.Resolve<IMLFileSystemService>();

        CommTestContainer(HttpClientHandler server) { this.server = server; }

        public static IConfiguration Start(StandInServer server)
        {
            FormsTestPlatform.Init();
            Folder = CoreTestContainer.NewFolder();
            var container = new UnityContainer().AddNewExtension<SimpleEventBrokerExtension>();
            // The navigation the shown dashboard hands its view model, on a plain root page.
            container.RegisterInstance<IPageNavigation>(new PageNavigation(new NavigationPage(new ContentPage()).Navigation));
            new CommTestContainer(server).InitContainer(container);
            return Resolver.Resolve<IConfiguration>();
        }

        protected override void RegisterPlatformTypes(IUnityContainer container)
        {
            Resolver.RegisterSingleton<IFileService>(new CoreTestContainer.TempFileService(Folder));
            Resolver.RegisterSingleton<IPlatformService>(new CoreTestContainer.TestPlatformService());
            Resolver.RegisterSingleton(Stub<IPlatformSpecificService>.Create(name =>
                name == "NetworkIsConnected" ? true : name == "MLVersionFull" ? "1.0.0" : null));
            Resolver.RegisterSingleton<IMLFileSystemService, TestFileSystemService>();
            Resolver.RegisterSingleton<IDatabaseService, DatabaseService>();
            Resolver.RegisterSingleton<IRoutingDatabaseService, RoutingDatabaseService>();
            Resolver.RegisterSingleton<ISummaryFormsDatabaseService, SummaryFormsDatabaseService>();
            Resolver.RegisterSingleton<IFieldDataDatabaseService, FieldDataDatabaseService>();
            Resolver.RegisterSingleton<IKeyValueStoreService, KeyValueStoreService>();
            Resolver.RegisterSingleton<INetworkService>(new NetworkService());
            Resolver.RegisterSingleton(server);
            Resolver.RegisterSingleton(Stub<IScanningService>.Create());
            Resolver.RegisterSingleton(Stub<IGpsListener>.Create());
            Resolver.RegisterSingleton(Stub<IGlympseEnrouteFactory>.Create());
            Resolver.RegisterSingleton(Stub<IGlympseFactory>.Create());
            Resolver.RegisterSingleton(Stub<IAppCenterReporterService>.Create());
        }

        protected override void AddPlatformInfo(ApplicationInfo applicationInfo, DeviceInfo deviceInfo, SystemInfo systemInfo, IUnityContainer container)
        {
            applicationInfo.AppVersion = "1.0.0";
        }

        class TestFileSystemService : MLFileSystemService
        {
            public override string GetReceiptPrintPath() => Path.Combine(privatePath, "ReceiptPrint");
            public override void DeleteReceiptPrintDir() { }
            public override string GetSharedMessagesDir() => Path.Combine(privatePath, "Messages");
        }
    }

    /// <summary>
    /// Answers each post as stubs/WGlnServer does (PerformLink syncs by its sync type header), or
    /// with the status that is set.
    /// </summary>
    class StandInServer : HttpClientHandler
    {
        public List<(string Url, string Body)> Posts { get; } = new List<(string, string)>();

        public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            byte[] body = await request.Content.ReadAsByteArrayAsync();
            string syncType = request.Headers.TryGetValues("xxx-pl-syncType", out var values) ? values.First() : null;
            lock (Posts)
                Posts.Add((request.RequestUri.ToString(), syncType ?? Encoding.UTF8.GetString(body)));
            if (Status != HttpStatusCode.OK)
                return new HttpResponseMessage(Status);
            if (syncType != null)
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new ByteArrayContent(WGlnServer.Program.PerformLink(
                    syncType, request.Headers.GetValues("xxx-pl-compress").First() == "1", new MemoryStream(body))) };
            var reply = WGlnServer.Program.Answer(XElement.Parse(Encoding.UTF8.GetString(body)), request.RequestUri.Authority);
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply.ToString(), Encoding.UTF8, "application/xml") };
        }

        /// <summary>
        /// The server list of the stand-in's sync reply, as the device keeps it.
        /// </summary>
        public static SyncResponseServerMetaData ServerData() => Serializer.Deserialize<SyncResponse>(WGlnServer.Program.Answer(
            XElement.Parse("<MLW Cmd=\"42\"/>"), "127.0.0.1:8085").ToString()).ServerMetaData;
    }

    /// <summary>
    /// Waits until the condition holds, for up to ten seconds.
    /// </summary>
    static class Wait
    {
        public static async Task<bool> Until(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                await Task.Delay(100);
            return condition();
        }
    }

    /// <summary>
    /// The broker events of the communication services that the tests wait for.
    /// </summary>
    public class CommEvents
    {
        public List<MessageEventArgs> Received { get; } = new List<MessageEventArgs>();
        public TaskCompletionSource<bool> Synced { get; } = new TaskCompletionSource<bool>();

        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            lock (Received)
                Received.Add(e);
        }

        public MessageEventArgs Reply(Commands command)
        {
            lock (Received)
                return Received.FirstOrDefault(e => e.Command == command);
        }

        [SubscribesTo("SyncSuccessful")]
        public void OnSynced(object sender, EventArgs e) => Synced.TrySetResult(true);

        [SubscribesTo("SyncUnsuccessful", typeof(EventHandler<MessageFailEventArgs>))]
        public void OnSyncFailed(object sender, MessageFailEventArgs e) => Synced.TrySetResult(false);
    }

    /// <summary>
    /// A platform service that answers the members named and gives defaults for the rest.
    /// </summary>
    public class Stub<T> : DispatchProxy
    {
        Func<string, object> answer;

        public static T Create(Func<string, object> answer = null)
        {
            var proxy = DispatchProxy.Create<T, Stub<T>>();
            ((Stub<T>)(object)proxy).answer = answer ?? (name => null);
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var type = method.ReturnType;
            return answer(method.Name.Replace("get_", "")) ?? (type == typeof(Task) ? Task.CompletedTask
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
        }
    }
}
