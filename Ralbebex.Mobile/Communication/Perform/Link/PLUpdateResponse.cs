/*
 * Response payload holding one list per record type, alongside PLResponse's timestamps and
 * PLMessage's IDs. It has every list PLOtaResponse has, plus order statuses, schedules, workflow
 * item actuals and expecteds, and vehicle records. Each list may be null.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLUpdateResponse : PLResponse
    {
        public List<AlertRecord>                Alerts { get; set; }
        public List<ContactRecord>              Contacts { get; set; }
        public List<GeoFenceConfigRecord>       GeoFenceConfigs { get; set; }
        public List<MessageRecord>              Messages { get; set; }
        public List<OrderItemRecord>            OrderItems { get; set; }
        public List<OrderRecord>                Orders { get; set; }
        public List<OrderStatusRecord>          OrderStatuses { get; set; }
        public List<PalletOrderItemRecord>      PalletOrderItems { get; set; }
        public List<PalletRecord>               Pallets { get; set; }
        public List<PaymentAdjustmentRecord>    PaymentAdjustments { get; set; }
        public List<ReconcileActualRecord>      ReconcileActuals { get; set; }
        public List<ReconcileExpectedRecord>    ReconcileExpecteds { get; set; }
        public List<ScheduleEntryRecord>        ScheduleEntries { get; set; }
        public List<ScheduleRecord>             Schedules { get; set; }
        public List<WorkflowItemActualRecord>   WorkflowItemActuals { get; set; }
        public List<WorkflowItemExpectedRecord> WorkflowItemExpecteds { get; set; }
        /// <summary>
        /// VehicleRecords holds VehicleEntryRecord items and sits last, outside the alphabetical
        /// order the other lists follow.
        /// </summary>
        public List<VehicleEntryRecord>         VehicleRecords { get; set; }
    }
}
