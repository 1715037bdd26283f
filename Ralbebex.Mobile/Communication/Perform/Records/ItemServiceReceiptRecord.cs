/*
 * Carries one item-and-service receipt line between a local table, the ItemServiceReceipt XML
 * element, a CSV line and a receipt dictionary keyed by numeric strings. Int ids are stored once
 * and reach XML through string twins. Text and byte fields bind to XML directly. allowances and
 * charges are never filled from XML and are left out of CSV; they appear only in the dictionary
 * built by GetJsonDictionaryForReceipt.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "ItemServiceReceipt")]
    public class ItemServiceReceiptRecord : EMobileRecord
    {
        public const string tableName = "ItemServiceReceiptRecord";

        [XmlIgnore]
        public int itemServiceReceiptId { get; set; }

        [SQLite.Ignore]
        [XmlElement("ItemServiceReceiptId")]
        public String itemServiceReceiptIdAsStr
        {
            get { return ToIntXmlStr(itemServiceReceiptId); }
            set { itemServiceReceiptId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int orderId { get; set; }

        [SQLite.Ignore]
        [XmlElement("OrderId")]
        public String orderIdAsStr
        {
            get { return ToIntXmlStr(orderId); }
            set { orderId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int order_LUID { get; set; }

        [SQLite.Ignore]
        [XmlElement("Order_LUID")]
        public String order_LUIDAsStr
        {
            get { return ToIntXmlStr(order_LUID); }
            set { order_LUID = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int serviceId { get; set; }

        [SQLite.Ignore]
        [XmlElement("ServiceId")]
        public String serviceIdAsStr
        {
            get { return ToIntXmlStr(serviceId); }
            set { serviceId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int service_LUID { get; set; }

        [SQLite.Ignore]
        [XmlElement("Service_LUID")]
        public String service_LUIDAsStr
        {
            get { return ToIntXmlStr(service_LUID); }
            set { service_LUID = FromIntXmlStr(value); }
        }


        [XmlElement("ItemName")]
        public String itemName { get; set; }

        [XmlElement("ItemAdjustedFl")]
        public Byte itemAdjustedFl { get; set; }

        /// <summary>
        /// Money values stay as text here. The CSV row emits the raw strings, while the receipt
        /// dictionary converts them with GetDecimal.
        /// </summary>
        [XmlElement("TaxDue")]
        public String taxDue { get; set; }

        [XmlElement("TotalDue")]
        public String totalDue { get; set; }

        [XmlElement("UnitOfMeasureQtys")]
        public String unitOfMeasureQtys { get; set; }



        /// <summary>
        /// Alias of itemServiceReceiptId rather than separate storage: a write through guid changes
        /// the receipt id that GetGuid returns.
        /// </summary>
        [XmlIgnore]
        public int guid 
        { 
            get { return itemServiceReceiptId; }
            set { itemServiceReceiptId = value; }
        }

        /// <summary>
        /// Not bound to XML and not in the CSV row. It is read only by GetJsonDictionaryForReceipt,
        /// where it passes through GetDecimal under key 22.
        /// </summary>
        [XmlIgnore]
        public String allowances { get; set; }

        [XmlIgnore]
        public String charges { get; set; }

        public override int GetGuid()
        {
            return itemServiceReceiptId;
        }
        public override String GetTableName()
        {
            return tableName;
        }
        /// <summary>
        /// The sixth heading reads ServiceId_LUID, while the property is service_LUID and the XML
        /// element is Service_LUID. The CSV label stands apart from both, and the list must keep
        /// the order of GetCsvData's twelve appends.
        /// </summary>
        public override String GetCsvHeader()
        {
            return "SyncStatus,"+
                    "Luid,"+
                    "ItemServiceReceiptId,"+
                    "OrderId,"+
                    "Order_LUID,"+
                    "ServiceId,"+
                    "ServiceId_LUID,"+
                    "ItemName,"+
                    "ItemAdjustedFl,"+
                    "TaxDue,"+
                    "TotalDue,"+
                    "UnitOfMeasureQtys,";
        }
        /// <summary>
        /// Twelve appends in header order. taxDue and totalDue go out as their stored strings,
        /// unconverted.
        /// </summary>
        public override String GetCsvData()
        {
            CsvStringBuilder csvStringBuilder = new CsvStringBuilder();
            csvStringBuilder.Append(GetSyncStatusString(syncStatus));
            csvStringBuilder.Append(luid);
            csvStringBuilder.Append(itemServiceReceiptId);
            csvStringBuilder.Append(orderId);
            csvStringBuilder.Append(order_LUID);
            csvStringBuilder.Append(serviceId);
            csvStringBuilder.Append(service_LUID);
            csvStringBuilder.Append(itemName);
            csvStringBuilder.Append(itemAdjustedFl);
            csvStringBuilder.Append(taxDue);
            csvStringBuilder.Append(totalDue);
            csvStringBuilder.Append(unitOfMeasureQtys);
            return csvStringBuilder.ToString();
        }


        /// <summary>
        /// Built with a collection initializer, which calls Add for each entry, so a repeated key
        /// would throw ArgumentException whenever the method runs. Keys 138 and 105 are the same
        /// ones OrderItemRecord uses for orderId and itemName. taxDue, totalDue, allowances and
        /// charges, four in all, pass through GetDecimal. Ids, text and the flag go in unchanged.
        /// </summary>
        public override Dictionary<string, Object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>
            {
                { "106", luid },  //LUID
                { "107", itemServiceReceiptId },
                { "138", orderId },
                { "133", order_LUID },
                { "215", serviceId },
                { "216", service_LUID },
                { "105", itemName },
                { "102", itemAdjustedFl },
                { "234", GetDecimal(taxDue) },
                { "238", GetDecimal(totalDue) },
                { "244", unitOfMeasureQtys },
                { "22", GetDecimal(allowances) },
                { "49", GetDecimal(charges) }
            };
        }
    }
}
