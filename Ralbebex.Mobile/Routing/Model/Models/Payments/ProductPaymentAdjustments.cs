/*
 * Keeps a product's adjustments merged: Add folds a new adjustment into the first existing one
 * that IsMatch accepts by summing their amounts, and appends it only when nothing matches. Clone
 * rebuilds the list through Add, so matching entries in a list assigned directly are merged in the
 * copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class ProductPaymentAdjustments
   {
      [XmlElement(ElementName = "ProductPaymentAdjustment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
      public List<ProductPaymentAdjustment> List { get; set; }

      public ProductPaymentAdjustments()
      {
         // for XMLization
      }

      public ProductPaymentAdjustments(List<ProductPaymentAdjustment> list)
      {
         List = list;
      }

      public bool HasData => (List != null) && (List.Count > 0);

      public void Add(ProductPaymentAdjustment adj)
      {
         // When the list is null there is nothing to match, so the adjustment is appended as is.
         if (List == null)
            List = new List<ProductPaymentAdjustment>();
         else
         {
            // try combining it with an existing one ...
            var existingAdj = List.FirstOrDefault(ppa => ppa.IsMatch(adj));
            if (existingAdj != null)
            {
               // The existing entry absorbs the amount, so 2.50 plus 1.25 gives 3.75. The passed
               // object is not stored, so later edits to it are not seen.
               existingAdj.Amount += adj.Amount;
               adj = null;
            }
         }

         if (adj != null)
            List.Add(adj);
      }

      public static ProductPaymentAdjustments Clone(ProductPaymentAdjustments src)
      {
         ProductPaymentAdjustments cloned = null;
         if (src != null)
         {
            cloned = new ProductPaymentAdjustments();
            if (src.List != null)
            {
               foreach (var adj in src.List)
               {
                  cloned.Add(new ProductPaymentAdjustment
                     {
                        ProductName = adj.ProductName,
                        Description = adj.Description,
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
