/*
 * Response payload holding one list per record type, alongside PLResponse's received and response
 * times and PLMessage's IDs. Every list here also appears on PLUpdateResponse, which adds order
 * statuses, schedules, workflow item lists and vehicle records.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLOtaResponse : PLResponse
    {
        /// <summary>
        /// Alerts, GeoFenceConfigs, PalletOrderItems and PaymentAdjustments appear only on
        /// responses, not on the request types.
        /// </summary>
        public List<AlertRecord>                Alerts { get; set; }
        public List<ContactRecord>              Contacts { get; set; }
        public List<GeoFenceConfigRecord>       GeoFenceConfigs { get; set; }
        public List<MessageRecord>              Messages { get; set; }
        public List<OrderItemRecord>            OrderItems { get; set; }
        public List<OrderRecord>                Orders { get; set; }
        public List<PalletOrderItemRecord>      PalletOrderItems { get; set; }
        public List<PalletRecord>               Pallets { get; set; }
        public List<PaymentAdjustmentRecord>    PaymentAdjustments { get; set; }
        public List<ReconcileActualRecord>      ReconcileActuals { get; set; }
        public List<ReconcileExpectedRecord>    ReconcileExpecteds { get; set; }
        public List<ScheduleEntryRecord>        ScheduleEntries { get; set; }
    }
}
