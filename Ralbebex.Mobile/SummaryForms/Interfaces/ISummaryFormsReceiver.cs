/*
 * Handles messages from the CommMessageReceived broker topic and clears all stored summary forms
 * on request.
 */
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Events;
using System;

namespace Ralbebex.Mobile.SummaryForms.Interfaces
{
	public interface ISummaryFormsReceiver
	{

		[SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
		void OnMessage(object sender, MessageEventArgs e);

		void RemoveSummaryForms();
	}
}
