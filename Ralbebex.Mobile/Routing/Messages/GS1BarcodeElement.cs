/*
 * Carries one GS1 barcode string as the Value attribute of its element.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class GS1BarcodeElement
    {
        [XmlAttribute]
        public string Value { get; set; }
    }
}
