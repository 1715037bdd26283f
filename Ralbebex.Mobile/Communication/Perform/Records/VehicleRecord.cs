/*
 * Maps one vehicle between the XML download, a SQLite row, CSV output and a receipt dictionary.
 * Each numeric field is an int stored in the table, with a string twin that the XML serializer
 * reads and writes through ToIntXmlStr and FromIntXmlStr, while the text fields serialize
 * directly. GetCsvHeader and GetCsvData produce matching nine-column rows, and vehicleId serves as
 * the record key through guid and GetGuid.
 */
using System.Xml.Serialization;
using SQLite;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// Vehicle master data, received in the admin download.
    /// </summary>
    [XmlType(TypeName = "Vehicle")]
    public class VehicleRecord : EMobileRecord
    {
        public const string tableName = "VehicleRecord";

        /// <summary>
        /// XmlIgnore keeps the serializer off the int, so XML only ever reaches vehicleId through
        /// vehicleIdAsStr below.
        /// </summary>
        [XmlIgnore]
        public int vehicleId { get; set; }
        /// <summary>
        /// Ignore keeps this string out of the SQLite table; when the XML is read, its setter
        /// writes straight into vehicleId.
        /// </summary>
        [Ignore]
        [XmlElement("VehicleId")]
        public string vehicleIdAsStr
        {
            get { return ToIntXmlStr(vehicleId); }
            set { vehicleId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int centerId { get; set; }
        [Ignore]
        [XmlElement("CenterId")]
        public string centerIdAsStr
        {
            get { return ToIntXmlStr(centerId); }
            set { centerId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Text fields have no string twin; they are both the stored column and the XML element.
        /// </summary>
        [XmlElement("VehicleNumber")]
        public string vehicleNumber { get; set; }
        [XmlIgnore]
        public int vehicleTypeId { get; set; }
        [Ignore]
        [XmlElement("VehicleTypeId")]
        public string vehicleTypeIdAsStr
        {
            get { return ToIntXmlStr(vehicleTypeId); }
            set { vehicleTypeId = FromIntXmlStr(value); }
        }
        [XmlElement("VehicleTypeName")]
        public string vehicleTypeName { get; set; }
        [XmlElement("VehicleRestrictionProfileName")]
        public string vehicleRestrictionProfileName { get; set; }
        [XmlElement("AlternateVehicleNumber")]
        public string alternateVehicleNumber { get; set; }

        /// <summary>
        /// Alias for vehicleId; GetGuid returns the same value.
        /// </summary>
        [XmlIgnore]
        public int guid { get { return vehicleId; } set { vehicleId = value; } }

        public override int GetGuid()
        {
            return vehicleId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// Keep in the same order as GetCsvData.
        /// </summary>
        public override string GetCsvHeader()
        {
            // These first two names match the syncStatus and luid values that GetCsvData appends
            // first.
            string header = "SyncStatus,Luid,";
            header += "VehicleId,";
            header += "CenterId,";
            header += "VehicleNumber,";
            header += "VehicleTypeId,";
            header += "VehicleTypeName,";
            header += "VehicleRestrictionProfileName,";
            // Nine names in all, matching the nine Append calls in GetCsvData; keep the trailing
            // comma when adding a column.
            header += "AlternateVehicleNumber,";

            return header;
        }

        public override string GetCsvData()
        {
            var csv = new Sync.CsvStringBuilder();

            csv.Append(GetSyncStatusString(syncStatus));
            csv.Append(luid);
            csv.Append(vehicleId);
            csv.Append(centerId);
            csv.Append(vehicleNumber);
            csv.Append(vehicleTypeId);
            csv.Append(vehicleTypeName);
            csv.Append(vehicleRestrictionProfileName);
            csv.Append(alternateVehicleNumber);

            return csv.ToString();
        }


        /// <summary>
        /// The keys are numeric strings used by the receipt layout; alternateVehicleNumber has no
        /// entry, so it never reaches a receipt.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // The int fields are boxed as object, so a reader of this dictionary gets ints under
            // keys 248, 46 and 251 and strings under the rest.
            return new Dictionary<string, object>
            {
                {"248",vehicleId},
                {"46",centerId},
                {"249",vehicleNumber},
                {"251",vehicleTypeId},
                {"252",vehicleTypeName},
                {"250",vehicleRestrictionProfileName}
            };
        }
    }
}
