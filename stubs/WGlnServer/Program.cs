// Stand-in for the wGLN dispatch server: answers each <MLW Cmd=..> post with a <wGlnResponse> built from the request and the files in its data folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace WGlnServer
{
    public static partial class Program
    {
        // wGLN command numbers (the app's Commands enum) and result codes.
        const int Login = 1, RequestRoute = 2, Poll = 3, TextMessage = 25, AuthTicket = 40, Sync = 42,
            GetProfile = 50, DeviceConnect = 53, VerifyPhoneNumber = 58, ScanRouteSubmit = 200, ScanRouteValidate = 201;
        const string OK = "0", NOT_OK = "1", INVALID_PASSWORD = "6", ROUTE_NOT_FOUND = "14", MSG_ATTACHED = "9",
            PASSWORD_REQUIRED = "15", PASSWORD_SET = "17";

        static string dataFolder = Path.Combine(AppContext.BaseDirectory, "data");

        /// <summary>
        /// Usage: WGlnServer [--port N] [--data FOLDER]; listens on http://127.0.0.1:N/ until stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            string port = Arg(args, "--port") ?? "8085";
            dataFolder = Arg(args, "--data") ?? dataFolder;
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"WGlnServer listening on http://127.0.0.1:{port}/ with data from {dataFolder}");
            while (true)
            {
                var context = listener.GetContext();
                Task.Run(() => Serve(context));
            }
        }

        static string Arg(string[] args, string name)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }

        static void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            string contentType = "application/xml";
            string reply;
            try
            {
                string path = request.Url.AbsolutePath.ToLowerInvariant();
                if (path.StartsWith("/sync/performlink"))
                {
                    PerformLink(context);
                    return;
                }
                if (path.StartsWith("/glnssoservice/"))
                    reply = Sso(request, path);
                else if (path.StartsWith("/geotab/"))
                    reply = Geotab(request);
                else if (path.StartsWith("/scorecard"))
                {
                    reply = ScoreCard(request);
                    contentType = "text/html";
                }
                else if (path.StartsWith("/dvsc/"))
                    reply = Dvsc(request, path, ref contentType);
                else if (request.QueryString["tid"] != null)
                {
                    reply = UploadImage(request);
                }
                else
                {
                    string bearer = request.Headers["Authorization"];
                    if (bearer != null && bearer.StartsWith("Bearer ") && !SsoTicketLive(bearer.Substring(7)))
                        throw new StatusException(401, "");
                    string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    Console.WriteLine($"{request.HttpMethod} {request.Url.AbsolutePath}: {body}");
                    reply = Answer(XElement.Parse(body), request.Url.Authority, request.Headers).ToString(SaveOptions.DisableFormatting);
                }
                Console.WriteLine($"=> {reply}");
                Write(context.Response, 200, reply, contentType);
            }
            catch (StatusException e)
            {
                Console.WriteLine($"=> {e.Status} {e.Location} {e.Message}");
                if (e.Location != null)
                    context.Response.RedirectLocation = e.Location;
                Write(context.Response, e.Status, e.Message, "application/xml");
            }
            catch (Exception e)
            {
                Console.WriteLine($"=> 400 {e.Message}");
                Write(context.Response, 400, e.Message, "text/plain");
            }
        }

        /// <summary>
        /// A reply with another HTTP status than 200.
        /// </summary>
        class StatusException : Exception
        {
            public int Status { get; }

            /// <summary>Where a redirect (3xx) points.</summary>
            public string Location { get; }

            public StatusException(int status, string body, string location = null) : base(body)
            {
                Status = status;
                Location = location;
            }
        }

        static void Write(HttpListenerResponse response, int status, string text, string contentType)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>
        /// Builds the reply to one MLW request: its type is the request's command and its
        /// organisation the request's.
        /// </summary>
        public static XElement Answer(XElement mlw, string authority, System.Collections.Specialized.NameValueCollection headers = null)
        {
            int cmd = int.Parse((string)mlw.Attribute("Cmd"));
            var resp = new XElement("wGlnResponse",
                new XAttribute("Type", cmd),
                new XAttribute("Res", OK),
                new XAttribute("OrgId", (string)mlw.Attribute("OrgId") ?? ""),
                new XAttribute("TStamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss")));
            switch (cmd)
            {
                case DeviceConnect:
                    resp.Add(new XAttribute("DevId", (string)mlw.Attribute("HardwareId") ?? Guid.NewGuid().ToString("N")),
                        new XAttribute("GroupId", "1"), new XAttribute("GroupName", "Stand-in Group"));
                    break;
                case Login when PasswordCheck(mlw, headers) is string res:
                    resp.SetAttributeValue("Res", res);
                    break;
                case Sync:
                case Login:
                    resp.SetAttributeValue("Res", MSG_ATTACHED);
                    resp.Add(new XAttribute("UTCOffset", "0"));
                    if (cmd == Login)
                        resp.Add(new XAttribute("Name", (string)mlw.Attribute("Id") ?? ""), new XAttribute("OrgName", "Stand-in Org"),
                            new XAttribute("GroupName", "Stand-in Group"));
                    resp.Add(Config(mlw));
                    if (cmd == Sync)
                        resp.Add(DataFile("MasterData.xml"), ServerMetaData(authority), RestServices(authority));
                    break;
                case AuthTicket:
                    resp.Add(new XAttribute("UTCOffset", "0"), new XElement("AuthTicket",
                        new XElement("Ticket", Guid.NewGuid().ToString("N")),
                        new XElement("ExpiryTime", DateTime.UtcNow.AddHours(8).ToString("yyyy-MM-ddTHH:mm:ssZ"))));
                    break;
                case RequestRoute:
                    var route = DataFile("Route.xml");
                    if (route == null)
                    {
                        resp.SetAttributeValue("Res", ROUTE_NOT_FOUND);
                        resp.Add(new XAttribute("RouteExists", "false"));
                    }
                    else
                    {
                        resp.Add(new XAttribute("UTCOffset", "0"), new XAttribute("RouteExists", "true"));
                        resp.Add(route.Elements());
                        resp.Add(DataFile("FD.xml")?.Elements()); // the forms (FieldData, SummaryData) come with the route
                    }
                    break;
                case GetProfile:
                    var fieldData = DataFile("FD.xml");
                    if (fieldData != null && mlw.Descendants("Name").Any(n => n.Value == "FieldData"))
                        resp.Add(new XElement("Profiles", new XElement("Profile", new XElement("Name", "FieldData"), fieldData.Elements())));
                    break;
                case VerifyPhoneNumber:
                    // A number without a passcode is answered "passcode sent" (9); the one in
                    // passcode.txt then verifies the number.
                    var code = File.Exists(Path.Combine(dataFolder, "passcode.txt"))
                        ? File.ReadAllText(Path.Combine(dataFolder, "passcode.txt")).Trim() : null;
                    string secret = (string)mlw.Attribute("SecretCode");
                    resp.SetAttributeValue("Res", string.IsNullOrEmpty(secret) ? MSG_ATTACHED : code != null && secret == code ? OK : NOT_OK);
                    break;
                case ScanRouteSubmit:
                case ScanRouteValidate:
                    resp.Add(new XElement("Jobs", mlw.Descendants("Job").Select(j =>
                        new XElement("Job", new XAttribute("Key", (string)j.Attribute("Key") ?? ""), new XAttribute("Status", 0)))));
                    break;
                case TextMessage:
                    resp.Add(new XElement("MLText", new XAttribute("DriverKey", (string)mlw.Attribute("Id") ?? ""),
                        new XAttribute("TStamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss")), new XAttribute("MessageKey", Guid.NewGuid().ToString("N")),
                        new XAttribute("Subject", "Re"), new XAttribute("Body", (string)mlw.Attribute("Text") ?? mlw.Value)));
                    break;
            }
            return resp;
        }

        /// <summary>
        /// The Cfg of data/Cfg.xml; the application mode is the one the device asked for when the
        /// file gives none.
        /// </summary>
        static XElement Config(XElement mlw)
        {
            var cfg = DataFile("Cfg.xml") ?? new XElement("Cfg");
            cfg.Name = "Cfg";
            if (cfg.Attribute("appMode") == null)
                cfg.Add(new XAttribute("appMode", (string)mlw.Attribute("AppMode") ?? "DELIVERY"));
            cfg.SetAttributeValue("TStamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"));
            return cfg;
        }

        /// <summary>
        /// Points the operational services at the address the device reached this server on.
        /// </summary>
        static XElement ServerMetaData(string authority) =>
            new XElement("ServerMetaData",
                new XElement("Servers", new XElement("Server", new XAttribute("Name", "stand-in"),
                    new XAttribute("FQDN", authority), new XAttribute("SSL", "0"), new XAttribute("Default", "1"))),
                new XElement("Services",
                    new XElement("Service", new XAttribute("Name", "MLW Service"), new XAttribute("URL", "MLW/dochandler.aspx")),
                    new XElement("Service", new XAttribute("Name", "Tracking Service"), new XAttribute("URL", "Tracking/dochandler.aspx"))),
                DvscChannel(authority));

        static XElement RestServices(string authority) =>
            new XElement("RESTServices", new XElement("REST",
                new XElement("Name", "ImageStorageService"),
                new XElement("PrimaryURL", $"http://{authority}/images"),
                new XElement("BackupURL", $"http://{authority}/images"),
                new XElement("UseImageStore", "true")));

        static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> passwordsSet = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

        /// <summary>
        /// The refusal of a login by the driver's password (null: accepted). data/passwords.txt
        /// holds "driverId password" lines; a driver not listed needs none, one listed without a
        /// password must set one first (its hash comes in xxx-ml-Header2 and is kept while the
        /// server runs). The app sends base64 SHA-256 hashes of the passwords.
        /// </summary>
        static string PasswordCheck(XElement mlw, System.Collections.Specialized.NameValueCollection headers)
        {
            var file = Path.Combine(dataFolder, "passwords.txt");
            string id = (string)mlw.Attribute("Id") ?? "";
            var line = File.Exists(file) ? File.ReadLines(file).Select(l => l.Trim().Split(' ', 2)).FirstOrDefault(l => l[0] == id) : null;
            if (line == null)
                return null;
            string given = headers?["xxx-ml-Header1"], newHash = headers?["xxx-ml-Header2"];
            string hash = line.Length > 1 && line[1].Trim() != ""
                ? Convert.ToBase64String(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(line[1].Trim())))
                : passwordsSet.TryGetValue(id, out var set) ? set : null;
            if (hash == null)
            {
                if (newHash == null)
                    return PASSWORD_SET;
                passwordsSet[id] = newHash;
                return null;
            }
            return given == null ? PASSWORD_REQUIRED : given == hash ? null : INVALID_PASSWORD;
        }

        static XElement DataFile(string name)
        {
            var path = Path.Combine(dataFolder, name);
            return File.Exists(path) ? XElement.Load(path) : null;
        }

        /// <summary>
        /// Keeps the posted image under data/uploads and answers with the URL it can be read at.
        /// </summary>
        static string UploadImage(HttpListenerRequest request)
        {
            string tid = request.QueryString["tid"];
            var folder = Directory.CreateDirectory(Path.Combine(dataFolder, "uploads")).FullName;
            using (var file = File.Create(Path.Combine(folder, Path.GetFileName(tid) + ".jpg")))
                request.InputStream.CopyTo(file);
            var url = $"http://{request.Url.Authority}/images/{tid}.jpg";
            return new XElement("Response", new XElement("host", request.Url.Host), new XElement("service", "images"),
                new XElement("version", "1"), new XElement("tid", tid), new XElement("url", url),
                new XElement("pages", new XAttribute("number", 1), new XAttribute("tid", tid), new XElement("url", url))).ToString();
        }
    }
}
