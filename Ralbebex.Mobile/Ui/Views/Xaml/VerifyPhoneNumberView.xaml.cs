/*
 * Code-behind for a compiled XAML page that hands its view model to the base class, builds the
 * XAML controls, then sets a localized page title.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyPhoneNumberView : XamlViewBase
    {
        /// <summary>
        /// A direct cast, so it throws if XViewModel holds another type.
        /// </summary>
        public VerifyPhoneNumberViewModel ViewModel { get { return (VerifyPhoneNumberViewModel)XViewModel; } }

        public VerifyPhoneNumberView(VerifyPhoneNumberViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            // Runs after InitializeComponent, so this title replaces any Title set in the XAML.
            Title = Localization.GetString("PageTitle_VerifyPhoneNumberView", false);
        }
    }
}
