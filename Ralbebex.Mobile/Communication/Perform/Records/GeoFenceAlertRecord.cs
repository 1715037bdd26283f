/*
 * Holds one geofence alert: its id, the config that raised it, an alert time, a trigger type, and
 * links to a schedule entry and a customer address. It is synced in XML and stored in a SQLite
 * table. Ints and the time are columns, and string mirrors carry them in XML, omitting zeros and
 * invalid dates. It adds CSV export only, leaving the base class's empty receipt dictionary.
 */
using System;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// GeoFenceAlertRecord model object.
    /// </summary>
    [XmlType(TypeName = "GeoFenceAlert")]
    public class GeoFenceAlertRecord : EMobileRecord
    {


        public const string tableName = "GeoFenceAlertRecord";

        [XmlIgnore]
        public int geoFenceAlertId { get; set; }

        [SQLite.Ignore]
        [XmlElement("GeoFenceAlertId")]
        public string geoFenceAlertIdAsStr
        {
            get { return ToIntXmlStr(geoFenceAlertId); }
            set { geoFenceAlertId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int geoFenceConfigId { get; set; }

        [SQLite.Ignore]
        [XmlElement("GeoFenceConfigId")]
        public string geoFenceConfigIdAsStr
        {
            get { return ToIntXmlStr(geoFenceConfigId); }
            set { geoFenceConfigId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public DateTime alertTime { get; set; }

        [SQLite.Ignore]
        [XmlElement("AlertTime")]
        public string alertTimeUtc
        {
            get { return ToUtcStr(alertTime); }
            set { alertTime = ToLocalTime(value); }
        }

        /// <summary>
        /// Stored as a bare integer, and the shown code defines no values for it. A value of 0
        /// cannot be told apart from a missing TriggerType element.
        /// </summary>
        [XmlIgnore]
        public int triggerType { get; set; }

        [SQLite.Ignore]
        [XmlElement("TriggerType")]
        public string triggerTypeAsStr
        {
            get { return ToIntXmlStr(triggerType); }
            set { triggerType = FromIntXmlStr(value); }
        }

        /// <summary>
        /// There are two separate links to a schedule entry, scheduleEntryId and
        /// scheduleEntry_LUID, each with its own element. Nothing in this class keeps them
        /// consistent.
        /// </summary>
        [XmlIgnore]
        public int scheduleEntryId { get; set; }

        [SQLite.Ignore]
        [XmlElement("ScheduleEntryId")]
        public string scheduleEntryIdAsStr
        {
            get { return ToIntXmlStr(scheduleEntryId); }
            set { scheduleEntryId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int scheduleEntry_LUID { get; set; }

        /// <summary>
        /// The element name is exactly ScheduleEntry_LUID, underscore included. A zero value is
        /// left out of XML like the other ints.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("ScheduleEntry_LUID")]
        public string scheduleEntry_LUIDAsStr
        {
            get { return ToIntXmlStr(scheduleEntry_LUID); }
            set { scheduleEntry_LUID = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int customerAddressId { get; set; }

        [SQLite.Ignore]
        [XmlElement("CustomerAddressId")]
        public string customerAddressIdAsStr
        {
            get { return ToIntXmlStr(customerAddressId); }
            set { customerAddressId = FromIntXmlStr(value); }
        }

        // Remap existing generated "geoFenceAlertId" to be the foreign key used to
        // reference the record for POD and other database update operations.
        [XmlIgnore]
        public int guid { get => geoFenceAlertId; set => geoFenceAlertId = value; }
        /// <summary>
        /// Returns geoFenceAlertId, the same value guid reads and writes, and is 0 until set.
        /// </summary>
        public override int GetGuid() { return geoFenceAlertId; }
        public override string GetTableName() { return tableName; }

        /// <summary>
        /// Nine column names, each followed by a comma, in the order GetCsvData appends values.
        /// </summary>
        public override string GetCsvHeader()
        {
            return
                "SyncStatus," +
                "Luid," +
                "GeoFenceAlertId," +
                "GeoFenceConfigId," +
                "AlertTime," +
                "TriggerType," +
                "ScheduleEntryId," +
                "ScheduleEntry_LUID," +
                "CustomerAddressId," +
                "";
        }
        public override string GetCsvData()
        {
            var sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(geoFenceAlertId);
            sb.Append(geoFenceConfigId);
            // The local alertTime DateTime goes into the CSV, not its UTC XML form.
            sb.Append(alertTime);
            sb.Append(triggerType);
            sb.Append(scheduleEntryId);
            sb.Append(scheduleEntry_LUID);
            sb.Append(customerAddressId);

            return sb.ToString();
        }
    }
}
