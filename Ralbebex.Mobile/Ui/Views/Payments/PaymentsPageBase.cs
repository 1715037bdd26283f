/*
 * Base for payment pages that stacks a top block, a middle block and a bottom bar holding an info
 * bar and buttons. Subclasses supply the two blocks and call BuildContent. The constructor also
 * publishes the screen width and localization into PaymentLabel's statics, so labels built later
 * can size and translate themselves.
 */
using System;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments {
	public abstract class PaymentsPageBase : MlxViewBase {
		public int ScreenWidth { get { return Config.DeviceInfo.ScreenWidth; } }

		public PaymentsPageBase(MlxViewModel viewModel) : base(viewModel) {
			PaymentLabel.ScreenWidth = ScreenWidth;
			PaymentLabel.Localization = Localization;
		}

		/// <summary>
		/// This calls the abstract block builders, so a subclass must have whatever they read ready
		/// before calling it; ProductPaymentDetailPage loads its data first.
		/// </summary>
		protected VerticalStackLayout BuildContent() {
			return new VerticalStackLayout {
				VerticalOptions = LayoutOptions.Fill,
				Children = {
					new VerticalStackLayout {
						VerticalOptions = LayoutOptions.Start,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						Children = { BuildTopBlock() }
					},
					new VerticalStackLayout {
						VerticalOptions = LayoutOptions.StartAndExpand,
						HorizontalOptions = LayoutOptions.FillAndExpand,
						Children = { BuildMiddleBlock() }
					},
					ButtonBarBlock()
				}
			};
		}

		protected VerticalStackLayout ButtonBarBlock() {
			return new VerticalStackLayout {
				VerticalOptions = LayoutOptions.EndAndExpand,
				Children = {
					BuildInfoBar(),
					BuildButtonBar()
				}
			};
		}

		protected override PageButtonBar BuildButtonBar() {
			PageButtonBar buttonBar = base.BuildButtonBar();
			// The review button's visibility is bound to ReviewItemsButtonVisible only when the
			// view model implements that interface; otherwise null is passed.
			string reviewBtnVisible = MlxViewModel is IPaymentReviewButtonVisible ? nameof(IPaymentReviewButtonVisible.ReviewItemsButtonVisible) : null;
			buttonBar.AddButton("ItemList_ReviewItems", "List.png",
				() => Navigation.PushAsync<ItemListReviewPage>(), reviewBtnVisible);
			return buttonBar;
		}

		protected PageInfoBar BuildInfoBar() {
			var infoBar = new PageInfoBar();
			IRoute route = Container.Resolve<IRoute>();
			// The stop name appears only when a route resolves and has a selected stop; otherwise
			// the left text is left unset.
			if (route != null && route.SelectedStop != null)
				infoBar.LeftLabelText = route.SelectedStop.StopName;
			return infoBar;
		}

		protected void GoToPage(MlxViewBase page) {
			Device.BeginInvokeOnMainThread(async () => await Navigation.PushAsync(page));
		}

		protected abstract View BuildTopBlock();
		protected abstract View BuildMiddleBlock();
	}
}
