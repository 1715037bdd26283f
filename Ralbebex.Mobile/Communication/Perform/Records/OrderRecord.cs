using System;
using System.Collections.Generic;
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
    /// Order as exchanged in sync XML and stored as a local table row; the XML type name "Order"
    /// must match the element name the sync payload uses.
    /// </summary>
    [XmlType(TypeName = "Order")]
    public class OrderRecord : EMobileRecord
    {
        public const string tableName = "OrderRecord";

        #region orderId
        /// <summary>
        /// Unique guid for Order
        /// </summary>
        [XmlIgnore]
        public Int32 orderId { get; set; }

        /// <summary>
        /// Ignored by SQLite so only the Int32 column is stored; XML reads and writes this string
        /// form instead of the number.
        /// </summary>
        [Ignore]
        [XmlElement("OrderId")]
        public String orderIdAsStr { get => this.ToIntXmlStr(orderId); set => this.orderId = this.FromIntXmlStr(value); }
        #endregion orderId

        #region orderNumber
        /// <summary>
        /// Order number used by WMS
        /// </summary>
        [XmlElement("OrderNumber")]
        public string orderNumber { get; set; }
        #endregion orderNumber

        #region orderDate
        /// <summary>
        /// The date the order was entered by dispatch
        /// </summary>
        [XmlIgnore]
        public DateTime orderDate { get; set; }

        /// <summary>
        /// XML carries the date as a UTC string while the stored property holds local time, so the
        /// setter converts on every read from sync.
        /// </summary>
        [Ignore]
        [XmlElement("OrderDate")]
        public String orderDateUtc { get => this.ToUtcStr(orderDate); set => this.orderDate = this.ToLocalTime(value); }
        #endregion orderDate

        #region pONumber
        /// <summary>
        /// PO number used by WMS
        /// </summary>
        [XmlElement("PONumber")]
        public string pONumber { get; set; }
        #endregion pONumber

        #region serviceWindowStart
        /// <summary>
        /// The earliest time the order should be performed on the route
        /// </summary>
        [XmlIgnore]
        public DateTime serviceWindowStart { get; set; }

        [Ignore]
        [XmlElement("ServiceWindowStart")]
        public String serviceWindowStartUtc { get => this.ToUtcStr(serviceWindowStart); set => this.serviceWindowStart = this.ToLocalTime(value); }
        #endregion serviceWindowStart

        #region serviceWindowEnd
        /// <summary>
        /// The latest time the order should be performed on the route
        /// </summary>
        [XmlIgnore]
        public DateTime serviceWindowEnd { get; set; }

        [Ignore]
        [XmlElement("ServiceWindowEnd")]
        public String serviceWindowEndUtc { get => this.ToUtcStr(serviceWindowEnd); set => this.serviceWindowEnd = this.ToLocalTime(value); }
        #endregion serviceWindowEnd

        #region expectedServiceSequence
        /// <summary>
        /// The sequence that this order should occurr within the route
        /// </summary>
        [XmlIgnore]
        public Int32 expectedServiceSequence { get; set; }

        /// <summary>
        /// The sequence travels as text in XML and is stored as Int32; the conversion helpers
        /// decide what an empty or missing element becomes.
        /// </summary>
        [Ignore]
        [XmlElement("ExpectedServiceSequence")]
        public String expectedServiceSequenceAsStr { get => this.ToIntXmlStr(expectedServiceSequence); set => this.expectedServiceSequence = this.FromIntXmlStr(value); }
        #endregion expectedServiceSequence

        #region expectedPayment
        /// <summary>
        /// The total due reported in the WMS
        /// </summary>
        [XmlElement("ExpectedPayment")]
        public string expectedPayment { get; set; }
        #endregion expectedPayment

        #region groupNumber
        /// <summary>
        /// When dispatching has required that certain orders be performed together,
        /// this value is the same for all grouped orders
        /// </summary>
        [XmlIgnore]
        public Int32 groupNumber { get; set; }

        [Ignore]
        [XmlElement("GroupNumber")]
        public String groupNumberAsStr { get => this.ToIntXmlStr(groupNumber); set => this.groupNumber = this.FromIntXmlStr(value); }
        #endregion groupNumber

        #region signatureRequiredFl
        /// <summary>
        /// When 1, a signature is required before the order can be completed
        /// </summary>
        [XmlElement("SignatureRequiredFl")]
        public byte signatureRequiredFl { get; set; }
        #endregion signatureRequiredFl

        #region backOrderFl
        /// <summary>
        /// When 1, the order was scheduled as part of a back-order from the previous date
        /// </summary>
        [XmlElement("BackOrderFl")]
        public byte backOrderFl { get; set; }
        #endregion backOrderFl

        #region serviceInstructions
        /// <summary>
        /// Special instructions entered by dispatch that the driver should read before going to the customer
        /// </summary>
        [XmlElement("ServiceInstructions")]
        public string serviceInstructions { get; set; }
        #endregion serviceInstructions

        #region acceptAllFl
        /// <summary>
        /// When 1, any service removed from the order will require its own reason code
        /// </summary>
        [XmlElement("AcceptAllFl")]
        public byte acceptAllFl { get; set; }
        #endregion acceptAllFl

        #region contactId
        /// <summary>
        /// Guid for Contact related to the order
        /// </summary>
        [XmlIgnore]
        public Int32 contactId { get; set; }

        [Ignore]
        [XmlElement("ContactId")]
        public String contactIdAsStr { get => this.ToIntXmlStr(contactId); set => this.contactId = this.FromIntXmlStr(value); }
        #endregion contactId

        #region customerAddressId
        /// <summary>
        /// Guid for the CustomerAddress related to the order 
        /// </summary>
        [XmlIgnore]
        public Int32 customerAddressId { get; set; }

        [Ignore]
        [XmlElement("CustomerAddressId")]
        public String customerAddressIdAsStr { get => this.ToIntXmlStr(customerAddressId); set => this.customerAddressId = this.FromIntXmlStr(value); }
        #endregion customerAddressId

        #region scheduleEntryId
        /// <summary>
        /// Guid for the ScheduleEntry related to the order
        /// </summary>
        [XmlIgnore]
        public Int32 scheduleEntryId { get; set; }

        [Ignore]
        [XmlElement("ScheduleEntryId")]
        public String scheduleEntryIdAsStr { get => this.ToIntXmlStr(scheduleEntryId); set => this.scheduleEntryId = this.FromIntXmlStr(value); }
        #endregion scheduleEntryId

        #region scheduleEntry_LUID
        /// <summary>
        /// Local primary key for the ScheduleEntry related to the order
        /// </summary>
        [XmlIgnore]
        public Int32 scheduleEntry_LUID { get; set; }

        [Ignore]
        [XmlElement("ScheduleEntry_LUID")]
        public String scheduleEntry_LUIDAsStr { get => this.ToIntXmlStr(scheduleEntry_LUID); set => this.scheduleEntry_LUID = this.FromIntXmlStr(value); }
        #endregion scheduleEntry_LUID


        #region reconcileStatusTypeId
        /// <summary>
        /// Unique guid for ReconcileStatusType
        /// </summary>
        [XmlIgnore]
        public Int32 reconcileStatusTypeId { get; set; }

        /// <summary>
        /// Same string-to-Int32 pattern as the other ids: XML sees only the string, SQLite sees
        /// only the integer.
        /// </summary>
        [Ignore]
        [XmlElement("ReconcileStatusTypeId")]
        public String reconcileStatusTypeIdAsStr { get => this.ToIntXmlStr(reconcileStatusTypeId); set => this.reconcileStatusTypeId = this.FromIntXmlStr(value); }
        #endregion reconcileStatusTypeId

        #region contactId_LUID
        /// <summary>
        /// Local key of the related contact, kept next to the server contactId so a row can be
        /// linked before it has a server id.
        /// </summary>
        [XmlIgnore]
        public Int32 contactId_LUID { get; set; }
        /// <summary>
        /// Ignored by SQLite because contactId_LUID already holds the value as an integer column.
        /// </summary>
        [Ignore]
        [XmlElement("ContactId_LUID")]
        public String contactId_LUIDAsStr { get => this.ToIntXmlStr(contactId_LUID); set => this.contactId_LUID = this.FromIntXmlStr(value); }
        #endregion contactId_LUID


        #region orderProperties
        /// <summary>
        /// Custom fields defined by dispatch as part of the WMS -> Mobile interface
        /// </summary>
        [XmlElement("OrderProperties")]
        public string orderProperties { get; set; }
        #endregion orderProperties

        #region addedReasonId
        /// <summary>
        /// Unique guid for Reason
        /// </summary>
        [XmlIgnore]
        public Int32 addedReasonId { get; set; }

        [Ignore]
        [XmlElement("AddedReasonId")]
        public String addedReasonIdAsStr { get => this.ToIntXmlStr(addedReasonId); set => this.addedReasonId = this.FromIntXmlStr(value); }
        #endregion addedReasonId

        #region closedReasonId
        /// <summary>
        /// Unique guid for Reason
        /// </summary>
        [XmlIgnore]
        public Int32 closedReasonId { get; set; }

        [Ignore]
        [XmlElement("ClosedReasonId")]
        public String closedReasonIdAsStr { get => this.ToIntXmlStr(closedReasonId); set => this.closedReasonId = this.FromIntXmlStr(value); }
        #endregion closedReasonId

        #region transferStatus
        /// <summary>
        /// Status of mobile to WMS/ERP transfer, 0 = not transferred yet, 1 = success, any other value is a failure
        /// </summary>
        [XmlIgnore]
        public Int32 transferStatus { get; set; }

        [Ignore]
        [XmlElement("TransferStatus")]
        public String transferStatusAsStr { get => this.ToIntXmlStr(transferStatus); set => this.transferStatus = this.FromIntXmlStr(value); }
        #endregion transferStatus

        #region transferDateTime
        /// <summary>
        /// Time of mobile to WMS/ERP transfer
        /// </summary>
        [XmlIgnore]
        public DateTime transferDateTime { get; set; }

        /// <summary>
        /// Round-trips through UTC text like the other dates, so a record written and read back
        /// keeps the same instant in local time.
        /// </summary>
        [Ignore]
        [XmlElement("TransferDateTime")]
        public String transferDateTimeUtc { get => this.ToUtcStr(transferDateTime); set => this.transferDateTime = this.ToLocalTime(value); }
        #endregion transferDateTime

        #region alertText
        /// <summary>
        /// Important alert text entered by dispatch, the driver should read this before heading to the customer
        /// </summary>
        [XmlElement("AlertText")]
        public string alertText { get; set; }
        #endregion alertText

        #region cancelledFl
        /// <summary>
        /// When 1, the order was cancelled before being scheduled, or after being transferred back to the WMS
        /// </summary>
        [XmlElement("CancelledFl")]
        public byte cancelledFl { get; set; }
        #endregion cancelledFl

        #region scheduledEmptyFl
        /// <summary>
        /// If 1, the driver must inspect the truck and indicate if it is empty before the order can be performed
        /// </summary>
        [XmlElement("ScheduledEmptyFl")]
        public byte scheduledEmptyFl { get; set; }
        #endregion scheduledEmptyFl

        #region expectedItemQuantity
        /// <summary>
        /// The number of Items expected to be delivered to the customer (full-cases or weight based-pounds)
        /// </summary>
        [XmlIgnore]
        public Int32 expectedItemQuantity { get; set; }

        [Ignore]
        [XmlElement("ExpectedItemQuantity")]
        public String expectedItemQuantityAsStr { get => this.ToIntXmlStr(expectedItemQuantity); set => this.expectedItemQuantity = this.FromIntXmlStr(value); }
        #endregion expectedItemQuantity

        #region authorizedPayments
        /// <summary>
        /// If the order has payment requirements, this value indicates which payment types have been authorized
        /// </summary>
        [XmlElement("AuthorizedPayments")]
        public string authorizedPayments { get; set; }
        #endregion authorizedPayments

        #region signatureCaptureTypeId
        /// <summary>
        /// Unique guid for SignatureCaptureType
        /// </summary>
        [XmlIgnore]
        public Int32 signatureCaptureTypeId { get; set; }

        [Ignore]
        [XmlElement("SignatureCaptureTypeId")]
        public String signatureCaptureTypeIdAsStr { get => this.ToIntXmlStr(signatureCaptureTypeId); set => this.signatureCaptureTypeId = this.FromIntXmlStr(value); }
        #endregion signatureCaptureTypeId

        #region authorizedSignerRequiredFl
        /// <summary>
        /// If 1, an authorized signer must be entered by the driver before the order can be completed
        /// </summary>
        [XmlElement("AuthorizedSignerRequiredFl")]
        public byte authorizedSignerRequiredFl { get; set; }
        #endregion authorizedSignerRequiredFl

        #region totalWeight
        /// <summary>
        /// The total weight of all delivered items (calculated, for Weight-Based Mode products calculated by Total Pounds)
        /// </summary>
        [XmlElement("TotalWeight")]
        public double totalWeight { get; set; }
        #endregion totalWeight

        #region totalCube
        /// <summary>
        /// The total cube of all delivered items (calculated, for Weight-Based Mode products calculated by Total Pounds)
        /// </summary>
        [XmlElement("totalCube")]
        public string totalCube { get; set; }
        #endregion totalCube

        #region paymentRequiredFl
        /// <summary>
        /// If 1, the driver will have the option to record payment to the order/customer while performing it
        /// </summary>
        [XmlElement("PaymentProcessingRequiredFl")]
        public byte paymentProcessingRequiredFl { get; set; }
        #endregion paymentRequiredFl

        #region purposeMatchRequiredFl
        /// <summary>
        /// If 1, the pallets recorded for a customer require a pallet purpose such as Outgoing to be selected that matches the service type on the order
        /// </summary>
        [XmlElement("PurposeMatchRequiredFl")]
        public byte purposeMatchRequiredFl { get; set; }
        #endregion purposeMatchRequiredFl

        #region defaultPurposeNumber
        /// <summary>
        /// The purpose number that should be created for this customer if no purposes of that number are open.
        /// For example, customer requires 1 outgoing pallet per incoming pallet.  however specifically for this customer when no outgoing pallet is available for selection, another one needs to be automatically created without prompting the driver.
        /// This is never zero for any type of recording customer, when set to zero we assume a default of the service order type in every case and the driver will be prompted to create a pallet so long as the customer requires pallet recording
        /// </summary>
        [XmlElement("DefaultPurposeNumber")]
        public string defaultPurposeNumber { get; set; }
        #endregion defaultPurposeNumber

        #region defaultPurposeRequiredFl
        /// <summary>
        /// If 1, indicates this customer requires the default purpose number to be used when no pallet that matches the service type on order is available for selection in the app.
        /// </summary>
        [XmlElement("DefaultPurposeRequiredFl")]
        public byte defaultPurposeRequiredFl { get; set; }
        #endregion defaultPurposeRequiredFl

        #region guid implement EMobileRecord
        /// <summary>
        /// Alias for orderId so generic sync code can address every record by one guid name;
        /// setting it changes orderId.
        /// </summary>
        [XmlIgnore]
        public Int32 guid { get => this.orderId; set => this.orderId = value; }

        /// <summary>
        /// Sync code identifies the server row by this value, so it must stay the same field as
        /// guid.
        /// </summary>
        public override int GetGuid() => this.orderId;

        /// <summary>
        /// Table name comes from the constant so storage and sync name the same table.
        /// </summary>
        public override string GetTableName() => tableName;
        #endregion guid implement EMobileRecord

        #region GetCSVHeader and GetCSVData
        /// <summary>
        /// Column order here must match the Append order in GetCsvData, or values land under the
        /// wrong heading.
        /// </summary>
        public override string GetCsvHeader()
        {
            // ClosedReasonId is exported under the heading RemovedReasonId, and
            // PaymentProcessingRequiredFl under PaymentRequiredFl; renaming a heading changes the
            // exported file, not the property. The trailing comma matches the separator after each
            // value.
            string result = "SyncStatus,Luid,OrderId,OrderNumber,OrderDate,PONumber,ServiceWindowStart,ServiceWindowEnd,ExpectedServiceSequence,ExpectedPayment,GroupNumber,SignatureRequiredFl,BackOrderFl,ServiceInstructions,AcceptAllFl,ContactId,CustomerAddressId,ScheduleEntryId,ScheduleEntry_LUID,ReconcileStatusTypeId,ContactId_LUID,OrderProperties,AddedReasonId,RemovedReasonId,TransferStatus,TransferDateTime,AlertText,CancelledFl,ScheduledEmptyFl,ExpectedItemQuantity,AuthorizedPayments,SignatureCaptureTypeId,AuthorizedSignerRequiredFl,TotalWeight,TotalCube,PaymentRequiredFl,PurposeMatchRequiredFl,";
            return result;
        }

        public override string GetCsvData()
        {
            // Dates and numbers go in as their .NET values, so their text form is set by
            // CsvStringBuilder and the current culture.
            CsvStringBuilder sb = new CsvStringBuilder();
            sb.Append(this.GetSyncStatusString(syncStatus));
            sb.Append(this.luid);
            sb.Append(this.orderId);
            sb.Append(this.orderNumber);
            sb.Append(this.orderDate);
            sb.Append(this.pONumber);
            sb.Append(this.serviceWindowStart);
            sb.Append(this.serviceWindowEnd);
            sb.Append(this.expectedServiceSequence);
            sb.Append(this.expectedPayment);
            sb.Append(this.groupNumber);
            sb.Append(this.signatureRequiredFl);
            sb.Append(this.backOrderFl);
            sb.Append(this.serviceInstructions);
            sb.Append(this.acceptAllFl);
            sb.Append(this.contactId);
            sb.Append(this.customerAddressId);
            sb.Append(this.scheduleEntryId);
            sb.Append(this.scheduleEntry_LUID);
            sb.Append(this.reconcileStatusTypeId);
            sb.Append(this.contactId_LUID);
            sb.Append(this.orderProperties);
            sb.Append(this.addedReasonId);
            sb.Append(this.closedReasonId);
            sb.Append(this.transferStatus);
            sb.Append(this.transferDateTime);
            sb.Append(this.alertText);
            sb.Append(this.cancelledFl);
            sb.Append(this.scheduledEmptyFl);
            sb.Append(this.expectedItemQuantity);
            sb.Append(this.authorizedPayments);
            sb.Append(this.signatureCaptureTypeId);
            sb.Append(this.authorizedSignerRequiredFl);
            sb.Append(this.totalWeight);
            sb.Append(this.totalCube);
            sb.Append(this.paymentProcessingRequiredFl);
            // The last column here is purposeMatchRequiredFl; fields added after it need both a
            // header name and an Append.
            sb.Append(this.purposeMatchRequiredFl);

            return sb.ToString();
        }
        #endregion GetCSVHeader and GetCSVData

        #region GetJsonDictionaryForReceipt
        /// <summary>
        /// Numeric string keys identify receipt fields; the same key means the same field across
        /// record types, as "143" for the order number here and in PalletRecord.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            // Every key must stay unique, or the dictionary initializer throws at run time.
            return new Dictionary<string, object>
            {
                { "139", this.luid },
                { "138", this.orderId },
                { "143", this.orderNumber },
                { "136", this.orderDate },
                { "227", this.serviceWindowStart },
                { "226", this.serviceWindowEnd },
                { "93", this.expectedServiceSequence },
                { "89", GetDecimal(this.expectedPayment) },
                { "100", this.groupNumber },
                { "229", this.signatureRequiredFl },
                { "217", this.serviceInstructions },
                { "1", this.acceptAllFl },
                { "58", this.contactId },
                { "71", this.customerAddressId },
                { "207", this.scheduleEntryId },
                { "206", this.scheduleEntry_LUID },
                { "192", this.reconcileStatusTypeId },
                { "59", this.contactId_LUID },
                { "145", this.orderProperties },
                { "241", this.transferStatus },
                { "240", this.transferDateTime },
                { "21", this.alertText },
                { "41", this.cancelledFl },
                { "205", this.scheduledEmptyFl },
                { "88", this.expectedItemQuantity },
                { "32", this.authorizedPayments }
            };
        }
        #endregion GetJsonDictionaryForReceipt
    }
}
