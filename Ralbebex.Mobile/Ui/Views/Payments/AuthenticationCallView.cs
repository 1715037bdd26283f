/*
 * Shows an authorization call message with a tappable phone number and dials that number on tap. A
 * tap first raises Call and then hands the configured number to PhoneCallForAuthorization, which
 * strips it to digits and places the call through the platform service.
 */
using System;
using System.Text.RegularExpressions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views.Payments {
	public class AuthenticationCallView : TaggedStackLayout {
		public event EventHandler Call;

		public AuthenticationCallView(IConfiguration config, ILocalizationService localization) {
			// A null PaymentAuthPhoneNum stays null here.
			string phoneNum = config.PaymentAuthPhoneNum?.Trim();
			var label = new Label
				{ FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center, AutomationId = "Payment_AuthCallMessage"};
			label.FontSize = Device.GetNamedSize(NamedSize.Small, label);
			var phoneNumTag = new LinkLabel {
				Parent = label,
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.Center,
				FontSize = label.FontSize
			};
			// The trimmed number is captured once at construction, so later configuration changes
			// do not reach this handler.
			phoneNumTag.AddOnTapAction(() => {
				Call?.Invoke(this, EventArgs.Empty);
				PhoneCallForAuthorization(phoneNum);
			});
			if (string.IsNullOrEmpty(phoneNum)) {
				label.Text = localization.Format("Payments_AuthCallMessageWithNumber", phoneNum);
			} else {
				label.Text = localization.GetString("Payments_AuthCallMessage");
				phoneNumTag.Text = phoneNum;
			}
			HorizontalOptions = LayoutOptions.CenterAndExpand;
			Children.Add(label);
			Children.Add(phoneNumTag);
		}

		public void PhoneCallForAuthorization(string phoneNum) {
			try {
				// Every non-digit is removed, so "+1 (234) 56-78" becomes "12345678"; a number
				// with no digits places no call.
				phoneNum = Regex.Replace(phoneNum, @"\D", "");
				if (phoneNum.Length > 0) {
					Resolver.Resolve<IPlatformSpecificService>().CallNumber(phoneNum);
				}
			} catch (Exception ex) {
				Resolver.Resolve<ILoggerService>().Error(ex, "Error calling number:" + phoneNum);
				var dlg = new AlertDialog {
					Title = "Common_CallErr",
					Message = "Common_NumberError",
				};
				dlg.Show();
			}
		}
	}
}
