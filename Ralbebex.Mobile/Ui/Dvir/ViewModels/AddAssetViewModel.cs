using System;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Dvir.Constants;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    /// <summary>
    /// The asset capture page: the driver types or scans an asset key, PreSubmitAction runs, and
    /// the asset is fetched; once its form is stored the page closes, so the asset list behind it
    /// reloads.
    /// </summary>
    public class AddAssetViewModel : AssetFetchViewModel
    {
        public Action PreSubmitAction { get; set; }

        public string AssetIcon => DvirImages.AssetTruck;

        public string AssetKeyPlaceholder => Localization.GetString("Common_Asset");

        public bool ScanAssetIsVisible => true;

        public string ScanAssetImage => DvirImages.ScanImage;

        public override bool Validate() => base.Validate(!string.IsNullOrWhiteSpace(AssetKey), "Asset_SelectAsset");

        protected override async void OnSubmit(object parameter)
        {
            Validate();
            if (!IsValid)
                return;

            PreSubmitAction?.Invoke();
            SetBusyEx(true, "Asset_RetrievingReviewRecord");
            await RequestWithTimeout(DvirPollService.GetAssetReviewLifeCycle(AssetKey, SyncCancelTokenSource.GetToken()));
        }

        protected override async Task OnAssetInspectionFormReceived()
        {
            await Navigation.PopAsync();
        }

        protected override void OnAssetFailed(string assetKey, string error)
        {
            new AlertDialog
            {
                Title = "PageTitle_AssetCaptureView",
                Message = error,
                MessageData = assetKey
            }.Show();
        }
    }
}
