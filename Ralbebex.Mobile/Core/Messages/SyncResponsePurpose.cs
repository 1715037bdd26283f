using System.Collections.Generic;
using System.Linq;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Purpose", IsNullable=false)]
    public partial class SyncResponsePurpose
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string PurposeId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TruncatedName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Abbr { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AltLanguageName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PurposeCategoryId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int ServiceSequence { get; set; }

        /// <summary>
        /// Comma-separated barcode values that select this purpose; "*" matches any barcode.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BarcodeValues { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public List<string> BarcodeValuesList => (BarcodeValues ?? "").Split(',').Select(b => b.Trim()).Where(b => b.Length > 0).ToList();

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool DepartureReconcileEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ArrivalReconcileEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool AddItemEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool OverfulfillEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ReceiveMultiQtyOnceEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool RollupEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ScanCompletesItemEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ScanPercentEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ServiceAllEnabled { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ScanItemsRequired { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool ReturnAuthRequired { get; set; }

        /// <summary>
        /// Not sent with the purposes; merged in from the mobile forms before the file is written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AlternateEntryPoints", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MobileFormAlternateEntryPointsXml AlternateEntryPoints { get; set; }
    }
}
