/*
 * Maps one vehicle class between XML, a SQLite table and CSV. The id is stored as an int for
 * SQLite and reaches XML through a string mirror, while the dimension and weight fields are plain
 * strings in both. The guid property and GetGuid both return the id. GetCsvHeader and GetCsvData
 * must list the columns in the same order.
 */
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "VehicleClass")]
    public class VehicleClassRecord : EMobileRecord
    {
        public const string tableName = "VehicleClassRecord";

        [XmlIgnore]
        public int vehicleClassId { get; set; }
        /// <summary>
        /// [Ignore] keeps this mirror out of the SQLite table, and XmlElement makes it the XML
        /// form. Its getter and setter go through the inherited ToIntXmlStr and FromIntXmlStr, so
        /// vehicleClassId is the only stored value.
        /// </summary>
        [Ignore]
        [XmlElement("VehicleClassId")]
        public string vehicleClassIdAsStr
        {
            get { return ToIntXmlStr(vehicleClassId); }
            set { vehicleClassId = FromIntXmlStr(value); }
        }
        [XmlElement("Name")]
        public string name { get; set; }
        [XmlElement("Length")]
        public string length { get; set; }
        [XmlElement("Width")]
        public string width { get; set; }
        [XmlElement("Height")]
        public string height { get; set; }
        [XmlElement("Weight")]
        public string weight { get; set; }

        [XmlIgnore]
        public int guid { get { return vehicleClassId; } set { vehicleClassId = value; } }

        public override int GetGuid()
        {
            return vehicleClassId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            string header = "SyncStatus,Luid,";
            header += "VehicleClassId,";
            header += "Name,";
            header += "LengthFeet,";
            header += "WidthFeet,";
            header += "HeightFeet,";
            header += "WeightPounds,";			

            return header;
        }

        public override string GetCsvData()
        {
            var csv = new Sync.CsvStringBuilder();

            csv.Append(GetSyncStatusString(syncStatus));
            csv.Append(luid);
            csv.Append(vehicleClassId);
            csv.Append(name);
            csv.Append(length);
            csv.Append(width);
            csv.Append(height);
            csv.Append(weight);
            return csv.ToString();
        }
    }
}
