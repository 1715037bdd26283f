/*
 * A stop tier layout with zero spacing between labels and an empty right block. GroupStopsPage
 * uses it for the target stop header and for every candidate row.
 */
using Xamarin.Forms;

using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;

namespace Ralbebex.Mobile.Ui.Views
{
	public class GroupStopsTierLayout : StopListTierLayout
	{
		public GroupStopsTierLayout() : base(null, null, null)
		{
		}

		protected  override double SpaceBetweenLabels
		{
			get
			{
				return 0.0;
			}
		}

		protected override StackLayout BuildRightBlock()
		{
			return new VerticalStackLayout();
		}
	}
}
