/*
 * Base message type whose OrgId and MsgId are written by XmlSerializer as attributes on the
 * message element rather than as child elements.
 */
using Ralbebex.Mobile.Communication.Perform.Records;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLMessage
    {
        [XmlAttribute]
        public string OrgId { get; set; }
        [XmlAttribute]
        public string MsgId { get; set; }
    }
}
