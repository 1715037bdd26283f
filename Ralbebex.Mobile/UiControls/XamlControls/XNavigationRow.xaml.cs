/*
 * Code-behind for a view whose layout is defined in build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.UiControls.XamlControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class XNavigationRow : ContentView
    {
        public XNavigationRow()
        {
            // Creates the markup's child elements; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
