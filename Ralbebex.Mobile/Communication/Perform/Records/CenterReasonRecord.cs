using Ralbebex.Mobile.Communication.Perform.Sync;
using SQLite;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// Combination of reason and category from the table's point of view.
    /// </summary>
    [XmlType("CenterReason")]
    public class CenterReasonRecord : EMobileRecord
    {
        //--------------------------------------------------------------------
        // public constants
        //--------------------------------------------------------------------

        public const string tableName = "CenterReasonRecord";

        //--------------------------------------------------------------------
        // properties
        //--------------------------------------------------------------------

        [XmlIgnore]
        public int reasonId { get; set; }

        /// <summary>
        /// Excluded from SQLite; used only for XML.
        /// </summary>
        [Ignore]
        [XmlElement("ReasonId")]
        public string reasonIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(reasonId);
            set => reasonId = FromIntXmlStr(value);
        }

        [XmlIgnore]
        public int categoryId { get; set; }

        [Ignore]
        [XmlElement("CategoryId")]
        public string categoryIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(categoryId);
            set => categoryId = FromIntXmlStr(value);
        }

        [XmlElement("CategoryName")]
        public string categoryName { get; set; }

        [XmlElement("CategoryDescription")]
        public string categoryDescription { get; set; }

        [XmlElement("ReasonName")]
        public string reasonName { get; set; }

        [XmlElement("ReasonDescription")]
        public string reasonDescription { get; set; }

        /// <summary>
        /// Kept as a single string exactly as received; it is not parsed here.
        /// </summary>
        [XmlElement("PurposeIds")]
        public string purposeIds { get; set; }

        [XmlElement("AllowReopenFl")]
        public byte allowReopenFl { get; set; }

        [XmlElement("DispositionFl")]
        public byte dispositionFl { get; set; }

        /// <summary>
        /// Serialized, but not included in the CSV output or the receipt dictionary.
        /// </summary>
        [XmlIgnore]
        public int breakTimeInMinutes { get; set; }

        [Ignore]
        [XmlElement("BreakTimeInMinutes")]
        public string breakTimeInMinutesAsStr // for records created in MD
        {
            get => ToIntXmlStr(breakTimeInMinutes);
            set => breakTimeInMinutes = FromIntXmlStr(value);
        }

        // use in switch statement for NewVsExistingRecord
        [XmlIgnore]
        public int guid
        {
            // The identity is reasonId alone, so two records with the same reason in different
            // categories share a guid.
            get => reasonId;
            set => reasonId = value;
        }

        //--------------------------------------------------------------------
        // public methods
        //--------------------------------------------------------------------

        public override int GetGuid()
        {
            return reasonId;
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
            // The reasonId column is labeled CenterReasonId; the order must match GetCsvData, and
            // breakTimeInMinutes is left out.
            return "SyncStatus,Luid,CenterReasonId,CategoryId,CategoryName,CategoryDescription,ReasonName,ReasonDescription,PurposeIds,AllowReopenFl,DispositionFl,";
        }

        /// <summary>
        /// Format the csv data.
        /// </summary>
        /// <returns>Csv data as a string.</returns>
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(reasonId);
            sb.Append(categoryId);
            sb.Append(categoryName);
            sb.Append(categoryDescription);
            sb.Append(reasonName);
            sb.Append(reasonDescription);
            sb.Append(purposeIds);
            sb.Append(allowReopenFl);
            sb.Append(dispositionFl);
            return sb.ToString();
        }

        /// <summary>
        /// Convert to plain dictionary item with no table name for json serialization.
        /// This is used when creating an ServiceReceipt AER in EMobile.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // The keys are numeric field codes for the receipt consumer; the flags and break time
            // are not included.
            return new Dictionary<string, object>
            {
                { "48", reasonId },
                { "44", categoryId },
                { "45", categoryName },
                { "43", categoryDescription },
                { "190", reasonName },
                { "188", reasonDescription },
                { "185", purposeIds },
            };
        }
    }
}
