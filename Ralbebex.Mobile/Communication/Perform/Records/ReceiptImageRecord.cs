using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Xml;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// This class represents the record for the Perform ReceiptImageRecord database table.
    /// All variables for holding data correspond with columns in the ReceiptImage table.
    /// Refer to the Perform Server database documentation for a full description of
    ///   each of the columns.
    /// Note that there are both 'normal' variables and 'AsStr' versions of each variable
    ///   that handle properly converting to and from string data. The AsStr versions are used
    ///   in the XML serialization and deserialization of data records.
    /// </summary>
    [XmlType(TypeName = "ReceiptImage")]
	public class ReceiptImageRecord : EMobileRecord
    {
        /// <summary>
        /// Name of database table that represents this record.
        /// </summary>
        public const string tableName = "ReceiptImageRecord";

        /// <summary>
        /// Column data
        /// </summary>

        [XmlIgnore]
        public int receiptImageId { get; set; }
        /// <summary>
        /// Only the int id becomes a SQLite column; this string form exists for XML.
        /// </summary>
        [IgnoreAttribute]
        [XmlElement("ReceiptImageId")]
        public string receiptImageIdAsStr
        {
            get { return ToIntXmlStr(this.receiptImageId); }
            // The XML ReceiptImageId text is converted to an int by FromIntXmlStr.
            set { this.receiptImageId = FromIntXmlStr(value); }
        }
        [XmlElement("Name")]
        public string name { get; set; }
        /// <summary>
        /// Data is kept as one string from the XML element, with no decoding in this class.
        /// </summary>
        [XmlElement("Data")]
        public string data { get; set; }

        /* used to map to 'DbRecord' type variable */
        [XmlIgnore]
        public int guid
        {
            // guid and receiptImageId are the same stored value.
            get { return this.receiptImageId; }
            set { this.receiptImageId = value; }
        }

        /// <summary>
        /// Overridden function for getting the record's unique id.
        /// </summary>
        /// <returns>Unique id of the record</returns>
        public override int GetGuid()
        {
            // The record identity is the server's image id.
            return this.receiptImageId;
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
            // There are five header fields, matching the five Append calls below in order.
            return "SyncStatus,Luid,ReceiptImageId,Name,Data,";
        }

        /// <summary>
        /// Overridden function for getting a CSV line of data for this record.
        /// </summary>
        /// <returns>csv data line including trailing comma</returns>
        public override string GetCsvData()
        {
            // Columns are written as sync status, luid, id, name, then data.
            CsvStringBuilder csv = new CsvStringBuilder();
            csv.Append(GetSyncStatusString(this.syncStatus));
            csv.Append(this.luid);
            csv.Append(this.receiptImageId);
            csv.Append(this.name);
            // The whole Data string is written into a single CSV field.
            csv.Append(this.data);
            return csv.ToString();
        }
    }
}
