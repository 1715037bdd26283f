/*
 * Decides whether to show the end-of-route scorecard page and builds its URL. The container and
 * configuration are resolved once, when the class is first used. OpenScoreCard either pushes the
 * page, shows a no-connection alert or invokes the callback right away, so the caller's
 * continuation runs on every path.
 */
using Xamarin.Forms;
using System;
using System.Web;
using Unity;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Sso;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.Util
{
    public static class ScoreCardUtil
    {
        static IUnityContainer Container = Resolver.Resolve<IUnityContainer>();
        static IConfiguration Config = Resolver.Resolve<IConfiguration>();

        public static void OpenScoreCard(Action callback)
        {
            // Every condition must hold: not iOS, delivery mode, a scorecard URL is configured,
            // the route has a truck or trailer id, SSO is enabled and Geotab is enabled.
            if (!ExtDevice.iOS &&
                Config.IsDeliveryMode &&
                !String.IsNullOrEmpty(Config.EndRouteScorecardUrl) &&
                (!String.IsNullOrEmpty(Container.Resolve<IRoute>().TruckId) ||
                !String.IsNullOrEmpty(Container.Resolve<IRoute>().TrailerId)) &&
                Config.SsoEnabled &&
                Config.GeotabEnabled
                )
            {
                // If the page cannot be resolved, control falls through to invoke the callback
                // directly.
                if (ScoreCardPage.Resolve(Container, callback) is ScoreCardPage page)
                {
                    bool connected = false;
                    try
                    {
                        // A failure while checking the network is treated as being offline.
                        connected = Container.Resolve<INetworkService>().IsConnected;
                    }
                    catch (Exception)
                    {
                        connected = false;
                    }
                    
                    if (connected)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Container.Resolve<INavigation>().PushAsync(page);
                        });
                    }
                    else
                    {
                        // The alert's OK button invokes the callback, so the route flow still goes
                        // on without the scorecard.
                        var noConnectionDialog = new AlertDialog
                        {
                            Title = "ScoreCard_Fail",
                            Message = "ScoreCard_NoConnection",
                            OnOk = callback
                        };
                        noConnectionDialog.Show();
                    }
                    // When the page resolves and there is a connection, the callback is not invoked
                    // here; it is handed to the page instead.
                    return;
                }
            }
            callback?.Invoke();
        }

        public static string GetUrl()
        {
            var route = Container.Resolve<IRoute>();
            if (route == null) return null;

            var query = HttpUtility.ParseQueryString(string.Empty);

            query["orgId"] = route.OrgId;
            query["routeKey"] = route.Id;
            // The trailer id is used only when TruckId is null; an empty TruckId is sent as it is.
            query["assetKey"] = route.TruckId ?? route.TrailerId;
            query["startDate"] = route.RouteStartedTime.UtcString();
            query["endDate"] = DateTimeUtil.UtcNowString();
            query["glnFedSsoTicket"] = Container.Resolve<ISsoService>()?.AuthTicket;

            // Setting Query replaces any query string already in the configured URL. The
            // collection from ParseQueryString URL-encodes each value when it is converted to a
            // string.
            UriBuilder uriBuilder = new UriBuilder(Config.EndRouteScorecardUrl)
            {
                Query = query.ToString()
            };

            return uriBuilder.Uri.ToString();
        }
    }
}
