/*
 * Extends the shared receipt totals with a product name, unit-of-measure quantities and a product
 * adjustment list, and keeps the two collections out of SQLite. AddPaymentAdjustment goes through
 * the merging Add, so a matching adjustment raises an existing amount instead of adding an entry.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class ProductServiceReceipt : PaymentServiceReceiptBase
   {
      [XmlAttribute]
      public string ProductName { get; set; }

      [XmlElement(Form = XmlSchemaForm.Unqualified), Ignore]
      public UnitOfMeasureQtys UnitOfMeasureQtys { get; set; }

      [XmlElement(Form = XmlSchemaForm.Unqualified), Ignore]
      public ProductPaymentAdjustments ProductAdjustments { get; set; }

      public bool HasUnitOfMeasureQtys => (UnitOfMeasureQtys != null) && UnitOfMeasureQtys.HasData;

      public bool HasProductAdjustments => (ProductAdjustments != null) && ProductAdjustments.HasData;

      public void AddPaymentAdjustment(ProductPaymentAdjustment adj)
      {
         if (ProductAdjustments == null)
            ProductAdjustments = new ProductPaymentAdjustments();
         ProductAdjustments.Add(adj);
      }
   }
}
