/*
 * Request payload that adds one list per record type to PLRequest's search parameters and
 * requested table names. Each list is a plain settable property with no XmlAttribute, so
 * XmlSerializer writes it as a child element and writes nothing for a list left null. Every list
 * here also appears on PLUpdateRequest, which adds media, receipt print and GUID-LUID map lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Records;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLOtaRequest : PLRequest
    {
        /// <summary>
        /// The lists follow the alphabetical order of their record types, and each may be null.
        /// </summary>
        public List<AdjustmentRecord>               Adjustments { get; set; }
        public List<ConfirmLoadRecord>              ConfirmLoads { get; set; }
        public List<ContactRecord>                  Contacts { get; set; }
        public List<DriverLocationRecord>           DriverLocations { get; set; }
        public List<GeoFenceAlertRecord>            GeoFenceAlerts { get; set; }
        public List<ItemServiceReceiptRecord>       ItemServiceReceipts { get; set; }
        public List<MessageRecord>                  Messages { get; set; }
        public List<OrderItemRecord>                OrderItems { get; set; }
        public List<OrderRecord>                    Orders { get; set; }
        public List<OrderServiceReceiptRecord>      OrderServiceReceipts { get; set; }
        public List<OrderStatusRecord>              OrderStatuses { get; set; }
        public List<PalletRecord>                   Pallets { get; set; }
        public List<PaymentItemAdjDetailRecord>     PaymentItemAdjDetails { get; set; }
        public List<PaymentOrderAdjDetailRecord>    PaymentOrderAdjDetails { get; set; }
        public List<PaymentRecord>                  Payments { get; set; }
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
        /// The property is named VehicleRecords even though its items are VehicleEntryRecord, and
        /// both request types use that name.
        /// </summary>
        public List<VehicleEntryRecord>             VehicleRecords { get; set; }
        public List<WorkflowItemActualRecord>       WorkflowItemActuals { get; set; }
        public List<WorkflowItemExpectedRecord>     WorkflowItemExpecteds { get; set; }
    }
}
