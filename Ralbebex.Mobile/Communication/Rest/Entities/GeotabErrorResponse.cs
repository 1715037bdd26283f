using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Rest.Entities.GeotabErrorResponse
{
    /// <summary>
    /// SOAP fault of the Geotab VIN sync: Envelope/Body/Fault/detail/error.
    /// </summary>
    [XmlRoot("Envelope", Namespace = GeotabResponse.Soap.Namespace)]
    public class Envelope
    {
        [XmlElement(Namespace = GeotabResponse.Soap.Namespace)]
        public Body Body { get; set; }
    }

    public class Body
    {
        [XmlElement(Namespace = GeotabResponse.Soap.Namespace)]
        public Fault Fault { get; set; }
    }

    public class Fault
    {
        [XmlElement("detail", Namespace = "")]
        public Detail Detail { get; set; }
    }

    public class Detail
    {
        public string error { get; set; }
    }
}
