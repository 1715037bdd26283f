/*
 * A ListView whose settings come from its XAML file, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.Core.Views;

namespace Ralbebex.Mobile.UiControls.XamlControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class XAssetSummaryList : ListView
    {
        public XAssetSummaryList() : base()
        {
            // Applies the XAML-declared settings to this list.
            InitializeComponent();
        }
    }
}
