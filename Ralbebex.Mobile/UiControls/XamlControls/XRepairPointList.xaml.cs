/*
 * Code-behind for a StackLayout whose content is defined in its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.UiControls.XamlControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class XRepairPointList : StackLayout
	{
		public XRepairPointList()
		{
			// Builds the XAML-defined children; without this call the layout stays empty.
			InitializeComponent();
		}
	}
}
