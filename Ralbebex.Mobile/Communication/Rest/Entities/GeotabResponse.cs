using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Rest.Entities.GeotabResponse
{
    /// <summary>
    /// SOAP reply of the Geotab VIN sync: Envelope/Body/Response/ProcessingLog.
    /// </summary>
    [XmlRoot("Envelope", Namespace = Soap.Namespace)]
    public class Envelope
    {
        [XmlElement(Namespace = Soap.Namespace)]
        public Body Body { get; set; }
    }

    public class Body
    {
        [XmlElement(Namespace = "")]
        public Response Response { get; set; }
    }

    public class Response
    {
        public ProcessingLog ProcessingLog { get; set; }
    }

    /// <summary>
    /// One of the four texts is set: error, warning, complete or info.
    /// </summary>
    public class ProcessingLog
    {
        public string error { get; set; }
        public string warning { get; set; }
        public string complete { get; set; }
        public string info { get; set; }
    }

    internal static class Soap
    {
        public const string Namespace = "http://schemas.xmlsoap.org/soap/envelope/";
    }
}
