namespace Ralbebex.Mobile.Routing.Services
{
	using System;
	using System.Collections.Generic;
	using Ralbebex.Mobile.Core.Interfaces;
	using Ralbebex.Mobile.Routing.Model.Models;
	using Ralbebex.Mobile.Communication.Enums;
	using Model.Interfaces;
	using Ralbebex.Mobile.Communication.Events;
	using Ralbebex.Mobile.Routing.Helpers;
	using GARVEVEX.Foundation.Core.Interfaces;
	using Ralbebex.Mobile.Routing.Interfaces;
	using GARVEVEX.Foundation.Core.UnityExt;
	using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
	using Unity;

	/// <summary>
	/// Platform subclasses supply the NFC plumbing. This base builds the outgoing payload and
	/// filters what it receives.
	/// </summary>
	public abstract class TransferStopsService : ITransferStopsService
	{
		#region Events
		
		/// <summary>
		/// Raised when a message (request or response) is processed.
		/// </summary>
		[Publishes("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
		public event EventHandler<MessageEventArgs> MessageReceivedEvent;

		#endregion

		[Dependency]
		public IUnityContainer Container { get; set; }

		#region Properties

		[Dependency]
		public ILoggerService Logger { get; set; }

		[Dependency]
		public IEventUtil EventUtil { get; set; }

		/// <summary>
		/// NFC message to transfer
		/// </summary>
		/// <value>The message to transfer.</value>
		public string MessageToTransfer { get; set; }

		/// <summary>
		/// The callback.
		/// </summary>
		/// <value>The callback.</value>
		public ITransferStopsServiceCallback Callback { get; set; }

		/// <summary>
		/// The stops to transfer.
		/// </summary>
		/// <value>The stops to transfer.</value>
		protected List<Stop> StopsToTransfer { get; set; }

		/// <summary>
		/// Flag indicating whether or not we're receiving stops.
		/// </summary>
		protected bool ReceivingStops { get; set; }
		#endregion

		#region Methods
		public abstract bool DeviceSupportsNFC();
		public abstract bool NFCEnabled();
		public abstract void OnDisplayNFCScreen();
		public abstract void OnHideNFCScreen();
		public abstract void PlatformSpecificEnableNFC();
		protected abstract void PrepareForNFCTransfer();

		/// <summary>
		/// Entry point for transferring stops
		/// </summary>
		/// <param name="stopList">Stop list.</param>
		public void TransferStops(List<Stop> stopList)
		{
			StopsToTransfer = stopList;
			// BuildUp injects the builder's dependencies before it is used.
			var builder = this.Container.BuildUp(new TransferStopsRouteResponseBuilder());
			builder.TransferredStops = StopsToTransfer;
			// The payload is built before PrepareForNFCTransfer, so the platform code can read
			// MessageToTransfer when it starts.
			this.MessageToTransfer = builder.BuildResponse(CommandsUtil.ToIntString(Commands.TextMessage));
			this.PrepareForNFCTransfer();
		}

		/// <summary>
		/// Receives the stops.
		/// </summary>
		public void ReceiveStops()
		{
			// Received payloads are ignored until this flag is set.
			ReceivingStops = true;
		}

		/// <summary>
		/// Resets fields
		/// </summary>
		public virtual void CompleteTransferStops()
		{
			// Clearing StopsToTransfer also stops OnTransferSuccess from firing the completion
			// callback again.
			this.MessageToTransfer = null;
			this.StopsToTransfer = null;
			ReceivingStops = false;
		}

		/// <summary>
		/// Our callback from the NFC reader.
		/// </summary>
		/// <param name="receivedMessage">Received message.</param>
		protected void OnReceivedMessage(string receivedMessage)
		{
			// NFC data that arrives while the device is not in receive mode is discarded.
			if (!ReceivingStops)
				return;

			// The payload is published as a TransferStops response on the shared message bus, so
			// the usual response handlers process it.
			this.PublishEvent(Commands.TransferStops, string.Empty, receivedMessage);
			this.Callback?.OnReceivedStops();
		}

		/// <summary>
		/// Publishes the event.
		/// 
		/// The event is fired so that any listeners that need to know
		/// about this communication can take the appropriate action.
		/// </summary>
		/// <param name="cmd">The command.</param>
		/// <param name="reqBody">The request body.</param>
		/// <param name="respBody">The response body.</param>
		protected void PublishEvent(Commands cmd, string reqBody, string respBody)
		{
			this.Logger.Information($"TransferStopsService -- publish {cmd}: {respBody}");
			this.PublishEvent(new MessageEventArgs(cmd, reqBody, respBody));
		}

		/// <summary>
		/// Publish the specified event.
		/// </summary>
		/// <param name="wGlnEvent">W gln event.</param>
		protected void PublishEvent(MessageEventArgs wGlnEvent)
		{
			this.EventUtil.PublishEvent(this, MessageReceivedEvent, wGlnEvent);
		}

		protected void OnTransferSuccess()
		{
			// A success signal with no outgoing transfer in progress is ignored.
			if (StopsToTransfer == null)
				return;

			this.Callback?.OnTransferStopsComplete();
		}

		/// <summary>
		/// This is read from the configuration on every access, not cached.
		/// </summary>
		protected bool TransferEnabled => Resolver.Resolve<IConfiguration>().TransferStops;
		#endregion
	}
}
