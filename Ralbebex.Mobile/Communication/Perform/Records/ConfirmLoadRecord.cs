/*
 * Holds one load confirmation (its own id, a schedule id, successful and unsuccessful counts and a
 * confirm time), synced with the server in XML and kept in a local SQLite table. Each int and
 * DateTime is stored as a column and reaches XML only through a string mirror, with 0 and invalid
 * dates written as null. It adds CSV export but no receipt dictionary, so the base class's empty
 * dictionary is used.
 */
using System;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// ConfirmLoadRecord model object.
    /// </summary>
    [XmlType(TypeName = "ConfirmLoad")]
    public class ConfirmLoadRecord : EMobileRecord
    {


        public const string tableName = "ConfirmLoadRecord";

        [XmlIgnore]
        public int confirmLoadId { get; set; }

        /// <summary>
        /// Reading an empty or non-numeric ConfirmLoadId yields 0, the same as having no id at all.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("ConfirmLoadId")]
        public string confirmLoadIdAsStr
        {
            get { return ToIntXmlStr(confirmLoadId); }
            set { confirmLoadId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int scheduleId { get; set; }

        [SQLite.Ignore]
        [XmlElement("ScheduleId")]
        public string scheduleIdAsStr
        {
            get { return ToIntXmlStr(scheduleId); }
            set { scheduleId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int successfulCount { get; set; }

        [SQLite.Ignore]
        [XmlElement("SuccessfulCount")]
        public string successfulCountAsStr
        {
            get { return ToIntXmlStr(successfulCount); }
            set { successfulCount = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int unsuccessfulCount { get; set; }

        [SQLite.Ignore]
        [XmlElement("UnsuccessfulCount")]
        public string unsuccessfulCountAsStr
        {
            get { return ToIntXmlStr(unsuccessfulCount); }
            set { unsuccessfulCount = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public DateTime confirmDateTime { get; set; }

        /// <summary>
        /// The element is spelled ConfirmDatetime with a lowercase t. XmlSerializer matches element
        /// names case-sensitively, so renaming it to ConfirmDateTime would stop the incoming value
        /// from being read.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("ConfirmDatetime")]
        public string confirmDateTimeUtc
        {
            get { return ToUtcStr(confirmDateTime); }
            set { confirmDateTime = ToLocalTime(value); }
        }

        // Remap existing generated "confirmLoadId" to be the foreign key used to
        // reference the record for POD and other database update operations.
        [XmlIgnore]
        public int guid { get => confirmLoadId; set => confirmLoadId = value; }
        public override int GetGuid() { return confirmLoadId; }

        public override string GetTableName() { return tableName; }

        public override string GetCsvHeader()
        {
            return
            "SyncStatus," +
            "Luid," +
            "ConfirmLoadId," +
            "ScheduleId," +
            "SuccessfulCount," +
            "UnsuccessfulCount," +
            "ConfirmDatetime," +
            "";
        }
        /// <summary>
        /// Appends seven values in header order. confirmDateTime goes in as the local DateTime
        /// rather than the UTC text sent in XML.
        /// </summary>
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(confirmLoadId);
            sb.Append(scheduleId);
            sb.Append(successfulCount);
            sb.Append(unsuccessfulCount);
            sb.Append(confirmDateTime);

            return sb.ToString();
        }
    }
}
