/*
 * Holds the payment expected for a job: an amount, whether payment is required, and optional
 * collections of authorized payments and adjustments. Amount is kept as a decimal but reaches XML
 * only through AmountXmlString, which converts with the Currency helpers in both directions. Each
 * Add method creates its collection on first use, so a collection stays null until something is
 * added. The Has properties are false while a collection is null and otherwise defer to its
 * HasData. Clone builds a separate copy by handing each collection to its own Clone.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using Ralbebex.Mobile.Routing.Model.Enums.Payments;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class JobExpectedPayment : OwnedEntityBase
   {
      // constructors ...........................................................

      public JobExpectedPayment()
      {
         // Defaults to true, and because the XML serializer uses this constructor, a document
         // without the PaymentRequired attribute yields a required payment.
         PaymentRequired = true;
      }

      // properties .............................................................

      [XmlIgnore, Ignore]
      public decimal Amount { get; set; }

      [XmlAttribute(AttributeName = "Amount")]
      public string AmountXmlString
      {
         get { return Currency.ToCurrencyData(Amount); }
         set { Amount = Currency.ToDecimal(value); }
      }

      [XmlAttribute(DataType = "boolean")]
      public bool PaymentRequired { get; set; }

      [XmlElement(Form = XmlSchemaForm.Unqualified), Ignore]
      public AuthorizedPayments AuthorizedPayments { get; set; }

      [XmlElement(ElementName = "ExpectedPaymentAdjustments", Form = XmlSchemaForm.Unqualified), Ignore]
      public ExpectedPaymentAdjustments PaymentAdjustments { get; set; }

      public void AddAuthorizedPayment(AuthorizedPayment authPay)
      {
         if (AuthorizedPayments == null)
            AuthorizedPayments = new AuthorizedPayments();
         AuthorizedPayments.Add(authPay);
      }

      public void AddPaymentAdjustment(ExpectedPaymentAdjustment adj)
      {
         if (PaymentAdjustments == null)
            PaymentAdjustments = new ExpectedPaymentAdjustments();
         PaymentAdjustments.Add(adj);
      }

      public bool HasAuthorizedPayments => AuthorizedPayments != null && AuthorizedPayments.HasData;

      public bool HasPaymentAdjustments => PaymentAdjustments != null && PaymentAdjustments.HasData;

      // clone ..................................................................

      public static JobExpectedPayment Clone(JobExpectedPayment src)
      {
         // Returns null for a null source; otherwise the copy gets only the amount, the flag and
         // the cloned collections.
         JobExpectedPayment cloned = null;
         if (src != null)
         {
            cloned = new JobExpectedPayment
            {
               Amount = src.Amount,
               PaymentRequired = src.PaymentRequired,
               AuthorizedPayments = AuthorizedPayments.Clone(src.AuthorizedPayments),
               PaymentAdjustments = ExpectedPaymentAdjustments.Clone(src.PaymentAdjustments)
            };
         }
         return cloned;
      }
   }
}
