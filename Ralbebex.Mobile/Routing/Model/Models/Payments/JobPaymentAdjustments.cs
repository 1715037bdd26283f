/*
 * Wraps a list of job payment adjustments so XML writes each one as a repeated JobPaymentAdj
 * element. The list stays null until Add creates it, and HasData is false for both null and empty.
 * Clone produces new adjustment objects field by field, so edits to the copy do not reach the
 * source.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class JobPaymentAdjustments
   {
      [XmlElement(ElementName = "JobPaymentAdj", Form = XmlSchemaForm.Unqualified)]
      public List<JobPaymentAdjustment> List { get; set; }

      public JobPaymentAdjustments()
      {
         // for XMLization
      }

      /// <summary>
      /// Keeps the given list reference as is, so later Adds change that same list.
      /// </summary>
      public JobPaymentAdjustments(List<JobPaymentAdjustment> list)
      {
         List = list;
      }

      public bool HasData => (List != null) && (List.Count > 0);

      public void Add(JobPaymentAdjustment adj)
      {
         if (List == null)
            List = new List<JobPaymentAdjustment>();
         List.Add(adj);
      }

      public static JobPaymentAdjustments Clone(JobPaymentAdjustments src)
      {
         JobPaymentAdjustments cloned = null;
         if (src != null)
         {
            cloned = new JobPaymentAdjustments();
            if (src.List != null)
            {
               foreach (var adj in src.List)
               {
                  cloned.Add(new JobPaymentAdjustment
                     {
                        ParentCode = adj.ParentCode,
                        AdjustmentType = adj.AdjustmentType,
                        Code = adj.Code,
                        Amount = adj.Amount
                     });
               }
            }
         }
         return cloned;
      }
   }
}
