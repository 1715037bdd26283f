/*
 * Holds the totals shared by job and product receipts: tax due, total due, allowances and charges,
 * plus an adjusted flag. Each decimal is marked ignored for XML and SQLite. Its string twin
 * converts through Currency.ToCurrencyData and Currency.ToDecimal, so the string form is what XML
 * and the SQLite mapping see.
 */
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class PaymentServiceReceiptBase : OwnedEntityBase
   {
      [XmlAttribute]
      public bool IsAdjusted { get; set; }

      [XmlIgnore, Ignore]
      public decimal TaxDue { get; set; }

      /// <summary>
      /// Setting this string also sets TaxDue, so the two never hold separate values.
      /// </summary>
      [XmlAttribute(AttributeName = "TaxDue")]
      public string TaxDueXmlString
      {
         get { return Currency.ToCurrencyData(TaxDue); }
         set { TaxDue = Currency.ToDecimal(value); }
      }

      [XmlIgnore, Ignore]
      public decimal TotalDue { get; set; }

      [XmlAttribute(AttributeName = "TotalDue")]
      public string TotalDueXmlString
      {
         get { return Currency.ToCurrencyData(TotalDue); }
         set { TotalDue = Currency.ToDecimal(value); }
      }

      [XmlIgnore, Ignore]
      public decimal Allowances { get; set; }

      [XmlAttribute(AttributeName = "Allowances")]
      public string AllowancesXmlString
      {
         get { return Currency.ToCurrencyData(Allowances); }
         set { Allowances = Currency.ToDecimal(value); }
      }

      [XmlIgnore, Ignore]
      public decimal Charges { get; set; }

      [XmlAttribute(AttributeName = "Charges")]
      public string ChargesXmlString
      {
         get { return Currency.ToCurrencyData(Charges); }
         set { Charges = Currency.ToDecimal(value); }
      }
   }
}
