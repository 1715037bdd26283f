/*
 * Describes one purpose category with its code, its text in two languages, a service sequence
 * number and flags that choose how fulfillment is calculated, exchanged as the XML type
 * PurposeCategory. serviceSequence and debitOrCredit are integers held twice, like the id: int
 * properties for storage and [Ignore]d string twins for XML. The CSV methods export every field,
 * while the receipt dictionary exports only some of them.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "PurposeCategory")]
    public class PurposeCategoryRecord : EMobileRecord
    {
        public const string tableName = "PurposeCategoryRecord";

        [XmlIgnore]
        public int purposeCategoryId { get; set; }

        [Ignore]
        [XmlElement("PurposeCategoryId")]
        public string purposeCategoryIdAsStr
        {
            get { return ToIntXmlStr(purposeCategoryId); }
            set	{ purposeCategoryId = FromIntXmlStr(value); }
        }

        [XmlElement("PurposeCategoryNumber")]
        public string purposeCategoryNumber { get; set; }

        [XmlElement("Code")]
        public string code { get; set; }

        [XmlElement("Info")]
        public string info { get; set; }

        /// <summary>
        /// The int is kept in storage and in CSV; XML sees only serviceSequenceAsStr.
        /// </summary>
        [XmlIgnore]
        public int serviceSequence { get; set; }

        [Ignore]
        [XmlElement("ServiceSequence")]
        public string serviceSequenceAsStr
        {
            get { return ToIntXmlStr(serviceSequence); }
            set	{ serviceSequence = FromIntXmlStr(value); }
        }

        [XmlElement("AllowServiceAllFl")]
        public byte allowServiceAllFl { get; set; }

        
        /// <summary>
        /// Integer code, not a bool; its CSV column is labeled CreditType while XML and the receipt
        /// call it DebitOrCredit.
        /// </summary>
        [XmlIgnore]
        public int debitOrCredit { get; set; }

        [Ignore]
        [XmlElement("DebitOrCredit")]
        public string debitOrCreditAsStr
        {
            get { return ToIntXmlStr(debitOrCredit); }
            set	{ debitOrCredit = FromIntXmlStr(value); }
        }

        /// <summary>
        /// Three separate byte flags for fulfilled, under-fulfilled and over-fulfilled; nothing in
        /// this class requires that only one of them is set.
        /// </summary>
        [XmlElement("CalcFulfilledFl")]
        public byte calcFulfilledFl { get; set; }

        [XmlElement("CalcUnderFulfilledFl")]
        public byte calcUnderFulfilledFl { get; set; }

        [XmlElement("CalcOverFulfilledFl")]
        public byte calcOverFulfilledFl { get; set; }

        /// <summary>
        /// Exported in XML and CSV but not in the receipt dictionary.
        /// </summary>
        [XmlElement("AltLanguageInfo")]
        public string altLanguageInfo { get; set; }

        [XmlIgnore]
        public new int guid
        {
            get
            {
                return purposeCategoryId;
            }
            set
            {
                purposeCategoryId = value;
            }
        }

        #region EMobileRecord

        public override int GetGuid()
        {
            return purposeCategoryId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            // Thirteen columns paired by position with the Append calls in GetCsvData.
            return "SyncStatus,"
                 + "Luid,"
                 + "PurposeCategoryId,"
                 + "PurposeCategoryNumber,"
                 + "Code,"
                 + "Info,"
                 + "ServiceSequence,"
                 + "AllowServiceAllFl,"
                 + "CreditType,"
                 + "CalcFulfilledFl,"
                 + "CalcUnderFulfilledFl,"
                 + "CalcOverFulfilledFl,"
                 + "AltLanguageInfo,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder builder = new CsvStringBuilder();

            builder.Append(GetSyncStatusString(syncStatus));
            builder.Append(luid);
            builder.Append(purposeCategoryId);
            builder.Append(purposeCategoryNumber);
            builder.Append(code);
            builder.Append(info);
            builder.Append(serviceSequence);
            builder.Append(allowServiceAllFl);
            builder.Append(debitOrCredit);
            builder.Append(calcFulfilledFl);
            builder.Append(calcUnderFulfilledFl);
            builder.Append(calcOverFulfilledFl);
            builder.Append(altLanguageInfo);
			
            return builder.ToString();
        }

        /// <summary>
        /// purposeCategoryNumber and altLanguageInfo are left out. All values go in as held, with
        /// no GetDecimal conversion, since no field here is an amount.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>
		    {
                { "PurposeCategoryId", purposeCategoryId },
                { "Code", code },
                { "Info", info },
                { "ServiceSequence", serviceSequence },
                { "AllowServiceAllFl", allowServiceAllFl },
                { "DebitOrCredit", debitOrCredit },
                { "CalcFulfilledFl", calcFulfilledFl },
                { "CalcUnderFulfilledFl", calcUnderFulfilledFl },
                { "CalcOverFulfilledFl", calcOverFulfilledFl }
		    };
        }

        #endregion
    }
}
