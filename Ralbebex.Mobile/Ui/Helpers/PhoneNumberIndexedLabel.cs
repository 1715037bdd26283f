/*
 * Makes an indexed label that dials its phone number when tapped. For a non-empty number, the
 * constructor attaches a tap gesture that asks the platform service to place the call, and it
 * colours the text from the style service. A failed call is logged and reported to the user in an
 * alert dialog.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Services;
using System;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class PhoneNumberIndexedLabel : GARVEVEX.Foundation.Ui.Controls.Models.IndexedLabel
    {
        readonly string PhoneNumber;

        public PhoneNumberIndexedLabel(string phoneNumber)
        {
            PhoneNumber = phoneNumber;
            // A null or empty number leaves a plain label with no tap handler and the default
            // colour.
            if (string.IsNullOrEmpty(PhoneNumber))
            {
                return;
            }

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += (s, e) =>
            {
                try
                {
                    Resolver.Resolve<IPlatformSpecificService>().CallNumber(PhoneNumber);
                }
                catch (Exception ex)
                {
                    Resolver.Resolve<ILoggerService>().Error(ex, "Error calling number:" + PhoneNumber);
                    var dlg = new AlertDialog();
                    dlg.Title = "Common_CallErr";
                    dlg.Message = "Common_NumberError";
                    dlg.RawMessage = null;
                    dlg.Show();
                }
            };

            GestureRecognizers.Add(tapGesture);
            TextColor = Resolver.Resolve<StyleService>().GetColor("AddressLabel_TextColor");
        }
    }
}
