namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    /// <summary>
    /// The asset life cycle screen: the safety check summary of the assets' last inspections,
    /// shown before a post-trip check or a drop. The points still to check carry the notice, and
    /// Continue goes on to inspect the assets.
    /// </summary>
    public class AssetLifeCycleSummaryViewModel : VehicleSafetyCheckSummaryViewModel
    {
        protected override bool NeedNotice => true;

        public override bool IsDropButtonVisible => false;

        public override string SubmitButtonText => Localization.GetString("Common_Continue");

        protected override async void OnSubmit(object parameter)
        {
            await DvscUiService.NavigateToVehicleSafetyCheckView();
        }
    }
}
