/*
 * Wraps the splits of one payment so XML writes each as a repeated Split element. Add creates the
 * list on demand, and HasData is false for null or empty. Clone copies each split's job id and
 * amount into new objects and returns null for a null source.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class PaymentSplits
   {
      [XmlElement(ElementName = "Split", Form = XmlSchemaForm.Unqualified)]
      public List<PaymentSplit> List { get; set; }

      public PaymentSplits()
      {
         // for XMLization
      }

      /// <summary>
      /// Uses the caller's list itself, not a copy.
      /// </summary>
      public PaymentSplits(List<PaymentSplit> list)
      {
         List = list;
      }

      public bool HasData => (List != null) && (List.Count > 0);

      public void Add(PaymentSplit split)
      {
         if (List == null)
            List = new List<PaymentSplit>();
         List.Add(split);
      }

      public static PaymentSplits Clone(PaymentSplits src)
      {
         PaymentSplits cloned = null;
         if (src != null)
         {
            cloned = new PaymentSplits();
            if (src.List != null)
            {
               foreach (var split in src.List)
               {
                  cloned.Add(new PaymentSplit
                     {
                        JobDispId = split.JobDispId,
                        Amount = split.Amount
                     });
               }
            }
         }
         return cloned;
      }
   }
}
