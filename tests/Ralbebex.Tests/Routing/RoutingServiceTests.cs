using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Routing
{
    [Collection("Resolver")]
    public class RoutingServiceTests : IDisposable
    {
        const string RouteXml = @"<wGlnResponse Type=""2"" Res=""0"" RouteExists=""true"">
  <MLRoute Id=""R100"" TStamp=""2024-01-02T06:00:00"">
    <Trip Id=""T100"" Name=""Route 100"" Seq=""1"" Status=""1"">
      <Stop Id=""S0"" Name=""Central Depot"" Seq=""0"" Type=""0"" Status=""1"" LocationKey=""D1"" />
      <Stop Id=""S1"" Name=""Corner Market"" Seq=""1"" Type=""3"" Status=""1"" CustNo=""C1001"">
        <Job Id=""J1"" JKey=""J1"" Name=""Order 1001"" Type=""3"" Status=""1"" Pcs=""6"">
          <Item Id=""I1"" Key=""I1"" IKey=""SKU-100"" Name=""Water"" Status=""1"" Pcs=""4"" />
        </Job>
      </Stop>
      <Stop Id=""S2"" Name=""Harbor Cafe"" Seq=""2"" Type=""3"" Status=""1"" CustNo=""C1002"" />
      <Stop Id=""S3"" Name=""Central Depot"" Seq=""3"" Type=""1"" Status=""1"" LocationKey=""D1"" />
    </Trip>
  </MLRoute>
</wGlnResponse>";

        readonly IUnityContainer container;
        readonly SentMessages comm;
        readonly IRoutingService routing;

        public RoutingServiceTests()
        {
            container = RoutingApp.Build(out comm);
            routing = container.Resolve<IRoutingService>();
        }

        public void Dispose() => RoutingApp.Close();

        IRoute ReceiveRoute()
        {
            routing.RequestRoute();
            comm.Reply(Commands.RequestRoute, RouteXml);
            return Resolver.Resolve<IRoute>();
        }

        /// <summary>
        /// Keeps what the broker hands to a subscriber of the event.
        /// </summary>
        class Listener
        {
            public Route Received;

            [GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("RouteReceived", typeof(System.EventHandler<Ralbebex.Mobile.Routing.Events.RouteReceivedArgs>))]
            public void OnRouteReceived(object sender, Ralbebex.Mobile.Routing.Events.RouteReceivedArgs e) => Received = e.Route;

            public bool TripEnded, UpdatePending;

            [GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("TripEnded")]
            public void OnTripEnded(object sender, EventArgs e) => TripEnded = true;

            [GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("RouteUpdatePending", typeof(EventHandler<Ralbebex.Mobile.Routing.Events.RouteUpdatePendingEventArgs>))]
            public void OnRouteUpdatePending(object sender, Ralbebex.Mobile.Routing.Events.RouteUpdatePendingEventArgs e) => UpdatePending = true;
        }

        [Fact]
        public void RequestRouteReplyIsSavedAndPublished()
        {
            var listener = container.BuildUp(new Listener());
            var route = ReceiveRoute();
            Assert.Same(route, listener.Received);
            Assert.Contains(comm.Requests, r => r is RequestRouteRequest);
            Assert.Equal("R100", route.RouteId);
            Assert.Equal(4, route.ServicedTrip.Stops.Count);
            var stored = routing.RetrieveRouteFromDb();
            Assert.Equal(new[] { "S0", "S1", "S2", "S3" }, stored.ServicedTrip.Stops.Select(s => s.StopId));
        }

        [Fact]
        public void AJobCompletedOnAnArrivedStopStaysCompleteWhenTheRouteIsReceived()
        {
            routing.RequestRoute();
            comm.Reply(Commands.RequestRoute, RouteXml.Replace("Status=\"1\" CustNo=\"C1001\"", "Status=\"3\" CustNo=\"C1001\"").Replace("Status=\"1\" Pcs=\"6\"", "Status=\"4\" Pcs=\"6\""));
            var s1 = CustomerStop(Resolver.Resolve<IRoute>(), "S1");
            Assert.Equal(RoutingStatus.ARRIVE, s1.Status);
            Assert.Equal(RoutingStatus.COMPLETE, s1.Jobs.Single().Status);
        }
    
        /// <summary>
        /// The first request of the type sent, waiting up to five seconds for one sent in the background.
        /// </summary>
        T Sent<T>() where T : class, IRequest
        {
            for (int i = 0; i < 50; i++)
            {
                lock (comm.Requests)
                {
                    var r = comm.Requests.OfType<T>().FirstOrDefault();
                    if (r != null) return r;
                }
                Thread.Sleep(100);
            }
            throw new Xunit.Sdk.XunitException(typeof(T).Name + " was not sent");
        }

        Stop CustomerStop(IRoute route, string id) => route.ServicedTrip.Stops.First(s => s.StopId == id);

        [Fact]
        public async Task ArriveCompleteAndMissSendTheirStopRequests()
        {
            var route = ReceiveRoute();
            var s1 = CustomerStop(route, "S1");
            await routing.SetArriveForStop(s1);
            Assert.Equal(RoutingStatus.ARRIVE, s1.Status);
            Assert.Equal("7", Sent<ArriveStopRequest>().Cmd);

            await routing.SetCompleteForStop(s1);
            Assert.Equal(RoutingStatus.COMPLETE, s1.Status);
            var complete = Sent<CompleteStopRequest>();
            Assert.Equal("8", complete.Cmd);
            Assert.Equal("S1", complete.StopId);

            var s2 = CustomerStop(route, "S2");
            routing.SetMissForStop(s2);
            Assert.Equal(RoutingStatus.MISSED, s2.Status);
            Assert.Equal("9", Sent<MissStopRequest>().Cmd);
        }

        [Fact]
        public async Task TheRestorePointOfAnArrivedStopKeepsItsItemsDangerousGoods()
        {
            routing.RequestRoute();
            comm.Reply(Commands.RequestRoute, RouteXml.Replace("Pcs=\"4\" />", "Pcs=\"4\"><ADR><ADRItems><ADRItem Category=\"2\" Points=\"150\" WeightKg=\"50\" /></ADRItems></ADR></Item>"));
            var s1 = CustomerStop(Resolver.Resolve<IRoute>(), "S1");
            await routing.SetArriveForStop(s1);
            var restorePoint = Resolver.Resolve<Ralbebex.Mobile.Routing.Helpers.RestorePointDictionary>().GetRestorePoint(s1.Id);
            Assert.Equal(150, restorePoint.Jobs.Single().Items.Single().ADR.ADRItems.Single().Points);
        }

        static void WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 50 && !done(); i++) Thread.Sleep(100);
        }

        [Fact]
        public void StartTripAndForcedEndOfTrip()
        {
            var listener = container.BuildUp(new Listener());
            var route = ReceiveRoute();
            routing.StartTrip(route, DateTime.Now);
            Assert.Equal("R100", Sent<StartTripRequest>().RouteId);

            routing.ForceEndOfTrip(route, false);
            Assert.Equal("19", Sent<EndOfTripRequest>().Cmd);
            Assert.All(route.ServicedTrip.Stops.Where(s => s.IsCustomerStop), s => Assert.Equal(RoutingStatus.MISSED, s.Status));
            WaitUntil(() => listener.TripEnded);
            Assert.True(listener.TripEnded);
            Assert.False(route.IsRouteInService);
        }

        [Fact]
        public void RouteUpdateIsMergedIntoTheRoute()
        {
            var listener = container.BuildUp(new Listener());
            var route = ReceiveRoute();
            var update = RouteXml.Replace("wGlnResponse Type=\"2\"", "wGlnResponse Type=\"1\"")
                .Replace("<Stop Id=\"S3\"", "<Stop Id=\"S4\" Name=\"New Stop\" Seq=\"3\" Type=\"3\" Status=\"1\" CustNo=\"C1004\" />\n      <Stop Id=\"S3\"");
            comm.Reply(Commands.Poll, update);
            Assert.True(listener.UpdatePending);

            routing.ApplyPendingRouteUpdate(false, true, false);
            var merged = Resolver.Resolve<IRoute>();
            Assert.Contains(merged.ServicedTrip.Stops, s => s.StopId == "S4");
            Assert.Contains(routing.RetrieveRouteFromDb().ServicedTrip.Stops, s => s.StopId == "S4");
        }

        [Fact]
        public async Task GroupAndResequenceSendTheirRequests()
        {
            var route = ReceiveRoute();
            var s1 = CustomerStop(route, "S1");
            var s2 = CustomerStop(route, "S2");
            await routing.GroupStops(s1, new System.Collections.Generic.List<Stop> { s2 });
            Assert.NotNull(Sent<GroupStopsRequest>());
            Assert.True(s2.HasFinalStatus, "a stop merged into another is done");

            await routing.CommitStopSequence(new[] { s2, s1 });
            Assert.NotNull(Sent<StopResequenceRequest>());
        }

        /// <summary>
        /// The stop status message the broadcast service wrote for the stop, waiting up to five
        /// seconds for one written in the background; the apps beside this one are a stand-in.
        /// </summary>
        static string Broadcast(string stopId)
        {
            var dir = Resolver.Resolve<Mobile.Core.Interfaces.IMLFileSystemService>().GetSharedMessagesDir();
            WaitUntil(() => System.IO.Directory.GetFiles(dir, stopId + "_*.xml").Any());
            return System.IO.File.ReadAllText(System.IO.Directory.GetFiles(dir, stopId + "_*.xml").Single());
        }

        [Fact]
        public void StopFieldDataWithoutAnOwnerIsBroadcastWithTheCompletedStop()
        {
            Resolver.RegisterSingleton(Communication.Stub<Mobile.Core.Interfaces.IPlatformSpecificService>.Create());
            var s1 = CustomerStop(ReceiveRoute(), "S1");
            s1.Status = RoutingStatus.COMPLETE;
            var field = new MessageFieldElement { FId = "1", Value = "Left at the door" };
            var request = new CompleteStopRequest(Commands.COMPLETE_STOP) { RouteId = "R100", StopId = "S1",
                FieldData = new System.Collections.Generic.List<MessageFieldDatasElement> { new MessageFieldDatasElement { LCode = "1", Fields = new System.Collections.Generic.List<MessageFieldElement> { field } } } };

            container.Resolve<IStatusMessageBroadcastService>().BroadcastStopStatusMessage(s1, request);
            var message = Broadcast("S1");
            Assert.Contains("Value=\"Left at the door\"", message);
            Assert.Contains("Status=\"Complete\"", message);
        }

        [Fact]
        public void TheFinalDepotCompletedAtTheForcedEndOfTripIsBroadcastWithoutItsJobsMeasures()
        {
            ((Mobile.Core.Models.Configuration)Resolver.Resolve<Mobile.Core.Interfaces.IConfiguration>()).MlConfiguration = new Mobile.Core.Messages.SyncResponseCfg { rifsc = "1" };
            Resolver.RegisterSingleton(Communication.Stub<Mobile.Core.Interfaces.IPlatformSpecificService>.Create());
            routing.RequestRoute();
            comm.Reply(Commands.RequestRoute, RouteXml.Replace("Type=\"1\" Status=\"1\" LocationKey=\"D1\" />",
                "Type=\"1\" Status=\"1\" LocationKey=\"D1\"><Job Id=\"J3\" JKey=\"J3\" Name=\"Returns\" Type=\"3\" Status=\"1\"><Item Id=\"I9\" Key=\"I9\" IKey=\"SKU-900\" Name=\"Crates\" Status=\"1\" Pcs=\"1\"><Measures><Planned Key=\"WT\" mId=\"M1\" sName=\"Weight\" Value=\"12.5\" /></Measures></Item></Job></Stop>"));
            var route = Resolver.Resolve<IRoute>();
            routing.StartTrip(route, DateTime.Now);

            routing.ForceEndOfTrip(route, false);
            var message = Broadcast("S3");
            Assert.Contains("<Job Id=\"J3\"", message);
            Assert.DoesNotContain("<Measures />", message);
        }

        [Fact]
        public void RouteWithAPalletSurrogateOfAMissingPalletIsRestored()
        {
            var s1 = CustomerStop(ReceiveRoute(), "S1");
            var surrogate = new PalletSurrogate(new Pallet { PalletId = "P1" });
            surrogate.Initialize(s1);
            s1.PalletSurrogates = new System.Collections.Generic.List<PalletSurrogate> { surrogate };
            routing.SaveStop(s1);
            var stored = routing.RetrieveRouteFromDb();
            Assert.Equal("P1", stored.ServicedTrip.Stops.First(s => s.StopId == "S1").PalletSurrogates.Single().ItemId);
        }
    }
}
