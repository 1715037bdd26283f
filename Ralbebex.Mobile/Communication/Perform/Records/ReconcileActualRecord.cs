using Ralbebex.Mobile.Communication.Perform.Sync;
using System;
using System.Xml;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// This class represents the record for the Perform ReconcileActualRecord database table.
    /// All variables for holding data correspond with columns in the ReconcileActual table.
    /// Refer to the Perform Server database documentation for a full description of
    ///   each of the columns.
    /// Note that there are both 'normal' variables and 'AsStr' versions of each variable
    ///   that handle properly converting to and from string data. The AsStr versions are used
    ///   in the XML serialization and deserialization of data records.
    /// </summary>
    [XmlType(TypeName = "ReconcileActual")]
	public class ReconcileActualRecord : EMobileRecord
    {
        /// <summary>
        /// Name of database table that represents this record.
        /// </summary>
        public const string tableName = "ReconcileActualRecord";

        /// <summary>
        /// Column data
        /// </summary>

        [XmlIgnore]
        public int reconcileActualId { get; set; }
        /// <summary>
        /// SQLite-net stores only the int id; XML uses this string property.
        /// </summary>
        [IgnoreAttribute]
        [XmlElement("ReconcileActualId")]
        public string reconcileActualIdAsStr
        {
            get { return ToIntXmlStr(this.reconcileActualId); }
            // The actual id text from XML is converted by FromIntXmlStr.
            set { this.reconcileActualId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int reconcileExpectedId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ReconcileExpectedId")]
        public string reconcileExpectedIdAsStr
        {
            get { return ToIntXmlStr(this.reconcileExpectedId); }
            // This links to the expected row by id, stored as an int.
            set { this.reconcileExpectedId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int reconcilerScheduleId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ReconcilerScheduleId")]
        public string reconcilerScheduleIdAsStr
        {
            get { return ToIntXmlStr(this.reconcilerScheduleId); }
            // The schedule id uses the same int and string conversion pattern.
            set { this.reconcilerScheduleId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Actual quantity is kept as a string exactly as received, and is never parsed to a number
        /// here.
        /// </summary>
        [XmlElement("ActualQuantity")]
        public string actualQuantity { get; set; }
        [XmlIgnore]
        public DateTime reconciledDateTime { get; set; }
        [IgnoreAttribute]
        [XmlElement("ReconciledDatetime")]
        public string reconciledDateTimeUtc
        {
            // XML holds the reconcile time as UTC text; the stored DateTime is local.
            get { return ToUtcStr(this.reconciledDateTime); }
            // The element name spells Datetime with a lowercase t, and it must match the server's
            // XML.
            set { this.reconciledDateTime = ToLocalTime(value); }
        }
        [XmlIgnore]
        public DateTime scanDateTime { get; set; }
        [IgnoreAttribute]
        [XmlElement("ScanDatetime")]
        public string scanDateTimeUtc
        {
            get { return ToUtcStr(this.scanDateTime); }
            // The scan time is converted from UTC text to local time in the same way.
            set { this.scanDateTime = ToLocalTime(value); }
        }
        [XmlElement("Description")]
        public string description { get; set; }
        [XmlElement("Note")]
        public string note { get; set; }
        [XmlIgnore]
        public int centerReasonId { get; set; }
        [IgnoreAttribute]
        [XmlElement("CenterReasonId")]
        public string centerReasonIdAsStr
        {
            get { return ToIntXmlStr(this.centerReasonId); }
            // The reason id is stored as an int, serialized as a string.
            set { this.centerReasonId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int serviceLevelTypeId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ServiceLevelTypeId")]
        public string serviceLevelTypeIdAsStr
        {
            get { return ToIntXmlStr(this.serviceLevelTypeId); }
            // The service level type id follows the same int-stored, string-serialized pattern.
            set { this.serviceLevelTypeId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Workflow data is an opaque string that is passed through unchanged.
        /// </summary>
        [XmlElement("ReconcileWorkflowData")]
        public string reconcileWorkflowData { get; set; }
        [XmlIgnore]
        public int scheduleEntryId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ScheduleEntryId")]
        public string scheduleEntryIdAsStr
        {
            get { return ToIntXmlStr(this.scheduleEntryId); }
            // The schedule entry id is stored as an int and moved as a string in XML.
            set { this.scheduleEntryId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int scheduleEntryId_LUID { get; set; }
        [IgnoreAttribute]
        [XmlElement("ScheduleEntryId_LUID")]
        public string scheduleEntryId_LUIDAsStr
        {
            get { return ToIntXmlStr(this.scheduleEntryId_LUID); }
            // The _LUID form carries the schedule entry's local id alongside the server id.
            set { this.scheduleEntryId_LUID = FromIntXmlStr(value); }
        }

        /* used to map to 'DbRecord' type variable */
        [XmlIgnore]
        public int guid
        {
            // guid is an alias for reconcileActualId.
            get { return this.reconcileActualId; }
            set { this.reconcileActualId = value; }
        }

        /// <summary>
        /// Overridden function for getting the record's unique id.
        /// </summary>
        /// <returns>Unique id of the record</returns>
        public override int GetGuid()
        {
            // Identity is the server's actual id.
            return this.reconcileActualId;
        }

        /// <summary>
        /// Overridden function for getting the database table name.
        /// </summary>
        /// <returns>Name of database table</returns>
        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// Overridden function for getting the CSV header line.
        /// </summary>
        /// <returns>csv header line including trailing comma</returns>
        public override string GetCsvHeader()
        {
            // Header names here differ from some property names, such as ReasonId for
            // centerReasonId and TaskExtData for reconcileWorkflowData. Position, not name, ties
            // each header to its value.
            return "SyncStatus,Luid,ReconcileActualId,ReconcileExpectedId,ReconcilerScheduleId,ActualQuantity,ReconcileDateTime,ScanDateTime,Description,Note,ReasonId,ServiceLevelTypeId,TaskExtData,ScheduleEntryId,ScheduleEntryLUID,";
        }

        /// <summary>
        /// Overridden function for getting a CSV line of data for this record.
        /// </summary>
        /// <returns>csv data line including trailing comma</returns>
        public override string GetCsvData()
        {
            // The Append order must follow the header: sync status, luid, then the fields in
            // header order.
            CsvStringBuilder csv = new CsvStringBuilder();
            csv.Append(GetSyncStatusString(this.syncStatus));
            csv.Append(this.luid);
            csv.Append(this.reconcileActualId);
            csv.Append(this.reconcileExpectedId);
            csv.Append(this.reconcilerScheduleId);
            csv.Append(this.actualQuantity);
            // Both times are written as local DateTime values, not the UTC XML form.
            csv.Append(this.reconciledDateTime);
            csv.Append(this.scanDateTime);
            csv.Append(this.description);
            csv.Append(this.note);
            csv.Append(this.centerReasonId);
            csv.Append(this.serviceLevelTypeId);
            csv.Append(this.reconcileWorkflowData);
            csv.Append(this.scheduleEntryId);
            csv.Append(this.scheduleEntryId_LUID);
            return csv.ToString();
        }
    }
}
