/*
 * Holds a job's invoice data: one job-level service receipt and a list of per-product receipts,
 * both excluded from SQLite by Ignore. The receipt list is created on first add, and
 * ProductServiceReceiptCount reports zero while it is null or empty. Clone copies the two receipts
 * deeply through their own Clone methods.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.Models;

using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{ 
   public class JobInvoice : OwnedEntityBase
   {
      // construct ..............................................................

      public JobInvoice()
      {
         // for XML serializer
      }

      /// <summary>
      /// Passing true pre-creates an empty JobServiceReceipt, while false behaves like the
      /// serializer constructor.
      /// </summary>
      public JobInvoice(bool initialize)
      {
         if (initialize)
         {
            JobServiceReceipt = new JobServiceReceipt();
         }
      }

      // properties .............................................................

      [XmlElement(Form = XmlSchemaForm.Unqualified), Ignore]
      public JobServiceReceipt JobServiceReceipt { get; set; }

      [XmlElement(ElementName = "ProductServiceReceipts", Form = XmlSchemaForm.Unqualified), Ignore]
      public ProductServiceReceipts ProductServiceReceipts { get; set; }

      /// <summary>
      /// Not written to XML and not copied by Clone.
      /// </summary>
      [XmlIgnore]
      public int ProductPriceMismatchCount { get; set; }

      // methods ................................................................

      public void AddProductServiceReceipt(ProductServiceReceipt psr)
      {
         if (ProductServiceReceipts == null)
            ProductServiceReceipts = new ProductServiceReceipts();
         ProductServiceReceipts.Add(psr);
      }

      public int ProductServiceReceiptCount
      {
         get
         {
            if (ProductServiceReceipts != null && ProductServiceReceipts.HasData)
               return ProductServiceReceipts.List.Count;
            return 0;
         }
      }

      public static JobInvoice Clone(JobInvoice src)
      {
         JobInvoice cloned = null;
         // A null source yields null rather than an empty invoice.
         if (src != null)
         {
            cloned = new JobInvoice
            {
               JobServiceReceipt = JobServiceReceipt.Clone(src.JobServiceReceipt),
               ProductServiceReceipts = ProductServiceReceipts.Clone(src.ProductServiceReceipts)
            };
         }
         return cloned;
      }
   }
}
