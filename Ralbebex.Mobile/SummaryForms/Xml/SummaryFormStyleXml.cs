/*
 * Maps a Style XML element to a name-value pair read from its two attributes.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.SummaryForms.Xml
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "Style", IsNullable = false)]
    public class SummaryFormStyleXml
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string Value { get; set; }
    }
}
