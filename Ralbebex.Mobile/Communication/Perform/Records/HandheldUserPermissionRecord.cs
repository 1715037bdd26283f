/*
 * Links a user id to a permission id as one local row, one HandheldUserPermission XML element and
 * one CSV line. Both ints are stored directly and reach XML only through string twins converted by
 * ToIntXmlStr and FromIntXmlStr.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "HandheldUserPermission")]
    public class HandheldUserPermissionRecord : EMobileRecord
    {
        public const string tableName = "HandheldUserPermissionRecord";

        [XmlIgnore]
        public int userId { get; set; }

        /// <summary>
        /// Hidden from the table, so only userId is stored. The XML setter parses into userId.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("UserId")]
        public String userIdAsStr
        {
            get { return ToIntXmlStr(userId); }
            set { userId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int permissionId { get; set; }

        [SQLite.Ignore]
        [XmlElement("PermissionId")]
        public String permissionIdAsStr
        {
            get { return ToIntXmlStr(permissionId); }
            set { permissionId = FromIntXmlStr(value); }
        }


        /// <summary>
        /// Returns the constant 0 for every instance, whatever userId and permissionId hold. No
        /// property here is aliased as guid.
        /// </summary>
        public override int GetGuid()
        {
            return 0;
        }
        public override String GetTableName()
        {
            return tableName;
        }
        public override String GetCsvHeader()
        {
            return "SyncStatus,"+
                    "Luid,"+
                    "UserId,"+
                    "PermissionId,";
        }
        /// <summary>
        /// Appends four values in header order: sync status text, luid, userId, permissionId.
        /// </summary>
        public override String GetCsvData()
        {
            CsvStringBuilder csvStringBuilder = new CsvStringBuilder();
            csvStringBuilder.Append(GetSyncStatusString(syncStatus));
            csvStringBuilder.Append(luid);
            csvStringBuilder.Append(userId);
            csvStringBuilder.Append(permissionId);
            return csvStringBuilder.ToString();
        }
    }
}
