/*
 * A PLResponse carrying lists of records such as orders, order items, schedules, pallets, trailer
 * zones and expected workflow items. It declares no constructor, so the compiler supplies the
 * public parameterless one that XmlSerializer needs. Every list starts out null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Records;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLInitResponse : PLResponse
    {
        public List<AlertRecord> Alerts { get; set; }
        public List<ContactRecord> Contacts { get; set; }
        public List<GeoFenceConfigRecord> GeoFenceConfigs { get; set; }
        public List<MessageRecord> Messages { get; set; }
        public List<OrderItemRecord> OrderItems { get; set; }
        public List<OrderRecord> Orders { get; set; }
        public List<PalletOrderItemRecord> PalletOrderItems { get; set; }
        public List<PalletRecord> Pallets { get; set; }
        public List<PaymentAdjustmentRecord> PaymentAdjustments { get; set; }
        public List<ReconcileActualRecord> ReconcileActuals { get; set; }
        public List<ReconcileExpectedRecord> ReconcileExpecteds { get; set; }
        public List<ScheduleEntryRecord> ScheduleEntries { get; set; }
        public List<ScheduleRecord> Schedules { get; set; }
        public List<TrailerConfigRecord> TrailerConfigs { get; set; }
        public List<TrailerZoneOrderItemRecord> TrailerZoneOrderItems { get; set; }
        public List<TrailerZonePalletRecord> TrailerZonePallets { get; set; }
        public List<TrailerZoneRecord> TrailerZones { get; set; }
        /// <summary>
        /// Uses the same WorkflowItemExpectedRecord type as PLFinalizeRequest, so items have the
        /// same WorkflowItemExpected XML layout in both messages.
        /// </summary>
        public List<WorkflowItemExpectedRecord> WorkflowItemExpecteds { get; set; }
    }
}
