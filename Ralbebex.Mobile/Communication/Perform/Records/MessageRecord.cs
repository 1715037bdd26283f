/*
 * Represents one message as a local row, a Message XML element and a CSV line. Ids are stored as
 * ints and five timestamps as DateTime values. Each crosses XML through a string twin excluded
 * from the table: ints via ToIntXmlStr/FromIntXmlStr and times via ToUtcStr/ToLocalTime.
 * IsProcessed is kept off XML and out of CSV. GetCsvHeader and GetCsvData list fourteen columns in
 * one shared order.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "Message")]
    public class MessageRecord : EMobileRecord
    {
        public const string tableName = "MessageRecord";

        [XmlIgnore]
        public int messageId { get; set; }

        [SQLite.Ignore]
        [XmlElement("MessageId")]
        public String messageIdAsStr
        {
            get { return ToIntXmlStr(messageId); }
            set { messageId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int userId { get; set; }

        [SQLite.Ignore]
        [XmlElement("UserId")]
        public String userIdAsStr
        {
            get { return ToIntXmlStr(userId); }
            set { userId = FromIntXmlStr(value); }
        }


        [XmlElement("SenderName")]
        public String senderName { get; set; }

        /// <summary>
        /// Every DateTime in this class follows the same pair: the stored value is ignored by XML
        /// and its string twin is ignored by SQLite. Parsing XML calls the twin's setter, which
        /// runs ToLocalTime and writes the DateTime; serializing calls ToUtcStr on the stored
        /// value.
        /// </summary>
        [XmlIgnore]
        public DateTime readDateTime { get; set; }

        [SQLite.Ignore]
        [XmlElement("ReadDateTime")]
        public String readDateTimeUtc
        {
            get { return ToUtcStr(readDateTime); }
            set { readDateTime = ToLocalTime(value); }
        }


        [XmlIgnore]
        public DateTime createdDateTime { get; set; }

        [SQLite.Ignore]
        [XmlElement("CreatedDateTime")]
        public String createdDateTimeUtc
        {
            get { return ToUtcStr(createdDateTime); }
            set { createdDateTime = ToLocalTime(value); }
        }


        [XmlElement("Subject")]
        public String subject { get; set; }

        [XmlElement("Text")]
        public String text { get; set; }

        [XmlIgnore]
        public DateTime fromDateTime { get; set; }

        [SQLite.Ignore]
        [XmlElement("FromDateTime")]
        public String fromDateTimeUtc
        {
            get { return ToUtcStr(fromDateTime); }
            set { fromDateTime = ToLocalTime(value); }
        }


        [XmlIgnore]
        public DateTime thruDateTime { get; set; }

        [SQLite.Ignore]
        [XmlElement("ThruDateTime")]
        public String thruDateTimeUtc
        {
            get { return ToUtcStr(thruDateTime); }
            set { thruDateTime = ToLocalTime(value); }
        }


        [XmlIgnore]
        public DateTime sentDateTime { get; set; }

        [SQLite.Ignore]
        [XmlElement("SentDateTime")]
        public String sentDateTimeUtc
        {
            get { return ToUtcStr(sentDateTime); }
            set { sentDateTime = ToLocalTime(value); }
        }


        /// <summary>
        /// Both flags bind to XML directly as Byte, so XmlSerializer parses them itself instead of
        /// going through the string twins.
        /// </summary>
        [XmlElement("FromDeviceFl")]
        public Byte fromDeviceFl { get; set; }

        [XmlElement("SendWirelessFl")]
        public Byte sendWirelessFl { get; set; }



        /// <summary>
        /// Alias of messageId, not separate storage: setting guid replaces the message id that
        /// GetGuid returns.
        /// </summary>
        [XmlIgnore]
        public int guid 
        { 
            get { return messageId; }
            set { messageId = value; }
        }

        public override int GetGuid()
        {
            return messageId;
        }

        /// <summary>
        /// Kept out of XML and out of both CSV methods.
        /// </summary>
        [XmlIgnore]
        public bool IsProcessed { get; set; }

        public override String GetTableName()
        {
            return tableName;
        }
        /// <summary>
        /// Fourteen headings. Their order must match GetCsvData exactly, because the data row
        /// carries no names of its own.
        /// </summary>
        public override String GetCsvHeader()
        {
            return "SyncStatus,"+
                    "Luid,"+
                    "MessageId,"+
                    "UserId,"+
                    "SenderName,"+
                    "ReadDateTime,"+
                    "CreatedDateTime,"+
                    "Subject,"+
                    "Text,"+
                    "FromDateTime,"+
                    "ThruDateTime,"+
                    "SentDateTime,"+
                    "FromDeviceFl,"+
                    "SendWirelessFl,";
        }
        /// <summary>
        /// The five timestamps are appended as DateTime values, not as their UTC strings. Only the
        /// sync status is turned into text first, through GetSyncStatusString.
        /// </summary>
        public override String GetCsvData()
        {
            CsvStringBuilder csvStringBuilder = new CsvStringBuilder();
            csvStringBuilder.Append(GetSyncStatusString(syncStatus));
            csvStringBuilder.Append(luid);
            csvStringBuilder.Append(messageId);
            csvStringBuilder.Append(userId);
            csvStringBuilder.Append(senderName);
            csvStringBuilder.Append(readDateTime);
            csvStringBuilder.Append(createdDateTime);
            csvStringBuilder.Append(subject);
            csvStringBuilder.Append(text);
            csvStringBuilder.Append(fromDateTime);
            csvStringBuilder.Append(thruDateTime);
            csvStringBuilder.Append(sentDateTime);
            csvStringBuilder.Append(fromDeviceFl);
            csvStringBuilder.Append(sendWirelessFl);
            return csvStringBuilder.ToString();
        }
    }
}
