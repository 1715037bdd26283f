/*
 * Wraps a list of payments so XML writes each as a repeated Payment element. Add creates the list
 * on first use, and HasData is false for null or empty. Clone rebuilds each payment property by
 * property, including the XML-ignored IsMultiOrder and IsReconciled flags, and clones its splits,
 * so the copy shares no payment or split objects with the source.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class Payments
   {
      [XmlElement(ElementName = "Payment", Form = XmlSchemaForm.Unqualified)]
      public List<Payment> List { get; set; }

      public Payments()
      {
         // for XMLization
      }

      public Payments(List<Payment> list)
      {
         List = list;
      }

      public bool HasData => (List != null) && (List.Count > 0);

      public void Add(Payment payment)
      {
         if (List == null)
            List = new List<Payment>();
         List.Add(payment);
      }

      public static Payments Clone(Payments src)
      {
         Payments cloned = null;
         if (src != null)
         {
            // A null source gives null, but a source with a null list gives an empty wrapper whose
            // list is still null.
            cloned = new Payments();
            if (src.List != null)
            {
               foreach (var payment in src.List)
               {
                  cloned.Add(new Payment
                     {
                        PaymentType = payment.PaymentType,
                        PaymentLevel = payment.PaymentLevel,
                        PaymentDateTime = payment.PaymentDateTime,
                        Amount = payment.Amount,
                        CheckNumber = payment.CheckNumber,
                        MemoNumber = payment.MemoNumber,
                        AuthNumber = payment.AuthNumber,
                        IsVoided = payment.IsVoided,
                        IsMultiOrder = payment.IsMultiOrder,
                        IsReconciled = payment.IsReconciled,
                        PaymentSplits = PaymentSplits.Clone(payment.PaymentSplits)
                     });
               }
            }
         }
         return cloned;
      }
   }
}
