/*
 * Models one payment taken against a service, with its method, reason, customer and contact,
 * exchanged as the XML type Payment and stored through the EMobileRecord base. Integer ids use an
 * int property for storage and an [Ignore]d string twin for XML. paymentDateTime follows the same
 * split, with a string twin built by ToUtcStr and parsed back through ToLocalTime. Several ids
 * come in pairs, such as serviceId with serviceId_LUID and contactId with contactId_LUID, and both
 * halves travel in XML, CSV and the receipt. multiOrderFl and reconciledFl appear only in the
 * receipt dictionary.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using SQLite;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "Payment")]
    public class PaymentRecord : EMobileRecord
    {
        public const string tableName = "PaymentRecord";

        [XmlIgnore]
        public int paymentId { get; set; }

        [Ignore]
        [XmlElement("PaymentId")]
        public string paymentIdAsStr
        {
            get { return ToIntXmlStr(paymentId); }
            set	{ paymentId = FromIntXmlStr(value); }
        }

        [XmlElement("PaymentNumber")]
        public string paymentNumber { get; set; }

        [XmlIgnore]
        public int serviceId { get; set; }

        [Ignore]
        [XmlElement("ServiceId")]
        public string serviceIdAsStr
        {
            get { return ToIntXmlStr(serviceId); }
            set	{ serviceId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int serviceId_LUID { get; set; }

        [Ignore]
        [XmlElement("ServiceId_LUID")]
        public string serviceId_LUIDAsStr
        {
            get { return ToIntXmlStr(serviceId_LUID); }
            set	{ serviceId_LUID = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public DateTime paymentDateTime { get; set; }

        /// <summary>
        /// XML reads and writes the time only through this string. Setting it replaces
        /// paymentDateTime with the result of ToLocalTime, so the stored DateTime is what that
        /// conversion yields, not the raw element text.
        /// </summary>
        [Ignore]
        [XmlElement("PaymentDateTime")]
        public string paymentDateTimeUtc
        {
            get { return ToUtcStr(paymentDateTime); }
            set { paymentDateTime = ToLocalTime(value); }
        }

        /// <summary>
        /// Held as a double, unlike the string amounts of the adjustment records, so the receipt
        /// dictionary passes it without GetDecimal and XmlSerializer writes it as a number.
        /// </summary>
        [XmlElement("Amount")]
        public double amount { get; set; }

        [XmlElement("Note")]
        public string note { get; set; }

        [XmlIgnore]
        public int paymentReasonId { get; set; }

        [Ignore]
        [XmlElement("PaymentReasonId")]
        public string paymentReasonIdAsStr
        {
            get { return ToIntXmlStr(paymentReasonId); }
            set	{ paymentReasonId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int paymentTypeId { get; set; }

        [Ignore]
        [XmlElement("PaymentTypeId")]
        public string paymentTypeIdAsStr
        {
            get { return ToIntXmlStr(paymentTypeId); }
            set	{ paymentTypeId = FromIntXmlStr(value); }
        }

        [XmlElement("CheckNumber")]
        public string checkNumber { get; set; }

        [XmlElement("MemoNumber")]
        public string memoNumber { get; set; }

        [XmlElement("AuthNumber")]
        public string authNumber { get; set; }

        /// <summary>
        /// orderNumbers and orderAmounts are single strings; nothing in this class splits them or
        /// checks that their counts agree.
        /// </summary>
        [XmlElement("OrderNumbers")]
        public string orderNumbers { get; set; }

        [XmlElement("OrderAmounts")]
        public string orderAmounts { get; set; }

        [XmlIgnore]
        public int customerId { get; set; }

        [Ignore]
        [XmlElement("CustomerId")]
        public string customerIdAsStr
        {
            get { return ToIntXmlStr(customerId); }
            set	{ customerId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int contactId { get; set; }

        [Ignore]
        [XmlElement("ContactId")]
        public string contactIdAsStr
        {
            get { return ToIntXmlStr(contactId); }
            set	{ contactId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int contactId_LUID { get; set; }

        [Ignore]
        [XmlElement("ContactId_LUID")]
        public string contactId_LUIDAsStr
        {
            get { return ToIntXmlStr(contactId_LUID); }
            set	{ contactId_LUID = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int paymentLevelId { get; set; }

        [Ignore]
        [XmlElement("PaymentLevelId")]
        public string paymentLevelIdAsStr
        {
            get { return ToIntXmlStr(paymentLevelId); }
            set	{ paymentLevelId = FromIntXmlStr(value); }
        }

        /// <summary>
        /// Byte flag carried as a number in XML, CSV and the receipt.
        /// </summary>
        [XmlElement("VoidFl")]
        public byte voidFl { get; set; }

        [XmlElement("UserSignature")]
        public string userSignature { get; set; }

        [XmlIgnore]
        public new int guid
        {
            get
            {
                return paymentId;
            }
            set
            {
                paymentId = value;
            }
        }

        /// <summary>
        /// multiOrderFl and reconciledFl have no XML element and no CSV column; only
        /// GetJsonDictionaryForReceipt reads them.
        /// </summary>
        [XmlIgnore]
        public byte multiOrderFl { get; set; }
        [XmlIgnore]
        public byte reconciledFl { get; set; }

        #region EMobileRecord

        public override int GetGuid()
        {
            return paymentId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            // Twenty-two columns matched by position to the Append calls in GetCsvData; the
            // ContactLUID column takes contactId_LUID.
            return "SyncStatus,"
                 + "Luid,"
                 + "PaymentId,"
                 + "PaymentNumber,"
                 + "ServiceId,"
                 + "ServiceId_LUID,"
                 + "PaymentDateTime,"
                 + "Amount,"
                 + "Note,"
                 + "PaymentReasonId,"
                 + "PaymentTypeId,"
                 + "CheckNumber,"
                 + "MemoNumber,"
                 + "AuthNumber,"
                 + "OrderNumbers,"
                 + "OrderAmounts,"
                 + "CustomerId,"
                 + "ContactId,"
                 + "ContactLUID,"
                 + "PaymentLevelId,"
                 + "VoidFl,"
                 + "UserSignature,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder builder = new CsvStringBuilder();

            builder.Append(GetSyncStatusString(syncStatus));
            builder.Append(luid);
            builder.Append(paymentId);
            builder.Append(paymentNumber);
            builder.Append(serviceId);
            builder.Append(serviceId_LUID);
            // Appends the DateTime value itself, not the string from paymentDateTimeUtc; its text
            // form is left to CsvStringBuilder.
            builder.Append(paymentDateTime);
            builder.Append(amount);
            builder.Append(note);
            builder.Append(paymentReasonId);
            builder.Append(paymentTypeId);
            builder.Append(checkNumber);
            builder.Append(memoNumber);
            builder.Append(authNumber);
            builder.Append(orderNumbers);
            builder.Append(orderAmounts);
            builder.Append(customerId);
            builder.Append(contactId);
            builder.Append(contactId_LUID);
            builder.Append(paymentLevelId);
            builder.Append(voidFl);
            builder.Append(userSignature);
            return builder.ToString();
        }

        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
           // paymentNumber and userSignature are left out, while the local-only multiOrderFl and
           // reconciledFl are added; paymentDateTime goes in as a DateTime object and amount as a
           // double.
           return new Dictionary<string, object>
		    {
		        { "PaymentId", paymentId },
                { "ServiceId", serviceId },
                { "ServiceId_LUID", serviceId_LUID },
                { "PaymentDateTime", paymentDateTime },
                { "Amount", amount },
                { "Note", note },
                { "PaymentReasonId", paymentReasonId },
                { "PaymentTypeId", paymentTypeId },
                { "CheckNumber", checkNumber },
                { "MemoNumber", memoNumber },
                { "AuthNumber", authNumber },
                { "OrderNumbers", orderNumbers },
                { "OrderAmounts", orderAmounts },
                { "CustomerId", customerId },
                { "ContactId", contactId },
                { "ContactId_LUID", contactId_LUID },
                { "PaymentLevelId", paymentLevelId },
                { "VoidFl", voidFl },
                { "MultiOrderFl", multiOrderFl },
                { "ReconciledFl", reconciledFl },
		    };
        }

        #endregion
    }
}
