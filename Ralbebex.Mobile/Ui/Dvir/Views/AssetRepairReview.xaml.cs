/*
 * Shows the asset repair review page, asks the view model to load the review records each time it
 * appears, and returns the view model's CancelReview result when back navigation happens.
 */
using Ralbebex.Mobile.Dvir.Model;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Ralbebex.Mobile.Ui.Dvir.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AssetRepairReview : DvscViewBase
	{
	    public new AssetRepairReviewViewModel ViewModel { get { return (AssetRepairReviewViewModel) XViewModel; } }


	    public AssetRepairReview(AssetRepairReviewViewModel viewModel)
		    :base(viewModel)
		{
			InitializeComponent ();

            Title = Localization.GetString("PageTitle_AssetRepairReview");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, not only the first, so the list is reloaded after
            // returning from another page.
            ViewModel.LoadAssetReviewRecordList();
        }
        protected override bool OnNavigationBack()
        {
            return ViewModel.CancelReview();
        }
	}
}
