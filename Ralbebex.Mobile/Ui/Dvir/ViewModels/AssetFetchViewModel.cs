using System;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Dvir.Events;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    /// <summary>
    /// Base of the screens that fetch an asset by its key: the review life cycle of AssetKey is
    /// asked for first (a record with reviewable points opens the repair review), then the
    /// inspection form, then the asset life cycle; the subclass hears when the form is in place or
    /// when a step failed.
    /// </summary>
    public abstract class AssetFetchViewModel : DvscViewModel
    {
        private string assetKey;

        public string AssetKey
        {
            get => assetKey;
            set
            {
                assetKey = value;
                OnPropertyChanged(nameof(AssetKey));
            }
        }

        /// <summary>
        /// Raised when the inspection form and the life cycle of AssetKey are stored.
        /// </summary>
        protected abstract Task OnAssetInspectionFormReceived();

        /// <summary>
        /// Raised when a step of the fetch fails; error is a resource key or the server's text.
        /// </summary>
        protected abstract void OnAssetFailed(string assetKey, string error);

        [SubscribesTo("ReviewLifeCycleReceivedEvent", typeof(EventHandler<ReviewLifeCycleRecievedArgs>))]
        public void OnReviewLifeCycleReceived(object sender, ReviewLifeCycleRecievedArgs e)
        {
            if (!IsCurrentPage)
                return;

            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Failed(e.AssetErrorDescription))
                    return;

                if (e.ReviewInspectionRecord?.ReviewablePoints?.Count > 0)
                {
                    SetBusy(false);
                    await DvscUiService.NavigateToAssetRepairReview();
                }
                else
                {
                    SetBusyEx(true, "Asset_RetrievingAsset");
                    await RequestWithTimeout(DvirPollService.GetAsset(AssetKey, SyncCancelTokenSource.GetToken()));
                }
            });
        }

        [SubscribesTo("InspectionFormReceived", typeof(EventHandler<InspectionFormRecievedArgs>))]
        public void OnInspectionFormReceived(object sender, InspectionFormRecievedArgs e)
        {
            if (!IsCurrentPage)
                return;

            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Failed(e.AssetErrorDescription))
                    return;

                await RequestWithTimeout(DvirPollService.GetAssetLifeCycle(e.AssetKey, SyncCancelTokenSource.GetToken()));
            });
        }

        [SubscribesTo("AssetLifeCycleReceivedEvent", typeof(EventHandler<LastInspectionFormRecievedArgs>))]
        public void OnAssetLifeCycleReceived(object sender, LastInspectionFormRecievedArgs e)
        {
            if (!IsCurrentPage)
                return;

            Device.BeginInvokeOnMainThread(async () =>
            {
                SetBusy(false);
                await OnAssetInspectionFormReceived();
            });
        }

        /// <summary>
        /// A reply that carries an error ends the fetch: busy off, and the subclass is told.
        /// </summary>
        private bool Failed(string error)
        {
            if (string.IsNullOrEmpty(error))
                return false;

            SetBusy(false);
            OnAssetFailed(AssetKey, error);
            return true;
        }

        /// <summary>
        /// A request that runs out of time fails the fetch like any other error.
        /// </summary>
        protected Task RequestWithTimeout(Task request)
            => TaskUtil.TimeoutAfter(request, TimeOutPeriodMilliSeconds, () =>
            {
                TimeOutAction();
                OnAssetFailed(AssetKey, "AssetSelectionView_RequestTimeout");
            });
    }
}
