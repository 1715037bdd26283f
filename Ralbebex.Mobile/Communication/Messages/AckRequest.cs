/*
 * Defines the Acknowledgment message, serialized with the root element MLW. The base constructor
 * stamps the command, time and device identity. The caller fills the string attributes that name
 * what is being acknowledged, such as route, truck, trailer and message keys, or a Failure text.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="MLW", IsNullable=false)]
    public class AckRequest : BaseRequest
    {
        /// <summary>
        /// BaseRequest's setup runs here at construction, so the timestamp is the moment the object
        /// was built, not when it is sent. Attributes left null are omitted from the XML.
        /// </summary>
        public AckRequest() : base(Commands.Acknowledgment)
        {
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DKey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FCode { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RouteId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RouteKey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string extDocKey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Failure { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TruckId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TruckKey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TrailerId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TrailerKey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wGlnGUID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MessageKey { get; set; }
    }
}
