/*
 * Describes one order line as a local row, an OrderItem XML element, a CSV line and a receipt
 * dictionary keyed by numeric strings. Int ids and status values are stored once and cross XML as
 * strings through ToIntXmlStr/FromIntXmlStr. transferDateTime crosses through
 * ToUtcStr/ToLocalTime. Quantities are Double, and the remaining text and flag fields bind to XML
 * directly. The six properties after guid are never read from XML or written to CSV and appear
 * only in GetJsonDictionaryForReceipt. The CSV header and data carry thirty-nine columns in the
 * same order, while the dictionary carries a different, smaller selection.
 */
using System;
using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "OrderItem")]
    public class OrderItemRecord : EMobileRecord
    {
        public const string tableName = "OrderItemRecord";

        /// <summary>
        /// orderItemId is the record's identity: GetGuid and the guid alias both return it, and its
        /// XML twin writes into it on parse.
        /// </summary>
        [XmlIgnore]
        public int orderItemId { get; set; }

        [SQLite.Ignore]
        [XmlElement("OrderItemId")]
        public String orderItemIdAsStr
        {
            get { return ToIntXmlStr(orderItemId); }
            set { orderItemId = FromIntXmlStr(value); }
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


        [XmlElement("LineNumber")]
        public String lineNumber { get; set; }

        [XmlElement("Description")]
        public String description { get; set; }

        /// <summary>
        /// Quantities are Double and bound straight to XML, so XmlSerializer parses them itself.
        /// Unlike the int fields, they skip the string twins and the conversion helpers.
        /// </summary>
        [XmlElement("OrderedQuantity")]
        public Double orderedQuantity { get; set; }

        /// <summary>
        /// The element name is FulFilledQuantity, with a capital F in the middle. XmlSerializer
        /// matches names case-sensitively, so incoming XML must use this spelling for the value to
        /// be set.
        /// </summary>
        [XmlElement("FulFilledQuantity")]
        public Double fulfilledQuantity { get; set; }

        [XmlElement("ServiceQuantity")]
        public Double serviceQuantity { get; set; }

        [XmlElement("Note")]
        public String note { get; set; }

        /// <summary>
        /// Stored as currentOrderItemStatusId. The CSV header labels this column
        /// CurrentStatusTypeId, and the receipt dictionary puts it under key 70.
        /// </summary>
        [XmlIgnore]
        public int currentOrderItemStatusId { get; set; }

        [SQLite.Ignore]
        [XmlElement("CurrentOrderItemStatusId")]
        public String currentOrderItemStatusIdAsStr
        {
            get { return ToIntXmlStr(currentOrderItemStatusId); }
            set { currentOrderItemStatusId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int itemId { get; set; }

        [SQLite.Ignore]
        [XmlElement("ItemId")]
        public String itemIdAsStr
        {
            get { return ToIntXmlStr(itemId); }
            set { itemId = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int purposeId { get; set; }

        [SQLite.Ignore]
        [XmlElement("PurposeId")]
        public String purposeIdAsStr
        {
            get { return ToIntXmlStr(purposeId); }
            set { purposeId = FromIntXmlStr(value); }
        }


        [XmlElement("Purpose")]
        public String purpose { get; set; }

        [XmlElement("ItemName")]
        public String itemName { get; set; }

        [XmlElement("ItemDescription")]
        public String itemDescription { get; set; }

        [XmlElement("UnitOfMeasure")]
        public String unitOfMeasure { get; set; }

        [XmlElement("OrderNumber")]
        public String orderNumber { get; set; }

        [XmlElement("BarcodeNumber")]
        public String barcodeNumber { get; set; }

        [XmlElement("OrderItemProperties")]
        public String orderItemProperties { get; set; }

        [XmlIgnore]
        public int transferStatus { get; set; }

        [SQLite.Ignore]
        [XmlElement("TransferStatus")]
        public String transferStatusAsStr
        {
            get { return ToIntXmlStr(transferStatus); }
            set { transferStatus = FromIntXmlStr(value); }
        }


        /// <summary>
        /// Stored locally as a DateTime. The XML twin renders it with ToUtcStr and parses it back
        /// with ToLocalTime. It is written to CSV but has no entry in the receipt dictionary.
        /// </summary>
        [XmlIgnore]
        public DateTime transferDateTime { get; set; }

        [SQLite.Ignore]
        [XmlElement("TransferDateTime")]
        public String transferDateTimeUtc
        {
            get { return ToUtcStr(transferDateTime); }
            set { transferDateTime = ToLocalTime(value); }
        }


        /// <summary>
        /// The money, tax and measure values from here on are kept as strings. Only some of them
        /// are converted to decimals, and only inside GetJsonDictionaryForReceipt.
        /// </summary>
        [XmlElement("ExpectedPayment")]
        public String expectedPayment { get; set; }

        [XmlElement("ExpectedPaymentCode")]
        public String expectedPaymentCode { get; set; }

        [XmlElement("TaxRate")]
        public String taxRate { get; set; }

        [XmlElement("PackageQuantity")]
        public String packageQuantity { get; set; }

        [XmlElement("PackageItemDescription")]
        public String packageItemDescription { get; set; }

        /// <summary>
        /// catchWeight is converted with GetDecimalOrNull for the receipt. maxCatchWeight and
        /// minCatchWeight reach the CSV only.
        /// </summary>
        [XmlElement("CatchWeight")]
        public String catchWeight { get; set; }

        [XmlElement("MaxCatchWeight")]
        public String maxCatchWeight { get; set; }

        [XmlElement("MinCatchWeight")]
        public String minCatchWeight { get; set; }

        [XmlElement("ReturnAuthNumber")]
        public String returnAuthNumber { get; set; }

        [XmlElement("TaxCode")]
        public String taxCode { get; set; }

        [XmlIgnore]
        public int addedReasonId { get; set; }

        [SQLite.Ignore]
        [XmlElement("AddedReasonId")]
        public String addedReasonIdAsStr
        {
            get { return ToIntXmlStr(addedReasonId); }
            set { addedReasonId = FromIntXmlStr(value); }
        }


        /// <summary>
        /// The XML element is Gs1Number, while the CSV heading reads GS1Number. The two labels are
        /// set separately and do not affect each other.
        /// </summary>
        [XmlElement("Gs1Number")]
        public String gs1Number { get; set; }

        [XmlElement("ExpectedMeasure")]
        public String expectedMeasure { get; set; }

        [XmlElement("MeasureLabel")]
        public String measureLabel { get; set; }

        [XmlElement("MaxMeasure")]
        public String maxMeasure { get; set; }

        [XmlElement("MinMeasure")]
        public String minMeasure { get; set; }

        /// <summary>
        /// Byte flag bound directly to XML. It goes to CSV but has no key in the receipt
        /// dictionary.
        /// </summary>
        [XmlElement("ManualPromptOnMeasureFl")]
        public Byte manualPromptOnMeasureFl { get; set; }



        /// <summary>
        /// Alias of orderItemId rather than its own storage: a write through guid changes the id
        /// that GetGuid and the CSV row report.
        /// </summary>
        [XmlIgnore]
        public int guid 
        { 
            get { return orderItemId; }
            set { orderItemId = value; }
        }

        /// <summary>
        /// This and the next five properties are XmlIgnore and absent from both CSV methods. They
        /// are read only when the receipt dictionary is built, so the XML feed never fills them.
        /// </summary>
        [XmlIgnore]
        public Double acceptedQuantity { get; set; }

        [XmlIgnore]
        public String taskExtData { get; set; }

        [XmlIgnore]
        public int palletId { get; set; }

        [XmlIgnore]
        public int miscFlags { get; set; }

        [XmlIgnore]
        public int contactId { get; set; }

        [XmlIgnore]
        public int scheduleEntry_LUID { get; set; }

        public override int GetGuid()
        {
            return orderItemId;
        }
        public override String GetTableName()
        {
            return tableName;
        }
        /// <summary>
        /// Thirty-nine headings in the order GetCsvData appends values. A new field must be added
        /// at the same index in both methods, or every later column shifts.
        /// </summary>
        public override String GetCsvHeader()
        {
            return "SyncStatus,"+
                    "Luid,"+
                    "OrderItemId,"+
                    "OrderId,"+
                    "LineNumber,"+
                    "Description,"+
                    "OrderedQuantity,"+
                    "FulfilledQuantity,"+
                    "ServiceQuantity,"+
                    "Note,"+
                    "CurrentStatusTypeId,"+
                    "ItemId,"+
                    "PurposeId,"+
                    "Purpose,"+
                    "ItemName,"+
                    "ItemDescription,"+
                    "UnitOfMeasure,"+
                    "OrderNumber,"+
                    "BarcodeNumber,"+
                    "OrderItemProperties,"+
                    "TransferStatus,"+
                    "TransferDateTime,"+
                    "ExpectedPayment,"+
                    "ExpectedPaymentCode,"+
                    "TaxRate,"+
                    "PackageQuantity,"+
                    "PackageItemDescription,"+
                    "CatchWeight,"+
                    "MaxCatchWeight,"+
                    "MinCatchWeight,"+
                    "ReturnAuthNumber,"+
                    "TaxCode,"+
                    "AddedReasonId,"+
                    "GS1Number,"+
                    "ExpectedMeasure,"+
                    "MeasureLabel,"+
                    "MaxMeasure,"+
                    "MinMeasure,"+
                    "ManualPromptOnMeasureFl,";
        }
        /// <summary>
        /// Appends the raw stored values, including the Doubles, the DateTime and the money strings
        /// unconverted. Only the sync status is turned into text, via GetSyncStatusString.
        /// </summary>
        public override String GetCsvData()
        {
            CsvStringBuilder csvStringBuilder = new CsvStringBuilder();
            csvStringBuilder.Append(GetSyncStatusString(syncStatus));
            csvStringBuilder.Append(luid);
            csvStringBuilder.Append(orderItemId);
            csvStringBuilder.Append(orderId);
            csvStringBuilder.Append(lineNumber);
            csvStringBuilder.Append(description);
            csvStringBuilder.Append(orderedQuantity);
            csvStringBuilder.Append(fulfilledQuantity);
            csvStringBuilder.Append(serviceQuantity);
            csvStringBuilder.Append(note);
            csvStringBuilder.Append(currentOrderItemStatusId);
            csvStringBuilder.Append(itemId);
            csvStringBuilder.Append(purposeId);
            csvStringBuilder.Append(purpose);
            csvStringBuilder.Append(itemName);
            csvStringBuilder.Append(itemDescription);
            csvStringBuilder.Append(unitOfMeasure);
            csvStringBuilder.Append(orderNumber);
            csvStringBuilder.Append(barcodeNumber);
            csvStringBuilder.Append(orderItemProperties);
            csvStringBuilder.Append(transferStatus);
            csvStringBuilder.Append(transferDateTime);
            csvStringBuilder.Append(expectedPayment);
            csvStringBuilder.Append(expectedPaymentCode);
            csvStringBuilder.Append(taxRate);
            csvStringBuilder.Append(packageQuantity);
            csvStringBuilder.Append(packageItemDescription);
            csvStringBuilder.Append(catchWeight);
            csvStringBuilder.Append(maxCatchWeight);
            csvStringBuilder.Append(minCatchWeight);
            csvStringBuilder.Append(returnAuthNumber);
            csvStringBuilder.Append(taxCode);
            csvStringBuilder.Append(addedReasonId);
            csvStringBuilder.Append(gs1Number);
            csvStringBuilder.Append(expectedMeasure);
            csvStringBuilder.Append(measureLabel);
            csvStringBuilder.Append(maxMeasure);
            csvStringBuilder.Append(minMeasure);
            csvStringBuilder.Append(manualPromptOnMeasureFl);
            return csvStringBuilder.ToString();
        }


        /// <summary>
        /// Builds the receipt payload as thirty-three entries through a collection initializer. Add
        /// runs for each entry, so a duplicate key throws ArgumentException when the method is
        /// called. Keys 138 and 105 are shared with ItemServiceReceiptRecord for orderId and
        /// itemName. Several fields are left out: transfer status and time, expectedPaymentCode,
        /// the catch-weight bounds, taxCode, gs1Number, the measure label and bounds, and the
        /// manual-prompt flag.
        /// </summary>
        public override Dictionary<string, Object> GetJsonDictionaryForReceipt()
        {
			// expectedPayment and packageQuantity go through GetDecimal, and catchWeight and
			// expectedMeasure go through GetDecimalOrNull. taxRate stays a string, and the
			// quantities, including acceptedQuantity, go in as Doubles.
			return new Dictionary<string, object>
            {
				{ "141", luid },  //LUID
				{ "140", orderItemId },
				{ "138", orderId },
				{ "114", lineNumber },
				{ "77", description },
				{ "137", orderedQuantity },
				{ "98", fulfilledQuantity },
				{ "219", serviceQuantity },
				{ "127", note },
				{ "70", currentOrderItemStatusId },
				{ "104", itemId },
				{ "184", purposeId },
				{ "180", purpose },
				{ "105", itemName },
				{ "103", itemDescription },
				{ "243", unitOfMeasure },
				{ "143", orderNumber },
				{ "35", barcodeNumber },
				{ "142", orderItemProperties },
				{ "89", GetDecimal(expectedPayment) },
				{ "235", taxRate },
				{ "151", GetDecimal(packageQuantity) },
				{ "150", packageItemDescription },
				{ "42", GetDecimalOrNull(catchWeight) },
				{ "195", returnAuthNumber },
				{ "9", addedReasonId },
				{ "261", GetDecimalOrNull(expectedMeasure) },

				{ "2", acceptedQuantity },

				{ "232", taskExtData },
				{ "153", palletId },
				{ "124", miscFlags },
				{ "58", contactId },
				{ "206", scheduleEntry_LUID }
            };
        }
    }
}
