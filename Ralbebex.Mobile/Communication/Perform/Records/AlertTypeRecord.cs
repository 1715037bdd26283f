/*
 * Describes an alert type, an id with a name and a byte warning flag, stored in SQLite, exchanged
 * as XML element AlertType and written as CSV. The id is exposed to XML through a string twin
 * converted by ToIntXmlStr and FromIntXmlStr.
 */
using Ralbebex.Mobile.Communication.Perform.Sync;
using SQLite;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType("AlertType")]
    public class AlertTypeRecord : EMobileRecord
    {
        //--------------------------------------------------------------------
        // public constants
        //--------------------------------------------------------------------

        public const string tableName = "AlertTypeRecord";

        //--------------------------------------------------------------------
        // properties
        //--------------------------------------------------------------------

        [XmlIgnore]
        public int alertTypeId { get; set; }

        /// <summary>
        /// Ignore keeps this twin out of SQLite; XML fills alertTypeId only through it.
        /// </summary>
        [Ignore]
        [XmlElement("AlertTypeId")]
        public string alertTypeIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(alertTypeId);
            set => alertTypeId = FromIntXmlStr(value);
        }

        [XmlElement("Name")]
        public string name { get; set; }

        /// <summary>
        /// The warning flag is a byte serialized directly, without a string twin.
        /// </summary>
        [XmlElement("WarningFl")]
        public byte warningFl { get; set; }

        // use in switch statement for NewVsExistingRecord
        [XmlIgnore]
        public int guid
        {
            // guid is an alias for alertTypeId.
            get => alertTypeId;
            set => alertTypeId = value;
        }

        //--------------------------------------------------------------------
        // public methods
        //--------------------------------------------------------------------

        public override int GetGuid()
        {
            return alertTypeId;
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
            // Five names, ordered like the five Append calls in GetCsvData.
            return "SyncStatus,Luid,AlertTypeId,Name,WarningFl,";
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
            sb.Append(alertTypeId);
            sb.Append(name);
            sb.Append(warningFl);
            return sb.ToString();
        }
    }
}
