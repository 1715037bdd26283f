/*
 * Maps a user account between the User XML element, the UserRecord SQLite table, a CSV row and a
 * receipt dictionary keyed by numeric strings. An account holds ids, names, login and dial-up
 * credentials, and two byte flags. userId is stored as an int and crosses XML through a string
 * twin that uses ToIntXmlStr and FromIntXmlStr; every other field is stored and serialized as it
 * is. GetCsvHeader and GetCsvData list the same 14 columns in the same order, and
 * GetJsonDictionaryForReceipt sends 11 entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "User")]
    public class UserRecord : EMobileRecord
    {
        public const string tableName = "UserRecord";

        /// <summary>
        /// This is the primary id for GetGuid and the guid alias, and the only field with an XML
        /// string twin.
        /// </summary>
        [XmlIgnore]
        public int userId { get; set; }
        [SQLite.Ignore]
        [XmlElement("UserId")]
        public string userIdAsStr
        {
            get { return ToIntXmlStr(userId); }
            set { userId = FromIntXmlStr(value); }
        }
        [XmlElement("UserNumber")]
        public string userNumber { get; set; }
        [XmlElement("UserName")]
        public string userName { get; set; }
        [XmlElement("Password")]
        public string password { get; set; }
        [XmlElement("FirstName")]
        public string firstName { get; set; }
        [XmlElement("MiddleInitial")]
        public string middleInitial { get; set; }
        [XmlElement("LastName")]
        public string lastName { get; set; }
        /// <summary>
        /// dialupFl and enableWWanSyncFl are bytes in storage, in XML and in the JSON entries, not
        /// booleans.
        /// </summary>
        [XmlElement("DialupFl")]
        public byte dialupFl { get; set; }
        [XmlElement("DialupUserName")]
        public string dialupUserName { get; set; }
        [XmlElement("DialupPassword")]
        public string dialupPassword { get; set; }
        [XmlElement("EnableWWanSyncFl")]
        public byte enableWWanSyncFl { get; set; }
        /// <summary>
        /// alternateUserNumber appears in XML and CSV but has no entry in
        /// GetJsonDictionaryForReceipt.
        /// </summary>
        [XmlElement("AlternateUserNumber")]
        public string alternateUserNumber { get; set; }
        /* redundant properties above for abstraction */
        [XmlIgnore]
        public int guid { get { return userId; } set { userId = value; } }

        public override int GetGuid()
        {
            return userId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            return "SyncStatus,Luid,UserId,UserNumber,UserName,Password,FirstName,MiddleInitial,LastName,DialupFl,DialupUserName,DialupPassword,EnableWWanSyncFl,AlternateUserNumber,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(userId);
            sb.Append(userNumber);
            sb.Append(userName);
            sb.Append(password);
            sb.Append(firstName);
            sb.Append(middleInitial);
            sb.Append(lastName);
            sb.Append(dialupFl);
            sb.Append(dialupUserName);
            sb.Append(dialupPassword);
            sb.Append(enableWWanSyncFl);
            sb.Append(alternateUserNumber);
            return sb.ToString();
        }

        /// <summary>
        /// Each numeric-string key is fixed for one field. The id and flags go in as their stored
        /// numeric types, and strings go in unchanged. A repeated key would make the initializer's
        /// Add throw ArgumentException on every call.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>
            {
                {"245", userId},
                {"247", userNumber},
                {"246", userName},
                {"162", password},
                {"97", firstName},
                {"122", middleInitial},
                {"108", lastName},
                {"78", dialupFl},
                {"80", dialupUserName},
                {"79", dialupPassword},
                {"86", enableWWanSyncFl}
            };
        }
    }
}
