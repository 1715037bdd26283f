/*
 * Lets the driver pick a trip date and submit it. LoadData defaults the date to today, and the Min
 * and Max properties bound the choice to between twelve months back and one month ahead of the
 * current moment. OnDone writes the date into the stored driver options, raises RouteSubmitRequest
 * and returns to the root page.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using System;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.Core;
using Xamarin.Forms;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
	public class TripDateViewModel : MlxViewModel
    {
        [Publishes("RouteSubmitRequest")]
        public event EventHandler RouteSubmitRequestEvent;

        public DateTime TripDate { get; set; }

        /// <summary>
        /// Recomputed from DateTime.Now on every read, so the allowed range moves with the clock
        /// rather than being fixed when the page opens.
        /// </summary>
        public DateTime MinTripDate
        {
            get => DateTime.Now.AddMonths(-12);
        }

        public DateTime MaxTripDate
        {
            get => DateTime.Now.AddMonths(1);
        }

        public void LoadData()
        {
            TripDate = DateTime.Now; 
        }

        public async void OnDone()
        {
            var driverOptionService = Container.Resolve<IDriverOptionsService>();
            var opts = driverOptionService.GetDriverOptions();
            // The options are saved before the event is raised, so the stored date is already
            // updated when handlers run.
            opts.TripDate = TripDate;
            driverOptionService.SaveDriverOptions(opts);

            new EventUtil().PublishEvent(this, RouteSubmitRequestEvent);

            await Navigation.PopToRootAsync();
        }
    }
}
