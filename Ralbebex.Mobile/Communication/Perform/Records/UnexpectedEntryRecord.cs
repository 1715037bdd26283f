/*
 * Maps an entry with its text, a scan flag, an effective time, a type id and two schedule entry
 * ids. It moves between the UnexpectedEntry XML element, the UnexpectedEntryRecord SQLite table
 * and a CSV row. Ints cross XML through twins that use ToIntXmlStr and FromIntXmlStr.
 * effectiveDateTime crosses through ToUtcStr on write and ToLocalTime on read. Unlike the other
 * records here, it has no id of its own and no guid alias.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "UnexpectedEntry")]
    public class UnexpectedEntryRecord : EMobileRecord
    {
        public const string tableName = "UnexpectedEntryRecord";

        [XmlElement("EntryText")]
        public string entryText { get; set; }
        [XmlElement("ScanFl")]
        public byte scanFl { get; set; }
        /// <summary>
        /// Persisted as a DateTime; only the effectiveDateTimeUtc twin, which SQLite ignores,
        /// reaches XML.
        /// </summary>
        [XmlIgnore]
        public DateTime effectiveDateTime { get; set; }
        [SQLite.Ignore]
        [XmlElement("EffectiveDateTime")]
        public string effectiveDateTimeUtc
        {
            get { return ToUtcStr(effectiveDateTime); }
            set { effectiveDateTime = ToLocalTime(value); }
        }
        [XmlIgnore]
        public int unexpectedEntryTypeId { get; set; }
        [SQLite.Ignore]
        [XmlElement("UnexpectedEntryTypeId")]
        public string unexpectedEntryTypeIdAsStr
        {
            get { return ToIntXmlStr(unexpectedEntryTypeId); }
            set { unexpectedEntryTypeId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int scheduleEntryId { get; set; }
        [SQLite.Ignore]
        [XmlElement("ScheduleEntryId")]
        public string scheduleEntryIdAsStr
        {
            get { return ToIntXmlStr(scheduleEntryId); }
            set { scheduleEntryId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Stored and exported next to scheduleEntryId as a separate int, under the XML element
        /// name ScheduleEntry_LUID.
        /// </summary>
        [XmlIgnore]
        public int scheduleEntry_LUID { get; set; }
        [SQLite.Ignore]
        [XmlElement("ScheduleEntry_LUID")]
        public string scheduleEntry_LUIDAsStr
        {
            get { return ToIntXmlStr(scheduleEntry_LUID); }
            set { scheduleEntry_LUID = FromIntXmlStr(value); }
        }

        // no GUID on this record

        public override int GetGuid()
        {
            // Every instance reports 0, so GetGuid cannot tell two entries apart. In the CSV row
            // they differ only by luid and their field values.
            return 0;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            return "SyncStatus,Luid,EntryText,ScanFl,EffectiveDateTime,UnexpectedEntryTypeId,ScheduleEntryId,ScheduleEntry_LUID,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(entryText);
            sb.Append(scanFl);
            // effectiveDateTime is appended as a DateTime, not as the UTC string that the XML twin
            // produces.
            sb.Append(effectiveDateTime);
            sb.Append(unexpectedEntryTypeId);
            sb.Append(scheduleEntryId);
            sb.Append(scheduleEntry_LUID);
            return sb.ToString();
        }
    }
}
