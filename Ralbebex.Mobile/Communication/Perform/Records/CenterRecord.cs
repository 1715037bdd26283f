/*
 * Holds one center as exchanged with the server in XML, stored in a local SQLite table, and
 * written out as a CSV row or a receipt dictionary. Integer and DateTime values live in
 * XML-ignored properties that form the table columns. String mirror properties, ignored by SQLite,
 * carry those values in XML through the base class converters. The base constructor gives each new
 * instance a fresh luid and NEW sync status. The CSV header and data methods must list columns in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// CenterRecord model object.
    /// </summary>
    [XmlType(TypeName = "Center")]
    public class CenterRecord : EMobileRecord
    {


        /// <summary>
        /// This constant table name is what GetTableName returns, and being const it can also be
        /// read without an instance.
        /// </summary>
        public const string tableName = "CenterRecord";

        [XmlIgnore]
        public int centerId { get; set; }

        /// <summary>
        /// XML-only view of centerId. A value of 0 is written as null, so XmlSerializer leaves the
        /// element out. A missing or unparsable value reads back as 0. For example, "42" sets
        /// centerId to 42.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("CenterId")]
        public string centerIdAsStr
        {
            get { return ToIntXmlStr(centerId); }
            set { centerId = FromIntXmlStr(value); }
        }

        [XmlElement("CenterNumber")]
        public string centerNumber { get; set; }

        [XmlIgnore]
        public int timeZoneId { get; set; }

        [SQLite.Ignore]
        [XmlElement("TimeZoneId")]
        public string timeZoneIdAsStr
        {
            get { return ToIntXmlStr(timeZoneId); }
            set { timeZoneId = FromIntXmlStr(value); }
        }

        [XmlElement("DaylightSavingsFl")]
        public byte daylightSavingsFl { get; set; }

        [XmlElement("TimeZoneName")]
        public string timeZoneName { get; set; }

        [XmlIgnore]
        public DateTime currentServerTime { get; set; }

        /// <summary>
        /// On write, currentServerTime is converted to UTC and formatted with milliseconds and a
        /// zone designator, or null when the base validity check fails. On read, DateTime.TryParse
        /// turns a zoned string into local time, and a null element leaves the DateTimeUtil minimum
        /// value.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("CurrentServerTime")]
        public string currentServerTimeUtc
        {
            get { return ToUtcStr(currentServerTime); }
            set { currentServerTime = ToLocalTime(value); }
        }

        [XmlElement("Address")]
        public string address { get; set; }

        [XmlElement("City")]
        public string city { get; set; }

        [XmlElement("State")]
        public string state { get; set; }

        [XmlElement("ZipCode")]
        public string zipCode { get; set; }

        [XmlElement("Country")]
        public string country { get; set; }

        /// <summary>
        /// Kept as a raw integer with no scaling in the shown code. A zero coordinate is treated
        /// like any other zero int, so it is omitted from XML.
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
        public int gMTOffsetMinutes { get; set; }

        [SQLite.Ignore]
        [XmlElement("GMTOffsetMinutes")]
        public string gMTOffsetMinutesAsStr
        {
            get { return ToIntXmlStr(gMTOffsetMinutes); }
            set { gMTOffsetMinutes = FromIntXmlStr(value); }
        }

        // Remap existing generated "centerId" to be the foreign key used to
        // reference the record for POD and other database update operations.
        [XmlIgnore]
        public int guid { get => centerId; set => centerId = value; }
        /// <summary>
        /// Same value as guid and centerId. It stays 0 on a new instance until it is set directly
        /// or read from the CenterId element.
        /// </summary>
        public override int GetGuid() { return centerId; }

        public override string GetTableName() { return tableName; }

        /// <summary>
        /// Each column name carries a trailing comma, so the header ends with a comma. Keep the
        /// names in the order GetCsvData appends values.
        /// </summary>
        public override string GetCsvHeader()
        {
            return
                "SyncStatus," +
                "Luid," +
                "CenterId," +
                "CenterNumber," +
                "TimeZoneId," +
                "DaylightSavingsFl," +
                "TimeZoneName," +
                "CurrentServerTime," +
                "Address," +
                "City," +
                "State," +
                "ZipCode," +
                "Country," +
                "Latitude," +
                "Longitude," +
                "GMTOffsetMinutes," +
                "";
        }
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(centerId);
            sb.Append(centerNumber);
            sb.Append(timeZoneId);
            sb.Append(daylightSavingsFl);
            sb.Append(timeZoneName);
            // The local DateTime is appended, not the UTC string used in XML.
            sb.Append(currentServerTime);
            sb.Append(address);
            sb.Append(city);
            sb.Append(state);
            sb.Append(zipCode);
            sb.Append(country);
            sb.Append(latitude);
            sb.Append(longitude);
            sb.Append(gMTOffsetMinutes);

            return sb.ToString();
        }

        /// <summary>
        /// Keys are numeric strings from the receipt map. Unlike the contact record, luid and
        /// syncStatus are not included, and latitude and longitude go in as their stored integers.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>() {
                // See ReceiptXMLMap.json
                { "46", centerId },
                { "47", centerNumber },
                { "236", timeZoneId },
                { "75", daylightSavingsFl },
                { "237", timeZoneName },
                { "68", currentServerTime },
                { "10", address },
                { "51", city },
                { "231", state },
                { "258", zipCode },
                { "63", country },
                { "112", latitude },
                { "117", longitude },
                { "99", gMTOffsetMinutes },
            };
        }
    }


}
