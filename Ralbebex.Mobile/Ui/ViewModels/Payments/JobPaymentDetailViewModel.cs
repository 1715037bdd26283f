/*
 * Shows the priced line items of one job on the current stop. It finds the job by database id in
 * the shared processor's stop. LoadData fills a JobPaymentDetailViewList, copies its subtotal, tax
 * and total, then maps each entry to a ProductTableListItem for the table.
 */
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Payments.Processor;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Xamarin.Forms;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Ui.ViewModels.Payments
{
    public class JobPaymentDetailViewModel : ProductTableViewModelBase
    {
        public JobPaymentDetailViewModel(PaymentsViewModel paymentsViewModel, string jobDbId)
        {
            PaymentsViewModel = paymentsViewModel;

            var jobList = PaymentsViewModel.PaymentProcessor.Stop.Jobs;

            // Job stays null when no job on the stop has the given id.
            Job = jobList.Find(job => job.Id == jobDbId);
        }

        public Job Job { get; set; }

        public string JobDispName => Job.DispId;

        public void LoadData()
        {
            // The list is built up through the container before filling, so its injected
            // dependencies are set.
            var jobPaymentDetailViewList = Container.BuildUp(new JobPaymentDetailViewList(PaymentsViewModel.PaymentProcessor));
            jobPaymentDetailViewList.FillItemsList(Job);

            SubTotal = jobPaymentDetailViewList.SubTotal;
            Tax = jobPaymentDetailViewList.Tax;
            Total = jobPaymentDetailViewList.Total;

            ProductListItems = new List<ProductTableListItem>();
            foreach (ProductPaymentViewData paymentData in jobPaymentDetailViewList)
            {
                ProductListItems.Add(new ProductTableListItem
                {
                    For = paymentData.Purpose,
                    Desc = paymentData.Description,
                    Qty = paymentData.Quantities,
                    Amount = paymentData.Amount,
                    Product = paymentData.Product
                });
            }
        }

        public void OnDone()
        {
        }
    }
}
