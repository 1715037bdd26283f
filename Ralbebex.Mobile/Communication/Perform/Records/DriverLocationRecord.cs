/*
 * Holds one driver position sample (a collection time, integer latitude and longitude, speed and
 * hdopTimes10), synced to the server in XML and stored in a SQLite table. Every number and the
 * time are columns reached from XML only through string mirrors. With no receipt override, the
 * base class's empty dictionary applies.
 */
using System;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// DriverLocationRecord model object.
    /// </summary>
    [XmlType(TypeName = "DriverLocation")]
    public class DriverLocationRecord : EMobileRecord
    {


        public const string tableName = "DriverLocationRecord";

        [XmlIgnore]
        public int driverLocationId { get; set; }

        [SQLite.Ignore]
        [XmlElement("DriverLocationId")]
        public string driverLocationIdAsStr
        {
            get { return ToIntXmlStr(driverLocationId); }
            set { driverLocationId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public DateTime collectionTime { get; set; }

        /// <summary>
        /// Collection time goes out as UTC text with milliseconds and zone, or null if the base
        /// validity check rejects it. Parsed text comes back as local time.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("CollectionTime")]
        public string collectionTimeUtc
        {
            get { return ToUtcStr(collectionTime); }
            set { collectionTime = ToLocalTime(value); }
        }

        /// <summary>
        /// Raw integer coordinates. A value of 0 is written as no element and read back as 0, so an
        /// exact zero cannot be told apart from a missing value.
        /// </summary>
        [XmlIgnore]
        public int latitude { get; set; }

        [SQLite.Ignore]
        [XmlElement("Latitude")]
        public string latitudeAsStr
        {
            get { return ToIntXmlStr(latitude); }
            set { latitude = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int longitude { get; set; }

        [SQLite.Ignore]
        [XmlElement("Longitude")]
        public string longitudeAsStr
        {
            get { return ToIntXmlStr(longitude); }
            set { longitude = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int speed { get; set; }

        [SQLite.Ignore]
        [XmlElement("Speed")]
        public string speedAsStr
        {
            get { return ToIntXmlStr(speed); }
            set { speed = FromIntXmlStr(value); }
        }

        /// <summary>
        /// No division or scaling happens in this class; the integer is stored and sent as is.
        /// </summary>
        [XmlIgnore]
        public int hdopTimes10 { get; set; }

        [SQLite.Ignore]
        [XmlElement("HdopTimes10")]
        public string hdopTimes10AsStr
        {
            get { return ToIntXmlStr(hdopTimes10); }
            set { hdopTimes10 = FromIntXmlStr(value); }
        }

        // Remap existing generated "driverLocationId" to be the foreign key used to
        // reference the record for POD and other database update operations.
        [XmlIgnore]
        public int guid { get => driverLocationId; set => driverLocationId = value; }
        /// <summary>
        /// Returns driverLocationId, the same value that guid exposes.
        /// </summary>
        public override int GetGuid() { return driverLocationId; }

        public override string GetTableName() { return tableName; }

        public override string GetCsvHeader()
        {
            return
            "SyncStatus," +
            "Luid," +
            "DriverLocationId," +
            "CollectionTime," +
            "Latitude," +
            "Longitude," +
            "Speed," +
            "HdopTimes10," +
            "";
        }
        /// <summary>
        /// Appends eight values in header order. collectionTime is the local DateTime, not the UTC
        /// XML string.
        /// </summary>
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(driverLocationId);
            sb.Append(collectionTime);
            sb.Append(latitude);
            sb.Append(longitude);
            sb.Append(speed);
            sb.Append(hdopTimes10);

            return sb.ToString();
        }
    }
}
