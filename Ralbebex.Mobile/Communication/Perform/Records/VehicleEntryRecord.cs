/*
 * Maps one vehicle entry between XML, SQLite and CSV; the entry holds a vehicle id, mileage, a
 * fuel amount and schedule entry references. Each int or DateTime field is a SQLite column hidden
 * from XML. A matching string mirror marked [Ignore] carries that value as an XML element by
 * converting through inherited helpers. The guid property and GetGuid both expose vehicleRecordId.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using SQLite;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    //this model name is not good but it is the one that matches the ENT app. be careful about changing the model name.
    [XmlType(TypeName = "VehicleRecord")]
    public class VehicleEntryRecord : EMobileRecord
    {
        public const string tableName = "VehicleEntryRecord";

        /// <summary>
        /// The guid property and GetGuid both read this field, and assigning guid overwrites it.
        /// </summary>
        [XmlIgnore]
        public int vehicleRecordId { get; set; }
        [Ignore]
        [XmlElement("VehicleRecordId")]
        public string vehicleRecordIdAsStr
        {
            get { return ToIntXmlStr(vehicleRecordId); }
            set { vehicleRecordId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int vehicleId { get; set; }
        [Ignore]
        [XmlElement("VehicleId")]
        public string vehicleIdAsStr
        {
            get { return ToIntXmlStr(vehicleId); }
            set { vehicleId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public DateTime createdDateTime { get; set; }
        /// <summary>
        /// The getter passes createdDateTime through ToUtcStr and the setter passes the XML text
        /// through ToLocalTime. The XML text and the stored DateTime are therefore converted forms
        /// of each other, not copies.
        /// </summary>
        [Ignore]
        [XmlElement("CreatedDateTime")]
        public string createdDateTimeUtc
        {
            get { return ToUtcStr(createdDateTime); }
            set { createdDateTime = ToLocalTime(value); }
        }
        [XmlIgnore]
        public int mileage { get; set; }
        [Ignore]
        [XmlElement("Mileage")]
        public string mileageAsStr
        {
            get { return ToIntXmlStr(mileage); }
            set { mileage = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int scheduleEntryId { get; set; }
        [Ignore]
        [XmlElement("ScheduleEntryId")]
        public string scheduleEntryIdAsStr
        {
            get { return ToIntXmlStr(scheduleEntryId); }
            set { scheduleEntryId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Kept apart from scheduleEntryId. Each has its own SQLite column, XML element and CSV
        /// column, and neither is derived from the other here.
        /// </summary>
        [XmlIgnore]
        public int scheduleEntryId_LUID { get; set; }
        [Ignore]
        [XmlElement("ScheduleEntryId_LUID")]
        public string scheduleEntryId_LUIDAsStr
        {
            get { return ToIntXmlStr(scheduleEntryId_LUID); }
            set { scheduleEntryId_LUID = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int fuelAmount { get; set; }
        [Ignore]
        [XmlElement("FuelAmount")]
        public string fuelAmountAsStr
        {
            get { return ToIntXmlStr(fuelAmount); }
            set { fuelAmount = FromIntXmlStr(value); }
        }

        /// <summary>
        /// It has no [Ignore], so SQLite maps it as a column of its own that holds the same value
        /// as vehicleRecordId.
        /// </summary>
        [XmlIgnore]
        public int guid { get { return vehicleRecordId; } set { vehicleRecordId = value; } }

        public override int GetGuid()
        {
            return vehicleRecordId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// The column order here must match the Append order in GetCsvData, or values land under
        /// the wrong headers.
        /// </summary>
        public override string GetCsvHeader()
        {
            string header = "SyncStatus,Luid,";
            header += "VehicleRecordId,";
            header += "VehicleId,";
            header += "CreatedDateTime,";
            header += "Mileage,";
            header += "ScheduleEntryId,";
            header += "ScheduleEntryId_LUID,";
            header += "FuelAmount,";

            return header;
        }

        public override string GetCsvData()
        {
            var csv = new Sync.CsvStringBuilder();

            csv.Append(GetSyncStatusString(syncStatus));
            csv.Append(luid);
            csv.Append(vehicleRecordId);
            csv.Append(vehicleId);
            // Appends the DateTime field itself, not createdDateTimeUtc, so the CSV date text
            // comes from CsvStringBuilder's formatting rather than from ToUtcStr.
            csv.Append(createdDateTime);
            csv.Append(mileage);
            csv.Append(scheduleEntryId);
            csv.Append(scheduleEntryId_LUID);
            csv.Append(fuelAmount);
            return csv.ToString();
        }
    }
}
