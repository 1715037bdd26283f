// Stand-in for the Geotab VIN sync service (geotab/...?vin=..&username=..): keeps which user each VIN is assigned to.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Xml.Linq;

namespace WGlnServer
{
    public static partial class Program
    {
        static readonly ConcurrentDictionary<string, string> vinUsers = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Assigns the VIN of the query to its user ("(none)" unassigns it) and tells so in the
        /// processing log of a SOAP reply.
        /// </summary>
        static string Geotab(HttpListenerRequest request)
        {
            Console.WriteLine($"GET {request.Url}");
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            string vin = request.QueryString["vin"], user = request.QueryString["username"];
            XElement log;
            if (string.IsNullOrEmpty(vin) || string.IsNullOrEmpty(user))
                log = new XElement("error", "The VIN and the user name are required");
            else
            {
                vinUsers[vin] = user;
                log = new XElement("complete", $"VIN {vin} assigned to {user}");
            }
            return new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement("Response", new XElement("ProcessingLog", log)))).ToString();
        }
    }
}
