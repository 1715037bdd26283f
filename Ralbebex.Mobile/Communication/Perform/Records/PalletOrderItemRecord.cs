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
    /// <summary>
    /// Amount of one order item loaded onto one pallet, linking PalletRecord to an order item.
    /// </summary>
    [XmlType(TypeName = "PalletOrderItem")]
    public class PalletOrderItemRecord : EMobileRecord
    {
        public const string tableName = "PalletOrderItemRecord";

        #region palletOrderItemId
        /// <summary>
        /// Unique guid for PalletOrderItem
        /// </summary>
        [XmlIgnore]
        public Int32 palletOrderItemId { get; set; }

        [Ignore]
        [XmlElement("PalletOrderItemId")]
        public String palletOrderItemIdAsStr { get => this.ToIntXmlStr(palletOrderItemId); set => this.palletOrderItemId = this.FromIntXmlStr(value); }
        #endregion palletOrderItemId

        #region palletId
        /// <summary>
        /// Unique guid for Pallet
        /// </summary>
        [XmlIgnore]
        public Int32 palletId { get; set; }

        [Ignore]
        [XmlElement("PalletId")]
        public String palletIdAsStr { get => this.ToIntXmlStr(palletId); set => this.palletId = this.FromIntXmlStr(value); }
        #endregion palletId

        #region orderItemId
        /// <summary>
        /// Unique guid for OrderItem
        /// </summary>
        [XmlIgnore]
        public Int32 orderItemId { get; set; }

        [Ignore]
        [XmlElement("OrderItemId")]
        public String orderItemIdAsStr { get => this.ToIntXmlStr(orderItemId); set => this.orderItemId = this.FromIntXmlStr(value); }
        #endregion orderItemId

        #region quantity
        /// <summary>
        /// The quantity of items from the related orderItem loaded onto the related pallet (same unit of measure as order item, full case or #pounds for catch weight and weight based). for Catch weight and Weight Based items this is normally the number of pounds
        /// </summary>
        [XmlElement("Quantity")]
        public double quantity { get; set; }
        #endregion quantity

        #region guid implement EMobileRecord
        [XmlIgnore]
        public Int32 guid { get => this.palletOrderItemId; set => this.palletOrderItemId = value; }

        /// <summary>
        /// The server id used by sync for this row is palletOrderItemId, the same value as guid.
        /// </summary>
        public override int GetGuid() => this.palletOrderItemId;

        public override string GetTableName() => tableName;
        #endregion guid implement EMobileRecord

        #region GetCSVHeader and GetCSVData
        public override string GetCsvHeader()
        {
            // Quantity is a double, so pounds for catch weight or weight-based items export with a
            // fractional part.
            string result = "SyncStatus,Luid,PalletOrderItemId,PalletId,OrderItemId,Quantity,";
            return result;
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(this.GetSyncStatusString(syncStatus));
            sb.Append(this.luid);
            sb.Append(this.palletOrderItemId);
            sb.Append(this.palletId);
            sb.Append(this.orderItemId);
            sb.Append(this.quantity);

            return sb.ToString();
        }
        #endregion GetCSVHeader and GetCSVData
    }
}
