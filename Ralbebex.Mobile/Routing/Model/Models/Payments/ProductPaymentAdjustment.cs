/*
 * Adds product name and description to the shared adjustment fields and defines when two
 * adjustments describe the same charge.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class ProductPaymentAdjustment : PaymentAdjustmentBase
   {
      [XmlAttribute]
      public string ProductName { get; set; }

      [XmlAttribute]
      public string Description { get; set; }

      // public functions .......................................................

      public bool IsMatch(ProductPaymentAdjustment adj)
      {
         // Type, product name, description and code must all match with ordinal string equality,
         // and null on both sides counts as equal.
         if (adj == null)
            return false;
         // the amount is not part of the match
         return (AdjustmentType == adj.AdjustmentType) && 
                (string.Equals(ProductName, adj.ProductName)) && 
                (string.Equals(Description, adj.Description)) && 
                (string.Equals(Code, adj.Code));
      }
   }
}
