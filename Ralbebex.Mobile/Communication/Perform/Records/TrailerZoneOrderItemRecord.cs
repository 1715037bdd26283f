/*
 * Maps a link row that pairs a trailerZoneId with an orderItemId under its own
 * trailerZoneOrderItemId. It moves between the TrailerZoneOrderItem XML element, the
 * TrailerZoneOrderItemRecord SQLite table and a CSV row. All three ids are stored as ints and
 * cross XML through string twins that call ToIntXmlStr and FromIntXmlStr. SQLite ignores those
 * twins, so each id is a single column.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "TrailerZoneOrderItem")]
    public class TrailerZoneOrderItemRecord : EMobileRecord
    {
        public const string tableName = "TrailerZoneOrderItemRecord";

        /// <summary>
        /// This is the link row's own id, returned by GetGuid and aliased by guid. The other two
        /// ints only refer to other records.
        /// </summary>
        [XmlIgnore]
        public int trailerZoneOrderItemId { get; set; }
        [SQLite.Ignore]
        [XmlElement("TrailerZoneOrderItemId")]
        public string trailerZoneOrderItemIdAsStr
        {
            get { return ToIntXmlStr(trailerZoneOrderItemId); }
            set { trailerZoneOrderItemId = FromIntXmlStr(value); }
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
        public int orderItemId { get; set; }
        [SQLite.Ignore]
        [XmlElement("OrderItemId")]
        public string orderItemIdAsStr
        {
            get { return ToIntXmlStr(orderItemId); }
            set { orderItemId = FromIntXmlStr(value); }
        }


        /* redundant properties above for abstraction */
        [XmlIgnore]
        public int guid { get { return trailerZoneOrderItemId; } set { trailerZoneOrderItemId = value; } }

        public override int GetGuid()
        {
            return trailerZoneOrderItemId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// There are five columns, SyncStatus and Luid followed by the three ids, in exactly the
        /// order GetCsvData appends them. A reordering in one method must be repeated in the other.
        /// </summary>
        public override string GetCsvHeader()
        {
            return "SyncStatus,Luid,TrailerZoneOrderItemId,TrailerZoneId,OrderItemId,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(trailerZoneOrderItemId);
            sb.Append(trailerZoneId);
            sb.Append(orderItemId);
            return sb.ToString();
        }
    }
}
