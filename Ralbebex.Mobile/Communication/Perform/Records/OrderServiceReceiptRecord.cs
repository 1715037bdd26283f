/*
 * Holds one service receipt line of an order. The record is kept in a SQLite table, read and
 * written as XML under the element name OrderServiceReceipt, exported as a CSV row and turned into
 * a numbered-key dictionary for receipts. Each Int32 id is the stored value and is hidden from
 * XML. A string wrapper that sqlite-net skips carries that id in XML through the base-class
 * helpers ToIntXmlStr and FromIntXmlStr. All five money fields are strings, and the receipt
 * dictionary converts each of them with GetDecimal.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Diagnostics.CodeAnalysis;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Net.Http;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// The XmlType name, not the class name, is the element name used in XML, so renaming the class
    /// leaves the wire format unchanged but editing this string does not.
    /// </summary>
    [XmlType(TypeName = "OrderServiceReceipt")]
    public class OrderServiceReceiptRecord : EMobileRecord
    {
        public const string tableName = "OrderServiceReceiptRecord";

        #region orderServiceReceiptId
        /// <summary>
        /// Unique guid for OrderService
        /// </summary>
        [XmlIgnore]
        public Int32 orderServiceReceiptId { get; set; }

        /// <summary>
        /// Pattern used for every id in this record: this wrapper is what the XML serializer sees.
        /// Its getter formats the stored Int32 through ToIntXmlStr, and its setter parses back
        /// through FromIntXmlStr, so both views share one value.
        /// </summary>
        [Ignore]
        [XmlElement("OrderServiceReceiptId")]
        public String orderServiceReceiptIdAsStr { get => this.ToIntXmlStr(orderServiceReceiptId); set => this.orderServiceReceiptId = this.FromIntXmlStr(value); }
        #endregion orderServiceReceiptId

        #region serviceId
        /// <summary>
        /// Unique guid for Service
        /// </summary>
        [XmlIgnore]
        public Int32 serviceId { get; set; }

        [Ignore]
        [XmlElement("ServiceId")]
        public String serviceIdAsStr { get => this.ToIntXmlStr(serviceId); set => this.serviceId = this.FromIntXmlStr(value); }
        #endregion serviceId

        #region service_LUID
        /// <summary>
        /// Service local (in mobile.db)  primary key
        /// </summary>
        [XmlIgnore]
        public Int32 service_LUID { get; set; }

        /// <summary>
        /// Both serviceId and service_LUID go into XML, CSV and the receipt dictionary, so a
        /// receipt line names its service by server id and by local key.
        /// </summary>
        [Ignore]
        [XmlElement("Service_LUID")]
        public String service_LUIDAsStr { get => this.ToIntXmlStr(service_LUID); set => this.service_LUID = this.FromIntXmlStr(value); }
        #endregion service_LUID

        #region orderId
        /// <summary>
        /// Unique guid for Order
        /// </summary>
        [XmlIgnore]
        public Int32 orderId { get; set; }

        [Ignore]
        [XmlElement("OrderId")]
        public String orderIdAsStr { get => this.ToIntXmlStr(orderId); set => this.orderId = this.FromIntXmlStr(value); }
        #endregion orderId

        #region closedReasonId
        /// <summary>
        /// Unique guid for Reason
        /// </summary>
        [XmlIgnore]
        public Int32 closedReasonId { get; set; }

        [Ignore]
        [XmlElement("ClosedReasonId")]
        public String closedReasonIdAsStr { get => this.ToIntXmlStr(closedReasonId); set => this.closedReasonId = this.FromIntXmlStr(value); }
        #endregion closedReasonId

        #region orderAdjustedFl
        /// <summary>
        /// When 1, indicates the order/customer had a linked adjustment posted accounting for the charges given by this record.
        /// Used as protection against double-charging when the order is retransfered to the WMS/ERP.
        /// </summary>
        [XmlElement("OrderAdjustedFl")]
        public byte orderAdjustedFl { get; set; }
        #endregion orderAdjustedFl

        #region guid implement EMobileRecord
        /// <summary>
        /// Alias for orderServiceReceiptId, so setting guid overwrites that id. XmlIgnore stops the
        /// id from being written a second time, since it already goes out as OrderServiceReceiptId.
        /// </summary>
        [XmlIgnore]
        public Int32 guid { get => this.orderServiceReceiptId; set => this.orderServiceReceiptId = value; }

        public override int GetGuid() => this.orderServiceReceiptId;

        public override string GetTableName() => tableName;
        #endregion guid implement EMobileRecord

        /// <summary>
        /// taxDue and totalDue start as empty strings rather than null, so a new record still emits
        /// TaxDue and TotalDue elements instead of having them omitted.
        /// </summary>
        [XmlElement("TaxDue")]
        public String taxDue { get; set; } = "";

        [XmlElement("TotalDue")]
        public String totalDue { get; set; } = "";

        /// <summary>
        /// allowances, charges and totalTaxableAmount are skipped by XML and left out of the CSV
        /// row; the receipt dictionary is their only use here.
        /// </summary>
        [XmlIgnore]
        public String allowances { get; set; }

        [XmlIgnore]
        public String charges { get; set; }

        [XmlIgnore]
        public String totalTaxableAmount { get; set; }

        #region GetCSVHeader and GetCSVData
        public override string GetCsvHeader()
        {
            // The trailing comma is part of the header text. The ten columns must stay in the same
            // order as the ten Append calls in GetCsvData.
            string result = "SyncStatus,Luid,OrderServiceReceiptId,ServiceId,Service_LUID,OrderId,ClosedReasonId,TaxDue,TotalDue,OrderAdjustedFl,";
            return result;
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(this.GetSyncStatusString(syncStatus));
            sb.Append(this.luid);
            sb.Append(this.orderServiceReceiptId);
            sb.Append(this.serviceId);
            sb.Append(this.service_LUID);
            sb.Append(this.orderId);
            sb.Append(this.closedReasonId);
            sb.Append(this.taxDue);
            sb.Append(this.totalDue);
            sb.Append(this.orderAdjustedFl);

            return sb.ToString();
        }
        #endregion GetCSVHeader and GetCSVData

        #region GetJsonDictionaryForReceipt
        /// <summary>
        /// Keys are fixed numeric strings used as given. Money strings pass through GetDecimal,
        /// while ids and the flag go in as stored. Key 138 holds orderId here, as it does in
        /// OrderRecord's dictionary.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>
            {
                { "146", this.luid },
                { "147", this.orderServiceReceiptId },
                { "215", this.serviceId },
                { "212", this.service_LUID },
                { "138", this.orderId },
                { "53", this.closedReasonId },
                { "234", GetDecimal(this.taxDue) },
                { "238", GetDecimal(this.totalDue) },
                { "134", this.orderAdjustedFl },
                { "22", GetDecimal(this.allowances) },
                { "49", GetDecimal(this.charges) },
                { "239", GetDecimal(this.totalTaxableAmount) }
            };
        }
        #endregion GetJsonDictionaryForReceipt
    }
}
