using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Xml;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// This class represents the record for the Perform ReconcileExpectedRecord database table.
    /// All variables for holding data correspond with columns in the ReconcileExpected table.
    /// Refer to the Perform Server database documentation for a full description of
    ///   each of the columns.
    /// Note that there are both 'normal' variables and 'AsStr' versions of each variable
    ///   that handle properly converting to and from string data. The AsStr versions are used
    ///   in the XML serialization and deserialization of data records.
    /// </summary>
    [XmlType(TypeName = "ReconcileExpected")]
	public class ReconcileExpectedRecord : EMobileRecord
    {
        /// <summary>
        /// Name of database table that represents this record.
        /// </summary>
        public const string tableName = "ReconcileExpectedRecord";

        /// <summary>
        /// Column data
        /// </summary>

        [XmlIgnore]
        public int reconcileExpectedId { get; set; }
        /// <summary>
        /// SQLite-net stores the int id; this string property serves the XML form only.
        /// </summary>
        [IgnoreAttribute]
        [XmlElement("ReconcileExpectedId")]
        public string reconcileExpectedIdAsStr
        {
            get { return ToIntXmlStr(this.reconcileExpectedId); }
            // Expected id text is converted by FromIntXmlStr.
            set { this.reconcileExpectedId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int driverScheduleId { get; set; }
        [IgnoreAttribute]
        [XmlElement("DriverScheduleId")]
        public string driverScheduleIdAsStr
        {
            get { return ToIntXmlStr(this.driverScheduleId); }
            // The driver schedule id is stored as an int.
            set { this.driverScheduleId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int orderItemId { get; set; }
        [IgnoreAttribute]
        [XmlElement("OrderItemId")]
        public string orderItemIdAsStr
        {
            get { return ToIntXmlStr(this.orderItemId); }
            // The order item id is converted from XML text to an int.
            set { this.orderItemId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Line number is kept as a string and is not converted to an int.
        /// </summary>
        [XmlElement("LineNumber")]
        public string lineNumber { get; set; }
        /// <summary>
        /// Expected and aggregated quantities stay strings, exactly as the XML supplied them.
        /// </summary>
        [XmlElement("ExpectedQuantity")]
        public string expectedQuantity { get; set; }
        [XmlElement("AggregatedQuantity")]
        public string aggregatedQuantity { get; set; }
        [XmlIgnore]
        public int orderItemId_LUID { get; set; }
        [IgnoreAttribute]
        [XmlElement("OrderItemId_LUID")]
        public string orderItemId_LUIDAsStr
        {
            get { return ToIntXmlStr(this.orderItemId_LUID); }
            // The _LUID form holds the order item's local id next to the server id.
            set { this.orderItemId_LUID = FromIntXmlStr(value); }
        }
        [XmlElement("OrderNumber")]
        public string orderNumber { get; set; }
        [XmlElement("CustomerNumber")]
        public string customerNumber { get; set; }
        [XmlIgnore]
        public int reconcileTypeId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ReconcileTypeId")]
        public string reconcileTypeIdAsStr
        {
            get { return ToIntXmlStr(this.reconcileTypeId); }
            // The reconcile type id is stored as an int.
            set { this.reconcileTypeId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int palletId { get; set; }
        [IgnoreAttribute]
        [XmlElement("PalletId")]
        public string palletIdAsStr
        {
            get { return ToIntXmlStr(this.palletId); }
            // The pallet id is stored as an int and serialized as a string.
            set { this.palletId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int scheduleEntryId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ScheduleEntryId")]
        public string scheduleEntryIdAsStr
        {
            get { return ToIntXmlStr(this.scheduleEntryId); }
            // The schedule entry id follows the same int and string pair.
            set { this.scheduleEntryId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int scheduleEntryId_LUID { get; set; }
        [IgnoreAttribute]
        [XmlElement("ScheduleEntryId_LUID")]
        public string scheduleEntryId_LUIDAsStr
        {
            get { return ToIntXmlStr(this.scheduleEntryId_LUID); }
            // This is the local id counterpart of scheduleEntryId.
            set { this.scheduleEntryId_LUID = FromIntXmlStr(value); }
        }

        /* used to map to 'DbRecord' type variable */
        [XmlIgnore]
        public int guid
        {
            // guid is an alias for reconcileExpectedId.
            get { return this.reconcileExpectedId; }
            set { this.reconcileExpectedId = value; }
        }

        /// <summary>
        /// Overridden function for getting the record's unique id.
        /// </summary>
        /// <returns>Unique id of the record</returns>
        public override int GetGuid()
        {
            // Identity is the server's expected id.
            return this.reconcileExpectedId;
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
            // OrderItemLUID and ScheduleEntryLUID in the header correspond to the _LUID
            // properties; the headers match by position.
            return "SyncStatus,Luid,ReconcileExpectedId,DriverScheduleId,OrderItemId,LineNumber,ExpectedQuantity,AggregatedQuantity,OrderItemLUID,OrderNumber,CustomerNumber,ReconcileTypeId,PalletId,ScheduleEntryId,ScheduleEntryLUID,";
        }

        /// <summary>
        /// Overridden function for getting a CSV line of data for this record.
        /// </summary>
        /// <returns>csv data line including trailing comma</returns>
        public override string GetCsvData()
        {
            // Append order matches the header exactly, starting with sync status and luid.
            CsvStringBuilder csv = new CsvStringBuilder();
            csv.Append(GetSyncStatusString(this.syncStatus));
            csv.Append(this.luid);
            csv.Append(this.reconcileExpectedId);
            csv.Append(this.driverScheduleId);
            csv.Append(this.orderItemId);
            csv.Append(this.lineNumber);
            csv.Append(this.expectedQuantity);
            csv.Append(this.aggregatedQuantity);
            csv.Append(this.orderItemId_LUID);
            csv.Append(this.orderNumber);
            csv.Append(this.customerNumber);
            csv.Append(this.reconcileTypeId);
            csv.Append(this.palletId);
            csv.Append(this.scheduleEntryId);
            csv.Append(this.scheduleEntryId_LUID);
            return csv.ToString();
        }
    }
}
