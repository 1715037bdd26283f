/*
 * Describes one payment adjustment tied to an order and an order item, exchanged as the XML type
 * PaymentAdjustment and stored through the EMobileRecord base. Each integer id is held twice: an
 * int property that the XML serializer skips, and a string twin that SQLite skips and that
 * converts through ToIntXmlStr and FromIntXmlStr. So XML carries the string form while the stored
 * row keeps the int. The CSV methods and the receipt dictionary read the int and string properties
 * directly.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using SQLite;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "PaymentAdjustment")]
    public class PaymentAdjustmentRecord : EMobileRecord
    {
        /// <summary>
        /// Returned by GetTableName; it is a literal, so renaming the class leaves the table name
        /// unchanged.
        /// </summary>
        public const string tableName = "PaymentAdjustmentRecord";

        [XmlIgnore]
        public int paymentAdjustmentId { get; set; }

        /// <summary>
        /// Pattern for every AsStr property here: [Ignore] keeps it out of the SQLite mapping and
        /// [XmlElement] makes it the only XML path to paymentAdjustmentId, so setting it during
        /// deserialization is what fills the int.
        /// </summary>
        [Ignore]
        [XmlElement("PaymentAdjustmentId")]
        public string paymentAdjustmentIdAsStr
        {
            get { return ToIntXmlStr(paymentAdjustmentId); }
            set	{ paymentAdjustmentId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int paymentAdjustmentTypeId { get; set; }

        [Ignore]
        [XmlElement("PaymentAdjustmentTypeId")]
        public string paymentAdjustmentTypeIdAsStr
        {
            get { return ToIntXmlStr(paymentAdjustmentTypeId); }
            set	{ paymentAdjustmentTypeId = FromIntXmlStr(value); }
        }

        [XmlElement("Description")]
        public string description { get; set; }

        [XmlIgnore]
        public int orderId { get; set; }

        [Ignore]
        [XmlElement("OrderId")]
        public string orderIdAsStr
        {
            get { return ToIntXmlStr(orderId); }
            set	{ orderId = FromIntXmlStr(value); }
        }

        [XmlIgnore]
        public int orderItemId { get; set; }

        [Ignore]
        [XmlElement("OrderItemId")]
        public string orderItemIdAsStr
        {
            get { return ToIntXmlStr(orderItemId); }
            set	{ orderItemId = FromIntXmlStr(value); }
        }

        [XmlElement("Amount")]
        public string amount { get; set; }

        [XmlElement("AmountCode")]
        public string amountCode { get; set; }

        [XmlElement("TaxRate")]
        public string taxRate { get; set; }

        [XmlElement("TaxCode")]
        public string taxCode { get; set; }

        [XmlElement("AdjustmentCode")]
        public string adjustmentCode { get; set; }

        [XmlIgnore]
        public int methodId { get; set; }

        [Ignore]
        [XmlElement("MethodId")]
        public string methodIdAsStr
        {
            get { return ToIntXmlStr(methodId); }
            set	{ methodId = FromIntXmlStr(value); }
        }

        [XmlElement("UnitOfMeasure")]
        public string unitOfMeasure { get; set; }

        /// <summary>
        /// Flag kept as a byte rather than a bool, so XML and CSV carry it as a number; it is left
        /// out of the receipt dictionary.
        /// </summary>
        [XmlElement("AdjustAfterTaxFl")]
        public byte adjustAfterTaxFl { get; set; }

        /// <summary>
        /// Hides the base guid with an alias for paymentAdjustmentId; the hiding applies only
        /// through a PaymentAdjustmentRecord reference, while code holding an EMobileRecord reaches
        /// the id through GetGuid.
        /// </summary>
        [XmlIgnore]
        public new int guid
        {
            get
            {
                return paymentAdjustmentId;
            }
            set
            {
                paymentAdjustmentId = value;
            }
        }
    
        public override int GetGuid()
        {
            return paymentAdjustmentId;
        }

        public override string GetTableName()
        {
            return tableName;
        }

        public override string GetCsvHeader()
        {
            // Column order must match the Append order in GetCsvData, so adding a field means
            // adding it to both at the same position; the string ends with a trailing comma.
            return "SyncStatus,"
                 + "Luid,"
                 + "PaymentAdjustmentID,"
                 + "PaymentAdjustmentTypeID,"
                 + "Description,"
                 + "OrderID,"
                 + "OrderItemID,"
                 + "Amount,"
                 + "AmountCode,"
                 + "TaxRate,"
                 + "TaxCode,"
                 + "AdjustmentCode,"
                 + "MethodId,"
                 + "UnitOfMeasure,"
                 + "AdjustAfterTaxFl,";
        }

        public override string GetCsvData()
        {
            // Appends the base sync status string and luid first, then the fields in header order;
            // the int ids are appended, not their AsStr forms.
            CsvStringBuilder builder = new CsvStringBuilder();

            builder.Append(GetSyncStatusString(syncStatus));
            builder.Append(luid);
            builder.Append(paymentAdjustmentId);
            builder.Append(paymentAdjustmentTypeId);
            builder.Append(description);
            builder.Append(orderId);
            builder.Append(orderItemId);
            builder.Append(amount);
            builder.Append(amountCode);
            builder.Append(taxRate);
            builder.Append(taxCode);
            builder.Append(adjustmentCode);
            builder.Append(methodId);
            builder.Append(unitOfMeasure);
            builder.Append(adjustAfterTaxFl);
			
            return builder.ToString();
        }

        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // Only amount passes through GetDecimal; taxRate and the other strings go in as
            // stored. Keys must be unique, since a duplicate key in a collection initializer
            // throws ArgumentException when the dictionary is built.
            return new Dictionary<string, object>
		    { 
		        { "PaymentAdjustmentId", paymentAdjustmentId },
                { "PaymentAdjustmentTypeId", paymentAdjustmentTypeId },
                { "Description", description },
                { "OrderId", orderId },
                { "OrderItemId", orderItemId },
                { "Amount", GetDecimal(amount) },
                { "AmountCode", amountCode },
                { "TaxRate", taxRate },
                { "TaxCode", taxCode },
                { "AdjustmentCode", adjustmentCode },
                { "MethodId", methodId },
                { "UnitOfMeasure", unitOfMeasure },
		    };
        }
    }
}
