/*
 * Declares the wireless communicator. It sends requests, optionally forcing them onto the queue,
 * validates replies against their command, and publishes each exchange as CommMessageReceived with
 * MessageEventArgs. Latency, the last send time and command, and the queue count report its state.
 * Latency and the queue count may be null.
 */
using System;
using System.Threading.Tasks;

using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;

using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Events;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Interfaces
{
	public interface ICommunicator
    {
		[Publishes("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        event EventHandler<MessageEventArgs> MessageReceivedEvent;

		bool ProcessResponse<TRsp>(string responseBody, Commands command) where TRsp : IResponse;
        Task SendMessage<TReq>(TReq request, bool forceQueue = false) where TReq : IRequest;
		bool ValidateResponse(IResponse response, Commands command);

		long? Latency { get; }
		DateTime LastSendTime { get; }
		Commands LastCommand { get; }
        int? MessageQueueCount { get; }
	}
}
