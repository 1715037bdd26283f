/*
 * Shows the line items, subtotal, tax and total for one product, using the parent payments view
 * model's processor. PaymentsViewModel.LoadData must have created that processor, and Product must
 * be set before LoadData is called.
 */
using System.Collections.Generic;
using Unity;
using Ralbebex.Mobile.Routing.Payments.Processor;
using System.ComponentModel;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.Views.Xaml;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    public class ProductPaymentDetailViewModel: ProductTableViewModelBase
    {
        public ProductPaymentDetailViewModel(PaymentsViewModel paymentsViewModel)
        {
            PaymentsViewModel = paymentsViewModel;
        }

        public string JobDisplayName { get; set; }

        public Product Product { get; set; }

        public void LoadData()
        {
            // BuildUp injects the container's dependencies into the new detail list before it is
            // filled.
            var details = Container.BuildUp(new ProductPaymentDetailViewList(PaymentsViewModel.PaymentProcessor));

            details.FillItemDetailsList(Product);
            
            SubTotal = details.SubTotal;
            Tax = details.Tax;
            Total = details.Total;
            // A new list replaces the old one on each load. No change notification is raised for
            // it here.
            ProductListItems = new List<ProductTableListItem>();

            foreach (var item in details)
            {
                ProductListItems.Add(new ProductTableListItem
                {
                    For = item.Purpose, 
                    Desc = item.Description, 
                    Qty = item.Quantities, 
                    Amount = item.Amount,
                    HideAmount = !string.IsNullOrEmpty(item.Purpose)
                });
            }
        }

        public void OnDone()
        {
        }
    }
}
