/*
 * Holds one adjustment amount applied at order level on a service receipt, linked through
 * orderServiceReceipt_LUID, with parentCode next to code. Ids follow the int-plus-string pattern:
 * the string twins are ignored by SQLite and the ints are ignored by XML. orderId and
 * serviceId_LUID have neither an XML element nor a CSV column, so they come only from local
 * assignment and leave the device only through the receipt dictionary.
 */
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
    [XmlType(TypeName = "PaymentOrderAdjDetail")]
    public class PaymentOrderAdjDetailRecord : EMobileRecord
    {
        public const string tableName = "PaymentOrderAdjDetailRecord";

        [XmlIgnore]
        public int paymentOrderAdjDetailId { get; set; }

        [Ignore]
        [XmlElement("PaymentOrderAdjDetailId")]
        public string paymentOrderAdjDetailIdAsStr
        {
            get { return ToIntXmlStr(paymentOrderAdjDetailId); }
            set	{ paymentOrderAdjDetailId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int orderServiceReceipt_LUID { get; set; }

        [Ignore]
        [XmlElement("OrderServiceReceipt_LUID")]
        public string orderServiceReceipt_LUIDAsStr
        {
            get { return ToIntXmlStr(orderServiceReceipt_LUID); }
            set	{ orderServiceReceipt_LUID = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int paymentAdjustmentTypeId { get; set; }

        [Ignore]
        [XmlElement("PaymentAdjustmentTypeId")]
        public string paymentAdjustmentTypeIdAsStr
        {
            get { return ToIntXmlStr(paymentAdjustmentTypeId); }
            set	{ paymentAdjustmentTypeId = FromIntXmlStr(value); }
        }

        [XmlElement("Code")]
        public string code { get; set; }

        /// <summary>
        /// Carried as plain text in XML, CSV and the receipt; nothing here checks it against any
        /// other record's code.
        /// </summary>
        [XmlElement("ParentCode")]
        public string parentCode { get; set; }

        [XmlElement("Amount")]
        public string amount { get; set; }

        /// <summary>
        /// Alias for paymentOrderAdjDetailId; reads and writes go straight to the id.
        /// </summary>
        [XmlIgnore]
        public new int guid
        {
            get
            {
                return paymentOrderAdjDetailId;
            }
            set
            {
                paymentOrderAdjDetailId = value;
            }
        }

        [XmlIgnore]
        public int orderId { get; set; }

        [XmlIgnore]
        public int serviceId_LUID { get; set; }

        #region EMobileRecord

        public override int GetGuid()
        {
            return paymentOrderAdjDetailId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            // As in the item-level record, the LineItemTypeId column holds
            // paymentAdjustmentTypeId; ParentCode sits between Code and Amount in both lists.
            return "SyncStatus,"
                 + "Luid,"
                 + "PaymentOrderAdjDetailId,"
                 + "OrderServiceReceipt_LUID,"
                 + "LineItemTypeId,"
                 + "Code,"
                 + "ParentCode,"
                 + "Amount,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder builder = new CsvStringBuilder();

            builder.Append(GetSyncStatusString(syncStatus));
            builder.Append(luid);
            builder.Append(paymentOrderAdjDetailId);
            builder.Append(orderServiceReceipt_LUID);
            builder.Append(paymentAdjustmentTypeId);
            builder.Append(code);
            builder.Append(parentCode);
            builder.Append(amount);
			
            return builder.ToString();
        }

        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // Amount goes through GetDecimal. orderId and serviceId_LUID appear only here, with
            // whatever values were set locally, and a new instance leaves them at 0 if they are
            // never assigned.
            return new Dictionary<string, object>
		    {
                { "PaymentOrderAdjDetailId", paymentOrderAdjDetailId },
                { "OrderServiceReceipt_LUID", orderServiceReceipt_LUID },
                { "PaymentAdjustmentTypeId", paymentAdjustmentTypeId },
                { "Code", code },
                { "ParentCode", parentCode },
                { "Amount", GetDecimal(amount) },
                { "OrderId", orderId },
                { "ServiceId_LUID", serviceId_LUID },
		    };
        }

        #endregion
    }
}
