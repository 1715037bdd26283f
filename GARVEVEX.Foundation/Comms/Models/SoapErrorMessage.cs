/*
 * XmlSerializer model for a SOAP 1.2 fault envelope. It follows the nesting Envelope, Body, Fault,
 * then Code, Reason and Detail. GlnSoapDetail trims the error text when it is assigned. It reports
 * IsValid only when host, error, service, version and created are all non-empty. ToString joins
 * those five fields on one line.
 */
using System.Xml.Serialization;

namespace GARVEVEX.Foundation.Comms.Models
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "Envelope", Namespace = "http://www.w3.org/2003/05/soap-envelope", IsNullable = false)]
    public class GlnSoapEnvelope
    {
        [XmlElement]
        public GlnSoapBody Body { get; set; }
    }

    public class GlnSoapBody
    {
        [XmlElement]
        public GlnSoapFault Fault { get; set; }
    }

    public class GlnSoapFault
    {
        [XmlElement]
        public GlnSoapCode Code { get; set; }
        [XmlElement]
        public GlnSoapReason Reason { get; set; }
        [XmlElement]
        public GlnSoapDetail Detail { get; set; }
    }

    public class GlnSoapCode
    {
        [XmlElement]
        public string Value { get; set; }
    }

    public class GlnSoapReason
    {
        [XmlElement]
        public string Text { get; set; }
    }

    public class GlnSoapText
    {
        [XmlText]
        public string Text { get; set; }
    }

    public class GlnSoapDetail
    {
        private string _error;
        /// <summary>
        /// Detail children carry an explicit empty namespace. Body, Fault and the other elements
        /// without one take the envelope namespace from the root.
        /// </summary>
        [XmlElement("host", Namespace = "", IsNullable = true)]
        public string Host { get; set; }

        [XmlElement("error", Namespace = "", IsNullable = true)]
        public string Error { 
            get => _error;
            // Because of the trim, whitespace-only error text becomes empty, which makes IsValid
            // false.
            set => _error = value?.Trim();
        }

        [XmlElement("service", Namespace = "", IsNullable = true)]
        public string Service { get; set; }

        [XmlElement("version", Namespace = "", IsNullable = true)]
        public string Version { get; set; }

        [XmlElement("created", Namespace = "", IsNullable = true)]
        public string Created { get; set; }

        public bool IsValid => !string.IsNullOrEmpty(Host) && !string.IsNullOrEmpty(Error) &&
                               !string.IsNullOrEmpty(Service) && !string.IsNullOrEmpty(Version) && !string.IsNullOrEmpty(Created);

        public override string ToString()
        {
            return $"Host:{Host}  Service:{Service}  Error:{Error}  Version:{Version}  Created:{Created}";
        }
    }
}
