/*
 * Wraps the ReceiptImage elements under a ReceiptImages root with its TStamp attribute, and
 * reports whether any images arrived.
 */
using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="ReceiptImages", IsNullable=false)]
    public partial class SyncResponseReceiptImages : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("ReceiptImage", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseReceiptImage> List { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <summary>
        /// False when the list is null or empty.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return List != null && List.Count > 0; } }
    }
}
