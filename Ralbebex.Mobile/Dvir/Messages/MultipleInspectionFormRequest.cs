/*
 * Carries an XML request for inspection forms keyed by an activation key rather than an asset key,
 * with Cmd left out of the XML.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Dvir.Messages
{
    public class MultipleInspectionFormRequest : IRequest
    {
        [XmlIgnore]
        public string Cmd { get; set; }
        [XmlAttribute]
        public string OrgId { get; set; }
        [XmlAttribute(AttributeName = "ActivationKey")]
        public string ActivationKey { get; set; }
    }
}
