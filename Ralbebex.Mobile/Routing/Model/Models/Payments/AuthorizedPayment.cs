/*
 * Records, for one payment type, whether authorization is required. The PaymentType enum is left
 * out of both XML and SQLite, so the string property PaymentTypeString is what gets serialized and
 * stored.
 */
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class AuthorizedPayment : OwnedEntityBase
    {
        #region XmlAttributes
        [XmlAttribute("Type")]
        public string PaymentTypeString
        {
            get { return PaymentType.ToString(); }
            // Parsing goes through EnumUtil.Parse, with PaymentType.None passed as its second
            // argument.
            set { PaymentType = EnumUtil.Parse<PaymentType>(value, PaymentType.None); }
        }

        [XmlIgnore]
        [Ignore]
        public PaymentType PaymentType { get; set; }

        [XmlAttribute(DataType = "boolean")]
        public bool AuthRequired { get; set; }     
        #endregion
    }
}
