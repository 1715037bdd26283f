/*
 * Declares text messaging. Incoming communication messages arrive through OnMessage, a broker
 * subscription, and received texts are published as MessageReceived under the TextMessageReceived
 * topic. Stored messages return as TextMessageEntity lists, which can be marked read or cleared.
 * UnreadMessagesCount is read-only.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Persistence.Entities;
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Communication.Events;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface ITextMessageService
    {
        [Publishes("TextMessageReceived", typeof (EventHandler<TextMessageReceivedEventArgs>))]
        event EventHandler<TextMessageReceivedEventArgs> MessageReceived;

        [SubscribesTo("CommMessageReceived", typeof (EventHandler<MessageEventArgs>))]
        void OnMessage(object sender, MessageEventArgs e);

        void SendTextMessage(string text, string recipientId, string recipient, string subject);

        int UnreadMessagesCount { get; }

        List<TextMessageEntity> RetrieveMessages();

        void MarkMessageAsRead(TextMessageEntity msg);

        void RemoveAllMessages();
    }
}
