/*
 * Describes one receipt image read from a ReceiptImage element, with its id, name and content as
 * attributes, and sorts images by their Id attribute.
 */
using System;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="ReceiptImage", IsNullable=false)]
    public partial class SyncResponseReceiptImage : IComparable
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string ReceiptImageId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        /// <summary>
        /// The content is kept as the raw attribute text; nothing in this class decodes it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Data { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as SyncResponseReceiptImage;
            if (item != null)
            {
                return this.ReceiptImageId.CompareTo(item.ReceiptImageId);
            }
            else
            {
                // Null or another type throws ArgumentException rather than being compared.
                throw new ArgumentException("not supported (ReceiptImage)");
            }
        }
    }

}
