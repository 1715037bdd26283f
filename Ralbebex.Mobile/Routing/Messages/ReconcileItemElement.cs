using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <summary>
    /// Specialized Item Element for the Arrival Depot Reconcile comm
    /// </summary>
    public class ReconcileItemElement : IMessageAuditItem
    {
        #region properties

        // make these properties to have the parameters serialized as attributes in the same order they are specified here
        [XmlAttribute]
        public string ItemId { get; set; }

        [XmlAttribute]
        public string ItemKey { get; set; }

        /// <summary>
        /// The processing status of the item.
        /// Property is stored in string, but deals with RoutingStatus enum
        /// </summary>
        [XmlIgnore]
        public RoutingStatus Status { get; set; }
        [XmlAttribute("Status")]
        public string StatusStr 
        {
            // Status goes on the wire as the enum's integer value rather than its name, so
            // reordering or renumbering RoutingStatus changes what the server receives.
            get { return ((int)Status).ToString(); } 
            // Anything EnumUtil cannot parse falls back to RoutingStatus.UNKNOWN instead of throwing,
            // so a bad attribute deserializes quietly.
            set { Status = EnumUtil.Parse(value, RoutingStatus.UNKNOWN); }
        }
        [XmlAttribute]
        public string PalletId { get; set; }

        [XmlAttribute(DataType="int")]
        public int Pcs { get; set; }

        [XmlAttribute(DataType = "int")]
        public int ActualPcs { get; set; }

        /// <summary>
        /// Whether item was added to a job by delivery driver
        /// </summary>
        [XmlAttribute(DataType="boolean")]
        public bool IsAdded { get; set; }

        [XmlAttribute(DataType = "boolean")]
        public bool IsScanned { get; set; }

        /// <summary>
        /// With XmlElement on a list, each measure is written as a repeated Measures element
        /// directly under the item, with no wrapping array element.
        /// </summary>
        [XmlElement("Measures")]
        public List<MessageMeasureElement> Measures { get; set; }

        [XmlAttribute]
        public string ReasonId { get; set; }

        [XmlAttribute]
        public string ReasonNote { get; set; }

        [XmlAttribute]
        public string StopId { get; set; }

        /// <summary>
        /// The parent job's job name
        /// </summary>
        [XmlAttribute]
        public string JobName { get; set; }

        [XmlAttribute]
        public string JobId { get; set; }

        [XmlAttribute]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// End time that this item began to be processed.  In GLN, this timestamp is Reconcile Time
        /// </summary>
        [XmlIgnore]
        public DateTime TStamp { get; set; }

        /// <summary>
        /// Is this an added item but expected?
        /// Added items that have a curbsidetag Alt Address are expected added items
        /// </summary>
        [XmlIgnore]
        public bool IsAddedAndExpected { get; set; }
        /// <summary>
        /// The true-or-null helper is used so that a false value leaves the attribute out of the
        /// XML.
        /// </summary>
        [XmlAttribute]
        public string IsAddedAndExpectedStr { 
            get { return StringUtil.BoolToXmlTrueOrNull(IsAddedAndExpected); } 
            set { IsAddedAndExpected = StringUtil.ToBool(value); }
        }


        /// <summary>
        /// Uses the Assigned Item's datetime for the TSTAMP property.  Because This could be unstored in local DB, TStamp could be
        /// null or DateTime.MaxDate
        /// </summary>
        [XmlAttribute("ReconcileTime")]
        public string TStampXml { get { return DateTimeUtil.ToValidwGLNDateTimeStr(TStamp); } set { TStamp = DateTimeUtil.ParsewGlnDateTime(value); } }

        [XmlAttribute(DataType = "boolean")]
        public bool ServicedOnPallet { get; set; }

        #endregion properties

        #region Constructor
        // default constructor - required to have for the serializer.
        public ReconcileItemElement() { }

        /// <summary>
        /// Populate from an instance of item
        /// </summary>
        /// <param name="item"></param>
        public ReconcileItemElement(Item item)
        {
            // All wire fields are copied from the item here; the parameterless constructor leaves
            // everything at defaults, including a null Measures list.
            this.SetFormItemData(item);
        }

        #endregion Constructor

        /// <summary>
        /// Adds Measures to the subject element who's ownerId is ownerId
        /// </summary>
        /// <param name="measures"></param>
        /// <param name="ownerId"></param>
        private void AddMeasuresToElement(Measures measures, string ownerId)
        {
            // This appends to the Measures property, so the list must already exist;
            // SetFormItemData creates it before calling here.
            measures.MeasureItems.ForEach(m => {
                Measures.Add(
                   new MessageMeasureElement()
                   {
                       MeasureId = m.MeasureId,
                       OwnerId = ownerId,
                       Value = m.ActualValue == null ? null : ((decimal)m.ActualValue).ToString(NumberFormatInfo.InvariantInfo),
                       Adjustments = CreateAdjustments(m.Adjustments)
                   }
               );
            });
        }

        /// <summary>
        /// Returns null rather than an empty list when there are no adjustments, so no Adjustments
        /// content is written for that measure.
        /// </summary>
        private List<AdjustmentElement> CreateAdjustments(Adjustments adjustments)
        {
            List<AdjustmentElement> result = null;
            if (adjustments != null && adjustments.HasAdjustments)
            {
                result = new List<AdjustmentElement>();
                foreach (var item in adjustments.AdjustmentList)
                {
                    var adjustmentElement = new AdjustmentElement()
                    {
                        Value = item.Value,
                        ReasonId = item.ReasonId,
                        ReasonNote = item.ReasonNote,
                        DispositionId = item.DispositionId
                    };
                    result.Add(adjustmentElement);
                }
            }
            return result;
        }

        /// <summary>
        /// Set Serializable properties from an Item instance
        /// </summary>
        /// <param name="item">An Item instance</param>
        public void SetFormItemData(Item item)
        {
            this.ItemId = item.ItemId;
            // When the item has barcodes, the first barcode key is sent in place of the item key,
            // and any later barcodes are ignored.
            this.ItemKey = item.HasBarcodes ? item.Barcodes.BarcodeList[0].Key : item.ItemKey;
            this.Status = item.Status;
            // The null-conditional reads leave the stop, job and customer fields null for an item
            // that has no parent job.
            this.StopId = item.ParentJob?.ReconcileStopId;
            this.JobName = item.ParentJob?.JobName;
            this.JobId = item.ParentJob?.JobId;
            this.CustomerNumber = item.ParentJob?.ReconcileCustomerNumber;
            this.PalletId = item.PalletId;
            // An item added during arrival reconcile reports zero expected pieces, so only
            // ActualPcs carries its count.
            this.Pcs = (item.IsAddedDuringArrivalReconcile ? 0 : item.Pcs);
            this.ActualPcs = item.ActualPcs;
            this.IsAdded = item.IsAdded;

            //Add Measures
            if (item.HasMeasures)
            {
                this.Measures = new List<MessageMeasureElement>();
                AddMeasuresToElement(item.Measures, item.ItemId);
                // should update actpcs from this list of measures as well
                this.ActualPcs = item.Measures.GetQuantityFromMeasures(this.ActualPcs);
            }

            this.IsScanned = item.IsScanned;
            // ServicedOnPallet is false when PalletInfo is missing.
            this.ServicedOnPallet = item?.PalletInfo?.ServicedOnPallet ?? false;
            this.TStamp = item.TStamp;

            //Add Adjustment
            if (item.HasAdjustments)
            {
                // Only the first adjustment's reason goes on the item; any further adjustments
                // still appear under the measures.
                var firstAdjustment = item.Adjustments.AdjustmentList[0]; // expects only one to be present
                // An empty note becomes null, so the ReasonNote attribute is omitted rather than
                // sent empty.
                this.ReasonNote = firstAdjustment.ReasonNote.NullIfEmpty();
                this.ReasonId = firstAdjustment.ReasonId;
            }
            else
            {
                // The reason fields are cleared explicitly, so reusing an element for an item
                // without adjustments does not carry over the old reason.
                this.ReasonNote = null;
                this.ReasonId = null;
            }
        }
    }

    /// <summary>
    /// This list serializes as the ReconcileItem entries inside ReconcileItems in ReconcileRequest.
    /// </summary>
    public class ReconcileItemElements : List<ReconcileItemElement>
    {
        /// <summary>
        /// add one Item to this list
        /// </summary>
        /// <param name="item">Item element to add</param>
        /// <param name="IsAddedAndExpected">is this an added and expected item?</param>
        public void AddItem(Item item, bool IsAddedAndExpected = false)
        {
            // Item might be null for some tests
            if (item != null)
            {
                var itemElem = new ReconcileItemElement(item);
                if (IsAddedAndExpected)
                {
                    // IsAdded is cleared only when IsAddedAndExpected is true; items that were
                    // added but not expected keep IsAdded set.
                    itemElem.IsAddedAndExpected = IsAddedAndExpected;
                    // if its added and expected, make it look non-added so that GLN doesn't create another added item
                    itemElem.IsAdded = false;
                }
                this.Add(itemElem);
            }
        }

        public void AddItems(List<Item> items)
        {
            // Null and empty lists are ignored; a null item inside the list is skipped by AddItem.
            if (items != null && items.Count > 0)
            {
                foreach (var item in items)
                {
                    this.AddItem(item);
                }
            }
        }
    }

    #region serialization classes

    /// <summary>
    /// wGLN Comm for Reconcile Arrival Depot and Received order status messages for an order.
    /// </summary>
    [XmlRoot("MLW")]
    public class ReconcileRequest : BaseRouteRequestWithFD
    {
        /// <summary>
        /// Every reconcile request is sent with the RECONCILE command.
        /// </summary>
        public ReconcileRequest()
            : base(Communication.Enums.Commands.RECONCILE)
        {
        }

        #region properties

        [XmlAttribute]
        public string StopId { get; set; }

        /// <summary>
        /// Reconcile start time could be stored locally... so it needs to not be serialized locally.
        /// the xml is not serializable or deserializable... have a string version for that
        /// </summary>
        [XmlIgnore]
        public DateTime ReconcileStartTime { get; set;  }

        /// <summary>
        /// Use XML Attribute for ReconcileStartTime with the time formatted into string for the server
        /// </summary>
        [XmlAttribute("ReconcileStartTime")]
        public string ReconcileStartTimeXml
        {
            get { return DateTimeUtil.ToValidwGLNDateTimeStr(this.ReconcileStartTime); }
            set { this.ReconcileStartTime = DateTimeUtil.ParsewGlnDateTime(value); }
        }

        /// <summary>
        /// Reconciles are either Arrival Depot or Received.  The Purpose of this element is to indicate
        /// which Reconcile type is being processed
        /// </summary>
        [XmlAttribute]
        public ReconcileType ReconcileType { get; set; }

        [XmlAttribute(DataType="boolean")]
        public bool IsAdHoc { get; set; }

        [XmlIgnore]
        public bool IsReceiver { get; set; }


        /// <summary>
        /// SQLite.Ignore keeps the string mirror out of local storage; only the bool property is
        /// meant to persist.
        /// </summary>
        [XmlAttribute("IsReceiver")]
        [SQLite.Ignore]
        public string IsReceiverStr { 
            get { return StringUtil.BoolToXmlTrueOrNull(IsReceiver); } 
            set { IsReceiver = StringUtil.ToBool(value); }
        }

        [XmlIgnore]
        public bool IsReceiverOnly { get; set; }

        [XmlAttribute("IsReceiverOnly")]
        [SQLite.Ignore]
        public string IsReceiverOnlyStr
        { 
            get { return StringUtil.BoolToXmlTrueOrNull(IsReceiverOnly); } 
            set { IsReceiverOnly = StringUtil.ToBool(value); }
        }

        [XmlArray("ReconcileItems")]
        [XmlArrayItem("ReconcileItem")]
        public ReconcileItemElements ReconcileItems { get; set; }

        [XmlElement("UnexpectedItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MessageAuditItem> UnexpectedItems { get; set; }

        #endregion properties

        #region methods and overrides

        public void AddItem(Item item)
        {
            // The list is created lazily, so a request that never has items added keeps
            // ReconcileItems null and omits the element.
            if (this.ReconcileItems == null)
            {
                this.ReconcileItems = new ReconcileItemElements();
            }
            this.ReconcileItems.AddItem(item);
        }

        public void AddItems(List<Item> items)
        {
            if (this.ReconcileItems == null)
            {
                this.ReconcileItems = new ReconcileItemElements();
            }
            if (items != null)
            {
                // The reconcile service is resolved only when at least one item is added, so the
                // common path needs no service lookup.
                if (items.Any(i => i.IsAdded))
                {
                    var arrivalItems = Resolver.Resolve<IReconcileService>().ArrivalReconcilePurposeIds;
                    foreach (var item in items)
                    {
                        // An added item counts as expected only when it is not undeliverable and
                        // its purpose is one of the arrival-reconcile purposes.
                        bool isAddedAndExpected = item.IsAdded
                            && item.Status != RoutingStatus.Undeliverable
                            && arrivalItems.Contains(item.PurposeId);

                        this.ReconcileItems.AddItem(item, isAddedAndExpected);
                    }
                }
                else
                {
                    this.ReconcileItems.AddItems(items);
                }
            }
        }

        #endregion methods
    }
    #endregion serialization classes
}
