/*
 * Gives screens static odometer checks for arriving at or completing a stop, starting or ending a
 * trip, and settings validity. Every call forwards to an IOdometerConfigService fetched from the
 * resolver at call time. No state is kept here, so a result always comes from whatever service is
 * registered at that moment.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Static front for the odometer config service; the config arguments are not used.
    /// </summary>
    public class OdometerUtil
    {
        /// <summary>
        /// The stop is handed to the service unchanged; no null check or status test happens here.
        /// </summary>
        public static bool CheckOnArriveStop(Stop stop, IConfiguration config = null)
        {
            return OdometerConfigService.CheckOnArriveStop(stop);
        }

        public static bool CheckOnCompleteStop(Stop stop, IConfiguration config = null)
        {
            return OdometerConfigService.CheckOnCompleteStop(stop);
        }

        /// <summary>
        /// Trip checks take no stop, so only the service decides the answer.
        /// </summary>
        public static bool CheckStartTrip(IConfiguration config = null)
        {
            return OdometerConfigService.CheckStartTrip();
        }

        public static bool CheckEndTrip(IConfiguration config = null)
        {
            return OdometerConfigService.CheckEndTrip();
        }

        public static bool EndOdomenterEnabled(IConfiguration config = null)
        {
            return OdometerConfigService.EndOdomenterEnabled();
        }

        /// <summary>
        /// The result comes straight from the service with no further logic.
        /// </summary>
        public static bool Invalid2020Settings(IConfiguration config = null)
        {
            return OdometerConfigService.Invalid2020Settings();
        }

        /// <summary>
        /// Resolved on every access, so the current registration is always used.
        /// </summary>
        protected static IOdometerConfigService OdometerConfigService { get { return Resolver.Resolve<IOdometerConfigService>(); } }
    }
}
