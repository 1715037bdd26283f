/*
 * Describes one preference with its name, group, default value and current value, exchanged as the
 * XML type Preference and stored through the EMobileRecord base. preferenceId and dataTypeId use
 * an int for storage and a string twin for XML, while value and defaultValue are plain strings
 * whatever the data type. Unlike the other records here it does not override
 * GetJsonDictionaryForReceipt, so that call falls through to the base class.
 */
using System.Linq;
using SQLite;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "Preference")]
    public class PreferenceRecord : EMobileRecord
    {
        public const string tableName = "PreferenceRecord";

        [XmlIgnore]
        public int preferenceId { get; set; }

        [Ignore]
        [XmlElement("PreferenceId")]
        public string preferenceIdAsStr
        {
            get { return ToIntXmlStr(preferenceId); }
            set	{ preferenceId = FromIntXmlStr(value); }
        }

        [XmlElement("Name")]
        public string name { get; set; }

        [XmlElement("Description")]
        public string description { get; set; }

        [XmlElement("DefaultValue")]
        public string defaultValue { get; set; }

        [XmlElement("GroupName")]
        public string groupName { get; set; }

        /// <summary>
        /// Byte flag, serialized as a number; nothing in this class acts on it.
        /// </summary>
        [XmlElement("VisibleFl")]
        public byte visibleFl { get; set; }

        [XmlIgnore]
        public int dataTypeId { get; set; }

        [Ignore]
        [XmlElement("DataTypeId")]
        public string dataTypeIdAsStr
        {
            get { return ToIntXmlStr(dataTypeId); }
            set	{ dataTypeId = FromIntXmlStr(value); }
        }

        /// <summary>
        /// Stored as text for every data type; any parsing according to dataTypeId has to happen in
        /// the caller.
        /// </summary>
        [XmlElement("Value")]
        public string value { get; set; }

        [XmlIgnore]
        public new int guid
        {
            get
            {
                return preferenceId;
            }
            set
            {
                preferenceId = value;
            }
        }

        #region EMobileRecord

        public override int GetGuid()
        {
            return preferenceId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// Ten columns in the same order as the Append calls in GetCsvData, starting with the base
        /// sync status and luid.
        /// </summary>
        public override string GetCsvHeader()
        {
            return "SyncStatus,"
                 + "Luid,"
                 + "PreferenceId,"
                 + "Name,"
                 + "Description,"
                 + "DefaultValue,"
                 + "GroupName,"
                 + "VisibleFl,"
                 + "DataTypeId,"
                 + "Value,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder builder = new CsvStringBuilder();

            builder.Append(GetSyncStatusString(syncStatus));
            builder.Append(luid);
            builder.Append(preferenceId);
            builder.Append(name);
            builder.Append(description);
            builder.Append(defaultValue);
            builder.Append(groupName);
            builder.Append(visibleFl);
            builder.Append(dataTypeId);
            builder.Append(value);
			
            return builder.ToString();
        }

        #endregion
    }
}
