/*
 * Maps one expected workflow item between XML, SQLite and CSV; the item is a number, a form tag
 * and an expected quantity for an order and order item. The ids and the quantity are ints stored
 * in SQLite and carried in XML by [Ignore]d string mirrors. workflowItemNumber and
 * mobileFormTagName are plain strings used unchanged by both. GetGuid and guid expose
 * workflowItemExpectedId.
 */
using System.Linq;
using System.Xml.Serialization;
using SQLite;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "WorkflowItemExpected")]
    public class WorkflowItemExpectedRecord : EMobileRecord
    {
        public const string tableName = "WorkflowItemExpectedRecord";

        [XmlIgnore]
        public int workflowItemExpectedId { get; set; }
        [Ignore]
        [XmlElement("WorkflowItemExpectedId")]
        public string workflowItemExpectedIdAsStr
        {
            get { return ToIntXmlStr(workflowItemExpectedId); }
            set { workflowItemExpectedId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int orderId { get; set; }
        [Ignore]
        [XmlElement("OrderId")]
        public string orderIdAsStr
        {
            get { return ToIntXmlStr(orderId); }
            set { orderId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int orderItemId { get; set; }
        [Ignore]
        [XmlElement("OrderItemId")]
        public string orderItemIdAsStr
        {
            get { return ToIntXmlStr(orderItemId); }
            set { orderItemId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Kept alongside orderItemId as its own column and XML element, and this class never
        /// relates the two.
        /// </summary>
        [XmlIgnore]
        public int orderItem_LUID { get; set; }
        [Ignore]
        [XmlElement("OrderItem_LUID")]
        public string orderItem_LUIDAsStr
        {
            get { return ToIntXmlStr(orderItem_LUID); }
            set { orderItem_LUID = FromIntXmlStr(value); }
        }
        /// <summary>
        /// There is no string mirror, so the value goes to XML and SQLite as is. A null is stored
        /// as NULL, and XmlSerializer omits its element by default.
        /// </summary>
        [XmlElement("WorkflowItemNumber")]
        public string workflowItemNumber { get; set; }
        [XmlElement("MobileFormTagName")]
        public string mobileFormTagName { get; set; }
        [XmlIgnore]
        public int expectedQuantity { get; set; }
        [Ignore]
        [XmlElement("ExpectedQuantity")]
        public string expectedQuantityAsStr
        {
            get { return ToIntXmlStr(expectedQuantity); }
            set { expectedQuantity = FromIntXmlStr(value); }
        }

        /// <summary>
        /// It has no [Ignore], so SQLite maps it as a column of its own that holds the same value
        /// as workflowItemExpectedId.
        /// </summary>
        [XmlIgnore]
        public int guid { get { return workflowItemExpectedId; } set { workflowItemExpectedId = value; } }

        public override int GetGuid()
        {
            return workflowItemExpectedId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// The column names here repeat the XML element names, and their order must match the
        /// Append calls in GetCsvData.
        /// </summary>
        public override string GetCsvHeader()
        {
            string header = "SyncStatus,Luid,";
            header += "WorkflowItemExpectedId,";
            header += "OrderId,";
            header += "OrderItemId,";
            header += "OrderItem_LUID,";
            header += "WorkflowItemNumber,";
            header += "MobileFormTagName,";
            header += "ExpectedQuantity,";

            return header;
        }

        /// <summary>
        /// Appends the int fields rather than their string mirrors, so CSV numbers come from
        /// CsvStringBuilder's own handling rather than from ToIntXmlStr.
        /// </summary>
        public override string GetCsvData()
        {
            var csv = new Sync.CsvStringBuilder();

            csv.Append(GetSyncStatusString(syncStatus));
            csv.Append(luid);
            csv.Append(workflowItemExpectedId);
            csv.Append(orderId);
            csv.Append(orderItemId);
            csv.Append(orderItem_LUID);
            csv.Append(workflowItemNumber);
            csv.Append(mobileFormTagName);
            csv.Append(expectedQuantity);
            return csv.ToString();
        }
    }
}
