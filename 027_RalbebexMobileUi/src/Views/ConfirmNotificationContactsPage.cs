using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
	internal partial class ConfirmNotificationContactsPage : MlxViewBase
	{
		public ConfirmNotificationContactsViewModel ViewModel
		{
			get { return XViewModel as ConfirmNotificationContactsViewModel; }
		}

		public ConfirmNotificationContactsPage(ConfirmNotificationContactsViewModel ViewModel,
		                                       Routing.Model.Models.Stop stop) : base(ViewModel)
		{
		}

		/// <summary>
		/// The page is rebuilt on every appearance, so returning to it shows current view model
		/// state.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			BuildPage();
		}

		/// <summary>
		/// The callback runs each time the page disappears, whether it was closed or covered by
		/// another page.
		/// </summary>
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ViewModel.AfterFinished?.Invoke();
		}
	}
}
