/*
 * Describes one receipt format read from a ReceiptFormat element: ids, names and flags come from
 * XML attributes, while Template, Code and Style come from child elements. IsVueStyle tells the
 * two kinds of format apart by whether a Template element was present, and formats sort by their
 * Id attribute.
 */
using System;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="ReceiptFormat", IsNullable=false)]
    public partial class SyncResponseReceiptFormat : IComparable
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string ReceiptFormatId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool DefaultBefore { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool DefaultDuring { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool DefaultAfter { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool Default { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int WorkflowId { get; set; }

        /// <summary>
        /// The ReceiptFormatTypeId attribute is read straight into the ReceiptFormatType enum, so
        /// deserialization throws if its text matches no member.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("ReceiptFormatTypeId")]
        public ReceiptFormatType ReceiptFormatType { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TablesUsed { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string JSData { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Template { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Style { get; set; }

        /// <summary>
        /// Having only a getter, this property is neither written nor read by XmlSerializer.
        /// </summary>
        public bool IsVueStyle
        {
            get
            {
                // Only null counts as absent: an empty Template element deserializes to an empty
                // string, so the format still counts as Vue-style.
                return Template != null;
            }
        }

        public int CompareTo(object obj)
        {
            var item = obj as SyncResponseReceiptFormat;
            if (item != null)
            {
                // Orders by culture-sensitive comparison of the Id values; null or another type
                // throws ArgumentException.
                return this.ReceiptFormatId.CompareTo(item.ReceiptFormatId);
            }
            else
            {
                throw new ArgumentException("not supported (ReceiptFormat)");
            }
        }
    }

}
