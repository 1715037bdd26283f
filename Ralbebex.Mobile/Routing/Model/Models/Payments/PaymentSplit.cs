/*
 * Assigns part of a payment's amount to one job, identified by JobDispId, with the amount carried
 * in XML as a currency string.
 */
using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class PaymentSplit : OwnedEntityBase
   {
      [XmlAttribute]
      public string JobDispId { get; set; }

      [XmlIgnore, Ignore]
      public decimal Amount { get; set; }

      [XmlAttribute(AttributeName = "Amount")]
      public string AmountXmlString
      {
         get { return Currency.ToCurrencyData(Amount); }
         set { Amount = Currency.ToDecimal(value); }
      }

      public PaymentSplit()
      {
         // for XMLization
      }

      /// <summary>
      /// Sets both fields directly, with no check on the id or the amount.
      /// </summary>
      public PaymentSplit(string jobDispId, decimal amount)
      {
         JobDispId = jobDispId;
         Amount = amount;
      }
   }
}
