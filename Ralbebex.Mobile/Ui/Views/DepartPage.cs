/*
 * Shows a centred message and a submit button for departing the current stop. The button's action
 * marks the view model busy and then calls OnDepart. Busy is cleared again in OnAppearing. Time
 * updates start when the page appears and stop when it disappears. Back navigation is disabled in
 * two ways: the back button is hidden, and a back request shows an alert instead.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Ui.Core.Views;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// The page that allows the user to Depart from their current stop.
    /// </summary>
    class DepartPage : MlxViewBase
    {
        /// <summary>
        /// The DepartViewModel
        /// </summary>
        public DepartViewModel ViewModel => (DepartViewModel)XViewModel;

        /// <summary>
        /// Initialize the DepartPage
        /// </summary>
        /// <param name="viewModel"></param>
        public DepartPage(DepartViewModel viewModel) : base(viewModel)
        {
            // Hiding the back button works together with OnNavigationBack, so the page offers no
            // ordinary way back.
            NavigationPage.SetHasBackButton(this, false);
            BuildPage();
        }

        private void BuildPage()
        {
            Title = Localization.GetString("Depart_Title");

            XSubmitButton button = BuildSubmitButton(
                "Depart_Submit",
                "Depart_Confirm",
                () =>
                {
                    // Busy is raised before OnDepart and is cleared only in OnAppearing, so it
                    // stays on until this page is shown again.
                    ViewModel.SetBusy(true);
                    ViewModel.OnDepart();
                });



            Label label = CreateLabel("Depart_Message", "Depart_Message", NamedSize.Medium)
                .WithMargin(new Thickness(0, 30));

            label.HorizontalTextAlignment = TextAlignment.Center;


            var itemstack =
                new StackLayout() { Orientation = StackOrientation.Vertical, Spacing = 10,
                    Padding = new Thickness(5, ExtDevice.OnPlatform(20, 10), 5, 0) };
            itemstack.Children.Add(label);
            itemstack.Children.Add(button);

            Content = itemstack;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The updates run only while the page is visible, and StopUpdatingTime in
            // OnDisappearing is the matching call.
            ViewModel.StartUpdatingTime();
            ViewModel.SetBusy(false);
        }

        protected override void OnDisappearing()
        {
            ViewModel.StopUpdatingTime();
            base.OnDisappearing();
        }

        protected override bool OnNavigationBack()
        {
            AlertDialog dialog = new AlertDialog()
            {
                Message = "Common_ResumeStopNotAllowed"
            };

            dialog.Show();
            // The method returns true after the alert is shown; the message key is passed
            // unchanged to AlertDialog.
            return true;
        }
    }

}
