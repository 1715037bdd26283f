/*
 * Payment subtype for an ad hoc payment, carrying the customer, the contact and the user signature
 * in XML. The nested Customer and Contact are written to XML only and are left out of the SQLite
 * mapping, while CustomerId is kept in both.
 */
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class AdHocPayment : Payment
    {
        #region XmlAttributes
        [XmlAttribute] public string CustomerId { get; set; }
        #endregion

        #region XmlElements
        [XmlElement]
        [Ignore]
        public Customer Customer { get; set; }

        // Not supported now.
        [XmlIgnore] public string ContactId { get; set; }

        [XmlElement]
        [Ignore]
        public Contact Contact { get; set; }

        [XmlElement]
        public string UserSignature { get; set; }
        #endregion
    }
}
