/*
 * Maps one service receipt line between an XML element named ServiceReceipt, a SQLite table named
 * ServiceReceiptRecord and two export forms. Each integer id is stored as an int column but
 * crosses XML through a string twin that calls the base helpers ToIntXmlStr and FromIntXmlStr.
 * Doubles, bytes and strings are stored and serialized directly. GetCsvHeader and GetCsvData
 * produce a header and a row that must match column for column. GetJsonDictionaryForReceipt builds
 * a map of a subset of the fields keyed by numeric strings, turning three text amounts into
 * decimals on the way.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// XmlType fixes the serialized element name at ServiceReceipt, so renaming the class does not
    /// change the XML produced or expected.
    /// </summary>
    [XmlType(TypeName = "ServiceReceipt")]
    public class ServiceReceiptRecord : EMobileRecord
    {
        /// <summary>
        /// GetTableName returns this string. It equals the class name, which is also the table name
        /// sqlite-net uses by default when a class has no Table attribute.
        /// </summary>
        public const string tableName = "ServiceReceiptRecord";

        /// <summary>
        /// XmlIgnore keeps the int out of XML while it stays a database column; the string twin
        /// below is its XML form. GetGuid returns this value.
        /// </summary>
        [XmlIgnore]
        public int serviceReceiptId { get; set; }
        /// <summary>
        /// SQLite.Ignore keeps the string twin out of the table, so each id is persisted only once.
        /// Its getter and setter route through the base helpers, so a value read from XML lands in
        /// serviceReceiptId.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("ServiceReceiptId")]
        public string serviceReceiptIdAsStr
        {
            get { return ToIntXmlStr(serviceReceiptId); }
            set { serviceReceiptId = FromIntXmlStr(value); }
        }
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
        /// Kept as a separate int next to serviceId, with its own XML element, CSV column and JSON
        /// key.
        /// </summary>
        [XmlIgnore]
        public int serviceId_LUID { get; set; }
        [SQLite.Ignore]
        [XmlElement("ServiceId_LUID")]
        public string serviceId_LUIDAsStr
        {
            get { return ToIntXmlStr(serviceId_LUID); }
            set { serviceId_LUID = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int orderItemId { get; set; }
        [SQLite.Ignore]
        [XmlElement("OrderItemId")]
        public string orderItemIdAsStr
        {
            get { return ToIntXmlStr(orderItemId); }
            set { orderItemId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int orderItemId_LUID { get; set; }
        [SQLite.Ignore]
        [XmlElement("OrderItemId_LUID")]
        public string orderItemId_LUIDAsStr
        {
            get { return ToIntXmlStr(orderItemId_LUID); }
            set { orderItemId_LUID = FromIntXmlStr(value); }
        }
        /// <summary>
        /// The doubles have no string twin. The same property is both the column and the
        /// XmlSerializer element, so it is not routed through ToIntXmlStr.
        /// </summary>
        [XmlElement("ExpectedServiceQuantity")]
        public double expectedServiceQuantity { get; set; }
        [XmlElement("AcceptedQuantity")]
        public double acceptedQuantity { get; set; }
        /// <summary>
        /// The byte flags are likewise stored and serialized directly. GetJsonDictionaryForReceipt
        /// leaves voidFl, pickedFl and loadedOnCartFl out.
        /// </summary>
        [XmlElement("VoidFl")]
        public byte voidFl { get; set; }
        [XmlElement("TaskExtData")]
        public string taskExtData { get; set; }
        [XmlIgnore]
        public int serviceLevelTypeId { get; set; }
        [SQLite.Ignore]
        [XmlElement("ServiceLevelTypeId")]
        public string serviceLevelTypeIdAsStr
        {
            get { return ToIntXmlStr(serviceLevelTypeId); }
            set { serviceLevelTypeId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int palletId { get; set; }
        [SQLite.Ignore]
        [XmlElement("PalletId")]
        public string palletIdAsStr
        {
            get { return ToIntXmlStr(palletId); }
            set { palletId = FromIntXmlStr(value); }
        }
        [XmlElement("PickedFl")]
        public byte pickedFl { get; set; }
        /// <summary>
        /// Kept as text in storage and in XML. It becomes a number only in
        /// GetJsonDictionaryForReceipt, through GetDecimal, as amountDue and actualMeasure also do.
        /// </summary>
        [XmlElement("ActualCatchWeight")]
        public string actualCatchWeight { get; set; }
        [XmlIgnore]
        public int partialCreditCount { get; set; }
        [SQLite.Ignore]
        [XmlElement("PartialCreditCount")]
        public string partialCreditCountAsStr
        {
            get { return ToIntXmlStr(partialCreditCount); }
            set { partialCreditCount = FromIntXmlStr(value); }
        }
        [XmlElement("AmountDue")]
        public string amountDue { get; set; }
        [XmlElement("LoadedOnCartFl")]
        public byte loadedOnCartFl { get; set; }
        [XmlIgnore]
        public int partialCreditReasonId { get; set; }
        [SQLite.Ignore]
        [XmlElement("PartialCreditReasonId")]
        public string partialCreditReasonIdAsStr
        {
            get { return ToIntXmlStr(partialCreditReasonId); }
            set { partialCreditReasonId = FromIntXmlStr(value); }
        }
        [XmlElement("PartialCreditReasonNote")]
        public string partialCreditReasonNote { get; set; }
        [XmlElement("LocationBarcode")]
        public string locationBarcode { get; set; }
        [XmlElement("Gs1Barcodes")]
        public string gs1Barcodes { get; set; }
        [XmlElement("ActualMeasure")]
        public string actualMeasure { get; set; }

        /* redundant properties above for abstraction */
        [XmlIgnore]
        public int guid { get { return serviceReceiptId; } set { serviceReceiptId = value; } }

        /// <summary>
        /// Returns the same value as the guid alias, so both ways of reading the primary id give
        /// one number.
        /// </summary>
        public override int GetGuid()
        {
            return serviceReceiptId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// CSV columns are matched by position. This header has 23 names, starting with SyncStatus
        /// and Luid, and GetCsvData appends 23 values in the same order. Adding a field therefore
        /// means inserting it at the same index in both methods.
        /// </summary>
        public override string GetCsvHeader()
        {
            return "SyncStatus,Luid,ServiceReceiptId,ServiceId,ServiceId_LUID,OrderItemId,OrderItemId_LUID,ExpectedServiceQuantity,AcceptedQuantity,VoidFl,TaskExtData,ServiceLevelTypeId,PalletId,PickedFl,ActualCatchWeight,PartialCreditCount,AmountDue,LoadedOnCartFl,PartialCreditReasonId,PartialCreditReasonNote,LocationBarcodeNumber,GS1Barcodes,ActualMeasure,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            // The first two values come from the base record's syncStatus, rendered by
            // GetSyncStatusString, and from luid. This matches the SyncStatus,Luid start that each
            // header in these files shares.
            sb.Append(GetSyncStatusString(syncStatus));
            sb.Append(luid);
            sb.Append(serviceReceiptId);
            sb.Append(serviceId);
            sb.Append(serviceId_LUID);
            sb.Append(orderItemId);
            sb.Append(orderItemId_LUID);
            sb.Append(expectedServiceQuantity);
            sb.Append(acceptedQuantity);
            sb.Append(voidFl);
            sb.Append(taskExtData);
            sb.Append(serviceLevelTypeId);
            sb.Append(palletId);
            sb.Append(pickedFl);
            sb.Append(actualCatchWeight);
            sb.Append(partialCreditCount);
            sb.Append(amountDue);
            sb.Append(loadedOnCartFl);
            sb.Append(partialCreditReasonId);
            sb.Append(partialCreditReasonNote);
            // This fills the column the header names LocationBarcodeNumber; position alone ties
            // the two together.
            sb.Append(locationBarcode);
            sb.Append(gs1Barcodes);
            sb.Append(actualMeasure);
            return sb.ToString();
        }

        /// <summary>
        /// Id fields go in as raw ints, not as their XML string twins, and the three text amounts
        /// go through GetDecimal. Because a collection initializer calls Add, a repeated key would
        /// throw ArgumentException on every call. The 15 keys here are distinct.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>
            {
                {"223", luid},
                {"222", serviceReceiptId},
                {"215", serviceId},
                {"216", serviceId_LUID},
                {"140", orderItemId},
                {"141", orderItemId_LUID},
                {"92", expectedServiceQuantity},
                {"2", acceptedQuantity},
                {"232", taskExtData},
                {"218", serviceLevelTypeId},
                {"4", GetDecimal(actualCatchWeight)},
                {"159", partialCreditCount},
                {"29", GetDecimal(amountDue)},
                {"161", partialCreditReasonNote},
                {"262", GetDecimal(actualMeasure)}
            };
        }
    }
}
