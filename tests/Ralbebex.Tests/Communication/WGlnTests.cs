using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Net;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Persistence.Entities;
using Xunit;

namespace Ralbebex.Tests.Communication
{
    [Collection("Resolver")]
    public class WGlnTests
    {
        [Fact]
        public async Task ActivationWritesTheActivationFileAndTheSyncTheConfigFiles()
        {
            var server = new StandInServer();
            var config = CommTestContainer.Start(server);
            config.DeviceInfo.DeviceId = "HW-1";
            config.DeviceInfo.OrgId = "77";
            var events = Resolver.Resolve<CommEvents>();
            Resolver.Resolve<ISyncService>();

            Resolver.Resolve<IActivationService>().ActivateDevice();

            Assert.True(await events.Synced.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            var connect = XElement.Parse(server.Posts[0].Body);
            Assert.Equal(("MLW", "53", "HW-1", "77"), (connect.Name.LocalName, (string)connect.Attribute("Cmd"),
                (string)connect.Attribute("HardwareId"), (string)connect.Attribute("OrgId")));
            Assert.Equal("42", (string)XElement.Parse(server.Posts[1].Body).Attribute("Cmd"));
            var activation = CommTestContainer.Files.ReadActivationFile().Split('|');
            Assert.Equal(("HW-1", "77", "1"), (activation[0], activation[2], activation[6]));
            Assert.Equal("DELIVERY", CommTestContainer.Files.ReadMLConfig().appMode);
            Assert.Equal("stand-in", config.ServerData.CurrentServer.Name);
        }

        [Theory]
        [InlineData("53", "0", true)]
        [InlineData("53", "9", true)]
        [InlineData("42", "0", false)]
        [InlineData("53", "1", false)]
        public void AReplyCountsOnlyForItsCommandWithOkOrAttachedData(string type, string res, bool valid)
        {
            Assert.Equal(valid, WGlnCommHelper.IsValidResponse(new DeviceConnectResponse { Type = type, Res = res }, Commands.DeviceConnect));
        }

        [Fact]
        public void TheLoadBalancerSendsEachCommandToItsService()
        {
            var config = CommTestContainer.Start(new StandInServer());
            config.ApplicationInfo.Environment = Mobile.Core.Enums.Environment.Production;
            config.ServerData = StandInServer.ServerData();
            Mobile.Dvir.Services.DvscRegistrar.RegisterServices();
            var balancer = Resolver.Resolve<ILoadBalancer>();

            Assert.Equal("https://prod.mobilehost.example/Enterprise/LocateService/dochandler.aspx", balancer.GetServerUrlForCommand(Commands.Sync));
            Assert.Equal("http://127.0.0.1:8085/MLW/dochandler.aspx", balancer.GetServerUrlForCommand(Commands.Arrive));
            Assert.Equal("http://127.0.0.1:8085/Tracking/dochandler.aspx", balancer.GetServerUrlForCommand(Commands.TrackingGps));
            Assert.Equal("http://127.0.0.1:8085/dvsc/Security/Login", balancer.GetServerUrlForCommand(Commands.AltLogin));
            Assert.Throws<NotImplementedException>(() => balancer.GetServerUrlForCommand(Commands.VoidStop));
            Assert.False(balancer.QueueMessage(Commands.Login));
            Assert.True(balancer.QueueMessage(Commands.Arrive));
        }

        [Fact]
        public void TheQueueKeepsMessagesInTimeThenPriorityOrderAndDropsAPollWhileOthersWait()
        {
            CommTestContainer.Start(new StandInServer());
            var now = DateTime.Now;
            var queue = Resolver.Resolve<MessageQueue<MessageQueueEntity>>();
            foreach (var (cmd, time, priority) in new[] { (Commands.Gps, now, 1), (Commands.Arrive, now, 5), (Commands.Complete, now.AddSeconds(-1), 0), (Commands.Poll, now.AddSeconds(-2), 9) })
                queue.Enqueue(new MessageQueueEntity { Id = cmd.ToString(), Command = cmd, Timestamp = time, Priority = priority, QueueId = "WGln", MessageBody = "" });

            var saved = Resolver.Resolve<MessageQueue<MessageQueueEntity>>();
            saved.LoadSavedMessages(Resolver.Resolve<IDatabaseService>(), "WGln");

            Assert.False(saved.OkToEnqueue(new MessageQueueEntity { Command = Commands.Poll }));
            Assert.Equal(new[] { Commands.Complete, Commands.Arrive, Commands.Gps },
                new[] { saved.GetNextMessage(), saved.GetNextMessage(), saved.GetNextMessage() }.Select(m => m.Command));
            Assert.Null(saved.GetNextMessage());
        }

        [Fact]
        public async Task AQueuedMessageIsSentAgainAfterAServerErrorAndDroppedAfterARefusal()
        {
            var server = new StandInServer { Status = HttpStatusCode.ServiceUnavailable };
            var config = CommTestContainer.Start(server);
            config.ServerData = StandInServer.ServerData();
            var comm = Resolver.Resolve<ICommunicator>("WGlnCommunicator");
            var db = Resolver.Resolve<IDatabaseService>();

            await comm.SendMessage(new TextMessageRequest { Text = "late" });

            Assert.True(await Wait.Until(() => server.Posts.Count == 1 && comm.MessageQueueCount == 1));
            Assert.Equal(1, db.Query<MessageQueueEntity>("select * from MessageQueue").Single().RetryCount);
            server.Status = HttpStatusCode.BadRequest;
            ((WGlnCommunicator<MessageQueueEntity>)comm).StartQueueTask();
            Assert.True(await Wait.Until(() => server.Posts.Count == 2 && comm.MessageQueueCount == 0));
            Assert.Empty(db.Query<MessageQueueEntity>("select * from MessageQueue"));
        }
    }
}
