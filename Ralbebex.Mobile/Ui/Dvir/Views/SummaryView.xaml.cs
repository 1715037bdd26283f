/*
 * A Xamarin.Forms page for the Dvir summary that hands its work to a SummaryViewModel: button
 * clicks go straight to the view model, and each time the page appears it rebuilds the toolbar,
 * loads the signature and then the swipe list.
 */
using System;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryView : DvscViewBase
    {
        /// <summary>
        /// Hides the base ViewModel with a typed cast, so the explicit cast throws if XViewModel is
        /// not a SummaryViewModel.
        /// </summary>
        new public SummaryViewModel ViewModel => (SummaryViewModel)this.XViewModel;

        public SummaryView(SummaryViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            Title = Localization.GetString("PageTitle_SummaryView");
        }

        protected void OnActionButtonClick(object sender, ClickEventArgs e)
        {
            // Casts the event's ActionType to ButtonActionType, so the view model decides what
            // each button does.
            this.ViewModel.OnActionButtonClick(e.Id, (ButtonActionType)e.ActionType);   
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            this.CreateToolbarItems(() => this.ViewModel.CreateToolBarItems().Show(), false);
            this.ViewModel.LoadSignature();
            // Awaited last, after the toolbar and signature load have started.
            await this.ViewModel.LoadSwipeList();
        }
    }
}
