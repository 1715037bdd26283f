/*
 * Alert that lists the driver's current route template keys, one per line. AddToolbarOption lets a
 * popup list open a fresh instance, and each Show rebuilds the text from the driver options
 * service.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Interfaces;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class CurrentRoutesDialog : AlertDialog
	{
        public override void Show()
        {
            Title = "Common_CurrentRoutes";
            // Built just before base.Show, so the text matches the driver options at display time;
            // an empty key list gives an empty message.
            BuildRouteMessage();
            base.Show();
        }

        protected void BuildRouteMessage()
        {
            var routingService = Resolver.Resolve<IDriverOptionsService>();
            var options = routingService.GetDriverOptions();
            RawMessage = string.Join("\n", options.RouteTemplateKeys);
        }

        public static void AddToolbarOption(PopupListDialog dialog)
        {
            dialog.AddOption("Common_CurrentRoutes", () =>
            {
                var alert = new CurrentRoutesDialog();
                alert.Show();
            });

        }
    }

}
