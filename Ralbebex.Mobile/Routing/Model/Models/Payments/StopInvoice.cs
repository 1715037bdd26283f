/*
 * Holds a stop's invoice: an optional credit authorization number and a payments list that is
 * excluded from SQLite. The payments wrapper is created by the true constructor or, on first use,
 * by AddPayment, and HasPayments is false while it is missing or empty. Clone copies the number,
 * deep-clones the payments and returns null for a null source.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.Models;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class StopInvoice : OwnedEntityBase
   {
      // construct ..............................................................

      public StopInvoice()
      {
         // for XML serializer
      }

      /// <summary>
      /// Passing false leaves Payments null, like the serializer constructor.
      /// </summary>
      public StopInvoice(bool initialize)
      {
         if (initialize)
         {
            Payments = new Payments();
         }
      }

      // properties .............................................................

      [XmlAttribute]
      public string CreditAuthNumber { get; set; }

      [XmlElement(Form = XmlSchemaForm.Unqualified), Ignore]
      public Payments Payments { get; set; }

      // methods ................................................................

      public bool HasPayments => Payments != null && Payments.HasData;

      public void AddPayment(Payment payment)
      {
         if (Payments == null)
            Payments = new Payments();
         Payments.Add(payment);
      }

      public static StopInvoice Clone(StopInvoice src)
      {
         StopInvoice cloned = null;
         if (src != null)
         {
            cloned = new StopInvoice
            {
               CreditAuthNumber = src.CreditAuthNumber,
               Payments = Payments.Clone(src.Payments)
            };
         }
         return cloned;
      }
   }
}
