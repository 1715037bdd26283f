// Stand-in for the GLN SSO service (GlnSsoService/*.ashx): the preamble names the password (gln) method, a Basic login gives the user's profile; or (data/sso.txt "saml2") the browser method, whose sign-in page hands the app a session ticket.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace WGlnServer
{
    public static partial class Program
    {
        static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>The live session tickets: user, end, and the app's address for news of the session.</summary>
        static readonly ConcurrentDictionary<string, (string User, DateTime End, string Notify)> ssoTickets =
            new ConcurrentDictionary<string, (string User, DateTime End, string Notify)>();

        /// <summary>
        /// SsoPreamble.ashx: the user signs in with a password at BasicLogin.ashx, or, when
        /// data/sso.txt reads "saml2 [seconds]", in the browser at Saml2Login.ashx.
        /// BasicLogin.ashx: the profile of the user of the Basic header (driver role, mlx
        /// subscription, a Geotab session); no session ticket is handed out.
        /// Saml2Login.ashx: the browser's sign-in; it opens a session of the given seconds (default
        /// 8 hours) and redirects to the app's deep link with its ticket. AccountService.ashx gives
        /// the profile of a live ticket; SsoLogout.ashx ends it and redirects to the app's logout
        /// link. An ended or unknown ticket: the session is closed.
        /// </summary>
        static string Sso(HttpListenerRequest request, string path)
        {
            Console.WriteLine($"GET {request.Url}");
            string handler = path.Substring("/glnssoservice/".Length);
            string[] saml2 = File.Exists(Path.Combine(dataFolder, "sso.txt"))
                ? File.ReadAllText(Path.Combine(dataFolder, "sso.txt")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            string ticket = request.QueryString["authTicket"];
            switch (handler)
            {
                case "ssopreamble.ashx" when saml2.FirstOrDefault() == "saml2":
                    return new XElement("SsoPreambleResponse", SsoHeader(request), new XElement("ssoMethod", "saml2"),
                        new XElement("redirectUrl", new XAttribute("binding", "HTTP-Redirect"),
                            $"http://{request.Url.Authority}/GlnSsoService/Saml2Login.ashx?username={Uri.EscapeDataString(request.QueryString["username"] ?? "")}"
                            + $"&deepLink={Uri.EscapeDataString(request.QueryString["deepLink"] ?? "")}")).ToString();
                case "saml2login.ashx":
                    ticket = Guid.NewGuid().ToString("N");
                    ssoTickets[ticket] = (request.QueryString["username"], DateTime.UtcNow.AddSeconds(saml2.Length > 1 ? int.Parse(saml2[1]) : 8 * 3600), null);
                    throw new StatusException(302, "", request.QueryString["deepLink"] + "?authTicket=" + Uri.EscapeDataString(ticket));
                case "accountservice.ashx" when SsoTicketLive(ticket):
                    ssoTickets[ticket] = (ssoTickets[ticket].User, ssoTickets[ticket].End, request.QueryString["notifyChange"]);
                    return SsoProfile(request, ssoTickets[ticket].User, ssoTickets[ticket].End);
                case "ssologout.ashx" when SsoTicketLive(ticket) && ssoTickets.TryRemove(ticket, out var session):
                    return new XElement("SsoLogoutResponse", SsoHeader(request), new XElement("redirectUrl", session.Notify)).ToString();
                case "ssopreamble.ashx":
                    return new XElement("SsoPreambleResponse", SsoHeader(request),
                        new XElement("ssoMethod", "gln"),
                        new XElement("authMethod", "basic"),
                        new XElement("authUrl", $"http://{request.Url.Authority}/GlnSsoService/BasicLogin.ashx")).ToString();
                case "basiclogin.ashx":
                    var basic = request.Headers["Authorization"];
                    string[] user = basic != null && basic.StartsWith("Basic ")
                        ? Encoding.UTF8.GetString(Convert.FromBase64String(basic.Substring(6))).Split(':', 2)
                        : null;
                    if (user == null || user.Length < 2 || user[0] == "" || user[1] == "")
                        throw new StatusException(401, SsoFault(request, "The user name or password is incorrect"));
                    return SsoProfile(request, user[0], DateTime.UtcNow.AddHours(8));
                default:
                    throw new StatusException(500, SsoFault(request, "The session was already closed"));
            }
        }

        static object[] SsoHeader(HttpListenerRequest request) => new object[]
        {
            new XElement("host", request.Url.Host), new XElement("service", "GlnSsoService"),
            new XElement("version", "1"), new XElement("created", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"))
        };

        /// <summary>
        /// False for a ticket of no live session; a wGLN request that bears one is refused (401).
        /// </summary>
        static bool SsoTicketLive(string ticket) =>
            ticket != null && ssoTickets.TryGetValue(ticket, out var session) && session.End > DateTime.UtcNow;

        static string SsoProfile(HttpListenerRequest request, string userName, DateTime end) =>
            new XElement(Soap12 + "Envelope", new XElement(Soap12 + "Body", new XElement("userProfile",
                new XElement("domain", "stand-in"), new XElement("username", userName),
                new XElement("firstName", userName), new XElement("lastName", ""),
                new XElement("expirationDate", end.ToString("yyyy-MM-ddTHH:mm:ss")),
                new XElement("role", "drivers"), new XElement("subscription", "mlx"), new XElement("subscription", "geotab"),
                new XElement("appEntry", new XAttribute("key", "geotabsession"), new XAttribute("value",
                    $"(\"SessionId\":\"{Guid.NewGuid():N}\",\"Database\":\"stand-in\",\"UserName\":\"{userName}\",\"Server\":\"{request.Url.Authority}\")"))))).ToString();

        static string SsoFault(HttpListenerRequest request, string error) =>
            new XElement(Soap12 + "Envelope", new XElement(Soap12 + "Body", new XElement(Soap12 + "Fault",
                new XElement(Soap12 + "Code", new XElement(Soap12 + "Value", "soap:Receiver")),
                new XElement(Soap12 + "Reason", new XElement(Soap12 + "Text", error)),
                new XElement(Soap12 + "Detail", SsoHeader(request), new XElement("error", error))))).ToString();
    }
}
