/*
 * Moves text messages between the in-memory MessageRecord store and the rest of the app. For
 * incoming messages, it picks those not sent from the device, not yet processed and dated for
 * today. It builds a serialized response for each with TextMessageResponseBuilder, marks it
 * processed in the store and publishes it on MessageReceivedEvent. An outgoing request becomes a
 * new device-sent record stored with status ToUpdate, and MarkMessageAsRead stamps a record's read
 * time. The constructor registers the instance as a singleton with the resolver.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Communication.Perform.Services;
using Ralbebex.Mobile.Communication.Messages;
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Events;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class TextMessageHelper
    {
		/// <summary>
		/// Exposed to the event broker under the topic "CommMessageReceived"; PublishEvent raises
		/// it.
		/// </summary>
		[Publishes("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
		public event EventHandler<MessageEventArgs> MessageReceivedEvent;

        public TextMessageHelper()
        {
            // Registers this instance with the resolver during construction, so it can be resolved
            // as soon as it exists.
            Resolver.RegisterSingleton(this);
        }

        /// <summary>
        /// Processing incomming message
        /// </summary>
        public void HandleIncommingMessages()
        {
            Func<MessageRecord, bool> isValid = (m) =>
            {
                // Only dates are compared, using local time, so both end days are included: a
                // message running Monday to Wednesday is valid all day Monday, Tuesday and
                // Wednesday.
                var today = DateTime.Now.Date;
                return (m.fromDateTime.Date <= today) && (today <= m.thruDateTime.Date);
            };

            var msgStore = MemTableStore.getRecordStore<MessageRecord>();
            foreach (var msg in msgStore)
            {
                // fromDeviceFl 0 picks messages not sent by this device; IsProcessed keeps a
                // message from being published again on a later call.
                if (msg.fromDeviceFl == 0 && !msg.IsProcessed && isValid(msg))
                {
                    var responseBuilder = new TextMessageResponseBuilder();
                    string responseStr = responseBuilder.BuildResponse(msg.text, msg.subject, msg.userIdAsStr, msg.senderName, msg.guid.ToString());
                    
                    // Marked processed and stored before publishing, keeping the record's existing
                    // sync status.
                    msg.IsProcessed = true;
                    msgStore.UpsertRecord(msg, msg.syncStatus);

                    //In order to provide useful logging to the customer we've put the text message body in the log for CommIncommingTextMesseges event
                    PublishEvent(Commands.CommIncommingTextMesseges, null, responseStr);
                }
            }
        }

        public void MarkMessageAsRead(int msgGuid)
        {
            var msgStore = MemTableStore.getRecordStore<MessageRecord>();
            var msgRecord = msgStore.GetRecordByGuid(msgGuid);
            // Read time is local time, matching DateTime.Now used elsewhere in this helper.
            msgRecord.readDateTime = DateTime.Now;
            // Sending everything across is ok, don't want messages re-appearing after a sync
            msgStore.UpsertRecord(msgRecord, (short)SyncRecordStatus.Sync);
        }

        public void HandleOutgoingMessage(TextMessageRequest req)
        {
            var msgStore = MemTableStore.getRecordStore<MessageRecord>();
            // IsProcessed true and fromDeviceFl 1 both keep HandleIncommingMessages from picking
            // up the device's own outgoing message.
            var record = new MessageRecord
            {
                createdDateTime = Converter.To2020DateTime(req.TStamp),
                sentDateTime = Converter.To2020DateTime(req.TStamp),
                text = req.Text,
                subject = req.Subject,
                IsProcessed = true,
                fromDeviceFl = 1
            };

            // Gives the new record its identifiers from a fresh GUID string before it is stored.
            GuidToLuidMap.GenerateLuid(record, Guid.NewGuid().ToString());

            // A recipient id addresses a user; without one, userId is 0 and the recipient name is
            // kept in senderName instead.
            if (!string.IsNullOrEmpty(req.RecipientId))
                record.userId = IntUtil.Parse(req.RecipientId);
            else
            {
                record.userId = 0;
                record.senderName = req.RecipientName;
            }

            msgStore.UpsertRecord(record, (short)SyncRecordStatus.ToUpdate);
        }

		
		/// <summary>
		/// Logs the response body, then raises MessageReceivedEvent through IEventUtil with this
		/// helper as sender and the command, request body and response body in the event args.
		/// </summary>
		protected void PublishEvent(Commands cmd, string reqBody, string respBody)
		{
			Resolver.Resolve<ILoggerService>().Information(typeof(TextMessageHelper).Name + " publish " + cmd.ToString() + ": " + respBody);
			Resolver.Resolve<IEventUtil>().PublishEvent(this, MessageReceivedEvent, new MessageEventArgs(cmd, reqBody, respBody));
		}
	}
}
