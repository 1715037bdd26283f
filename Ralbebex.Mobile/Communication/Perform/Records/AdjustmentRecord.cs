/*
 * Describes one adjustment row that is stored in a SQLite table, exchanged as XML under the
 * element name Adjustment, and written out as CSV or as a numerically keyed dictionary for JSON.
 * Each integer id sits in an int property that SQLite stores and XML skips, paired with a string
 * twin that XML uses and SQLite skips. The twin converts through ToIntXmlStr and FromIntXmlStr
 * inherited from EMobileRecord. The guid property and GetGuid both expose adjustmentId, so writing
 * guid overwrites the adjustment id.
 */
using Ralbebex.Mobile.Communication.Perform.Sync;
using SQLite;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// The XmlType name, not the class name, is the element tag the serializer reads and writes for
    /// this record.
    /// </summary>
    [XmlType("Adjustment")]
    public class AdjustmentRecord : EMobileRecord
    {
        //--------------------------------------------------------------------
        // public constants
        //--------------------------------------------------------------------

        public const string tableName = "AdjustmentRecord";

        //--------------------------------------------------------------------
        // properties
        //--------------------------------------------------------------------

        [XmlIgnore]
        public int adjustmentId { get; set; }

        /// <summary>
        /// Ignore keeps this string out of the SQLite columns, while XmlElement maps it to
        /// AdjustmentId. The int above is the stored value and this twin is only the XML view of
        /// it.
        /// </summary>
        [Ignore]
        [XmlElement("AdjustmentId")]
        public string adjustmentIdAsStr // for records created in MD
        {
            // Reading formats adjustmentId through ToIntXmlStr. Writing parses the XML text
            // through FromIntXmlStr, so deserializing an AdjustmentId element fills the int
            // column.
            get => ToIntXmlStr(adjustmentId);
            set => adjustmentId = FromIntXmlStr(value);
        }

        /// <summary>
        /// Stored in SQLite but never serialized directly; XML reaches it only through
        /// serviceReceiptIdAsStr.
        /// </summary>
        [XmlIgnore]
        public int serviceReceiptId { get; set; }

        [Ignore]
        [XmlElement("ServiceReceiptId")]
        public string serviceReceiptIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(serviceReceiptId);
            set => serviceReceiptId = FromIntXmlStr(value);
        }

        /// <summary>
        /// Kept apart from serviceReceiptId. Both values go out in the CSV and in the receipt
        /// dictionary.
        /// </summary>
        [XmlIgnore]
        public int serviceReceiptId_LUID { get; set; }

        [Ignore]
        [XmlElement("ServiceReceiptId_LUID")]
        public string serviceReceiptId_LUIDAsStr // for LUID fix-up
        {
            get => ToIntXmlStr(serviceReceiptId_LUID);
            set => serviceReceiptId_LUID = FromIntXmlStr(value);
        }

        /// <summary>
        /// The quantity stays a string in SQLite, XML and CSV. It becomes a number only in
        /// GetJsonDictionaryForReceipt, through GetDecimal.
        /// </summary>
        [XmlElement("AdjustQuantity")]
        public string adjustQuantity { get; set; }

        [XmlIgnore]
        public int adjustReasonId { get; set; }

        [Ignore]
        [XmlElement("AdjustReasonId")]
        public string adjustReasonIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(adjustReasonId);
            set => adjustReasonId = FromIntXmlStr(value);
        }

        [XmlElement("Note")]
        public string note { get; set; }

        /// <summary>
        /// A byte serialized as-is, with no string twin.
        /// </summary>
        [XmlElement("VoidFl")]
        public byte voidFl { get; set; }

        [XmlIgnore]
        public int adjustDispositionId { get; set; }

        [Ignore]
        [XmlElement("AdjustDispositionId")]
        public string adjustDispositionIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(adjustDispositionId);
            set => adjustDispositionId = FromIntXmlStr(value);
        }

        // use in switch statement for NewVsExistingRecord
        [XmlIgnore]
        public int guid
        {
            // guid is an alias: getting or setting it reads or writes adjustmentId itself.
            get => adjustmentId;
            set => adjustmentId = value;
        }

        /// <summary>
        /// orderItemId_LUID and afterServiceFl are XmlIgnore with no string twin, so XML never
        /// carries them. Of the methods here, only GetJsonDictionaryForReceipt reads them.
        /// </summary>
        [XmlIgnore]
        public int orderItemId_LUID { get; set; }

        [XmlIgnore]
        public byte afterServiceFl { get; set; }

        #region Unknown Fields

        /// <summary>
        /// Like orderItemId_LUID, this value is never serialized to XML and appears only in the
        /// receipt dictionary.
        /// </summary>
        [XmlIgnore]
        public int scheduleEntry_LUID { get; set; }

        #endregion

        //--------------------------------------------------------------------
        // public methods
        //--------------------------------------------------------------------

        public override int GetGuid()
        {
            return adjustmentId;
        }

        /// <summary>
        /// Get tableName
        /// </summary>
        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// Format the csv header.
        /// </summary>
        /// <returns>Csv header as a string.</returns>
        public override string GetCsvHeader()
        {
            // Ten column names in the same order as the ten Append calls in GetCsvData. Adding or
            // moving a field means changing both methods together.
            return "SyncStatus,Luid,AdjustmentId,ServiceReceiptId,ServiceReceiptId_LUID,AdjustQuantity,AdjustReasonId,Note,VoidFlag,AdjustDispositionId,";
        }

        /// <summary>
        /// Format the csv data.
        /// </summary>
        /// <returns>Csv data as a string.</returns>
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            // The sync status goes first as its string form, followed by luid, matching the first
            // two header names.
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(adjustmentId);
            sb.Append(serviceReceiptId);
            sb.Append(serviceReceiptId_LUID);
            sb.Append(adjustQuantity);
            sb.Append(adjustReasonId);
            sb.Append(note);
            sb.Append(voidFl);
            sb.Append(adjustDispositionId);
            return sb.ToString();
        }

        /// <summary>
        /// Convert to plain dictionary item with no table name for json serialization.
        /// This is used when creating an ServiceReceipt AER in EMobile.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // The keys are taken as-is. This set is not the CSV set: it leaves out voidFl and
            // adjustDispositionId, and adds orderItemId_LUID, afterServiceFl and
            // scheduleEntry_LUID. adjustQuantity goes in as a decimal through GetDecimal.
            return new Dictionary<string, object>
            {
                { "17", adjustmentId },
                { "222", serviceReceiptId },
                { "223", serviceReceiptId_LUID },
                { "18", GetDecimal(adjustQuantity) },
                { "19", adjustReasonId },
                { "127", note },
                { "141", orderItemId_LUID },
                { "20", afterServiceFl },
                { "206", scheduleEntry_LUID },
            };
        }
    }
}
