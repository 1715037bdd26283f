/*
 * Maps one actual workflow item result between XML, SQLite and CSV; the result is a quantity and a
 * service time tied to an expected item and a service receipt. Ints and the DateTime are SQLite
 * columns hidden from XML. String mirrors marked [Ignore] carry them as XML elements through the
 * inherited conversion helpers. The guid property and GetGuid both expose workflowItemActualId.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using SQLite;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "WorkflowItemActual")]
    public class WorkflowItemActualRecord : EMobileRecord
    {
        public const string tableName = "WorkflowItemActualRecord";

        [XmlIgnore]
        public int workflowItemActualId { get; set; }
        [Ignore]
        [XmlElement("WorkflowItemActualId")]
        public string workflowItemActualIdAsStr
        {
            get { return ToIntXmlStr(workflowItemActualId); }
            set { workflowItemActualId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int workflowItemExpectedId { get; set; }
        [Ignore]
        [XmlElement("WorkflowItemExpectedId")]
        public string workflowItemExpectedIdAsStr
        {
            get { return ToIntXmlStr(workflowItemExpectedId); }
            set { workflowItemExpectedId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Stored beside workflowItemExpectedId as a separate column and element, and neither is
        /// derived from the other here.
        /// </summary>
        [XmlIgnore]
        public int workflowItemExpected_LUID { get; set; }
        [Ignore]
        [XmlElement("WorkflowItemExpected_LUID")]
        public string workflowItemExpected_LUIDAsStr
        {
            get { return ToIntXmlStr(workflowItemExpected_LUID); }
            set { workflowItemExpected_LUID = FromIntXmlStr(value); }
        }
        /// <summary>
        /// The service receipt is referenced only through this _LUID value, with no matching plain
        /// id field.
        /// </summary>
        [XmlIgnore]
        public int serviceReceipt_LUID { get; set; }
        [Ignore]
        [XmlElement("ServiceReceipt_LUID")]
        public string serviceReceipt_LUIDAsStr
        {
            get { return ToIntXmlStr(serviceReceipt_LUID); }
            set { serviceReceipt_LUID = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int actualQuantity { get; set; }
        [Ignore]
        [XmlElement("ActualQuantity")]
        public string actualQuantityAsStr
        {
            get { return ToIntXmlStr(actualQuantity); }
            set { actualQuantity = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public DateTime serviceDateTime { get; set; }
        /// <summary>
        /// On write, serviceDateTime goes through ToUtcStr. On read, the XML text goes through
        /// ToLocalTime before it is stored.
        /// </summary>
        [Ignore]
        [XmlElement("ServiceDateTime")]
        public string serviceDateTimeUtc
        {
            get { return ToUtcStr(serviceDateTime); }
            set { serviceDateTime = ToLocalTime(value); }
        }

        /// <summary>
        /// An alias of workflowItemActualId that is hidden from XML, so XML carries the id only
        /// once through workflowItemActualIdAsStr.
        /// </summary>
        [XmlIgnore]
        public int guid { get { return workflowItemActualId; } set { workflowItemActualId = value; } }

        public override int GetGuid()
        {
            return workflowItemActualId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            string header = "SyncStatus,Luid,";
            header += "WorkflowItemActualId,";
            header += "WorkflowItemExpectedId,";
            header += "WorkflowItemExpected_LUID,";
            header += "ServiceReceipt_LUID,";
            header += "ActualQuantity,";
            header += "ServiceDateTime,";

            return header;
        }

        /// <summary>
        /// Appends the DateTime field directly rather than serviceDateTimeUtc, and follows the
        /// exact column order of GetCsvHeader. A new field must be added to both methods at the
        /// same position.
        /// </summary>
        public override string GetCsvData()
        {
            var csv = new Sync.CsvStringBuilder();

            csv.Append(GetSyncStatusString(syncStatus));
            csv.Append(luid);
            csv.Append(workflowItemActualId);
            csv.Append(workflowItemExpectedId);
            csv.Append(workflowItemExpected_LUID);
            csv.Append(serviceReceipt_LUID);
            csv.Append(actualQuantity);
            csv.Append(serviceDateTime);
            return csv.ToString();
        }
    }
}
