/*
 * Maps a link row that pairs a trailerZoneId with a palletId under its own trailerZonePalletId. It
 * moves between the TrailerZonePallet XML element, the TrailerZonePalletRecord SQLite table and a
 * CSV row. Each id is an int column with a SQLite-ignored string twin that crosses XML through
 * ToIntXmlStr and FromIntXmlStr.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "TrailerZonePallet")]
    public class TrailerZonePalletRecord : EMobileRecord
    {
        public const string tableName = "TrailerZonePalletRecord";

        /// <summary>
        /// This is the row's own id, returned by GetGuid and read and written through the guid
        /// alias.
        /// </summary>
        [XmlIgnore]
        public int trailerZonePalletId { get; set; }
        [SQLite.Ignore]
        [XmlElement("TrailerZonePalletId")]
        public string trailerZonePalletIdAsStr
        {
            get { return ToIntXmlStr(trailerZonePalletId); }
            set { trailerZonePalletId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int trailerZoneId { get; set; }
        [SQLite.Ignore]
        [XmlElement("TrailerZoneId")]
        public string trailerZoneIdAsStr
        {
            get { return ToIntXmlStr(trailerZoneId); }
            set { trailerZoneId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int palletId { get; set; }
        [SQLite.Ignore]
        [XmlElement("PalletId")]
        public string palletIdAsStr
        {
            get { return ToIntXmlStr(palletId); }
            set { palletId = FromIntXmlStr(value); }
        }


        /* redundant properties above for abstraction */
        [XmlIgnore]
        public int guid { get { return trailerZonePalletId; } set { trailerZonePalletId = value; } }

        public override int GetGuid()
        {
            return trailerZonePalletId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            return "SyncStatus,Luid,TrailerZonePalletId,TrailerZoneId,PalletId,";
        }

        /// <summary>
        /// Row values follow the header order: sync status text, then luid, trailerZonePalletId,
        /// trailerZoneId and palletId. A mismatch would shift every later column.
        /// </summary>
        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(trailerZonePalletId);
            sb.Append(trailerZoneId);
            sb.Append(palletId);
            return sb.ToString();
        }
    }
}
