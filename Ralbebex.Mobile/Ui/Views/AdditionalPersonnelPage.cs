/*
 * Asks whether an additional person is present by showing the configured message with No and Yes
 * buttons. No runs the view model's one-driver path and Yes the two-driver path. Going back
 * invokes the view model's cancel callback when one is set.
 */
using System;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.UiElements;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Unity;
using Ralbebex.Mobile.UiControls.CSharpControls;

namespace Ralbebex.Mobile.Ui.Views
{
	internal class AdditionalPersonnelPage : MlxViewBase
	{
		public AdditionalPersonnelViewModel ViewModel => (AdditionalPersonnelViewModel)XViewModel;

		public AdditionalPersonnelPage(AdditionalPersonnelViewModel viewModel) : base(viewModel)
        {
			NavigationPage.SetHasBackButton(this, true);
			InitializeComponent();
		}

		private void InitializeComponent()
        {
			var label = new Label
			{
				Text = Config.AdditionalPersonMessage,
				Margin = new Thickness(0, 30),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				AutomationId = "AdditionalPersonnel_Message"
			};

			Content = new VerticalStackLayout
			{
				Children =
				{
					new VerticalStackLayout
					{
						Padding = new Thickness(10, 10, 10, 10),
						VerticalOptions = LayoutOptions.Center,
						HorizontalOptions = LayoutOptions.Center,
						Children =
						{
							label
						}
					},
					new VerticalStackLayout
					{
						VerticalOptions = LayoutOptions.EndAndExpand,
						Children =
						{
							BuildButtonBar()
						}
					}
				}
			};
		}

		protected override PageButtonBar BuildButtonBar()
		{
			var buttonBar = base.BuildButtonBar();
			buttonBar.AddButton("PageButtonBar_No", "Common_ToggleNo", "ic_action_cancel.png", async () => await ViewModel.OneDriver());
			buttonBar.AddButton("PageButtonBar_Yes", "Common_ToggleYes", "ic_action_accept.png", async () => await ViewModel.TwoDrivers());
			return buttonBar;
		}

		protected override bool OnNavigationBack()
		{
			// OnCancel may be null, in which case going back only returns false.
			ViewModel.OnCancel?.Invoke();
			return false;
		}
	}
}
