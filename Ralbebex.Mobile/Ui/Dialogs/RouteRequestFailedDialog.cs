/*
 * Alert shown when a route request fails. The demo-error flag takes precedence, then a nonzero
 * HTTP status shown with the code as message data. Otherwise a generic connection-failure text is
 * used.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class RouteRequestFailedDialog : AlertDialog
    {
        public RouteRequestFailedDialog( RouteRequestFailedEventArgs args )
            : base()
        {
            Title = "Dashboard_RouteRequestFailed";

            if ( args.IsDemoError )
            {
                Message = "Common_DemoError";
            }
            else if ( args.HttpErrorStatusCode != 0 )
            {
                Message = "Common_CommunicationError";
                MessageData = args.HttpErrorStatusCode;
            }
            else
            {
                Message = "Dashboard_RouteRequestConnectionFailed";
            }
        }
    }
}
