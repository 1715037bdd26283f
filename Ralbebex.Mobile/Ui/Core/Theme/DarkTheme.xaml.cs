/*
 * Loads the dark theme's resources from compiled XAML for merging into application resources.
 */
using Xamarin.Forms.Xaml;
namespace Ralbebex.Mobile.Ui.Core.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : Xamarin.Forms.ResourceDictionary
    {
        public DarkTheme()
        {
            InitializeComponent();
        }
    }
}
