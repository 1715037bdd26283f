/*
 * Defines a SQLite-based database service for routing data by extending SQLiteDatabaseService. Its
 * only custom behaviour is the GetTables override, which returns the route, stop, job, item,
 * pallet, barcode, payment and related model types that this service reports as its tables. The
 * constructor adds no state of its own.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Services;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Persistence.Routing.Services
{
  public class RoutingDatabaseService : SQLiteDatabaseService, IRoutingDatabaseService
  {
    /// <summary>
    /// Passes default(string), which is null, as the base constructor's string argument; nothing
    /// else is set up here.
    /// </summary>
    public RoutingDatabaseService() : base(default(string))
    {
    }

    public override List<Type> GetTables()
    {
      // A new list is built on every call, so a caller that changes the returned list does not
      // affect later calls. To include a new model type, add its typeof entry to this initializer.
      List<Type> tables = new List<Type>
      {
        typeof(Route),
        typeof(MeasureConfigurationItem),
        typeof(Crew),
        typeof(Extension),
        typeof(Notification),
        typeof(EmailId),
        typeof(PhoneId),
        typeof(TextId),
        typeof(Measure),
        typeof(RouteDependency),
        typeof(Trip),
        typeof(RouteNavigationProperties),
        typeof(Stop),
        typeof(StopNavigationProperties),
        typeof(Job),
        typeof(Item),
        typeof(Adjustment),
        typeof(Contact),
        typeof(CustomerLocation),
        typeof(RestrictedPurpose),
        typeof(Signee),
        typeof(Pallet),
        typeof(PalletItem),
        typeof(PalletInfo),
        typeof(PalletSurrogate),
        typeof(PartialItemInfo),
        typeof(Barcode),
        typeof(GS1Barcode),
        typeof(Customer),
        typeof(PrintedReceipt),
        typeof(VerifyItem),
        typeof(ADR),
        typeof(ADRItem),
        typeof(AdHocPayment),
        typeof(AuthorizedPayment),
        typeof(ExpectedPaymentAdjustment),
        typeof(ItemExpectedPayment),
        typeof(ItemPackage),
        typeof(ItemPartialCredit),
        typeof(JobExpectedPayment),
        typeof(JobInvoice),
        typeof(JobPaymentAdjustment),
        typeof(JobServiceReceipt),
        typeof(Payment),
        typeof(PaymentSplit),
        typeof(ProductPaymentAdjustment),
        typeof(ProductServiceReceipt),
        typeof(StopInvoice),
        typeof(Tax),
        typeof(UnitOfMeasureQty),
        typeof(DriverOptions),
        typeof(StopStatusFile),
        typeof(ScanRouteSession)
      };
      return tables;
    }
  }
}
