// Stand-in for the GLN SSO service (GlnSsoService/*.ashx): the preamble names the password (gln) method, a Basic login gives the user's profile.
using System;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace WGlnServer
{
    public static partial class Program
    {
        static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>
        /// SsoPreamble.ashx: the user signs in with a password at BasicLogin.ashx.
        /// BasicLogin.ashx: the profile of the user of the Basic header (driver role, mlx
        /// subscription, a Geotab session). No session ticket is handed out, so AccountService.ashx
        /// and SsoLogout.ashx answer that the session is closed.
        /// </summary>
        static string Sso(HttpListenerRequest request, string path)
        {
            Console.WriteLine($"GET {request.Url}");
            string handler = path.Substring("/glnssoservice/".Length);
            switch (handler)
            {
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
                    return SsoProfile(request, user[0]);
                default:
                    throw new StatusException(500, SsoFault(request, "The session was already closed"));
            }
        }

        static object[] SsoHeader(HttpListenerRequest request) => new object[]
        {
            new XElement("host", request.Url.Host), new XElement("service", "GlnSsoService"),
            new XElement("version", "1"), new XElement("created", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"))
        };

        static string SsoProfile(HttpListenerRequest request, string userName) =>
            new XElement(Soap12 + "Envelope", new XElement(Soap12 + "Body", new XElement("userProfile",
                new XElement("domain", "stand-in"), new XElement("username", userName),
                new XElement("firstName", userName), new XElement("lastName", ""),
                new XElement("expirationDate", DateTime.UtcNow.AddHours(8).ToString("yyyy-MM-ddTHH:mm:ss")),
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
