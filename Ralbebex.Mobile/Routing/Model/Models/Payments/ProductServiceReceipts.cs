/*
 * Wraps per-product receipts so XML writes each as a repeated ProductServiceReceipt element. Add
 * creates the list on demand, and HasData treats null and empty alike.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class ProductServiceReceipts
   {
      [XmlElement(ElementName = "ProductServiceReceipt", Form = XmlSchemaForm.Unqualified)]
      public List<ProductServiceReceipt> List { get; set; }

      public ProductServiceReceipts()
      {
         // for XMLization
      }

      public ProductServiceReceipts(List<ProductServiceReceipt> list)
      {
         List = list;
      }

      public bool HasData => (List != null) && (List.Count > 0);

      public void Add(ProductServiceReceipt psr)
      {
         if (List == null)
            List = new List<ProductServiceReceipt>();
         List.Add(psr);
      }

      public static ProductServiceReceipts Clone(ProductServiceReceipts src)
      {
         ProductServiceReceipts cloned = null;
         if (src != null)
         {
            cloned = new ProductServiceReceipts();
            if (src.List != null)
            {
               foreach (var psr in src.List)
               {
                  // Only the product name and the two collections are copied. The inherited
                  // totals, including IsAdjusted, come back at their defaults, and adjustments are
                  // merged again by ProductPaymentAdjustments.Clone.
                  cloned.Add(new ProductServiceReceipt
                     {
                        ProductName = psr.ProductName,
                        UnitOfMeasureQtys = UnitOfMeasureQtys.Clone(psr.UnitOfMeasureQtys),
                        ProductAdjustments = ProductPaymentAdjustments.Clone(psr.ProductAdjustments)
                     });
               }
            }
         }
         return cloned;
      }
   }
}
