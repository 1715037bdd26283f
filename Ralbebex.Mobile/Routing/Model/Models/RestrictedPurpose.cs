/*
 * Owned entity holding a restricted purpose's Key and its PurposeId, which is read from the XML Id
 * attribute.
 */
using GARVEVEX.Foundation.Core.Models;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class RestrictedPurpose : OwnedEntityBase
    {
        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute("Id")]
        public string PurposeId { get; set; }
    }
}
