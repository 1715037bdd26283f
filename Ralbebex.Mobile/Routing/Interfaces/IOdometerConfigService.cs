using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    /// <summary>
    /// Interface for determining whether odometer configurations are set correctly and interacting appropriately at the given state of the route.
    /// </summary>
    public interface IOdometerConfigService
    {
        /// <summary>
        /// Each check returns whether odometer entry is required or valid at that point in the
        /// route.
        /// </summary>
        bool CheckOnArriveStop (Stop stop);
        bool CheckOnCompleteStop (Stop stop);
        bool CheckStartTrip();
        bool CheckEndTrip();
        bool EndOdomenterEnabled();
        /// <summary>
        /// True when the odometer settings form an invalid combination.
        /// </summary>
        bool Invalid2020Settings();
    }
}
