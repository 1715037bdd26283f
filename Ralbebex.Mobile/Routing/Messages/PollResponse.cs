/*
 * Receives the server's poll reply, whose root element is wGlnResponse with no namespace. Header
 * attributes stay raw strings, and the route arrives as an unqualified MLRoute element.
 */
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Xml;

namespace Ralbebex.Mobile.Routing.Messages
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class PollResponse : IResponse, IXmlValidator
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string OrgId { get; set; }

        [XmlAttribute]
        public string UTCOffset { get; set; }

        [XmlAttribute]
        public string Res { get; set; }

        [XmlAttribute]
        public string TStamp { get; set; }

        [XmlElement("MLRoute", Form = XmlSchemaForm.Unqualified)]
        public Route Route { get; set; }

        /// <summary>
        /// Called once XML deserialization finishes; it forwards to Route and skips the call when
        /// no MLRoute element was present.
        /// </summary>
        public void OnXmlDeserialized()
        {
            Route?.OnXmlDeserialized();
        }
    }
}
