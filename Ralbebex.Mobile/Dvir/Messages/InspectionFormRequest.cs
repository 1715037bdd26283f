/*
 * Carries an XML request naming an organization and an asset, with both values written as
 * attributes on the root element.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Dvir.Messages
{
    public class InspectionFormRequest : IRequest
    {
        /// <summary>
        /// Left out of the XML, so only OrgId and AssetKey are written.
        /// </summary>
        [XmlIgnore]
        public string Cmd { get; set; }
        [XmlAttribute]
        public string OrgId { get; set; }
        [XmlAttribute(AttributeName = "AssetKey")]
        public string AssetKey { get; set; }
    }
}
