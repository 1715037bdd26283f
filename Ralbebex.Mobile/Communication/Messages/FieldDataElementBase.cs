/*
 * Supplies the LCode, OwnerId and ParentId attributes shared by field-data elements such as
 * ImageElement.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
    public class FieldDataElementBase
    {
        [XmlAttribute]
        public string LCode { get; set; }

        [XmlAttribute]
        public string OwnerId { get; set; }

        [XmlAttribute]
        public string ParentId { get; set; }
    }
}
