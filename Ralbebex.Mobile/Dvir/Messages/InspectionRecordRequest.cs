/*
 * Carries an XML request for one asset's inspection records, with OrgId and AssetKey written as
 * attributes and Cmd left out.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Dvir.Messages
{
    public class InspectionRecordRequest : IRequest
    {
        [XmlIgnore]
        public string Cmd { get; set; }
        [XmlAttribute]
        public string OrgId { get; set; }
        [XmlAttribute(AttributeName = "AssetKey")]
        public string AssetKey { get; set; }
    }
}
