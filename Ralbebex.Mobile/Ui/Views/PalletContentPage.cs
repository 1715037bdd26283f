/*
 * Lists the contents of a pallet as a scannable item list whose Done action pops the page. When
 * the view model is a PalletContentViewModel, the subheader adds a swipe list of the single pallet
 * above the base subheader, or above a spacer when the base provides none.
 */
using System.Text;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Scanning.Interfaces;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Core;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Unity;

namespace Ralbebex.Mobile.Ui.Views
{
	public class PalletContentPage : ItemListPage
	{
		public PalletContentPage(PalletContentViewModel viewModel) : base(viewModel)
		{
			IsScannablePage = true;
			Title = Localization.GetString("PalletContent_Title");
		}

        protected override void OnDoneClicked()
        {
            Navigation.PopAsyncOnMainThread();
        }

        /// <summary>
        /// The swipe list binds to OnePalletList, and its row height comes from the view model. Its
        /// item template is assigned inside ExtDevice.OnPlatform.
        /// </summary>
        protected override View BuildSubheader()
        {
            SwipeListView lv = null;
            if (ViewModel is PalletContentViewModel palletVm)
            {
                lv = new SwipeListView();
                lv.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(palletVm.OnePalletList));
                ExtDevice.OnPlatform(() =>
                {
                    lv.ItemTemplate = PalletTierLayout.BuildIosTemplate();
                });
                lv.RowHeight = ((PalletContentViewModel)ViewModel).GetListRowHeight();
            }
            // When the base returns no subheader, a spacer stands in for it, leaving room to swipe
            // the row behind the button.
            var v = base.BuildSubheader();
            if (v == null)
            {
                v = SubheaderSpacer(); // Useful for getting room for swiping the row behind the button
            }
            return new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {lv, v}
            };
        }
	}
}
