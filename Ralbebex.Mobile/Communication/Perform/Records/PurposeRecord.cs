using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SQLite;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// This class represents the record for the Perform PurposeRecord database table.
    /// All variables for holding data correspond with columns in the Purpose table.
    /// Refer to the Perform Server database documentation for a full description of
    ///   each of the columns.
    /// Note that there are both 'normal' variables and 'AsStr' versions of each variable
    ///   that handle properly converting to and from string data. The AsStr versions are used
    ///   in the XML serialization and deserialization of data records.
    /// </summary>
    [XmlType(TypeName = "Purpose")]
	public class PurposeRecord : EMobileRecord
    {
        /// <summary>
        /// Name of database table that represents this record.
        /// </summary>
        public const string tableName = "PurposeRecord";

        /// <summary>
        /// Column data
        /// </summary>

        [XmlIgnore]
        public int purposeId { get; set; }
        [IgnoreAttribute]
        [XmlElement("PurposeId")]
        public string purposeIdAsStr
        {
            // SQLite-net skips this string property, so only the int column is stored; the XML
            // serializer reads and writes this form instead of the int, which is marked XmlIgnore.
            get { return ToIntXmlStr(this.purposeId); }
            // Every PurposeId value from the server's XML passes through FromIntXmlStr before it
            // reaches the stored int column.
            set { this.purposeId = FromIntXmlStr(value); }
        }
        [XmlElement("Name")]
        public string name { get; set; }
        [XmlElement("Mnemonic")]
        public string mnemonic { get; set; }
        [XmlElement("TruncatedName")]
        public string truncatedName { get; set; }
        [XmlElement("AllowOverfulfillFlag")]
        public byte allowOverfulfillFl { get; set; }
        [XmlElement("SkipItemReconcileFlag")]
        public byte skipItemReconcileFl { get; set; }
        [XmlElement("ScanCompletesItemFlag")]
        public byte scanCompletesItemFl { get; set; }
        [XmlIgnore]
        public int purposeCategoryId { get; set; }
        [IgnoreAttribute]
        [XmlElement("PurposeCategoryId")]
        public string purposeCategoryIdAsStr
        {
            // The category id follows the same pattern: stored as an int, and moved through XML as
            // a string.
            get { return ToIntXmlStr(this.purposeCategoryId); }
            set { this.purposeCategoryId = FromIntXmlStr(value); }
        }
        [XmlElement("BarcodeValues")]
        public string barcodeValues { get; set; }
        [XmlElement("ArrivalReconcileFl")]
        public byte arrivalReconcileFl { get; set; }
        [XmlElement("PurposeNumber")]
        public string purposeNumber { get; set; }
        [XmlIgnore]
        public int serviceSequence { get; set; }
        [IgnoreAttribute]
        [XmlElement("ServiceSequence")]
        public string serviceSequenceAsStr
        {
            // The service sequence is also stored as an int and converted through its string form
            // for XML.
            get { return ToIntXmlStr(this.serviceSequence); }
            set { this.serviceSequence = FromIntXmlStr(value); }
        }
        [XmlElement("AllowServiceAllFl")]
        public byte allowServiceAllFl { get; set; }
        [XmlElement("ReturnAuthRequiredFl")]
        public byte returnAuthRequiredFl { get; set; }
        [XmlElement("RollupEnabledFl")]
        public byte rollupEnabledFl { get; set; }
        [XmlElement("ScanItemsFl")]
        public byte scanItemsFl { get; set; }
        [XmlElement("AllowAddItemFl")]
        public byte allowAddItemFl { get; set; }
        [XmlElement("ScanPercentFl")]
        public byte scanPercentFl { get; set; }
        [XmlElement("AltLanguageName")]
        public string altLanguageName { get; set; }
        [XmlElement("ReceiveMultiQtyOnceFl")]
        public byte receiveMultiQtyOnceFl { get; set; }

        /* used to map to 'DbRecord' type variable */
        [XmlIgnore]
        public int guid
        {
            // Reading or writing guid changes purposeId directly, so the two always hold the same
            // value.
            get { return this.purposeId; }
            set { this.purposeId = value; }
        }

        /// <summary>
        /// Overridden function for getting the record's unique id.
        /// </summary>
        /// <returns>Unique id of the record</returns>
        public override int GetGuid()
        {
            // The unique id is the server's purpose id, not the local luid.
            return this.purposeId;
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
            // The header names must stay in the same order and count as the Append calls in
            // GetCsvData, or the columns will not line up.
            return "SyncStatus,Luid,PurposeId,Name,Mnemonic,TruncatedName,AllowOverfulfillFl,SkipItemReconcileFl,ScanCompletesItemFl,PurposeCategoryId,BarcodeValues,ArrivalReconcileFl,PurposeNumber,ServiceSequence,AllowServiceAllFl,ReturnAuthRequiredFl,RollupEnabledFl,ScanItemsFl,AllowAddItemFl,ScanPercentFl,AltLanguageName,ReceiveMultiQtyOnceFl,";
        }

        /// <summary>
        /// Overridden function for getting a CSV line of data for this record.
        /// </summary>
        /// <returns>csv data line including trailing comma</returns>
        public override string GetCsvData()
        {
            // Append order matches the header: sync status, luid, then the columns in declaration
            // order.
            CsvStringBuilder csv = new CsvStringBuilder();
            csv.Append(GetSyncStatusString(this.syncStatus));
            csv.Append(this.luid);
            csv.Append(this.purposeId);
            csv.Append(this.name);
            csv.Append(this.mnemonic);
            csv.Append(this.truncatedName);
            csv.Append(this.allowOverfulfillFl);
            csv.Append(this.skipItemReconcileFl);
            csv.Append(this.scanCompletesItemFl);
            csv.Append(this.purposeCategoryId);
            csv.Append(this.barcodeValues);
            csv.Append(this.arrivalReconcileFl);
            csv.Append(this.purposeNumber);
            csv.Append(this.serviceSequence);
            csv.Append(this.allowServiceAllFl);
            csv.Append(this.returnAuthRequiredFl);
            csv.Append(this.rollupEnabledFl);
            csv.Append(this.scanItemsFl);
            csv.Append(this.allowAddItemFl);
            csv.Append(this.scanPercentFl);
            csv.Append(this.altLanguageName);
            csv.Append(this.receiveMultiQtyOnceFl);
            return csv.ToString();
        }

        /// <summary>
        /// Builds the receipt data for a purpose, keyed by numeric strings rather than by column
        /// names.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // Only some columns are included. Mnemonic, truncatedName, rollupEnabledFl,
            // scanPercentFl, altLanguageName and receiveMultiQtyOnceFl are left out of the receipt
            // data.
            Dictionary<string, object> jsonDict = new Dictionary<string, object>();
            // Dictionary.Add throws ArgumentException if a key is repeated, so each key string
            // must be unique within this method.
            jsonDict.Add("184", this.purposeId);
            jsonDict.Add("126", this.name);
            jsonDict.Add("23", this.allowOverfulfillFl);
            jsonDict.Add("230", this.skipItemReconcileFl);
            jsonDict.Add("201", this.scanCompletesItemFl);
            jsonDict.Add("181", this.purposeCategoryId);
            jsonDict.Add("36", this.barcodeValues);
            jsonDict.Add("30", this.arrivalReconcileFl);
            jsonDict.Add("186", this.purposeNumber);
            jsonDict.Add("224", this.serviceSequence);
            jsonDict.Add("24", this.allowServiceAllFl);
            jsonDict.Add("196", this.returnAuthRequiredFl);
            jsonDict.Add("203", this.scanItemsFl);
            jsonDict.Add("259", this.allowAddItemFl);
            return jsonDict;
        }
    }
}
