using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Services
{
    /// <summary>
    /// This class manages routing logic and keeps environment and data structures consistent.
    /// </summary>
    public partial class RoutingService : IRoutingService
    {
        /// <summary>
        /// Cancellation sources are reused rather than recreated, so each one is shared by every
        /// operation that borrows it.
        /// </summary>
        private ReusableCancellationTokenSource _shortTokenSource = new ReusableCancellationTokenSource();
        private ReusableCancellationTokenSource _configurableTokenSource = new ReusableCancellationTokenSource();
        private ReusableCancellationTokenSource _stopCompletePollTokenSource = new ReusableCancellationTokenSource();
        private RollingLog routeUpdateLog = new RollingLog();
        private object routeSyncLock = new object();

		#region Action Methods
		/// <summary>
		/// Update the last action for a job so we know what was partially completed when the application is killed.
		/// </summary>
		/// <param name="job"></param>
		/// <param name="routingStatus"></param>
		public void UpdateLastActionForJob(Job job, RoutingStatus routingStatus)
        {
            // The status is written to the record before persisting, so a restart sees the last
            // step begun even if the rest of the work was lost.
            job.LastStatusChange = routingStatus;
            DbService.Update(job);
        }

        /// <summary>
        /// Records the step and the completion operation together with a scan-state snapshot, so
        /// recovery after the app is killed can tell how far the item got.
        /// </summary>
        public void UpdateLastActionForItem(Item item, RoutingStatus routingStatus, int completeOperation)
        {
            item.LastStatusChange = routingStatus;
            item.LastCompleteOperation = completeOperation;

            // Use the item's IsScanned flag as a sort of low-tech transaction
            // that in the event of a crash, can force a rescan. It does not help
            // with the atomicity of the captured data so that's a separate issue
            item.LastStatusIsScanned = item.IsScanned;

            // All three recovery fields are persisted in one update; changing them without this
            // call leaves the stored record stale.
            DbService.Update(item);
        }
        #endregion

        #region Receipt DataReady Requests
        /// <summary>
        /// Sends a request to update the receipt completion status to complete
        /// </summary>
        public void SendReceiptDataReadyRequest()
        {
            // The request is built from the container, so it reflects whatever state is registered
            // there when this is called.
            var builder = new SimpleRequestBuilder(Container);
            var request = builder.BuildReceiptDataReadyRequest();
            // Fire-and-forget: no reply is awaited here.
            Comm.SendMessage(request);
        }
        #endregion

        /// <summary>
        /// Filter delegate to use when filtering jobs
        /// </summary>
        private delegate bool JobFilter(Job job);
    }
}
