using Ralbebex.Mobile.Communication.Perform.Sync;
using System;
using System.Xml;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// This class represents the record for the Perform ReceiptPrintRecord database table.
    /// All variables for holding data correspond with columns in the ReceiptPrint table.
    /// Refer to the Perform Server database documentation for a full description of
    ///   each of the columns.
    /// Note that there are both 'normal' variables and 'AsStr' versions of each variable
    ///   that handle properly converting to and from string data. The AsStr versions are used
    ///   in the XML serialization and deserialization of data records.
    /// </summary>
    [XmlType(TypeName = "ReceiptPrint")]
	public class ReceiptPrintRecord : EMobileRecord
    {
        /// <summary>
        /// Name of database table that represents this record.
        /// </summary>
        public const string tableName = "ReceiptPrintRecord";

        /// <summary>
        /// Column data
        /// </summary>

        [XmlIgnore]
        public int receiptPrintId { get; set; }
        /// <summary>
        /// SQLite-net stores the int receiptPrintId; this string form is only for XML.
        /// </summary>
        [IgnoreAttribute]
        [XmlElement("ReceiptPrintId")]
        public string receiptPrintIdAsStr
        {
            get { return ToIntXmlStr(this.receiptPrintId); }
            // The print id from XML is converted through FromIntXmlStr.
            set { this.receiptPrintId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int serviceId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ServiceId")]
        public string serviceIdAsStr
        {
            get { return ToIntXmlStr(this.serviceId); }
            // The service id is stored as an int and exchanged as a string in XML.
            set { this.serviceId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int serviceLUID { get; set; }
        [IgnoreAttribute]
        [XmlElement("ServiceLUID")]
        public string serviceLUIDAsStr
        {
            get { return ToIntXmlStr(this.serviceLUID); }
            // The service LUID uses the same int and string conversion pair as the ids.
            set { this.serviceLUID = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int receiptFormatId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ReceiptFormatId")]
        public string receiptFormatIdAsStr
        {
            get { return ToIntXmlStr(this.receiptFormatId); }
            set { this.receiptFormatId = FromIntXmlStr(value); }
        }
        [XmlElement("Text")]
        public string text { get; set; }
        [XmlIgnore]
        public int paperWidth { get; set; }
        [IgnoreAttribute]
        [XmlElement("PaperWidth")]
        public string paperWidthAsStr
        {
            get { return ToIntXmlStr(this.paperWidth); }
            // The paper width is stored as an int, and its XML text goes through FromIntXmlStr.
            set { this.paperWidth = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public DateTime createdDateTime { get; set; }
        [IgnoreAttribute]
        [XmlElement("CreatedDateTime")]
        public string createdDateTimeUtc
        {
            // XML carries the creation time as a UTC string, while the stored DateTime holds local
            // time.
            get { return ToUtcStr(this.createdDateTime); }
            // Incoming UTC text is converted to local time before it is stored, so the local
            // column never holds the raw UTC value.
            set { this.createdDateTime = ToLocalTime(value); }
        }
        [XmlElement("PrintedFl")]
        public byte printedFl { get; set; }
        [XmlIgnore]
        public int receiptFormatTypeId { get; set; }
        [IgnoreAttribute]
        [XmlElement("ReceiptFormatTypeId")]
        public string receiptFormatTypeIdAsStr
        {
            get { return ToIntXmlStr(this.receiptFormatTypeId); }
            // The format type id is stored as an int and serialized as a string.
            set { this.receiptFormatTypeId = FromIntXmlStr(value); }
        }
        [XmlElement("ReceiptFormatName")]
        public string receiptFormatName { get; set; }

        /* used to map to 'DbRecord' type variable */
        [XmlIgnore]
        public int guid
        {
            // guid is an alias for receiptPrintId.
            get { return this.receiptPrintId; }
            set { this.receiptPrintId = value; }
        }

        /// <summary>
        /// Overridden function for getting the record's unique id.
        /// </summary>
        /// <returns>Unique id of the record</returns>
        public override int GetGuid()
        {
            // Identity is the server's print id.
            return this.receiptPrintId;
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
            // Each header name lines up with the Append call at the same position in GetCsvData.
            return "SyncStatus,Luid,ReceiptPrintId,ServiceId,ServiceLUID,ReceiptFormatId,Text,PaperWidth,CreatedDateTime,PrintedFl,";
        }

        /// <summary>
        /// Overridden function for getting a CSV line of data for this record.
        /// </summary>
        /// <returns>csv data line including trailing comma</returns>
        public override string GetCsvData()
        {
            // Sync status and luid come first, then the print columns in header order.
            CsvStringBuilder csv = new CsvStringBuilder();
            csv.Append(GetSyncStatusString(this.syncStatus));
            csv.Append(this.luid);
            csv.Append(this.receiptPrintId);
            csv.Append(this.serviceId);
            csv.Append(this.serviceLUID);
            csv.Append(this.receiptFormatId);
            csv.Append(this.text);
            csv.Append(this.paperWidth);
            // The local DateTime is appended, not the UTC string used for XML.
            csv.Append(this.createdDateTime);
            csv.Append(this.printedFl);
            return csv.ToString();
        }
    }
}
