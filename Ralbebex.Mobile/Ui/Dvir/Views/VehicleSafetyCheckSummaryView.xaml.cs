/*
 * Code-behind for a page that builds its XAML layout, sets a localized title, and asks its view
 * model to load an asset life-cycle summary list whenever the page appears.
 */
using Ralbebex.Mobile.Dvir.Model;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.XamlControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleSafetyCheckSummaryView : DvscViewBase
    {
        /// <summary>
        /// The explicit cast throws if the base view model holds another type.
        /// </summary>
        public VehicleSafetyCheckSummaryViewModel ViewModel => (VehicleSafetyCheckSummaryViewModel) XViewModel;
        
        public VehicleSafetyCheckSummaryView(VehicleSafetyCheckSummaryViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            this.Title = base.Localization.GetString("PageTitle_VehicleSafetyCheckSummary", false);
        }

        protected override async void OnAppearing()
		{
			base.OnAppearing();
			// This runs on every appearance, so returning to the page reloads the list.
			await this.ViewModel.LoadAssetLifeCycleSummaryList();
		}

    }
}
