/*
 * Describes one purpose category that XmlSerializer reads from a PurposeCategory element, with
 * every value taken from an XML attribute, and orders categories by their Id attribute so lists of
 * them can be sorted.
 */
using System;

namespace Ralbebex.Mobile.Core.Messages
{
    using System.Xml.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="PurposeCategory", IsNullable=false)]
    public partial class SyncResponsePurposeCategory : IComparable
    {

        /// <summary>
        /// The XML attribute is named Id, not PurposeCategoryId, so renaming the property leaves
        /// the XML unchanged but changing the attribute argument does not.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string PurposeCategoryId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AltLanguageInfo { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int ServiceSequence { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int CreditType { get; set; }

        /// <summary>
        /// With DataType boolean the serializer reads xs:boolean text such as true, false, 1 or 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool CalcFulfilled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool CalcUnderFulfilled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool CalcOverFulfilled { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as SyncResponsePurposeCategory;
            if (item != null)
            {
                // Uses the culture-sensitive string.CompareTo, so the Id "10" sorts before "9".
                return this.PurposeCategoryId.CompareTo(item.PurposeCategoryId);
            }
            else
            {
                // Null or any other type throws instead of returning a sign.
                throw new ArgumentException("not supported (PurposeCategory)");
            }
        }


    }
}
