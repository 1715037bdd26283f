/*
 * Contract for loading and saving driver options and for building a route key from route and
 * center names.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface IDriverOptionsService
    {
        DriverOptions GetDriverOptions();
        void SaveDriverOptions(DriverOptions driverOptions);
        string BuildRouteKey(string routeName, string centerName);
        
    }
}
