/*
 * Maps one service record, holding the ids it links to, a contact signature, notes, reason ids and
 * a service time. It moves between the Service XML element, the ServiceRecord SQLite table, a
 * positional CSV row and a receipt dictionary keyed by numeric strings. Integer ids are stored as
 * ints and cross XML through string twins that call ToIntXmlStr and FromIntXmlStr. serviceDateTime
 * is stored as a DateTime and crosses XML through ToUtcStr on write and ToLocalTime on read.
 * GetCsvHeader and GetCsvData must stay in step, and GetJsonDictionaryForReceipt sends only part
 * of the fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// XmlType sets the element name to Service, independent of the class name.
    /// </summary>
    [XmlType(TypeName = "Service")]
    public class ServiceRecord : EMobileRecord
    {
        public const string tableName = "ServiceRecord";

        /// <summary>
        /// This is the primary id. GetGuid returns it, and the guid alias reads and writes it.
        /// </summary>
        [XmlIgnore]
        public int serviceId { get; set; }
        [SQLite.Ignore]
        [XmlElement("ServiceId")]
        public string serviceIdAsStr
        {
            get { return ToIntXmlStr(serviceId); }
            set { serviceId = FromIntXmlStr(value); }
        }

        /// <summary>
        /// scheduleEntryId and scheduleEntryId_LUID are two separate ints, each with its own XML
        /// element, CSV column and JSON key.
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
        public int scheduleEntryId_LUID { get; set; }
        [SQLite.Ignore]
        [XmlElement("ScheduleEntryId_LUID")]
        public string scheduleEntryId_LUIDAsStr
        {
            get { return ToIntXmlStr(scheduleEntryId_LUID); }
            set { scheduleEntryId_LUID = FromIntXmlStr(value); }
        }
        [XmlElement("ContactSignature")]
        public string contactSignature { get; set; }
        [XmlElement("Note")]
        public string note { get; set; }
        /// <summary>
        /// Only this DateTime is persisted. The XML element comes from the serviceDateTimeUtc twin,
        /// which SQLite ignores.
        /// </summary>
        [XmlIgnore]
        public DateTime serviceDateTime { get; set; }
        [SQLite.Ignore]
        [XmlElement("ServiceDateTime")]
        public string serviceDateTimeUtc
        {
            // Serializing formats the stored value with ToUtcStr. Deserializing passes the element
            // text to ToLocalTime, so the column receives whatever that helper returns, not the
            // raw text.
            get { return ToUtcStr(serviceDateTime); }
            set { serviceDateTime = ToLocalTime(value); }
        }
        [XmlIgnore]
        public int contactId { get; set; }
        [SQLite.Ignore]
        [XmlElement("ContactId")]
        public string contactIdAsStr
        {
            get { return ToIntXmlStr(contactId); }
            set { contactId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int contactId_LUID { get; set; }
        [SQLite.Ignore]
        [XmlElement("ContactId_LUID")]
        public string contactId_LUIDAsStr
        {
            get { return ToIntXmlStr(contactId_LUID); }
            set { contactId_LUID = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int serviceReasonId { get; set; }
        [SQLite.Ignore]
        [XmlElement("ServiceReasonId")]
        public string serviceReasonIdAsStr
        {
            get { return ToIntXmlStr(serviceReasonId); }
            set { serviceReasonId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int signatureOverrideReasonId { get; set; }
        [SQLite.Ignore]
        [XmlElement("SignatureOverrideReasonId")]
        public string signatureOverrideReasonIdAsStr
        {
            get { return ToIntXmlStr(signatureOverrideReasonId); }
            set { signatureOverrideReasonId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int voidReasonId { get; set; }
        [SQLite.Ignore]
        [XmlElement("VoidReasonId")]
        public string voidReasonIdAsStr
        {
            get { return ToIntXmlStr(voidReasonId); }
            set { voidReasonId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int actionId { get; set; }
        [SQLite.Ignore]
        [XmlElement("ActionId")]
        public string actionIdAsStr
        {
            get { return ToIntXmlStr(actionId); }
            set { actionId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Written to the CSV column headed TaskExtData and to JSON key 232, the same key
        /// ServiceReceiptRecord uses for its taskExtData.
        /// </summary>
        [XmlElement("StopWorkflowData")]
        public string stopWorkflowData { get; set; }
        [XmlElement("CreditAuthNumber")]
        public string creditAuthNumber { get; set; }
        [XmlIgnore]
        public int arriveTimeReasonId { get; set; }
        [SQLite.Ignore]
        [XmlElement("ArriveTimeReasonId")]
        public string arriveTimeReasonIdAsStr
        {
            get { return ToIntXmlStr(arriveTimeReasonId); }
            set { arriveTimeReasonId = FromIntXmlStr(value); }
        }
        [XmlElement("ArriveTimeNote")]
        public string arriveTimeNote { get; set; }
        /* redundant properties above for abstraction */
        [XmlIgnore]
        public int guid { get { return serviceId; } set { serviceId = value; } }

        public override int GetGuid()
        {
            return serviceId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// There are 18 header names, matched by position to the 18 Append calls in GetCsvData. For
        /// example, the columns headed SignatureOverrideReason and VoidReason receive
        /// signatureOverrideReasonId and voidReasonId.
        /// </summary>
        public override string GetCsvHeader()
        {
            return "SyncStatus,Luid,ServiceId,ScheduleEntryId,ScheduleEntryId_LUID,ContactSignature,Note,ServiceDateTime,ContactId,ContactId_LUID,ServiceReasonId,SignatureOverrideReason,VoidReason,ActionId,TaskExtData,CreditAuthNumber,ArriveTimeReasonId,ArriveTimeNote,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(serviceId);
            sb.Append(scheduleEntryId);
            sb.Append(scheduleEntryId_LUID);
            sb.Append(contactSignature);
            sb.Append(note);
            // The DateTime is appended as it is, not in the UTC string form used for XML, so its
            // text depends on how CsvStringBuilder formats it.
            sb.Append(serviceDateTime);
            sb.Append(contactId);
            sb.Append(contactId_LUID);
            sb.Append(serviceReasonId);
            sb.Append(signatureOverrideReasonId);
            sb.Append(voidReasonId);
            sb.Append(actionId);
            sb.Append(stopWorkflowData);
            sb.Append(creditAuthNumber);
            sb.Append(arriveTimeReasonId);
            sb.Append(arriveTimeNote);
            return sb.ToString();
        }

        /// <summary>
        /// Builds 14 entries with distinct numeric-string keys. contactSignature,
        /// arriveTimeReasonId and arriveTimeNote are not sent. A repeated key would make the
        /// initializer's Add throw ArgumentException.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // serviceDateTime goes in as a DateTime object, so its text form is left to whatever
            // serializes this dictionary.
            return new Dictionary<string, object>
            {
                {"216", luid},
                {"215", serviceId},
                {"207", scheduleEntryId},
                {"208", scheduleEntryId_LUID},
                {"127", note},
                {"214", serviceDateTime},
                {"58", contactId},
                {"59", contactId_LUID},
                {"220", serviceReasonId},
                {"228", signatureOverrideReasonId},
                {"254", voidReasonId},
                {"3", actionId},
                {"232", stopWorkflowData},
                {"66", creditAuthNumber}
            };
        }
    }
}
