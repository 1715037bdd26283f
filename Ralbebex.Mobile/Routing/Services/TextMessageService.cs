namespace Ralbebex.Mobile.Routing.Services
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using Ralbebex.Mobile.Core.Enums;
	using Ralbebex.Mobile.Core.Events;
	using Ralbebex.Mobile.Persistence.Entities;
	using Ralbebex.Mobile.Persistence.Routing.Services;
	using Ralbebex.Mobile.Communication.Enums;
	using Ralbebex.Mobile.Communication.Events;
	using Ralbebex.Mobile.Routing.Model.Interfaces;
	using Ralbebex.Mobile.Communication.Messages;
	using Ralbebex.Mobile.Routing.Interfaces;
	using Core.Extensions;
	using GARVEVEX.Foundation.Core.Interfaces;
	using GARVEVEX.Foundation.Core.UnityExt;
	using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
	using Core.Interfaces;
	using Ralbebex.Mobile.Communication.Interfaces;
	using GARVEVEX.Foundation.Core.Extensions;
	using GARVEVEX.Foundation.Core.Xml;
	using GARVEVEX.Foundation.Core.Utils;
	using Unity;

	/// <summary>
	/// Shared implementation logic for the TextMessageService.
	/// </summary>
	public class TextMessageService : ITextMessageService
	{
		public TextMessageService()
		{
		}

		#region Events

		/// <summary>
		/// Raised when a new Text message is received.
		/// </summary>
		[Publishes("TextMessageReceived", typeof(EventHandler<TextMessageReceivedEventArgs>))]
		public event EventHandler<TextMessageReceivedEventArgs> MessageReceived;

		#endregion

		/// <summary>
		/// Application's config.
		/// </summary>
		[Unity.Dependency]
		public IConfiguration Config { get; set; }

		/// <summary>
		/// The unity IoC container.
		/// </summary>
		[Unity.Dependency]
		public Unity.IUnityContainer Container { get; set; }

		/// <summary>
		/// Root level communicator
		/// </summary>
		[Unity.Dependency]
		public ICommunicator Comm { get; set; }

		[Unity.Dependency]
		public ILoggerService Logger { get; set; }

		/// <summary>
		/// The database Service.
		/// </summary>
		[Unity.Dependency]
		public IRoutingDatabaseService DbService { get; set; }

		/// <summary>
		/// Callback for message events.
		/// </summary>
		/// <param name="sender">Caller of the event.</param>
		/// <param name="e">Event arguments containing the message data.</param>
		[SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
		public void OnMessage(object sender, MessageEventArgs e)
		{
			// Only valid text-message commands are handled, and only while text messaging is
			// enabled in the config; every other command on the shared bus is ignored.
			if (e.Command == Commands.TextMessage && e.IsValid && this.Config.EnableTextMessage)
			{
				this.Logger.Information("TextMessage - Processing message");
				var ms = e.ResponseBody.Deserialize<TextMessageResponse>();

				// A response that fails to deserialize or has no MlText element is dropped
				// silently, with no save and no acknowledgement.
				if (ms != null && ms.MlText != null)
				{
					// The message is stored before the ack is sent, so a message the device has
					// acknowledged is already on disk for the current driver.
					this.SaveServerMessage(ms);
					this.Container.Resolve<IPollService>()
								  .SendDeviceReceiveTextMessageAckMessage(ms.MlText.wGlnGuid, ms.MlText.MessageKey);

					// Listeners are told only after the save, so they can re-query the database
					// and see the new message.
					this.MessageReceived?.Invoke(this, new TextMessageReceivedEventArgs
					{
						Body = ms.MlText.Body,
						Subject = ms.MlText.Subject,
						TStamp = ms.MlText.TStamp
					});

				    Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_MESSAGES);
				}
			}
		}

		/// <summary>
		/// Rows from other drivers are removed on login, so a shared device never shows one
		/// driver's messages to another.
		/// </summary>
		[SubscribesTo("LoginSuccessfull", typeof(EventHandler<LoginSuccessfulEventArgs>))]
		public void OnLoginSuccessfull(object sender, LoginSuccessfulEventArgs e)
		{
            // Clear Messages related to a different driver
		    DbService.Query<TextMessageEntity>("SELECT * FROM TextMessageEntity").Where(m => m.DriverId != Config.DeviceInfo.DriverId).ForEach(m => DbService.Delete(m));
        }

		[SubscribesTo("TripEnded")]
		public void OnTripEnd(object sender, EventArgs e)
		{
			// Every stored message is removed at trip end, including those for the current driver.
			this.RemoveAllMessages();
		}

		/// <summary>
		/// Removes All the messages.
		/// </summary>
		public void RemoveAllMessages()
		{
			this.DbService.DeleteAll<TextMessageEntity>();
		}

		/// <summary>
		/// Handles Message sending tasks.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="recipientId">Recipient identifier.</param>
		/// <param name="recipient">Recipient.</param>
		/// <param name="subject">Subject.</param>
		public void SendTextMessage(string text, string recipientId, string recipient, string subject)
		{
			this.Logger.Information("Sending text message");

			// Saving is skipped for a null or empty text, but sending is skipped only for null. An
			// empty string is therefore sent without being saved.
			this.SaveDriverMessage(text, recipientId, recipient, subject);

			if (text != null)
			{
				var request = this.CreateRequest(text, recipientId, recipient, subject);
				this.Comm.SendMessage(request);
			    Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_MESSAGES);
            }
		}

		/// <summary>
		/// The unread messages count.
		/// </summary>
		/// <value>The unread messages count.</value>
		public int UnreadMessagesCount
		{
			// This reads the database on every call, so avoid calling it in a loop.
			get
			{
				var msgs = this.RetrieveMessages();

				if (msgs != null && msgs.Any())
					return msgs.Count(m => m.IsViewed == false);

				return 0;
			}
		}

		/// <summary>
		/// Returns a list of messages for the current driver.
		/// </summary>
		/// <returns>List of messages.</returns>
		public List<TextMessageEntity> RetrieveMessages()
		{
			// Filtering by the current DriverId keeps rows left from another driver out of view
			// until login clears them.
			return this.DbService.Query<TextMessageEntity>("SELECT * FROM TextMessageEntity WHERE DriverId=@Id", this.Config.DeviceInfo.DriverId);
		}

		/// <summary>
		/// Marks the message as read.
		/// </summary>
		/// <param name="msg">Message.</param>
		public void MarkMessageAsRead(TextMessageEntity msg)
		{
			// The caller sets IsViewed before this call; this method only persists the entity and
			// acks it with the server keys.
			this.DbService.Update(msg);
			this.Container.Resolve<IPollService>().SendDriverReadTextMessageAckMessage(msg.wGlnGuid, msg.MessageKey);
		}

		/// <summary>
		/// Saves the server message.
		/// </summary>
		/// <param name="message">Deserialized response that contains TextMessageElement.</param>
		public void SaveServerMessage(TextMessageResponse message)
		{
			if (message == null || message.MlText == null)
				return;
			// Server messages start unread, and their wGlnGuid and MessageKey are kept so a later
			// read ack can quote them.
			var msg = new TextMessageEntity
			{
				DriverId = this.Config.DeviceInfo.DriverId,
				Body = message.MlText.Body,
				IsDriverMessage = false,
				IsViewed = false,
				Subject = message.MlText.Subject,
				TStamp = message.MlText.TStamp,
				wGlnGuid = message.MlText.wGlnGuid,
				MessageKey = message.MlText.MessageKey,
				UserId = message.MlText.SenderId,
				UserName = message.MlText.SenderName
			};

			this.DbService.Insert(msg);
		}

		/// <summary>
		/// Saves the driver message.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="recipientId">Recipient identifier.</param>
		/// <param name="recipient">Recipient.</param>
		/// <param name="subject">Subject.</param>
		public void SaveDriverMessage(string text, string recipientId, string recipient, string subject)
		{
			if (String.IsNullOrEmpty(text))
				return;

			// Driver messages are stored already viewed and have no server keys, so they never
			// count as unread.
			var msg = new TextMessageEntity
			{
				DriverId = this.Config.DeviceInfo.DriverId,
				Body = text,
				IsDriverMessage = true,
				IsViewed = true,
				Subject = subject,
				UserId = recipientId,
				UserName = recipient,
				TStamp = DateTimeUtil.UtcNowString()
			};

			this.DbService.Insert(msg);
		}

		protected virtual TextMessageRequest CreateRequest(string text, string recipientId, string recipient, string subject)
		{
			return new TextMessageRequest
			{
				RouteId = Resolver.Resolve<IRoute>()?.RouteId ?? String.Empty,
				Text = text,
				RecipientId = recipientId,
				RecipientName = recipient,
				Subject = subject
			};
		}
	}
}
