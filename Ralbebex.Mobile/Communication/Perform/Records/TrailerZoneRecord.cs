/*
 * Maps a trailer zone between the TrailerZone XML element, the TrailerZoneRecord SQLite table and
 * a CSV row. A zone holds its id, a trailerConfigId, a text zone number, and integer column and
 * row indexes. Every int is stored as a column and crosses XML through a string twin that uses
 * ToIntXmlStr and FromIntXmlStr. trailerZoneNumber is plain text in both forms.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "TrailerZone")]
    public class TrailerZoneRecord : EMobileRecord
    {
        public const string tableName = "TrailerZoneRecord";

        [XmlIgnore]
        public int trailerZoneId { get; set; }
        [SQLite.Ignore]
        [XmlElement("TrailerZoneId")]
        public string trailerZoneIdAsStr
        {
            get { return ToIntXmlStr(trailerZoneId); }
            set { trailerZoneId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// This is the same kind of id that TrailerConfigRecord keys on. TrailerZoneOrderItemRecord
        /// and TrailerZonePalletRecord in turn hold this record's trailerZoneId.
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
        [XmlElement("TrailerZoneNumber")]
        public string trailerZoneNumber { get; set; }
        /// <summary>
        /// columnIndex and rowIndex are plain ints with XML twins, and nothing in this class limits
        /// their range.
        /// </summary>
        [XmlIgnore]
        public int columnIndex { get; set; }
        [SQLite.Ignore]
        [XmlElement("ColumnIndex")]
        public string columnIndexAsStr
        {
            get { return ToIntXmlStr(columnIndex); }
            set { columnIndex = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int rowIndex { get; set; }
        [SQLite.Ignore]
        [XmlElement("RowIndex")]
        public string rowIndexAsStr
        {
            get { return ToIntXmlStr(rowIndex); }
            set { rowIndex = FromIntXmlStr(value); }
        }


        /* redundant properties above for abstraction */
        [XmlIgnore]
        public int guid { get { return trailerZoneId; } set { trailerZoneId = value; } }

        public override int GetGuid()
        {
            return trailerZoneId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            // There are seven columns, in the order GetCsvData appends them: sync status, luid,
            // the two ids, the zone number, then column and row.
            return "SyncStatus,Luid,TrailerZoneId,TrailerConfigId,TrailerZoneNumber,ColumnIndex,RowIndex,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(trailerZoneId);
            sb.Append(trailerConfigId);
            sb.Append(trailerZoneNumber);
            sb.Append(columnIndex);
            sb.Append(rowIndex);
            return sb.ToString();
        }
    }
}
