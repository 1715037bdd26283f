/*
 * Holds event data for one request/response exchange, of the kind ICommunicator publishes as
 * CommMessageReceived and IActivationService.OnMessage receives.
 */
using System;

using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Events
{
	/// <summary>
	/// Message event arguments
	/// </summary>
	public class MessageEventArgs : CommEventArgs
	{
		public MessageEventArgs() { }

		public MessageEventArgs(Commands cmd, string reqBody, string respBody)
		{
			Command = cmd;
			IsValid = true;
			// Each instance gets a fresh Guid, so two events for the same command still differ.
			// The parameterless constructor leaves MessageId null and IsValid false.
			MessageId = Guid.NewGuid().ToString();
			RequestBody = reqBody;
			ResponseBody = respBody;
			TrustException = false;
			ForceCommException = false;
		}

		public string MessageId { get; set; }

		public Commands Command { get; set; }

		public bool IsValid { get; set; }

		public string RequestBody { get; set; }

		public string ResponseBody { get; set; }

		public bool TrustException { get; set; }

		public bool ForceCommException { get; set; }
	}
}
