/*
 * Describes one alert row, holding its type id, text, creation time and integer latitude and
 * longitude. The row is stored in SQLite, exchanged as XML element Alert and written as CSV.
 * Integer fields use the same int-plus-string-twin pattern as the other records. The creation time
 * is a DateTime column with a string twin that converts through ToUtcStr and ToLocalTime.
 */
using Ralbebex.Mobile.Communication.Perform.Sync;
using SQLite;
using System;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType("Alert")]
    public class AlertRecord : EMobileRecord
    {
        //--------------------------------------------------------------------
        // public constants
        //--------------------------------------------------------------------

        public const string tableName = "AlertRecord";

        //--------------------------------------------------------------------
        // properties
        //--------------------------------------------------------------------

        [XmlIgnore]
        public int alertId { get; set; }

        /// <summary>
        /// Ignore keeps the twin out of SQLite; XML reads and writes alertId only through this
        /// string.
        /// </summary>
        [Ignore]
        [XmlElement("AlertId")]
        public string alertIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(alertId);
            set => alertId = FromIntXmlStr(value);
        }

        /// <summary>
        /// Stored as an int column; XML carries it through alertTypeIdAsStr.
        /// </summary>
        [XmlIgnore]
        public int alertTypeId { get; set; }

        [Ignore]
        [XmlElement("AlertTypeId")]
        public string alertTypeIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(alertTypeId);
            set => alertTypeId = FromIntXmlStr(value);
        }

        [XmlElement("Text")]
        public string text { get; set; }

        /// <summary>
        /// The DateTime column is hidden from XML; createdDateTimeUtc is what the serializer sees.
        /// </summary>
        [XmlIgnore]
        public DateTime createdDateTime { get; set; }

        [Ignore]
        [XmlElement("CreatedDatetime")]
        public string createdDateTimeUtc // for records created in MD
        {
            // The getter renders createdDateTime through ToUtcStr, and the setter turns incoming
            // XML text back through ToLocalTime. The element name is CreatedDatetime, spelled
            // differently from the CSV header's CreatedDateTime.
            get => ToUtcStr(createdDateTime);
            set => createdDateTime = ToLocalTime(value);
        }

        /// <summary>
        /// Latitude and longitude are ints in SQLite and in XML, passing through the same string
        /// twins as the ids.
        /// </summary>
        [XmlIgnore]
        public int latitude { get; set; }

        [Ignore]
        [XmlElement("Latitude")]
        public string latitudeAsStr // for records created in MD
        {
            get => ToIntXmlStr(latitude);
            set => latitude = FromIntXmlStr(value);
        }

        [XmlIgnore]
        public int longitude { get; set; }

        [Ignore]
        [XmlElement("Longitude")]
        public string longitudeAsStr // for records created in MD
        {
            get => ToIntXmlStr(longitude);
            set => longitude = FromIntXmlStr(value);
        }

        // use in switch statement for NewVsExistingRecord
        [XmlIgnore]
        public int guid
        {
            // guid reads and writes alertId directly.
            get => alertId;
            set => alertId = value;
        }

        //--------------------------------------------------------------------
        // public methods
        //--------------------------------------------------------------------

        public override int GetGuid()
        {
            return alertId;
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
            // Eight names, matching the eight Append calls in GetCsvData in the same order.
            return "SyncStatus,Luid,AlertId,AlertTypeId,Text,CreatedDateTime,Latitude,Longitude,";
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
            sb.Append(alertId);
            sb.Append(alertTypeId);
            sb.Append(text);
            // CSV receives the DateTime value itself, not the ToUtcStr string used in XML.
            sb.Append(createdDateTime);
            sb.Append(latitude);
            sb.Append(longitude);
            return sb.ToString();
        }
    }
}
