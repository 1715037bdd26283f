/*
 * Asks the user to confirm contact details for a stop's notifications. Each time the page appears,
 * the layout is rebuilt: the stop name, one bound entry for each contact kind the view model
 * enables (email, phone, text), and a confirm button. The view model's AfterFinished callback runs
 * whenever the page disappears.
 */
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

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Because the page is rebuilt on every appearance, it reflects the Email, PhoneNumber
			// and Text flags as they are at that moment.
			BuildPage();
		}

		/// <summary>
		/// The stop, an entry for each kind of contact its notifications go to, and the button that
		/// confirms them.
		/// </summary>
		private void BuildPage()
		{
			var layout = new StackLayout { Padding = 10, Spacing = 10 };
			layout.Children.Add(CreateDataLabel("ConfirmContacts_StopName", nameof(ViewModel.StopName), NamedSize.Medium, FontAttributes.Bold));
			if (ViewModel.Email)
				layout.Children.Add(BuildEntry("Email", "AddContact_Email", nameof(ViewModel.EmailText)));
			if (ViewModel.PhoneNumber)
				layout.Children.Add(BuildEntry("Phone", "AddContact_Phone", nameof(ViewModel.PhoneNumberText)));
			if (ViewModel.Text)
				layout.Children.Add(BuildEntry("Text", "CustomerNotification_TextNumbers", nameof(ViewModel.TextMsgNumberText)));
			layout.Children.Add(BuildSubmitButton("ConfirmContacts_Confirm", "CustomerNotification_ConfirmContacts", ViewModel.Confirm));
			Content = new ScrollView { Content = layout };
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// OnDisappearing also fires when another page is pushed on top, not only when this
			// page is closed. The callback is skipped when it is null.
			ViewModel.AfterFinished?.Invoke();
		}
	}
}
