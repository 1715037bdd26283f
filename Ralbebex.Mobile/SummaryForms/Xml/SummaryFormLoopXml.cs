/*
 * Maps a Loop XML element that carries an integer On attribute and a condition expression.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.SummaryForms.Xml
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "Loop", IsNullable = false)]
    public class SummaryFormLoopXml : SummaryFormElement
    {
        [XmlAttribute]
        public int On { get; set; }
        [XmlAttribute]
        public string ConditionExpression { get; set; }
        /// <summary>
        /// XmlSerializer neither reads nor writes this list, so it stays unset after
        /// deserialization.
        /// </summary>
        [XmlIgnore]
        public List<SummaryFormElement> Elements { get; set; }
    }
}
