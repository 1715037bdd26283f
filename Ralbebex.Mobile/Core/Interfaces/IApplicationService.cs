/*
 * Application lifecycle contract with startup, cleanup, resume and pause hooks, plus an event that
 * the Publishes attribute marks as publisher of the broker topic ApplicationStatus.
 */
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Events;
using System;

namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IApplicationService
	{
		[Publishes("ApplicationStatus", typeof(EventHandler<ApplicationEventArgs>))]
		event EventHandler<ApplicationEventArgs> ApplicationStatusEvent;

		void OnStartup();
		void OnCleanup();
		void OnResume();
		void OnPause();
	}
}
