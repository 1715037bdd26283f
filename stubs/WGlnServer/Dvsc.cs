// Stand-in for the DVSC inspection services (REST channel "DVSC": Security, Configuration, InspectionReport): sign-in, the asset's form from data/dvsc/Asset.xml, and receipts of inspections.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace WGlnServer
{
    public static partial class Program
    {
        /// <summary>
        /// The DVSC channel of the sync reply: each group's services at /dvsc/GROUP/SERVICE here.
        /// </summary>
        static XElement DvscChannel(string authority) =>
            new XElement("REST", new XAttribute("Name", "DVSC"),
                new XElement("Servers", new XElement("Server", new XAttribute("Name", "stand-in"),
                    new XAttribute("FQDN", authority + "/dvsc"), new XAttribute("SSL", "0"), new XAttribute("Default", "1"))),
                Services("Security", "Login", "Logout"),
                Services("Configuration", "Asset", "SubOrg"),
                Services("InspectionReport", "OrgAssetPrevious", "OrgAssetReview", "SubmitInspection", "SubmitReviewableAssetStatus"));

        static XElement Services(string group, params string[] names) =>
            new XElement("Services", new XAttribute("ServiceName", group),
                names.Select(n => new XElement("Service", new XAttribute("Name", n), new XAttribute("URL", n))));

        /// <summary>
        /// Login and logout answer OK for the driver of the request (JSON); an asset's form is
        /// data/dvsc/Asset.xml for the asked asset key; an asset has no earlier inspection and none
        /// to review; a submitted inspection is acknowledged for each of its forms.
        /// </summary>
        static string Dvsc(HttpListenerRequest request, string path, ref string contentType)
        {
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            Console.WriteLine($"{request.HttpMethod} {request.Url}: {body}");
            string service = path.Split('/').Last();
            string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
            switch (service)
            {
                case "login":
                case "logout":
                    contentType = "application/json";
                    string driver = request.QueryString["Id"] ?? (body.Contains("\"Id\"") ? body.Split("\"Id\":\"")[1].Split('"')[0] : "");
                    return "{\"DvscResponse\":{\"Res\":\"OK\",\"Name\":\"" + driver + "\",\"GroupName\":\"Stand-in Group\","
                        + "\"OrgName\":\"Stand-in Org\",\"TStamp\":\"" + now + "\",\"Ver\":\"1\"}}";
                case "asset":
                case "suborg":
                    var form = DataFile(Path.Combine("dvsc", "Asset.xml"))
                        ?? throw new StatusException(404, "<error>No data/dvsc/Asset.xml</error>");
                    foreach (var f in form.Descendants("InspectionForm"))
                        f.SetAttributeValue("AssetKey", request.QueryString["AssetKey"] ?? (string)f.Attribute("AssetKey"));
                    form.SetAttributeValue("TStamp", now);
                    return form.ToString();
                case "orgassetprevious":
                    return new XElement("wGlnResponse", new XAttribute("ResCode", "0"), new XAttribute("TStamp", now)).ToString();
                case "orgassetreview":
                case "submitreviewableassetstatus":
                    contentType = "application/json";
                    return "{}";
                case "submitinspection":
                    var record = XElement.Parse(body);
                    return new XElement("wGlnResponse", new XAttribute("Res", "0"), new XAttribute("TStamp", now),
                        record.Descendants("InspectionForm").Select(f => new XElement("Record",
                            new XAttribute("InspectionRecordID", (string)record.Attribute("InspectionRecordID") ?? ""),
                            new XAttribute("FormID", (string)f.Attribute("AssetID") ?? "")))).ToString();
                default:
                    throw new StatusException(404, "<error>Unknown DVSC service " + service + "</error>");
            }
        }
    }
}
