/*
 * Holds a customer's number, name and postal address as XML attributes, each named after its
 * property; a null value omits that attribute. ManageStopRequest carries it as its Customer
 * element.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class CustomerElement
    {
        [XmlAttribute]
        public string Number { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Address { get; set; }

        [XmlAttribute]
        public string City { get; set; }

        [XmlAttribute]
        public string State { get; set; }

        [XmlAttribute]
        public string PCode { get; set; }

        [XmlAttribute]
        public string Country { get; set; }
    }
}
