/*
 * Maps one geofence configuration between three shapes: a local table row, a GeoFenceConfig XML
 * element and a CSV line. Each value is held once as an int. A string twin of each value is hidden
 * from the table, and the XML serializer reads and writes only that twin, converting through
 * ToIntXmlStr and FromIntXmlStr. The config id also serves as the record's guid. GetCsvHeader and
 * GetCsvData list the same ten columns in the same order.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "GeoFenceConfig")]
    public class GeoFenceConfigRecord : EMobileRecord
    {
        public const string tableName = "GeoFenceConfigRecord";

        /// <summary>
        /// The int holds the stored value and is kept out of XML. Its string twin below is the only
        /// XML path, so setting either one changes the other.
        /// </summary>
        [XmlIgnore]
        public int geoFenceConfigId { get; set; }

        /// <summary>
        /// SQLite.Ignore keeps this text form from becoming a second column. During XML
        /// deserialization the setter runs and writes the parsed value back into geoFenceConfigId.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("GeoFenceConfigId")]
        public String geoFenceConfigIdAsStr
        {
            get { return ToIntXmlStr(geoFenceConfigId); }
            set { geoFenceConfigId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int triggerType { get; set; }

        [SQLite.Ignore]
        [XmlElement("TriggerType")]
        public String triggerTypeAsStr
        {
            get { return ToIntXmlStr(triggerType); }
            set { triggerType = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int configType { get; set; }

        [SQLite.Ignore]
        [XmlElement("ConfigType")]
        public String configTypeAsStr
        {
            get { return ToIntXmlStr(configType); }
            set { configType = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int webUserId { get; set; }

        [SQLite.Ignore]
        [XmlElement("WebUserId")]
        public String webUserIdAsStr
        {
            get { return ToIntXmlStr(webUserId); }
            set { webUserId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int radiusTimes100 { get; set; }

        [SQLite.Ignore]
        [XmlElement("RadiusTimes100")]
        public String radiusTimes100AsStr
        {
            get { return ToIntXmlStr(radiusTimes100); }
            set { radiusTimes100 = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int scheduleEntryId { get; set; }

        [SQLite.Ignore]
        [XmlElement("ScheduleEntryId")]
        public String scheduleEntryIdAsStr
        {
            get { return ToIntXmlStr(scheduleEntryId); }
            set { scheduleEntryId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int latitude { get; set; }

        [SQLite.Ignore]
        [XmlElement("Latitude")]
        public String latitudeAsStr
        {
            get { return ToIntXmlStr(latitude); }
            set { latitude = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int longitude { get; set; }

        [SQLite.Ignore]
        [XmlElement("Longitude")]
        public String longitudeAsStr
        {
            get { return ToIntXmlStr(longitude); }
            set { longitude = FromIntXmlStr(value); }
        }



        /// <summary>
        /// Alias of geoFenceConfigId, not separate storage: writing guid overwrites the config id,
        /// and GetGuid reads that same value.
        /// </summary>
        [XmlIgnore]
        public int guid 
        { 
            get { return geoFenceConfigId; }
            set { geoFenceConfigId = value; }
        }

        public override int GetGuid()
        {
            return geoFenceConfigId;
        }
        public override String GetTableName()
        {
            return tableName;
        }
        /// <summary>
        /// Each column name carries its own trailing comma, so the header also ends with a comma.
        /// The order must track GetCsvData one for one, because a swap would put every later value
        /// under the wrong heading.
        /// </summary>
        public override String GetCsvHeader()
        {
            return "SyncStatus,"+
                    "Luid,"+
                    "GeoFenceConfigId,"+
                    "TriggerType,"+
                    "ConfigType,"+
                    "WebUserId,"+
                    "RadiusTimes100,"+
                    "ScheduleEntryId,"+
                    "Latitude,"+
                    "Longitude,";
        }
        /// <summary>
        /// Sync status goes first, as text from GetSyncStatusString, followed by luid and the eight
        /// int fields in header order. The ints themselves are appended, not their XML string
        /// forms.
        /// </summary>
        public override String GetCsvData()
        {
            CsvStringBuilder csvStringBuilder = new CsvStringBuilder();
            csvStringBuilder.Append(GetSyncStatusString(syncStatus));
            csvStringBuilder.Append(luid);
            csvStringBuilder.Append(geoFenceConfigId);
            csvStringBuilder.Append(triggerType);
            csvStringBuilder.Append(configType);
            csvStringBuilder.Append(webUserId);
            csvStringBuilder.Append(radiusTimes100);
            csvStringBuilder.Append(scheduleEntryId);
            csvStringBuilder.Append(latitude);
            csvStringBuilder.Append(longitude);
            return csvStringBuilder.ToString();
        }
    }
}
