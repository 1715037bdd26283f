/*
 * Holds one pallet: its number, description, purpose, barcode, the time it was broken and its
 * break type. The record is kept in SQLite, read and written as XML under the element name Pallet,
 * exported as a CSV row and turned into a numbered-key dictionary for receipts. Int32 ids and the
 * DateTime are stored directly and hidden from XML, while string wrappers hidden from SQLite carry
 * them in XML. Two extra fields, miscFlags and orderNumber, reach only the receipt dictionary.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Diagnostics.CodeAnalysis;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Core;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Net.Http;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "Pallet")]
    public class PalletRecord : EMobileRecord
    {
        public const string tableName = "PalletRecord";

        #region palletId
        /// <summary>
        /// Unique guid for Pallet
        /// </summary>
        [XmlIgnore]
        public Int32 palletId { get; set; }

        /// <summary>
        /// palletId is the key every other pallet id wrapper follows: converted through ToIntXmlStr
        /// and FromIntXmlStr, with the Int32 as its only backing value.
        /// </summary>
        [Ignore]
        [XmlElement("PalletId")]
        public String palletIdAsStr { get => this.ToIntXmlStr(palletId); set => this.palletId = this.FromIntXmlStr(value); }
        #endregion palletId

        #region palletNumber
        /// <summary>
        /// A number associated with this pallet like:  1 of 2 
        /// </summary>
        [XmlElement("PalletNumber")]
        public string palletNumber { get; set; }
        #endregion palletNumber

        #region description
        /// <summary>
        /// When required, the driver can describe the pallet, damage, condition, etc.
        /// </summary>
        [XmlElement("Description")]
        public string description { get; set; }
        #endregion description

        #region purposeId
        /// <summary>
        /// Unique guid for PalletPurpose
        /// </summary>
        [XmlIgnore]
        public Int32 purposeId { get; set; }

        [Ignore]
        [XmlElement("PurposeId")]
        public String purposeIdAsStr { get => this.ToIntXmlStr(purposeId); set => this.purposeId = this.FromIntXmlStr(value); }
        #endregion purposeId

        #region barCodeNumber
        /// <summary>
        /// A given barcode number associated with a pallet that_was_not specified by dispatch at the time of creation
        /// </summary>
        [XmlElement("BarCodeNumber")]
        public string barCodeNumber { get; set; }
        #endregion barCodeNumber

        #region brokenDateTime
        /// <summary>
        /// Time and date a pallet designated as a broken pallet was broken
        /// </summary>
        [XmlIgnore]
        public DateTime brokenDateTime { get; set; }

        /// <summary>
        /// The getter formats brokenDateTime with ToUtcStr, and the setter parses incoming text
        /// with ToLocalTime.
        /// </summary>
        [Ignore]
        [XmlElement("BrokenDateTime")]
        public String brokenDateTimeUtc { get => this.ToUtcStr(brokenDateTime); set => this.brokenDateTime = this.ToLocalTime(value); }
        #endregion brokenDateTime

        #region palletBreakTypeId
        /// <summary>
        /// Unique guid for PalletBreakType
        /// </summary>
        [XmlIgnore]
        public Int32 palletBreakTypeId { get; set; }

        [Ignore]
        [XmlElement("PalletBreakTypeId")]
        public String palletBreakTypeIdAsStr { get => this.ToIntXmlStr(palletBreakTypeId); set => this.palletBreakTypeId = this.FromIntXmlStr(value); }
        #endregion palletBreakTypeId

        #region guid implement EMobileRecord
        /// <summary>
        /// Alias for palletId; assigning guid changes the pallet id. It is XmlIgnore so the id is
        /// serialized only once, as PalletId.
        /// </summary>
        [XmlIgnore]
        public Int32 guid { get => this.palletId; set => this.palletId = value; }

        public override int GetGuid() => this.palletId;

        public override string GetTableName() => tableName;
        #endregion guid implement EMobileRecord

        /// <summary>
        /// miscFlags and orderNumber are hidden from XML, left out of the CSV row and not assigned
        /// anywhere in this class. The receipt dictionary shows whatever value they were given
        /// before it was called.
        /// </summary>
        [XmlIgnore]
        public int miscFlags { get; set; }

        [XmlIgnore]
        public string orderNumber { get; set; }

        #region GetCSVHeader and GetCSVData
        public override string GetCsvHeader()
        {
            // Nine columns, with a trailing comma that is part of the text. Their order must stay
            // aligned with the Append calls in GetCsvData.
            string result = "SyncStatus,Luid,PalletId,PalletNumber,Description,PurposeId,BarCodeNumber,BrokenDateTime,PalletBreakTypeId,";
            return result;
        }

        public override string GetCsvData()
        {
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(this.GetSyncStatusString(syncStatus));
            sb.Append(this.luid);
            sb.Append(this.palletId);
            sb.Append(this.palletNumber);
            sb.Append(this.description);
            sb.Append(this.purposeId);
            sb.Append(this.barCodeNumber);
            // As in the other records, the CSV gets the raw DateTime rather than the UTC string
            // used in XML.
            sb.Append(this.brokenDateTime);
            sb.Append(this.palletBreakTypeId);

            return sb.ToString();
        }
        #endregion GetCSVHeader and GetCSVData

        #region GetJsonDictionaryForReceipt
        /// <summary>
        /// This dictionary starts at palletId rather than luid and leaves out palletBreakTypeId.
        /// Key 143 is the same key OrderRecord uses for its orderNumber, and here it carries this
        /// pallet's orderNumber.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>
            {
                { "153", this.palletId },
                { "154", this.palletNumber },
                { "77", this.description },
                { "184", this.purposeId },
                { "35", this.barCodeNumber },
                { "37", this.brokenDateTime },
                { "124", this.miscFlags },
                { "143", this.orderNumber }
            };
        }
        #endregion GetJsonDictionaryForReceipt
    }
}
