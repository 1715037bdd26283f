/*
 * Records how many people work the current route. OneDriver and TwoDrivers set PersonCount to 1 or
 * 2 and save the route. They then close the personnel page if it is the current page, and finally
 * run Callback.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    internal class AdditionalPersonnelViewModel : MlxViewModel
    {
        public Action Callback { get; set; }
        public Action OnCancel { get; set; }

        public async Task OneDriver()
        {
            await SetPersoncount(1);
        }

        public async Task TwoDrivers()
        {
            await SetPersoncount(2);
        }

        private async Task SetPersoncount(int count)
        {
            IRoute route = Resolver.Resolve<IRoute>();
            route.PersonCount = count;
            Resolver.Resolve<IRoutingService>().SaveRoute(route as Route);
            // If another page is current, the pop is skipped, but Callback still runs.
            if (Navigation.GetCurrentPage() is AdditionalPersonnelPage)
            {
                await Navigation.PopAsync();
            }
            Callback?.Invoke();
        }
    }
}
