using System.Threading.Tasks;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using System;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public partial class StopUtil : ServiceUtil
    {
        #region End of Trip

        /// <summary>
        /// Each step starts only from the previous step's callback, so the trip is closed only
        /// after stop forms, scorecard, end odometer and end-of-trip forms have all run in this
        /// order.
        /// </summary>
        public async void EndOfTripScoring(Route route, bool checkOd)
        {
            await FDUtil.ShowGeoFD(route.ServicedTrip.Stops, "On_Complete", () =>
            {
                Util.ScoreCardUtil.OpenScoreCard(() =>
                {
                    OdometerService.CheckOdometer(checkOd, Localization.GetString("Odometer_End"), async () =>
                    {
                        await FDUtil.ShowRouteFD(route, "On_EndOfTrip", () =>
                        {
                            EndTripAndPopToRoot(route, checkOd);
                        });
                    });
                });
            });
        }

        #endregion End of Trip

        #region Undeliverable

        public async void UndeliverableScoring(IRoute route, bool checkOd)
        {
            await Task.Factory.StartNew(async () =>
            {
                if (ExtDevice.iOS)
                {
                    //for iOS the undeliverable scoring must take place before the tier is closed
                    //it seems that the tier is closed before the resolutions are reversed
                    //so the scoring is reversed too and the breadcrumb for the scoring is not sent to the back office
                    await Task.Delay(1500);
                }
                // The trip is closed after the delay and before the navigation, so the pages are
                // popped only after it has ended.
                RouteUtil.EndTrip(Routing, route, false, checkOd);
                // This runs on a background task, so navigation has to be sent back to the main
                // thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopToRootAsync();
                });
            });
        }

        #endregion Undeliverable
    }
}
