/*
 * Turns the four lifecycle callbacks (startup, cleanup, resume, pause) into one
 * ApplicationStatusEvent, raising it with the matching ApplicationStatus value so listeners handle
 * every lifecycle change through a single handler. The class holds no state beyond the event's
 * subscriber list.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using System;

namespace Ralbebex.Mobile.Core.Services
{
    public class ApplicationService : IApplicationService
    {
        [Publishes("ApplicationStatus", typeof(EventHandler<ApplicationEventArgs>))]
        public event EventHandler<ApplicationEventArgs> ApplicationStatusEvent;

        private void TriggerEvent(ApplicationStatus status)
        {
            // With no subscribers the null-conditional call does nothing, and each raise builds
            // fresh event args.
            ApplicationStatusEvent?.Invoke(this, new ApplicationEventArgs(status));
        }

        public void OnStartup()
        {
            TriggerEvent(ApplicationStatus.Started);
        }

        public void OnCleanup()
        {
            TriggerEvent(ApplicationStatus.Cleanup);
        }

        public void OnResume()
        {
            TriggerEvent(ApplicationStatus.Resumed);
        }

        public void OnPause()
        {
            TriggerEvent(ApplicationStatus.Paused);
        }
    }
}
