/*
 * Records one payment with its type, level, timestamp, amount and optional check, memo and
 * authorization numbers. Amount is converted to and from a currency string for XML. The splits
 * collection is created on the first AddSplit and is excluded from SQLite. IsMultiOrder and
 * IsReconciled are skipped by XML but remain ordinary properties.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

using Ralbebex.Mobile.Routing.Model.Enums.Payments;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class Payment : OwnedEntityBase
   {
      [XmlAttribute(AttributeName = "Type")]
      public PaymentType PaymentType { get; set; }

      [XmlAttribute(AttributeName = "Level")]
      public PaymentLevel PaymentLevel { get; set; }

      [XmlAttribute(AttributeName = "TStamp")]
      public DateTime PaymentDateTime { get; set; }

      [XmlIgnore, Ignore]
      public decimal Amount { get; set; }

      [XmlAttribute(AttributeName = "Amount")]
      public string AmountXmlString
      {
         get { return Currency.ToCurrencyData(Amount); }
         set { Amount = Currency.ToDecimal(value); }
      }

      [XmlAttribute]
      public string CheckNumber { get; set; }

      [XmlAttribute]
      public string MemoNumber { get; set; }

      [XmlAttribute]
      public string AuthNumber { get; set; }

      [XmlAttribute]
      public bool IsVoided { get; set; }

      [XmlElement(ElementName = "Splits", Form = XmlSchemaForm.Unqualified), Ignore]
      public PaymentSplits PaymentSplits { get; set; }

      [XmlIgnore]
      public bool IsMultiOrder { get; set; }

      [XmlIgnore]
      public bool IsReconciled { get; set; }

      public bool HasSplits => (PaymentSplits != null) && PaymentSplits.HasData;

      /// <summary>
      /// Splits the payment across jobs; each call appends a new split even if the job id repeats.
      /// </summary>
      public void AddSplit(string jobDispId, decimal amount)
      {
         if (PaymentSplits == null)
            PaymentSplits = new PaymentSplits();
         PaymentSplits.Add(new PaymentSplit(jobDispId, amount));
      }
   }
}
