using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Helpers;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// EMobileRecord model object.
    /// </summary>
    public abstract class EMobileRecord
    {
        /// <summary>
        /// Local primary key; the constructor assigns it from LuidGenerator, and it is also sent in
        /// the XML.
        /// </summary>
        [XmlElement("Luid")]
        [SQLite.PrimaryKey]
        [SQLite.AutoIncrement]
        public int luid { get; set; }
        /// <summary>
        /// Not serialized, so sync state never leaves the device through XML.
        /// </summary>
        [XmlIgnore]
        public short syncStatus { get; set; }

        public abstract string GetTableName();

        public int GetLuid() { return luid; }
        public void SetLuid(int luid) { this.luid = luid; }
        public short GetSyncStatus() { return syncStatus; }
        public short UpdateOrNew() { return EDBRecordStatus.UpdateOrNew(this); }
        public void SetSyncStatus(short syncStatus) { this.syncStatus = syncStatus == EDBRecordStatus.EndEdit ? EDBRecordStatus.UpdateOrNew(this) : syncStatus; }

        public virtual Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return emptyJsonDictionary;
        }


        /// <summary>
        /// Every new instance, including ones built by the XML or SQLite deserializers, starts as
        /// NEW with a fresh luid until the loaded values overwrite them.
        /// </summary>
        public EMobileRecord()
        {
            SetLuid(LuidGenerator.Next);
            SetSyncStatus(EDBRecordStatus.RECSTS_NEW);
        }

        /// <summary>
        /// Remap the foreign key for SQL operations on tables an existing generated record's "foreign key".
        /// Each record has a unique autoincrement primary key used to locate the record in the database.  But this isn't
        /// the unique "foriegn key" used to reference the record during POD and other sql commands.
        ///
        /// For POD, the foreign key is named as the record type primary key without the added ID.  For example,
        /// confirmLoadId is the "foreign key" and ConfirmLoad record type's primary key is confirmLoad_LUID.
        /// This matches what's sent in XML.
        /// </summary>
        public abstract int GetGuid();


        public abstract string GetCsvHeader();
        public abstract string GetCsvData();

        protected string GetSyncStatusString(short syncStatus)
        {
            switch (syncStatus)
            {
                case EDBRecordStatus.RECSTS_SYNC: return "SYNC";
                case EDBRecordStatus.RECSTS_NEW: return "NEW/DEVICE";
                case EDBRecordStatus.RECSTS_DELETE: return "DELETE";
                case EDBRecordStatus.RECSTS_UPDATE: return "UPDATE";
                case EDBRecordStatus.RECSTS_SRVNEW: return "NEW/SERVER";
                case EDBRecordStatus.RECSTS_SENT: return "SENT";
                default: return "UNKNOWN(" + syncStatus.ToString() + ")";
            }
        }

        /// <summary>
        /// Null or empty input gives null; other unparsable text gives 0 through the fallback.
        /// </summary>
        protected object GetDecimalOrNull(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return StringUtil.ToDecimal(str, decimal.Zero);
        }

        /// <summary>
        /// Null, empty or bad input all give 0.
        /// </summary>
        protected object GetDecimal(string str)
        {
            return StringUtil.ToDecimal(str, decimal.Zero);
        }

        /// <summary>
        /// Null or unparsable text gives wGlnMinDateTime; TryParse writes its result into ret even
        /// when it fails.
        /// </summary>
        protected DateTime ToLocalTime(string dtStr)
        {
            DateTime ret = DateTimeUtil.wGlnMinDateTime;
            if (dtStr != null)
            {
                DateTime.TryParse(dtStr, out ret);
            }
            return ret;
        }

        /// <summary>
        /// Example: a local time of 10:30 at UTC-5 becomes "...T15:30:00.000Z". Invalid dates
        /// return null so the element is omitted.
        /// </summary>
        protected string ToUtcStr(DateTime dt)
        {
            if (dt.IsValidDateTime())
            {
                dt = DateTimeUtil.ToUtc(dt);
                return dt.ToString("yyyy-MM-ddTHH:mm:ss.fffK", System.Globalization.CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// Returning null makes XmlSerializer skip the element, so 0 means "absent" on the wire.
        /// </summary>
        protected string ToIntXmlStr(int ival)
        {
            if (ival == 0)
            {
                return null;
            }
            return ival.ToString();
        }

        /// <summary>
        /// Null, empty, non-numeric or out-of-range text yields 0, so the XML cannot tell a missing
        /// id from an id of 0.
        /// </summary>
        protected int FromIntXmlStr(string str)
        {
            if (!int.TryParse(str, out int ival))
            {
                return 0;
            }
            return ival;
        }

        /// <summary>
        /// Shared by every record that has no receipt fields, so callers must not modify it.
        /// </summary>
        private static Dictionary<string, object> emptyJsonDictionary = new Dictionary<string, object>();
    }

    public class EMobileRecordList : List<EMobileRecord>
    {
        public EMobileRecordList() { }
        /// <summary>
        /// Items that are not EMobileRecord are skipped without error.
        /// </summary>
        public EMobileRecordList(System.Collections.IList list)
        {
            foreach (object obj in list)
            {
                var rec = obj as EMobileRecord;
                if (rec != null)
                {
                    Add(rec);
                }
            }
        }
    }
}
