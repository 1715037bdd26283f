/*
 * Request payload that adds one list per record type to PLRequest's search parameters and table
 * names. It holds every list PLOtaRequest has and adds Medias, ReceiptPrints and GuidLuidMaps;
 * GuidLuidMaps also appears on PLRouteRequest. The lists are plain settable properties, so
 * XmlSerializer writes each as a child element and skips any list left null.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Persistence.Routing;
using Ralbebex.Mobile.Communication.Perform.Records;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLUpdateRequest : PLRequest
    {
        public List<AdjustmentRecord>               Adjustments { get; set; }
        public List<ConfirmLoadRecord>              ConfirmLoads { get; set; }
        public List<ContactRecord>                  Contacts { get; set; }
        public List<DriverLocationRecord>           DriverLocations { get; set; }
        public List<GeoFenceAlertRecord>            GeoFenceAlerts { get; set; }
        public List<ItemServiceReceiptRecord>       ItemServiceReceipts { get; set; }
        /// <summary>
        /// Medias and ReceiptPrints are found only on this request type.
        /// </summary>
        public List<MediaRecord>                    Medias { get; set; }
        public List<MessageRecord>                  Messages { get; set; }
        public List<OrderItemRecord>                OrderItems { get; set; }
        public List<OrderRecord>                    Orders { get; set; }
        public List<OrderServiceReceiptRecord>      OrderServiceReceipts { get; set; }
        public List<OrderStatusRecord>              OrderStatuses { get; set; }
        public List<PalletRecord>                   Pallets { get; set; }
        public List<PaymentItemAdjDetailRecord>     PaymentItemAdjDetails { get; set; }
        public List<PaymentOrderAdjDetailRecord>    PaymentOrderAdjDetails { get; set; }
        public List<PaymentRecord>                  Payments { get; set; }
        public List<ReceiptPrintRecord>             ReceiptPrints { get; set; }
        public List<ReconcileActualRecord>          ReconcileActuals { get; set; }
        public List<ReconcileExpectedRecord>        ReconcileExpecteds { get; set; }
        public List<ScanHistoryRecord>              ScanHistories { get; set; }
        public List<ScheduleEntryRecord>            ScheduleEntries { get; set; }
        public List<ScheduleEntryStatusRecord>      ScheduleEntryStatuses { get; set; }
        public List<ScheduleRecord>                 Schedules { get; set; }
        public List<ServiceReceiptRecord>           ServiceReceipts { get; set; }
        public List<ServiceRecord>                  Services { get; set; }
        public List<UnexpectedEntryRecord>          UnexpectedEntries { get; set; }
        /// <summary>
        /// VehicleRecords holds VehicleEntryRecord items, under the same property name PLOtaRequest
        /// uses.
        /// </summary>
        public List<VehicleEntryRecord>             VehicleRecords { get; set; }
        public List<WorkflowItemActualRecord>       WorkflowItemActuals { get; set; }
        public List<WorkflowItemExpectedRecord>     WorkflowItemExpecteds { get; set; }
        /// <summary>
        /// Unlike the other lists, the element type here comes from the Persistence.Routing
        /// namespace rather than from Records.
        /// </summary>
        public List<GuidLuidMap>                    GuidLuidMaps { get; set; }
    }
}
