/*
 * Shows a stop's address as an indexed label that can be tapped and takes the address text colour
 * from the style service. Each tap logs, resolves the navigation service at that moment and asks
 * it to navigate to the stop. If the navigation service returns false, it logs a warning and shows
 * an alert dialog with localized text.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Resx;
using Ralbebex.Mobile.Ui.Services;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Models;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class AddressIndexedLabel : IndexedLabel
    {
		public Stop NavigatedStop { get; private set; }

		public AddressIndexedLabel(Stop navStop)
		{
			NavigatedStop = navStop;

            // A stop with neither coordinates nor address text gets no tap handler and keeps the
            // default colour, so it can never be sent to navigation.
            if (NavigatedStop.HasCoordinates || !string.IsNullOrEmpty(NavigatedStop.AddressText))
            {
                this.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(() =>
                    {
                        OnLabelClick();
                    })
                });

                this.TextColor = Resolver.Resolve<StyleService>().GetColor(StyleKeys.AddressLabel_TextColor);
            }
		}

		private void OnLabelClick()
		{
            var logger = Resolver.Resolve<ILoggerService>();
            logger.Information("Launching the navigation tool...");
            if (!Resolver.Resolve<NavigationService>().NavigateStop(NavigatedStop))
            {
                logger.Warning("Navigation tool failure!");
                var dialog = new AlertDialog();
                dialog.Title = Strings.Common_NavigationError;
                dialog.Message = Strings.Common_NavigationErrorMessage;
                dialog.Show();
            }
		}
    }
}
