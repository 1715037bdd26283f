/*
 * Base for syncs run by non-admin users. Its constructor reads the driver options and decides
 * which optional features apply. Receiver-only users keep every feature flag at its default of
 * false, while other users copy the GPS and payment settings from Config.
 */
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Link;

using Unity;

using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Communication.Perform.Sync {
    internal abstract class NonAdminSyncBase : SyncBase {


        protected bool IsReceiverOnly { get; private set; }

        protected bool GpsEnabled { get; private set; }

        protected bool PaymentEnabled { get; private set; }

        protected bool TrailerMappingEnabled { get; private set; }


        public NonAdminSyncBase() { 

            DriverOptions options = Resolver.Resolve<IDriverOptionsService>().GetDriverOptions();
            IsReceiverOnly = options.UserIsReceiverOnly;
            // For receiver-only users the flags are never assigned, so they stay false.
            if (!IsReceiverOnly) {
                GpsEnabled = Config.GpsEnabled;
                PaymentEnabled = Config.PaymentEnabled;

                // Set to false on every path, so trailer mapping never turns on from this class.
                TrailerMappingEnabled = false;
            }
        }


    }
}
