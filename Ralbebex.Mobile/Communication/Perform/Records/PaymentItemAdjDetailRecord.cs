/*
 * Holds one adjustment amount applied to an item on a service receipt, linked through
 * itemServiceReceipt_LUID. Its ids use the same int-plus-string scheme as the other records: int
 * properties for storage and [Ignore]d string twins for XML. description, serviceId_LUID and
 * productName have no XML element and no CSV column, so they are filled only on the device and
 * leave it only through GetJsonDictionaryForReceipt.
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
    [XmlType(TypeName = "PaymentItemAdjDetail")]
    public class PaymentItemAdjDetailRecord : EMobileRecord
    {
        public const string tableName = "PaymentItemAdjDetailRecord";

        [XmlIgnore]
        public int paymentItemAdjDetailId { get; set; }

        [Ignore]
        [XmlElement("PaymentItemAdjDetailId")]
        public string paymentItemAdjDetailIdAsStr
        {
            get { return ToIntXmlStr(paymentItemAdjDetailId); }
            set	{ paymentItemAdjDetailId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int itemServiceReceipt_LUID { get; set; }

        [Ignore]
        [XmlElement("ItemServiceReceipt_LUID")]
        public string itemServiceReceipt_LUIDAsStr
        {
            get { return ToIntXmlStr(itemServiceReceipt_LUID); }
            set	{ itemServiceReceipt_LUID = FromIntXmlStr(value); }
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

        [XmlElement("Amount")]
        public string amount { get; set; }

        /// <summary>
        /// Alias for paymentItemAdjDetailId, so setting guid overwrites the record's id.
        /// </summary>
        [XmlIgnore]
        public new int guid
        {
            get
            {
                return paymentItemAdjDetailId;
            }
            set
            {
                paymentItemAdjDetailId = value;
            }
        }

        /// <summary>
        /// Not marked [Ignore], so unlike the AsStr wrappers it is not excluded from the SQLite
        /// mapping; XmlIgnore alone keeps it out of the exchanged XML.
        /// </summary>
        [XmlIgnore]
        public string description { get; set; }

        [XmlIgnore]
        public int serviceId_LUID { get; set; }

        [XmlIgnore]
        public string productName { get; set; }

        #region EMobileRecord

        public override int GetGuid()
        {
            return paymentItemAdjDetailId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            // The column labeled LineItemTypeId is filled from paymentAdjustmentTypeId in
            // GetCsvData; the two lists pair by position, not by name.
            return "SyncStatus,"
                 + "Luid,"
                 + "PaymentItemAdjDetailId,"
                 + "ItemServiceReceipt_LUID,"
                 + "LineItemTypeId,"
                 + "Code,"
                 + "Amount,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder builder = new CsvStringBuilder();

            builder.Append(GetSyncStatusString(syncStatus));
            builder.Append(luid);
            builder.Append(paymentItemAdjDetailId);
            builder.Append(itemServiceReceipt_LUID);
            builder.Append(paymentAdjustmentTypeId);
            builder.Append(code);
            builder.Append(amount);
			
            return builder.ToString();
        }

        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // Amount is converted through GetDecimal while the other values go in as held; the
            // three local-only fields are included here, so the receipt carries values the XML
            // never does.
            return new Dictionary<string, object>
		    {
                { "PaymentItemAdjDetailId", paymentItemAdjDetailId },
                { "ItemServiceReceipt_LUID", itemServiceReceipt_LUID },
                { "PaymentAdjustmentTypeId", paymentAdjustmentTypeId },
                { "Code", code },
                { "Amount", GetDecimal(amount) },
                { "Description", description },
                { "ServiceId_LUID", serviceId_LUID },
                { "ProductName", productName },
		    };
        }

        #endregion
    }
}
