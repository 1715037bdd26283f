/*
 * Packaging details for an item, read from the XML attributes Quantity and Description, with
 * Quantity mapped to Qty.
 */
using GARVEVEX.Foundation.Core.Models;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class ItemPackage : OwnedEntityBase
    {
        #region XmlAttributes

        [XmlAttribute("Quantity")]
        public int Qty { get; set; }

        [XmlAttribute]
        public string Description { get; set; }
        #endregion
    }
}
