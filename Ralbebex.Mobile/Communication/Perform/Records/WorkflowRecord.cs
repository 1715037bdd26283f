/*
 * Holds one workflow definition that ties a workflow type and a purpose to a workflow id. The
 * three ids are ints stored in SQLite, each reached from XML through a string twin that converts
 * with ToIntXmlStr and FromIntXmlStr. workflowId doubles as the record key through guid and
 * GetGuid. CSV output is five columns: the two base columns, then the three ids in declaration
 * order.
 */
using System.Linq;
using System.Xml.Serialization;
using SQLite;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// Workflow definition, received in the admin download.
    /// </summary>
    [XmlType(TypeName = "Workflow")]
    public class WorkflowRecord : EMobileRecord
    {
        public const string tableName = "WorkflowRecord";

        [XmlIgnore]
        public int workflowId { get; set; }
        /// <summary>
        /// Ignore keeps the string twin out of the table, so the int above is the only stored copy.
        /// </summary>
        [Ignore]
        [XmlElement("WorkflowId")]
        public string workflowIdAsStr
        {
            get { return ToIntXmlStr(workflowId); }
            set { workflowId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int workflowTypeId { get; set; }
        [Ignore]
        [XmlElement("WorkflowTypeId")]
        public string workflowTypeIdAsStr
        {
            get { return ToIntXmlStr(workflowTypeId); }
            set { workflowTypeId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int purposeId { get; set; }
        [Ignore]
        [XmlElement("PurposeId")]
        public string purposeIdAsStr
        {
            get { return ToIntXmlStr(purposeId); }
            set { purposeId = FromIntXmlStr(value); }
        }

        /// <summary>
        /// Alias for workflowId; GetGuid returns the same value.
        /// </summary>
        [XmlIgnore]
        public int guid { get { return workflowId; } set { workflowId = value; } }

        public override int GetGuid()
        {
            return workflowId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// The order here must match GetCsvData one for one.
        /// </summary>
        public override string GetCsvHeader()
        {
            // The first two names belong to the syncStatus and luid values appended first in
            // GetCsvData; a new id column goes after PurposeId here and after purposeId there.
            string header = "SyncStatus,Luid,";
            header += "WorkflowId,";
            header += "WorkflowTypeId,";
            header += "PurposeId,";

            return header;
        }

        public override string GetCsvData()
        {
            var csv = new Sync.CsvStringBuilder();

            // The base columns come first, so every row lines up with the five header names.
            csv.Append(GetSyncStatusString(syncStatus));
            csv.Append(luid);
            csv.Append(workflowId);
            csv.Append(workflowTypeId);
            csv.Append(purposeId);
            return csv.ToString();
        }
    }
}
