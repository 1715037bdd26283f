/*
 * Lookup row naming one payment type, exchanged as the XML type PaymentType, with its id kept as
 * an int for storage and as a string twin for XML. Its CSV row and its receipt dictionary list the
 * same three fields, id first.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "PaymentType")]
    public class PaymentTypeRecord : EMobileRecord
    {
        public const string tableName = "PaymentTypeRecord";

        [XmlIgnore]
        public int paymentTypeId { get; set; }

        [Ignore]
        [XmlElement("PaymentTypeId")]
        public string paymentTypeIdAsStr
        {
            get { return ToIntXmlStr(paymentTypeId); }
            set	{ paymentTypeId = FromIntXmlStr(value); }
        }

        [XmlElement("Name")]
        public string name { get; set; }

        [XmlElement("Description")]
        public string description { get; set; }

        /// <summary>
        /// Alias for paymentTypeId; GetGuid returns the same value, so both paths yield one id.
        /// </summary>
        [XmlIgnore]
        public new int guid
        {
            get
            {
                return paymentTypeId;
            }
            set
            {
                paymentTypeId = value;
            }
        }
		
        #region EMobileRecord

        public override int GetGuid()
        {
            return paymentTypeId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            // Five columns: the base sync status and luid, then the three fields in the order
            // GetCsvData appends them.
            return "SyncStatus,"
                 + "Luid,"
                 + "PaymentTypeId,"
                 + "Name,"
                 + "Description,";
        }

        public override string GetCsvData()
        {
            CsvStringBuilder builder = new CsvStringBuilder();

            builder.Append(GetSyncStatusString(syncStatus));
            builder.Append(luid);
            builder.Append(paymentTypeId);
            builder.Append(name);
            builder.Append(description);
			
            return builder.ToString();
        }

        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // Every field of this record goes into the receipt, with the id as an int rather than
            // its string form.
            return new Dictionary<string, object>
		    {
                { "PaymentTypeId", paymentTypeId },
                { "Name", name },
                { "Description", description },
		    };
        }

        #endregion
    }
}
