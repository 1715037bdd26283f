using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Payments.Processor;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Routing
{
    [Collection("Resolver")]
    public class PaymentProcessorTests : IDisposable
    {
        // One order: 4 pieces at 2.50 with 10% tax, packs of 10, and a 10% allowance on the order.
        const string RouteXml = @"<wGlnResponse Type=""2"" Res=""0"" RouteExists=""true"">
  <MLRoute Id=""R200"" TStamp=""2024-01-02T06:00:00"">
    <Trip Id=""T200"" Name=""Route 200"" Seq=""1"" Status=""1"">
      <Stop Id=""S1"" Name=""Corner Market"" Seq=""1"" Type=""3"" Status=""1"" CustNo=""C1001"">
        <Job Id=""J1"" JKey=""J1"" Name=""Order 1001"" Type=""3"" Status=""1"" Pcs=""4"">
          <JobExpectedPayment Amount=""0"" PaymentRequired=""true"">
            <ExpectedPaymentAdjustments><ExpectedPaymentAdjustment Id=""A1"" Type=""1"" Method=""Percent"" Amount=""0.10"" /></ExpectedPaymentAdjustments>
          </JobExpectedPayment>
          <Item Id=""I1"" Key=""I1"" IKey=""SKU-100"" Name=""Water"" Status=""1"" Pcs=""4"" PurposeId=""P1"">
            <ItemExpectedPayment Code=""SKU-100"" ProductName=""Water"" UnitOfMeasure=""CS"" Amount=""2.50"">
              <Taxes><Tax Rate=""0.10"" Code=""VAT"" /></Taxes>
              <PackagingInfo Quantity=""10"" />
            </ItemExpectedPayment>
          </Item>
        </Job>
      </Stop>
    </Trip>
  </MLRoute>
</wGlnResponse>";

        public void Dispose() => RoutingApp.Close();

        /// <summary>The route's one job, received and its stop selected.</summary>
        static Job PricedJob(out IUnityContainer container, string groupByProduct = null, string routeXml = RouteXml)
        {
            container = RoutingApp.Build(out var comm, new SyncResponseCfg { paymentadjustmentsenabled = "1", paymentgroupbyproductenabled = groupByProduct });
            // Master data: the item's purpose is a sale.
            container.RegisterInstance(new SyncResponsePurposes { Purpose = new List<SyncResponsePurpose> { new SyncResponsePurpose { PurposeId = "P1", PurposeCategoryId = "C1" } } });
            container.RegisterInstance(new SyncResponsePurposeCategories { PurposeCategory = new List<SyncResponsePurposeCategory> { new SyncResponsePurposeCategory { PurposeCategoryId = "C1", CreditType = (int)PaymentCreditType.Credit } } });
            container.Resolve<IRoutingService>().RequestRoute();
            comm.Reply(Commands.RequestRoute, routeXml);
            var route = Resolver.Resolve<IRoute>();
            route.SelectedStop = route.ServicedTrip.Stops.Single();
            return route.SelectedStop.Jobs.Single();
        }

        [Fact]
        public void AdHocPaymentIsStoredBeforePaymentsAreRead()
        {
            var container = RoutingApp.Build(out _);
            container.Resolve<IAdHocPaymentService>().AddAdHocPayment(new AdHocPayment { CheckNumber = "CHK-1" });
            Assert.NotNull(container.BuildUp(new Ralbebex.Mobile.Routing.Services.AdHocPaymentService()).GetPaymentForCheck("CHK-1"));
        }

        [Fact]
        public void OrderTotalHasTaxAllowanceAndPartialCredit()
        {
            var job = PricedJob(out var container);
            var item = job.Items.Single();
            item.ActualPcs = 4;
            item.PartialCredit = new ItemPartialCredit { Count = 2 };

            PaymentProcessor.Create(container).FillJobsList();

            // 4 x 2.50 = 10.00, less 2/10 of a pack (0.50) = 9.50, plus 10% tax (0.95), less the 10% allowance (1.00) on the 10.00 of product.
            var receipt = job.JobInvoice.JobServiceReceipt;
            Assert.Equal(0.95m, receipt.TaxDue);
            Assert.Equal(1.00m, receipt.Allowances);
            Assert.Equal(9.45m, receipt.TotalDue);
        }

        [Fact]
        public void AWeighedItemWithNoPlannedWeightIsPricedPerPiece()
        {
            var job = PricedJob(out var container);
            var item = job.Items.Single();
            item.ActualPcs = 4;
            // The driver weighed the item, though the order planned no weight for it.
            item.Measures = new Measures { MeasureItems = new List<Measure> { new Measure { Key = "WGT", ActualValue = 3.5m } } };

            PaymentProcessor.Create(container).FillJobsList();

            // 4 x 2.50 = 10.00, plus 10% tax (1.00), less the 10% allowance (1.00).
            Assert.Equal(10.00m, job.JobInvoice.JobServiceReceipt.TotalDue);
        }

        [Fact]
        public void AProductsDetailWithoutGroupingTakesItsAllowanceOffOnce()
        {
            // The water has an allowance of 0.25 a piece, and products are not grouped.
            var job = PricedJob(out var container, "0", RouteXml.Replace("<PackagingInfo", "<ExpectedPaymentAdjustments><ExpectedPaymentAdjustment Id=\"A2\" Type=\"1\" Amount=\"0.25\" /></ExpectedPaymentAdjustments><PackagingInfo"));
            job.Items.Single().ActualPcs = 4;
            var processor = PaymentProcessor.Create(container);
            processor.FillJobsList();

            var details = container.BuildUp(new ProductPaymentDetailViewList(processor));
            details.FillItemDetailsList(processor.Products.Single());

            // 4 x 2.50 = 10.00, less the allowance (1.00) = 9.00, plus 10% tax (0.90).
            Assert.Equal(10.00m, details[0].Amount);
            Assert.Equal(9.00m, details.SubTotal);
            Assert.Equal(9.90m, details.Total);
        }
    }
}
