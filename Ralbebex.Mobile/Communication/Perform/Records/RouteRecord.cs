using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    /// <summary>
    /// This class represents the record for the Perform RouteRecord database table.
    /// All variables for holding data correspond with columns in the Route table.
    /// Refer to the Perform Server database documentation for a full description of
    ///   each of the columns.
    /// Note that there are both 'normal' variables and 'AsStr' versions of each variable
    ///   that handle properly converting to and from string data. The AsStr versions are used
    ///   in the XML serialization and deserialization of data records.
    /// </summary>
    [XmlType(TypeName = "Route")]
	public class RouteRecord : EMobileRecord
    {
        /// <summary>
        /// Name of database table that represents this record.
        /// </summary>
        public const string tableName = "RouteRecord";

        /// <summary>
        /// Column data
        /// </summary>

        [XmlIgnore]
        public int routeId { get; set; }
        /// <summary>
        /// SQLite-net stores the int routeId; this string form is only for XML.
        /// </summary>
        [IgnoreAttribute]
        [XmlElement("RouteId")]
        public string routeIdAsStr
        {
            get { return ToIntXmlStr(this.routeId); }
            // Route id text from XML is converted by FromIntXmlStr.
            set { this.routeId = FromIntXmlStr(value); }
        }
        [XmlIgnore]
        public int centerId { get; set; }
        [IgnoreAttribute]
        [XmlElement("CenterId")]
        public string centerIdAsStr
        {
            get { return ToIntXmlStr(this.centerId); }
            // The center id is stored as an int and exchanged as a string.
            set { this.centerId = FromIntXmlStr(value); }
        }
        /// <summary>
        /// Route number is a string, so any leading zeros or letters from the server are kept
        /// as-is.
        /// </summary>
        [XmlElement("RouteNumber")]
        public string routeNumber { get; set; }
        [XmlElement("Description")]
        public string description { get; set; }
        [XmlElement("TransferCenterNumber")]
        public string transferCenterNumber { get; set; }

        /* used to map to 'DbRecord' type variable */
        [XmlIgnore]
        public int guid
        {
            // guid is an alias for routeId.
            get { return this.routeId; }
            set { this.routeId = value; }
        }

        /// <summary>
        /// Overridden function for getting the record's unique id.
        /// </summary>
        /// <returns>Unique id of the record</returns>
        public override int GetGuid()
        {
            // Identity is the server's route id.
            return this.routeId;
        }

        /// <summary>
        /// Overridden function for getting the database table name.
        /// </summary>
        /// <returns>Name of database table</returns>
        public override string GetTableName()
        {
            return tableName;
        }

        /// <summary>
        /// Overridden function for getting the CSV header line.
        /// </summary>
        /// <returns>csv header line including trailing comma</returns>
        public override string GetCsvHeader()
        {
            // Seven header fields, in the same order as the seven Append calls below.
            return "SyncStatus,Luid,RouteId,CenterId,RouteNumber,Description,TransferCenterNumber,";
        }

        /// <summary>
        /// Overridden function for getting a CSV line of data for this record.
        /// </summary>
        /// <returns>csv data line including trailing comma</returns>
        public override string GetCsvData()
        {
            // Columns follow sync status and luid in declaration order.
            CsvStringBuilder csv = new CsvStringBuilder();
            csv.Append(GetSyncStatusString(this.syncStatus));
            csv.Append(this.luid);
            csv.Append(this.routeId);
            csv.Append(this.centerId);
            csv.Append(this.routeNumber);
            csv.Append(this.description);
            csv.Append(this.transferCenterNumber);
            return csv.ToString();
        }

        /// <summary>
        /// Builds the route portion of receipt data, keyed by numeric strings.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // transferCenterNumber is not included in the receipt data.
            Dictionary<string, object> jsonDict = new Dictionary<string, object>();
            // Dictionary.Add throws ArgumentException on a repeated key, so every key here must be
            // unique.
            jsonDict.Add("199", this.routeId);
            jsonDict.Add("46", this.centerId);
            jsonDict.Add("200", this.routeNumber);
            jsonDict.Add("77", this.description);
            return jsonDict;
        }
    }
}
