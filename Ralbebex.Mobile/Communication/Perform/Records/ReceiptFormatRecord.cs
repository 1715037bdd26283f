using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Xml;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// This class represents the record for the Perform ReceiptFormatRecord database table.
    /// All variables for holding data correspond with columns in the ReceiptFormat table.
    /// Refer to the Perform Server database documentation for a full description of
    ///   each of the columns.
    /// Note that there are both 'normal' variables and 'AsStr' versions of each variable
    ///   that handle properly converting to and from string data. The AsStr versions are used
    ///   in the XML serialization and deserialization of data records.
    /// </summary>
    [XmlType(TypeName = "ReceiptFormat")]
	public class ReceiptFormatRecord : EMobileRecord
    {
        /// <summary>
        /// Name of database table that represents this record.
        /// </summary>
        public const string tableName = "ReceiptFormatRecord";

        /// <summary>
        /// Column data
        /// </summary>

        [XmlIgnore]
        public int receiptFormatId { get; set; }
        /// <summary>
        /// SQLite-net ignores this string form; only the int receiptFormatId column is stored.
        /// </summary>
        [IgnoreAttribute]
        [XmlElement("ReceiptFormatId")]
        public string receiptFormatIdAsStr
        {
            get { return ToIntXmlStr(this.receiptFormatId); }
            // Incoming XML text is converted by FromIntXmlStr before it is assigned to the stored
            // int.
            set { this.receiptFormatId = FromIntXmlStr(value); }
        }
        [XmlElement("Name")]
        public string name { get; set; }
        [XmlElement("JsData")]
        public string jsData { get; set; }
        [XmlElement("DefaultBeforeFl")]
        public byte defaultBeforeFl { get; set; }
        [XmlElement("DefaultDuringFl")]
        public byte defaultDuringFl { get; set; }
        [XmlElement("DefaultAfterFl")]
        public byte defaultAfterFl { get; set; }
        [XmlElement("AllCentersFl")]
        public byte allCentersFl { get; set; }
        [XmlElement("WarningFl")]
        public byte warningFl { get; set; }
        [XmlElement("ErrorFl")]
        public byte errorFl { get; set; }
        [XmlIgnore]
        public int workflowId { get; set; }
        [IgnoreAttribute]
        [XmlElement("WorkflowId")]
        public string workflowIdAsStr
        {
            get { return ToIntXmlStr(this.workflowId); }
            // The workflow id uses the same int-stored, string-serialized pair as the other id
            // columns.
            set { this.workflowId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int receiptFormatTypeId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ReceiptFormatTypeId")]
        public string receiptFormatTypeIdAsStr
        {
            get { return ToIntXmlStr(this.receiptFormatTypeId); }
            // The format type id is stored as an int, and XML reads and writes its string form.
            set { this.receiptFormatTypeId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int sequence { get; set; }
        [IgnoreAttribute]
        [XmlElement("Sequence")]
        public string sequenceAsStr
        {
            get { return ToIntXmlStr(this.sequence); }
            // Sequence is held as an int, so XML text goes through FromIntXmlStr on the way in.
            set { this.sequence = FromIntXmlStr(value); }
        }
        [XmlElement("LastFl")]
        public byte lastFl { get; set; }
        /// <summary>
        /// The element name is lower camel case here, unlike the other elements, and it must match
        /// the server's XML exactly.
        /// </summary>
        [XmlElement("tablesUsed")]
        public string tablesUsed { get; set; }

        /* used to map to 'DbRecord' type variable */
        [XmlIgnore]
        public int guid
        {
            // guid is an alias for receiptFormatId, so setting either one sets both.
            get { return this.receiptFormatId; }
            set { this.receiptFormatId = value; }
        }

        /// <summary>
        /// Overridden function for getting the record's unique id.
        /// </summary>
        /// <returns>Unique id of the record</returns>
        public override int GetGuid()
        {
            // Returns the server-assigned format id as the record's identity.
            return this.receiptFormatId;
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
            // The header order must match the Append sequence in GetCsvData exactly.
            return "SyncStatus,Luid,ReceiptFormatId,Name,JsData,DefaultBeforeFl,DefaultDuringFl,DefaultAfterFl,AllCentersFl,WarningFl,ErrorFl,WorkflowId,ReceiptFormatTypeId,Sequence,LastFl,TablesUsed,";
        }

        /// <summary>
        /// Overridden function for getting a CSV line of data for this record.
        /// </summary>
        /// <returns>csv data line including trailing comma</returns>
        public override string GetCsvData()
        {
            // Sync status and luid come first, followed by the columns in the same order as the
            // header.
            CsvStringBuilder csv = new CsvStringBuilder();
            csv.Append(GetSyncStatusString(this.syncStatus));
            csv.Append(this.luid);
            csv.Append(this.receiptFormatId);
            csv.Append(this.name);
            // JsData and tablesUsed are appended as strings, so any escaping is up to
            // CsvStringBuilder.
            csv.Append(this.jsData);
            csv.Append(this.defaultBeforeFl);
            csv.Append(this.defaultDuringFl);
            csv.Append(this.defaultAfterFl);
            csv.Append(this.allCentersFl);
            csv.Append(this.warningFl);
            csv.Append(this.errorFl);
            csv.Append(this.workflowId);
            csv.Append(this.receiptFormatTypeId);
            csv.Append(this.sequence);
            csv.Append(this.lastFl);
            csv.Append(this.tablesUsed);
            return csv.ToString();
        }
    }
}
