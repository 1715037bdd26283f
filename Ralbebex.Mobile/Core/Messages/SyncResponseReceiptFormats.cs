/*
 * Wraps the ReceiptFormat elements under a ReceiptFormats root with its TStamp attribute, and
 * reports whether any formats arrived.
 */
using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="ReceiptFormats", IsNullable=false)]
    public partial class SyncResponseReceiptFormats : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("ReceiptFormat", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseReceiptFormat> List { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <summary>
        /// False when the list is null or has no entries.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return List != null && List.Count > 0; } }
    }
}
