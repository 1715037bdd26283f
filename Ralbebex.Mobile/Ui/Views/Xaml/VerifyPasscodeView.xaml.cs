/*
 * Xamarin.Forms page for passcode verification that compiles its XAML, sets a localized title when
 * built, and resets its view model's timer each time the page disappears.
 */
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.ViewModels;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyPasscodeView : XamlViewBase
    {
        public VerifyPasscodeViewModel ViewModel => (VerifyPasscodeViewModel)this.XViewModel;

        public VerifyPasscodeView(VerifyPasscodeViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            Title = Localization.GetString("PageTitle_VerifyPasscodeView", false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Called after the base handler, so every disappearance leaves the timer reset for the
            // next appearance.
            ViewModel.ResetTimer();
        }
    }
}
