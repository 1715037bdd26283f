// Stand-in for the driver scorecard site (the config's endRouteScorecardUrl): a page of the route's scorecard for a live SSO ticket, whose Done link closes the app's browser.
using System;
using System.Net;

namespace WGlnServer
{
    public static partial class Program
    {
        /// <summary>
        /// The scorecard of the query's route and asset between its dates, for the user of a live
        /// SSO ticket (glnFedSsoTicket); another ticket is refused (401). Done navigates to
        /// hybrid://closeBrowser, which the app's web view takes to close the page.
        /// </summary>
        static string ScoreCard(HttpListenerRequest request)
        {
            Console.WriteLine($"GET {request.Url}");
            var query = request.QueryString;
            if (!SsoTicketLive(query["glnFedSsoTicket"]))
                throw new StatusException(401, "<html><body><p>Sign in to see the scorecard</p></body></html>");
            string Text(string name) => WebUtility.HtmlEncode(query[name] ?? "");
            return $"<html><head><title>Scorecard</title></head><body><h1>Scorecard of {WebUtility.HtmlEncode(ssoTickets[query["glnFedSsoTicket"]].User)}</h1>"
                + $"<p>Organisation {Text("orgId")}, route {Text("routeKey")}, asset {Text("assetKey")}</p>"
                + $"<p>From {Text("startDate")} to {Text("endDate")}</p><a href=\"hybrid://closeBrowser\">Done</a></body></html>";
        }
    }
}
