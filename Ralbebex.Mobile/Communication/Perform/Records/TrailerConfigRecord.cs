/*
 * Maps a trailer configuration, made up of trailerConfigId and trailerNumber, between the
 * TrailerConfig XML element, the TrailerConfigRecord SQLite table and a four-column CSV row. The
 * id is stored as an int and crosses XML through a string twin that uses ToIntXmlStr and
 * FromIntXmlStr. trailerNumber is plain text in both forms.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "TrailerConfig")]
    public class TrailerConfigRecord : EMobileRecord
    {
        public const string tableName = "TrailerConfigRecord";

        /// <summary>
        /// This is the value for GetGuid and the guid alias. TrailerZoneRecord holds the same kind
        /// of id in its own trailerConfigId.
        /// </summary>
        [XmlIgnore]
        public int trailerConfigId { get; set; }
        [SQLite.Ignore]
        [XmlElement("TrailerConfigId")]
        public string trailerConfigIdAsStr
        {
            get { return ToIntXmlStr(trailerConfigId); }
            set { trailerConfigId = FromIntXmlStr(value); }
        }
        [XmlElement("TrailerNumber")]
        public string trailerNumber { get; set; }


        /* redundant properties above for abstraction */
        [XmlIgnore]
        public int guid { get { return trailerConfigId; } set { trailerConfigId = value; } }

        public override int GetGuid()
        {
            return trailerConfigId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            return "SyncStatus,Luid,TrailerConfigId,TrailerNumber,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(trailerConfigId);
            sb.Append(trailerNumber);
            return sb.ToString();
        }
    }
}
