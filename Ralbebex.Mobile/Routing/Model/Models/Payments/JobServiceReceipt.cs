/*
 * Extends the shared receipt totals with a taxable amount and a job payment adjustment list that
 * is created on first add. TotalTaxableAmount reaches XML only as a currency string through its
 * XmlString twin. Clone copies just the taxable amount and the adjustments, leaving the inherited
 * totals at their defaults.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.Utils;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class JobServiceReceipt : PaymentServiceReceiptBase
   {
      [XmlIgnore, Ignore]
      public decimal TotalTaxableAmount { get; set; }

      [XmlAttribute(AttributeName = "TotalTaxableAmount")]
      public string TotalTaxableAmountXmlString
      {
         get { return Currency.ToCurrencyData(TotalTaxableAmount); }
         set { TotalTaxableAmount = Currency.ToDecimal(value); }
      }

      [XmlElement(ElementName = "JobPaymentAdjs", Form = XmlSchemaForm.Unqualified), Ignore]
      public JobPaymentAdjustments PaymentAdjs { get; set; }

      /// <summary>
      /// False when the adjustment list is missing or empty.
      /// </summary>
      public bool HasPaymentAdjs => (PaymentAdjs != null) && PaymentAdjs.HasData;

      public void AddPaymentAdj(JobPaymentAdjustment adj)
      {
         if (PaymentAdjs == null)
            PaymentAdjs = new JobPaymentAdjustments();
         PaymentAdjs.Add(adj);
      }

      public static JobServiceReceipt Clone(JobServiceReceipt src)
      {
         JobServiceReceipt cloned = null;
         if (src != null)
         {
            cloned = new JobServiceReceipt
               {
                  TotalTaxableAmount = src.TotalTaxableAmount,
                  PaymentAdjs = JobPaymentAdjustments.Clone(src.PaymentAdjs)
               };
         }
         return cloned;
      }
   }
}
