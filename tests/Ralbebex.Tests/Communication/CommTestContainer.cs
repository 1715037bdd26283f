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
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Communication.Demo.Services;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Perform.Services;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Persistence.Services;
using Ralbebex.Tests.CoreModel;

namespace Ralbebex.Tests.Communication
{
    /// <summary>
    /// The communication registrations of BaseAppContainer on the core model container; the
    /// platform's HttpClientHandler hands each post to the wGLN server stand-in.
    /// </summary>
    static class CommTestContainer
    {
        public static IConfiguration Start(StandInServer server, string adminConfigXml = null)
        {
            var config = CoreModelContainer.Start(adminConfigXml);
            Resolver.RegisterSingleton<HttpClientHandler>(server);
            Resolver.RegisterSingleton<IDatabaseService, DatabaseService>();
            Resolver.RegisterSingleton<IKeyValueStoreService, KeyValueStoreService>();
            Resolver.RegisterSingleton<INetworkService>(new NetworkService());
            Resolver.RegisterSingleton(Stub<IPlatformSpecificService>.Create(name =>
                name == "NetworkIsConnected" ? true : name == "MLVersionFull" ? "1.0.0" : null));
            Resolver.RegisterSingleton(Stub<IAppCenterReporterService>.Create());

            Resolver.RegisterSingleton<ICommunicator, WGlnCommunicator<MessageQueueEntity>>("WGlnCommunicator");
            Resolver.RegisterSingletonByName<ICommunicator, WGlnDemoCommunicator>();
            Resolver.RegisterSingleton<ICommunicator, Communicator>();
            Resolver.RegisterSingletonByName<ICommunicator, PerformLinkCommunicator>();
            Resolver.RegisterSingleton<I2020DatabaseService, T2020DatabaseService>();
            Resolver.RegisterSingleton<IDemoService, DemoService>();
            Resolver.RegisterSingleton<ILoadBalancer, LoadBalancer>();
            Resolver.RegisterSingleton<IActivationService, ActivationService>();
            Resolver.RegisterSingleton<ILoginService, LoginService>();
            Resolver.RegisterSingleton<ISyncService, SyncService>();
            Resolver.RegisterSingleton<IAdditionalInfoService, AdditionalInfoService>();
            return config;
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
