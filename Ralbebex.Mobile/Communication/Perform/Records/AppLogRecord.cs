/*
 * Describes one application log entry: schedule id, entry time, category and status ids, device
 * details and a description. It is stored in SQLite, exchanged as XML element AppLog and written
 * as CSV. Integer ids and the entry time reach XML only through string twins. The record's guid is
 * its scheduleId rather than an id of its own.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Perform.Sync;
using SQLite;
using System;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType("AppLog")]
    public class AppLogRecord : EMobileRecord
    {
        //--------------------------------------------------------------------
        // public constants
        //--------------------------------------------------------------------

        public const string tableName = "AppLogRecord";

        //--------------------------------------------------------------------
        // properties
        //--------------------------------------------------------------------

        [XmlIgnore]
        public int scheduleId { get; set; }

        /// <summary>
        /// The string twin is excluded from SQLite and mapped to ScheduleId; it converts through
        /// ToIntXmlStr and FromIntXmlStr.
        /// </summary>
        [Ignore]
        [XmlElement("ScheduleId")]
        public string scheduleIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(scheduleId);
            set => scheduleId = FromIntXmlStr(value);
        }

        [XmlIgnore]
        public DateTime entryDateTime { get; set; }

        /// <summary>
        /// The getter formats entryDateTime with ToUtcStr, and the setter converts XML text with
        /// ToLocalTime; SQLite keeps only the DateTime column.
        /// </summary>
        [Ignore]
        [XmlElement("EntryDatetime")]
        public string entryDateTimeUtc // for records created in MD
        {
            get => ToUtcStr(entryDateTime);
            set => entryDateTime = ToLocalTime(value);
        }

        [XmlIgnore]
        public int categoryTypeId { get; set; }

        [Ignore]
        [XmlElement("CategoryTypeId")]
        public string categoryTypeIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(categoryTypeId);
            set => categoryTypeId = FromIntXmlStr(value);
        }

        /// <summary>
        /// ipAddress and deviceNumber are plain strings shared by SQLite and XML; the XML element
        /// is IPAddress while the CSV header says IpAddress.
        /// </summary>
        [XmlElement("IPAddress")]
        public string ipAddress { get; set; }

        [XmlElement("DeviceNumber")]
        public string deviceNumber { get; set; }

        [XmlIgnore]
        public int statusTypeId { get; set; }

        /// <summary>
        /// Another string twin, used so XML can read and write the statusTypeId column.
        /// </summary>
        [Ignore]
        [XmlElement("StatusTypeId")]
        public string statusTypeIdAsStr // for records created in MD
        {
            get => ToIntXmlStr(statusTypeId);
            set => statusTypeId = FromIntXmlStr(value);
        }

        [XmlElement("Description")]
        public string description { get; set; }

        // use in switch statement for NewVsExistingRecord
        [XmlIgnore]
        public int guid
        {
            // guid and GetGuid return scheduleId, so two log entries for the same schedule report
            // the same guid.
            get => scheduleId;
            set => scheduleId = value;
        }

        //--------------------------------------------------------------------
        // public methods
        //--------------------------------------------------------------------

        public override int GetGuid()
        {
            return scheduleId;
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
            // Nine names in the same order as the nine Append calls below.
            return "SyncStatus,Luid,ScheduleId,EntryDatetime,CategoryTypeId,IpAddress,DeviceNumber,StatusTypeId,Description,";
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
            sb.Append(scheduleId);
            // The DateTime itself goes to CSV, not the ToUtcStr text that XML carries.
            sb.Append(entryDateTime);
            sb.Append(categoryTypeId);
            sb.Append(ipAddress);
            sb.Append(deviceNumber);
            sb.Append(statusTypeId);
            sb.Append(description);
            return sb.ToString();
        }
    }
}
