/*
 * Pairs a stop id with an integer sequence, written as a StopIndex element with Id and Seq
 * attributes.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlType(TypeName = "StopIndex")]
    public class StopIndex
    {
        [XmlAttribute("Id")]
        public string StopId { get; set; }

        [XmlAttribute("Seq", DataType="int")]
        public int Sequence { get; set; }
    }
}
