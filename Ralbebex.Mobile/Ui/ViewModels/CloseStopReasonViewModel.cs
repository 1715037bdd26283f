using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// View model for closing stops
    /// </summary>
    public class CloseStopReasonViewModel : ReasonSelectViewModel
    {
        /// <summary>
        /// Database service
        /// </summary>
        [Dependency]
        public IDatabaseService DbService { get; set; }

        /// <summary>
        /// List of Stops to close or void
        /// </summary>
        public List<Stop> Stops { get; set; }
        /// <summary>
        /// Routing status to assign to each Stop
        /// </summary>
        public RoutingStatus Status { get; set; }

        /// <summary>
        /// The list of reasons that should be displayed for this operation, as determined by the
        /// status of the stops depending on whether we're voiding or closing the job.
        /// </summary>
        public override List<SyncResponseReason> Reasons {
            get {
                var reasonUtil = new ReasonUtil(Config);
                // Checked in this order, a set of stops that are all voided with a final status
                // gets void reasons even if they are also late-cancelled.
                if (Stops.All(s => s.StopVoided && s.HasFinalStatus))
                {
                    return reasonUtil.GetStopVoidReasons();
                }
                else if (Stops.All(s => (int)s.Status == (int)RoutingStatus.CompleteCancelStop /*Late Cancel*/))
                {
                    return reasonUtil.GetReasons(ReasonCategory.LateCancellationStop);
                }
                else
                {
                    return reasonUtil.GetJobCloseReasons();
                }
            }
        }

        /// <summary>
        /// Callback invoked when user clicks on the top right button.
        /// This should close the selected stop(s).
        /// </summary>
        /// <param name="reason">The selected reason.</param>
        public override async Task<bool> AcceptReason(SyncResponseReason reason, SyncResponseDisposition disp)
        {
            var restoreUtil = new RestoreUtil(Container);
            var adjustUtil = Container.BuildUp(new ItemAdjustUtil(reason, ReasonNote, disp));
            // A CancelStop status closes every stop even if some are voided, so this test must
            // stay ahead of the void check.
            if (Status == RoutingStatus.CancelStop)
            {
                Stops.ForEach(stop => adjustUtil.CloseStop(stop));
            }
            else if (Stops.Any(s => s.StopVoided))
            {
                Stops.ForEach(stop => adjustUtil.VoidStop(stop, restoreUtil));
            }
            else
            {
                Stops.ForEach(stop => adjustUtil.CloseStop(stop));
            }

            // The work above runs synchronously, so this only wraps a true result in the async
            // signature.
            return await TaskUtil.CompletedTaskReturnTrue;
        }
    }
}
