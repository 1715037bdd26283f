/*
 * Dashboard page that, each time it appears, refreshes its view model's items and bindings,
 * rebuilds the toolbar, then runs any pending one-shot action.
 */
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Ralbebex.Mobile.UiControls.XamlControls;
using System;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DVSCDashboardView : DvscViewBase
    {
        #region  Constructors 

        public DVSCDashboardView(DVSCDashboardViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            this.Title = this.Localization.GetString("PageTitle_DVSCDashboardView");
        }

        #endregion

        #region  Properties 

        public DVSCDashboardViewModel ViewModel
        {
            get
            {
                // Yields null when XViewModel is not a DVSCDashboardViewModel, because it uses an
                // as-cast.
                return this.XViewModel as DVSCDashboardViewModel;
            }
        }

        #endregion

        #region Overrides of ViewBase

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Awaited first so that the binding update below sees the refreshed items.
            await this.ViewModel.UpdateItems();
            ViewModel.UpdateViewBindings();
            this.CreateToolbarItems(() => this.ViewModel.CreateToolBarItems().Show());

            if (ViewModel.OnAppearingAction != null)
            {
                this.ViewModel.OnAppearingAction();
                // Cleared after running, so an action set before one appearance fires on that
                // appearance only.
                this.ViewModel.OnAppearingAction = null;
            }
        }

        #endregion

    }
}
