/*
 * Xamarin.Forms page for choosing assets: its title follows the current vehicle safety check
 * state, each appearance reloads selected then default assets through the view model, and the view
 * model decides back navigation.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectAssetView : DvscViewBase
    {
        #region Properties

        /// <summary>
        /// Cast with as, so this is null when the base view model is another type.
        /// </summary>
        public SelectAssetViewModel ViewModel => XViewModel as SelectAssetViewModel;

        #endregion

        #region Constructor

        public SelectAssetView(SelectAssetViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            // The title is set once here, so a later change of safety check state does not retitle
            // the page.
            Title = GetPageTitle();
        }

        #endregion

        #region Overrides of DvscViewBase

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Awaited in turn, so default assets load only after the selected ones finish.
            await ViewModel.LoadSelectedAssets();
            await ViewModel.LoadDefaultAssets();
        }

        protected override bool OnNavigationBack()
        {
            return ViewModel.OnNavigationBackPressed();
        }

        #endregion

        #region Helper methods

        private string GetPageTitle()
        {
            switch (InspectionService.VehicleSafetyCheckState)
            {
                case VehicleSafetyCheckState.MidTripHook:
                    return Localization.GetString("AssetSelectView_MidTripHookPageTitle");
                case VehicleSafetyCheckState.MidTripDrop:
                    return Localization.GetString("AssetSelectView_MidTripDropPageTitle");
                // Any state other than the two mid-trip ones gets the generic title.
                default:
                    return Localization.GetString("AssetSelectView_PageTitle");
            }
        }

        #endregion
    }
}
