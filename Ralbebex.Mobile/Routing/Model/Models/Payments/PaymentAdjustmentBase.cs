/*
 * Holds the fields shared by job and product adjustments: type, code and a decimal amount that XML
 * carries only as a currency string through AmountXmlString.
 */
using System.Xml.Serialization;

using Ralbebex.Mobile.Routing.Model.Enums.Payments;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class PaymentAdjustmentBase : OwnedEntityBase
   {
      [XmlAttribute(AttributeName = "Type")]
      public PaymentAdjustmentType AdjustmentType { get; set; }

      [XmlAttribute]
      public string Code { get; set; }

      [XmlIgnore, Ignore]
      public decimal Amount { get; set; }

      [XmlAttribute(AttributeName = "Amount")]
      public string AmountXmlString
      {
         get { return Currency.ToCurrencyData(Amount); }
         set { Amount = Currency.ToDecimal(value); }
      }
   }
}
