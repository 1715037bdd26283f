/*
 * Maps a contact to XML attributes while implementing IContact; ContactId is written as Id and
 * PhoneNumber as PNum. IsNew is written as an XML boolean, so it appears as "true" or "false", and
 * it is always present.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class ContactElement : IContact
    {
        [XmlAttribute("Id")]
        public string ContactId { get; set; }

        [XmlAttribute]
        public string FirstName { get; set; }

        [XmlAttribute]
        public string LastName { get; set; }

        [XmlAttribute]
        public string Email { get; set; }

        [XmlAttribute("PNum")]
        public string PhoneNumber { get; set; }

        [XmlAttribute]
        public string Signature { get; set; }

        [XmlAttribute(DataType = "boolean")]
        public bool IsNew { get; set; }
    }
}
