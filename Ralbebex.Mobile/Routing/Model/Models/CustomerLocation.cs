/*
 * Address record with number, name, street, city, state, zip and country as XML attributes, and
 * ownership ids inherited from OwnedEntityBase.
 */
using GARVEVEX.Foundation.Core.Models;

using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class CustomerLocation : OwnedEntityBase
    {
        [XmlAttribute]
        public string Number { get; set; }
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string Street { get; set; }
        [XmlAttribute]
        public string City { get; set; }
        [XmlAttribute]
        public string State { get; set; }
        [XmlAttribute]
        public string Zip { get; set; }
        [XmlAttribute]
        public string Country { get; set; }
    }
}
