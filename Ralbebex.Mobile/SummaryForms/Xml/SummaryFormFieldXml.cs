/*
 * Maps a SummaryField XML element: field id, type, value and grid position come from attributes,
 * and any repeated Style child elements fill Styles.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.SummaryForms.Xml
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "SummaryField", IsNullable = false)]
    public class SummaryFormFieldXml : SummaryFormElement
    {
        [XmlAttribute]
        public string FId { get; set; }
        [XmlAttribute]
        public string Type { get; set; }
        [XmlAttribute]
        public string Value { get; set; }
        /// <summary>
        /// Line and Column must be valid integers in the XML, or deserialization fails.
        /// </summary>
        [XmlAttribute(DataType = "int")]
        public int Line { get; set; }
        [XmlAttribute(DataType = "int")]
        public int Column { get; set; }
        [XmlElement("Style")]
        public List<SummaryFormStyleXml> Styles { get; set; }
    }
}
