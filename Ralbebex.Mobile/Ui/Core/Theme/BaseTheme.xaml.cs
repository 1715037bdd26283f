/*
 * Code-behind for a XAML resource dictionary that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Core.Theme
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseTheme : ResourceDictionary
    {
        public BaseTheme ()
        {
			// Loads the resources declared in the XAML into this dictionary.
			InitializeComponent();
        }
    }
}
