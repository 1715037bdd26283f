using System;
using System.Linq;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Interfaces;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Routing
{
    [Collection("Resolver")]
    public class TextMessageServiceTests : IDisposable
    {
        public void Dispose() => RoutingApp.Close();

        [Fact]
        public void ReceivedMessageIsStoredAndAcknowledged()
        {
            var container = RoutingApp.Build(out var comm, new SyncResponseCfg { mail = "1" });
            var messages = container.Resolve<ITextMessageService>();
            messages.RemoveAllMessages();
            comm.Reply(Commands.TextMessage, @"<wGlnResponse Type=""52"" Res=""0""><MLText wGlnGuid=""G1"" MessageKey=""K1"" Subject=""Gate"" Body=""Use the back gate"" TStamp=""2024-01-02T08:00:00"" /></wGlnResponse>");

            var stored = messages.RetrieveMessages().Single();
            Assert.Equal("Use the back gate", stored.Body);
            Assert.False(stored.IsViewed);
            Assert.Equal(1, messages.UnreadMessagesCount);
        }
    }
}
