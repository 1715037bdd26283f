/*
 * About page that passes its view model to the base page, builds the XAML layout, then sets a
 * title looked up by key.
 */
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : XContentPage
    {
        public AboutView(AboutViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so this value replaces any title the XAML sets.
            Title = Localization.GetString("PageTitle_About");
        }
    }
}
