/*
 * Loads the light theme's resources from compiled XAML for merging into application resources.
 */
using Xamarin.Forms.Xaml;
namespace Ralbebex.Mobile.Ui.Core.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : Xamarin.Forms.ResourceDictionary
    {
        public LightTheme()
        {
            InitializeComponent();
        }
    }
}
