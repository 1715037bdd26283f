/*
 * Holds one display row of a product payment breakdown. Purpose and Quantities start empty, so
 * rows that set only Description and Amount leave them empty rather than null.
 */
namespace Ralbebex.Mobile.Routing.Payments.Processor
{
    public class ProductPaymentViewData
    {
        public Product Product { get; set; }
        public string Purpose { get; set; }
        public string Description { get; set; }
        public string Quantities { get; set; }
        public decimal Amount { get; set; }
        
        public ProductPaymentViewData()
        {
            this.Purpose = string.Empty;
            this.Quantities = string.Empty;
        }
    }
}
