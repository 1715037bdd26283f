/*
 * Holds a single status entry for an order: the order id, the time it took effect, the schedule
 * entry, the service, the status type and the user id. The record is kept in SQLite, read and
 * written as XML under the element name OrderStatus, and exported as a CSV row. Each Int32 id and
 * the DateTime sit in stored properties hidden from XML. String wrappers hidden from SQLite carry
 * those values through the base-class conversion helpers.
 */
using System;
using SQLite;
using System.Diagnostics.CodeAnalysis;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Net.Http;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "OrderStatus")]
    public class OrderStatusRecord : EMobileRecord
    {
        public const string tableName = "OrderStatusRecord";

        #region orderStatusId
        /// <summary>
        /// Unique guid for OrderStatus
        /// </summary>
        [XmlIgnore]
        public Int32 orderStatusId { get; set; }

        [Ignore]
        [XmlElement("OrderStatusId")]
        public String orderStatusIdAsStr { get => this.ToIntXmlStr(orderStatusId); set => this.orderStatusId = this.FromIntXmlStr(value); }
        #endregion orderStatusId

        #region orderId
        /// <summary>
        /// Unique guid for Order
        /// </summary>
        [XmlIgnore]
        public Int32 orderId { get; set; }

        /// <summary>
        /// The orderId wrapper follows the same rule as every id here: ToIntXmlStr on the way out,
        /// FromIntXmlStr on the way in, with the Int32 as the only backing value.
        /// </summary>
        [Ignore]
        [XmlElement("OrderId")]
        public String orderIdAsStr { get => this.ToIntXmlStr(orderId); set => this.orderId = this.FromIntXmlStr(value); }
        #endregion orderId

        #region effectiveDateTime
        /// <summary>
        /// Time and date when the status was set
        /// </summary>
        [XmlIgnore]
        public DateTime effectiveDateTime { get; set; }

        /// <summary>
        /// The getter renders effectiveDateTime with ToUtcStr, and the setter parses incoming text
        /// with ToLocalTime. Writing and reading the time therefore use different helpers, and a
        /// round trip keeps its value only if those two agree.
        /// </summary>
        [Ignore]
        [XmlElement("EffectiveDateTime")]
        public String effectiveDateTimeUtc { get => this.ToUtcStr(effectiveDateTime); set => this.effectiveDateTime = this.ToLocalTime(value); }
        #endregion effectiveDateTime

        #region scheduleEntryId
        /// <summary>
        /// Unique guid for ScheduleEntry
        /// </summary>
        [XmlIgnore]
        public Int32 scheduleEntryId { get; set; }

        [Ignore]
        [XmlElement("ScheduleEntryId")]
        public String scheduleEntryIdAsStr { get => this.ToIntXmlStr(scheduleEntryId); set => this.scheduleEntryId = this.FromIntXmlStr(value); }
        #endregion scheduleEntryId

        #region serviceId
        /// <summary>
        /// guid for the service status applies to
        /// </summary>
        [XmlIgnore]
        public Int32 serviceId { get; set; }

        [Ignore]
        [XmlElement("ServiceId")]
        public String serviceIdAsStr { get => this.ToIntXmlStr(serviceId); set => this.serviceId = this.FromIntXmlStr(value); }
        #endregion serviceId

        #region statusTypeId
        /// <summary>
        /// Unique guid for StatusType
        /// </summary>
        [XmlIgnore]
        public Int32 statusTypeId { get; set; }

        [Ignore]
        [XmlElement("StatusTypeId")]
        public String statusTypeIdAsStr { get => this.ToIntXmlStr(statusTypeId); set => this.statusTypeId = this.FromIntXmlStr(value); }
        #endregion statusTypeId

        #region userId
        /// <summary>
        /// Unique guid for User
        /// </summary>
        [XmlIgnore]
        public Int32 userId { get; set; }

        [Ignore]
        [XmlElement("UserId")]
        public String userIdAsStr { get => this.ToIntXmlStr(userId); set => this.userId = this.FromIntXmlStr(value); }
        #endregion userId

        #region guid implement EMobileRecord
        /// <summary>
        /// Alias for orderStatusId; writes through guid change that id. XmlIgnore keeps it out of
        /// XML, where the id already appears as OrderStatusId.
        /// </summary>
        [XmlIgnore]
        public Int32 guid { get => this.orderStatusId; set => this.orderStatusId = value; }

        public override int GetGuid() => this.orderStatusId;

        public override string GetTableName() => tableName;
        #endregion guid implement EMobileRecord

        #region GetCSVHeader and GetCSVData
        public override string GetCsvHeader()
        {
            // Nine columns, trailing comma included in the text. Their order must track the nine
            // Append calls in GetCsvData, or values land under the wrong headers.
            string result = "SyncStatus,Luid,OrderStatusId,OrderId,EffectiveDateTime,ScheduleEntryId,ServiceId,StatusTypeId,UserId,";
            return result;
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(this.GetSyncStatusString(syncStatus));
            sb.Append(this.luid);
            sb.Append(this.orderStatusId);
            sb.Append(this.orderId);
            // The CSV column receives the DateTime itself, not the UTC string that XML uses, so
            // its text is whatever CsvStringBuilder makes of a DateTime.
            sb.Append(this.effectiveDateTime);
            sb.Append(this.scheduleEntryId);
            sb.Append(this.serviceId);
            sb.Append(this.statusTypeId);
            sb.Append(this.userId);

            return sb.ToString();
        }
        #endregion GetCSVHeader and GetCSVData
    }
}
