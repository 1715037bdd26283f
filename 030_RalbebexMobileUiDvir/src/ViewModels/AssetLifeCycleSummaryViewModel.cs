namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    /// <summary>
    /// The asset life cycle screen: the safety check summary of the assets' last inspections,
    /// shown before a post-trip check or a hook past the cap.
    /// </summary>
    public class AssetLifeCycleSummaryViewModel : VehicleSafetyCheckSummaryViewModel
    {
    }
}
