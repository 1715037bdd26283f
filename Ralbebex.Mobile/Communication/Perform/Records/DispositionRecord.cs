/*
 * Holds one disposition (an id with a name and description), synced in XML, stored in a SQLite
 * table and exported as a CSV row. With no receipt override, the base class's empty dictionary is
 * used.
 */
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// DispositionRecord model object.
    /// </summary>
    [XmlType(TypeName = "Disposition")]
    public class DispositionRecord : EMobileRecord
    {


        public const string tableName = "DispositionRecord";

        [XmlIgnore]
        public int dispositionId { get; set; }

        /// <summary>
        /// An id of 0 is omitted from XML, and a missing or non-numeric DispositionId reads as 0.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("DispositionId")]
        public string dispositionIdAsStr
        {
            get { return ToIntXmlStr(dispositionId); }
            set { dispositionId = FromIntXmlStr(value); }
        }

        /// <summary>
        /// Name and description are plain strings written to XML as they are, and a null value
        /// leaves the element out.
        /// </summary>
        [XmlElement("Name")]
        public string name { get; set; }

        [XmlElement("Description")]
        public string description { get; set; }

        // Remap existing generated "dispositionId" to be the foreign key used to
        // reference the record for POD and other database update operations.
        [XmlIgnore]
        public int guid { get => dispositionId; set => dispositionId = value; }
        /// <summary>
        /// Returns dispositionId, which it shares with guid, and is 0 until an id is set or read.
        /// </summary>
        public override int GetGuid() { return dispositionId; }

        public override string GetTableName() { return tableName; }

        public override string GetCsvHeader()
        {
            return
                "SyncStatus," +
                "Luid," +
                "DispositionId," +
                "Name," +
                "Description," +
                "";
        }
        /// <summary>
        /// Appends five values in the same order as the five header names.
        /// </summary>
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(dispositionId);
            sb.Append(name);
            sb.Append(description);

            return sb.ToString();
        }
    }
}
