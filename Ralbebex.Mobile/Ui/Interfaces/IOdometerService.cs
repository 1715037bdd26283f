/*
 * Declares the odometer service: handlers for route received and trip ended, a check that may show
 * a page and calls back on submit or optional cancel, and restore and save of odometer values.
 */
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Routing.Events;
using GARVEVEX.Foundation.Core.UnityExt;
using System;

namespace Ralbebex.Mobile.Ui.Interfaces
{
	public interface IOdometerService
	{
	    /// <summary>
	    /// SubscribesTo binds these handlers to the broker events named RouteReceived and
	    /// TripEnded.
	    /// </summary>
	    [GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("RouteReceived", typeof(EventHandler<RouteReceivedArgs>))]
		void OnRouteReceived(object sender, RouteReceivedArgs e);

	    [GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("TripEnded")]
	    void OnEndTrip(object sender, EventArgs e);
        void CheckOdometer(bool showPage, string label, Action OnSubmit, Action OnCancel = null);
        void RestoreOdometers();
        void SaveOdometerValue(OdometerValue currentOdometer);		
	}
}
