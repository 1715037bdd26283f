/*
 * Item models one routing item inside a job and stop; it is read from XML attributes and elements
 * and saved through SQLite, where properties marked Ignore are skipped. Every status write goes
 * through Status, which stamps ServiceTime when the item reaches a final or missed state;
 * StatusInt and StatusForDb are only views of that one value. Initialize passes the item's Id down
 * to each child collection and then links ParentJob, ParentStop and ParentTrip. That linking must
 * happen before ScanRequired, CanStatus or CanBeRestored are read, because they use ParentStop
 * directly. CopyItem and CloneItem copy an item under a job, either as-is or reopened from its
 * reopen-enabled adjustments.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using IConfiguration = Ralbebex.Mobile.Core.Interfaces.IConfiguration;
using IgnoreAttribute = SQLite.IgnoreAttribute;
using JsonIgnore = Newtonsoft.Json.JsonIgnoreAttribute;

namespace Ralbebex.Mobile.Routing.Model.Models
{
	public class Item : RoutingEntity, IComparable
	{
		/// <summary>
		/// Backing field for Status; write it only through the Status setter so the ServiceTime
		/// stamp is kept.
		/// </summary>
		private RoutingStatus _status;
		/// <summary>
		/// Stays null until RemainingPcs is first read or written, which lets it default lazily to
		/// Pcs.
		/// </summary>
		private int? _remainingPcs;

		public Item()
		{
			// Goes through StatusInt into the Status setter; PENDING is neither final nor missed,
			// so ServiceTime is not stamped here.
			StatusInt = (int) RoutingStatus.PENDING;
		}

		[XmlAttribute("Id")]
		public string ItemId { get; set; }
		[XmlAttribute("Key")]
		public string ProductKey { get; set; }
		[XmlAttribute]
		public string ProductDesc { get; set; }
		[XmlAttribute("IKey")]
		public string ItemKey { get; set; }
		[XmlAttribute("Name")]
		public string ItemName { get; set; }
		[XmlAttribute("DispId")]
		public string DispId { get; set; }
		[XmlAttribute]
		public string Desc { get; set; }
		[XmlAttribute]
		public string Comment { get; set; }
		[XmlAttribute]
		public string PurposeId { get; set; }
		/// <summary>
		/// Has no XmlIgnore, so XmlSerializer writes it as a child element.
		/// </summary>
		public DateTime ServiceTime { get; set; }

		[XmlIgnore]
		public bool LoadedOnCart { get; set; }

		[XmlIgnore]
		public bool FieldDataCollected { get; set; }

		[XmlIgnore]
		[Ignore]
		public virtual RoutingStatus Status
		{
			get { return _status; }
			set
			{
				_status = value;
				// Runs on every assignment, even a repeat of the same status, so setting COMPLETE
				// twice moves ServiceTime to the later local time.
				if (HasFinalStatus || _status == RoutingStatus.MISSED || _status == RoutingStatus.MISSWITHOUTATTEMPT)
				{
					ServiceTime = DateTime.Now;
				}
			}
		}

		/// <summary>
		/// The only status property without SQLite's Ignore, so it is the one mapped to the
		/// database; it reads and writes through Status.
		/// </summary>
		[XmlIgnore]
		public RoutingStatus StatusForDb
		{
			get { return Status; }
			set { Status = value; }
		}

		[XmlAttribute("Status", DataType = "int"), DefaultValue(RoutingStatus.PENDING)]
		[Ignore]
		public int StatusInt
		{
			get { return (int) Status; }
			// Integers are converted with ToEnum, which is given UNKNOWN as its default, and the
			// result goes through the Status setter.
			set { Status = value.ToEnum(RoutingStatus.UNKNOWN); }
		}

		[XmlIgnore]
		[Ignore]
		public int Pcs
		{
			// Truncates toward zero, so a PcsDbl of 2.7 gives 2 and -2.7 gives -2; the setter
			// stores the int back as a double.
			get { return (int) Math.Truncate(PcsDbl); }
			set { PcsDbl = value; }
		}

		/// <summary>
		/// The serialized piece count; Pcs is only an integer view of it.
		/// </summary>
		[XmlAttribute("Pcs", DataType = "double")]
		public double PcsDbl { get; set; }
		[XmlAttribute("Vol", DataType = "double")]
		public double Vol { get; set; }
		[XmlAttribute("Wt", DataType = "double")]
		public double Wt { get; set; }

		[XmlElement("Extensions", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[Ignore]
		public Extensions Extensions { get; set; }

		[XmlElement("Measures", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[Ignore]
		public Measures Measures { get; set; }

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] //<Barcodes>
		[Ignore]
		public Barcodes Barcodes { get; set; }

		[XmlAttribute("GTIN")]
		public string GTIN { get; set; }
		
		[XmlElement("ADR")]
		[Ignore]
		public ADR ADR { get; set; }

		[XmlIgnore]
		[Ignore]
		public GS1Barcodes GS1Barcodes { get; set; }

		[XmlElement("ItemExpectedPayment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[Ignore]
		public ItemExpectedPayment ExpectedPayment { get; set; }

		[XmlAttribute("Seq")]
		public int Sequence { get; set; }

		/// <summary>
		/// Actual item pcs when created
		/// </summary>
		[XmlIgnore]
		public double OrderedPcs { get; set; }

		[XmlElement]
		[Ignore]
		public VerifyItems VerifyItems { get; set; }

		/// <summary>
		/// Saved so that an item can be restored.  Any change to status should be done through the
		/// status property.
		/// </summary>
		[XmlIgnore]
		public RoutingStatus LastStatusChange { get; set; }

		[XmlIgnore]
		public int LastCompleteOperation { get; set; }

		[XmlIgnore]
		public bool LastStatusIsScanned { get; set; }

		[XmlIgnore]
		[Ignore]
		public string ActualScannedValue { get; set; }

		[XmlIgnore]
		public string JobId { get; set; }
		[XmlIgnore]
		public string ShadowJobId { get; set; }

		[XmlIgnore]
		[JsonIgnore]
		[Ignore]
		public Trip ParentTrip { get; set; }
		[XmlIgnore]
		[JsonIgnore]
		[Ignore]
		public Stop ParentStop { get; set; }
		[XmlIgnore]
		[JsonIgnore]
		[Ignore]
		public Job ParentJob { get; set; }

		[XmlIgnore]
		public bool IsScanned { get; set; }

		/// <summary>
		/// In 2020 mode, scanning is required only when the parent stop requires it and the item's
		/// purpose, looked up by PurposeId, requires item scans. Otherwise it needs both the
		/// ScanEnabled and ScanRequired settings; ParentStop must already be linked.
		/// </summary>
		public bool ScanRequired
		{
			get
			{
				var scanRequired = false;
				var configuration = Resolver.Resolve<IConfiguration>();
				if(configuration.Is2020Mode)
				{
					if (ParentStop.ScanRequired)
					{
						scanRequired = PurposeMap.GetById(PurposeId).ScanItemsRequired;
					}
				}
				else
				{
					scanRequired = configuration.ScanEnabled && configuration.ScanRequired;
				}

				return scanRequired;
			}
		}

		[XmlIgnore]
		public bool IsAdded { get; set; }
		[XmlIgnore]
		public bool IsAddedDuringArrivalReconcile { get; set; }
		[XmlIgnore]
		public string AddedReasonId { get; set; }
		[XmlIgnore]
		public DateTime TStamp { get; set; }

		/// <summary>
		/// remaining pcs to service - set to same as pcs
		/// </summary>
		[XmlIgnore]
		public int RemainingPcs
		{
			get
			{
				// The first read copies Pcs; after that, changing Pcs does not change this value.
				// For example, with Pcs 5 a read gives 5, and a later Pcs of 8 still leaves 5.
				if (!_remainingPcs.HasValue)
				{
					_remainingPcs = Pcs;
				}
				return _remainingPcs.Value;
			}
			set
			{
				_remainingPcs = value;
			}
		}

		/// <summary>
		/// actual pcs serviced
		/// </summary>
		[XmlIgnore]
		public int ActualPcs { get; set; }

		/// <summary>
		/// The items that have been reconciled during "Arrive" reconciliation.
		/// This is just used to update the reconciled amount in the stop's cache.
		/// </summary>
		[XmlIgnore]
		public int ArriveReconciledPcs { get; set; }

		[XmlIgnore]
		[Ignore]
		public PalletInfo PalletInfo { get; set; }
		/// <summary>
		/// Null when there is no PalletInfo.
		/// </summary>
		public string PalletId => PalletInfo?.PalletId;
		
		[XmlIgnore]
		[Ignore]
		public Adjustments Adjustments { get; set; }

		[XmlIgnore]
		[Ignore]
		public bool HasMeasures => Measures != null && Measures.HasMeasures;

		[XmlIgnore]
		[Ignore]
		public bool HasMeasureChanges => Measures != null && Measures.HasMeasureChanges;

		[XmlIgnore]
		[Ignore]
		public bool HasExtensions => Extensions != null && Extensions.HasExtensions;

		public bool HasAdjustments => Adjustments != null && Adjustments.HasAdjustments;

		public bool HasBarcodes => Barcodes != null && Barcodes.HasBarcodes;

		/// <summary>
		/// A null PartialCredit counts as zero entries.
		/// </summary>
		public bool HasPartialCredit => (PartialCredit?.Count ?? 0) > 0;

		/// <summary>
		/// True if any of partial credit, adjustments or changed measures is present.
		/// </summary>
		public bool IsAdjusted => HasPartialCredit || HasAdjustments || HasMeasureChanges;

		public bool MatchesBarcode(string barcode)
		{
			return Barcodes != null && Barcodes.Matches(barcode);
		}

		/// <summary>
		/// These three statuses also make the Status setter stamp ServiceTime.
		/// </summary>
		public bool HasFinalStatus
		{
			get { return Status == RoutingStatus.COMPLETE || Status == RoutingStatus.EXCEPTION || Status == RoutingStatus.DEPPICKUPNOTCOMPLETE; }
		}

		[XmlIgnore]
		[Ignore]
		public bool IsHidden => Status == RoutingStatus.DEPPICKUPNOTCOMPLETE;

		[XmlIgnore]
		[Ignore]
		public bool HasFinishedStatus
		{
			get
			{
				// Adds KEPT_OPEN and REOPENED to the final statuses.
				return HasFinalStatus
					   || Status == RoutingStatus.KEPT_OPEN
					   || Status == RoutingStatus.REOPENED;
			}
		}

		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
		public bool CanStatus
		{
			get
			{
				// The normal case: the item is pending and its stop is at ARRIVE; ParentStop must
				// be linked.
				var canStatus = (Status == RoutingStatus.PENDING) && ParentStop.Status == RoutingStatus.ARRIVE;

				if (Status == RoutingStatus.COMPLETE)
				{
					var configuration = Resolver.Resolve<IConfiguration>();
					// Because && binds tighter than ||, EnableItemRestore alone lets a completed
					// item be statused, without 2020 mode.
					if(configuration.Is2020Mode && configuration.EnableAdjustAfterService || configuration.EnableItemRestore)
					{
						return true;
					}
				}

				if (Status == RoutingStatus.EXCEPTION)
				{
					// Exception items can be statused again only when restore is enabled and the
					// item is neither empty nor a reconcile item.
					if (Resolver.Resolve<IConfiguration>().EnableItemRestore && !IsEmpty && !IsReconcileItem)
					{
						return true;
					}
				}
				
				// cannot status Item if it has dependency pickups not "completed yet"
				if (canStatus && ParentJob != null && !IsEmpty)
				{
					// On stops other than the start or final depot, a pending item is blocked when
					// its job is already final or its dependency pickups are not yet completed.
					if (!ParentStop.IsStartOrFinalDepot)
					{
						canStatus = !ParentJob.HasFinalStatus && ParentJob.AreDependencyPickupsCompleted;
					}
				}

				return canStatus;
			}
		}

		[XmlIgnore]
		[Ignore]
		public ItemPartialCredit PartialCredit { get; set; }

		[XmlIgnore]
		public bool IsEmpty { get; set; }

		[XmlIgnore]
		public bool ClosedDuringDepartReconcile { get; set; }

		[XmlIgnore]
		public bool ArriveReconcileComplete { get; set; }

		[XmlIgnore]
		public bool? CanBeReconciled { get; set; }

		public bool AllowsPartialCredit
		{
			get
			{
				// A missing ExpectedPayment or Package makes the lifted comparison false, so only
				// a non-exception item with package quantity above 1 and no measures allows
				// partial credit.
				if(Status != RoutingStatus.EXCEPTION 
					&& ExpectedPayment?.Package?.Qty > 1)
				{
					return !HasMeasures;
				}
				return false;
			}
		}

		[XmlIgnore]
		[Ignore]
		public PartialItemInfo PartialItemInfo { get; set; }

		public bool IsPartialItem => PartialItemInfo != null;

		[XmlIgnore]
		public bool Highlighted { get; set; }

		public bool IsReconcileItem => 
			ParentJob != null ? ParentJob.IsReconcileJob : ParentStop.IsReconcileStop;

		public bool HasChanged
		{
			get
			{
				// Any status other than PENDING, any adjustment or any measure change counts as
				// changed.
				return Status != RoutingStatus.PENDING || HasAdjustments || HasMeasureChanges;
			}
		}

		public bool CanBeRestored(bool isLoadingCart)
		{
			var configuration = Resolver.Resolve<IConfiguration>();
			if (configuration.EnableItemRestore)
			{
				// Reads as ARRIVE, or (loaded or loading on the cart and the stop is a load-cart
				// member).
				if (ParentStop.Status == RoutingStatus.ARRIVE || (LoadedOnCart || isLoadingCart) && ParentStop.IsLoadCartMember)
				{
					if (HasChanged && !IsEmpty)
					{
						// Outside 2020 mode any changed, non-empty item qualifies; in 2020 mode it
						// must also be final and not a reconcile item.
						if (!configuration.Is2020Mode)
						{
							return true;
						}
						else
						{
							return !IsReconcileItem && HasFinalStatus;
						}
					}
				}
			}

			return false;
		}

		public bool CanBeReopened()
		{
			var configuration = Resolver.Resolve<IConfiguration>();
			if (configuration.Is2020Mode 
				&& configuration.EnableItemReopen
				&& HasAdjustments)
			{
				var reasonUtil = new ReasonUtil(configuration);

				// Each active adjustment is mapped to its reason; reopening needs at least one
				// reason with ReopenEnabled.
				var reasons = Adjustments.GetActiveAdjustments().Select(adj => reasonUtil.GetReasonById(adj.ReasonId));
				return reasons?.Any(a => a.ReopenEnabled) ?? false;
			}

			return false;
		}

		public string UnitOfMeasure
		{
			get
			{
				// Uses only the first measure item's units; without measures it falls back to the
				// localized text for "PartialCreditPage_Units".
				if(HasMeasures)
				{
					return Measures.MeasureItems[0].Units;
				}
				return Resolver.Resolve<ILocalizationService>().Format("PartialCreditPage_Units");
			}
		}

		public bool ManualPromptOnMeasure
		{
			get
			{
				if(!HasMeasures)
				{
					return false;
				}
				// Like UnitOfMeasure, only the first measure item is consulted.
				return Measures.MeasureItems[0].ManualPrompt;
			}
		}

		public bool HasGS1Barcodes => GS1Barcodes?.HasGS1Barcodes ?? false;

		public bool HasVerifyItems => VerifyItems?.HasVerifyItems ?? false;

		/// <summary>
		/// True once an ADR element with an item list is present; an empty list still counts.
		/// </summary>
		public bool HasADR => ADR?.ADRItems != null;

		public void ClearPaymentData()
		{
			// Only partial credit is cleared; ExpectedPayment is kept.
			PartialCredit = null;
		}

		public void Initialize(Job job, bool setStatus = true)
		{
			// Pass setStatus false to keep a status already loaded; otherwise the item is reset to
			// PENDING.
			if (setStatus)
			{
				Status = RoutingStatus.PENDING;
			}

			// Each child collection that has content receives this item's Id, which ties its rows
			// to the item.
			if (HasMeasures)
			{
				Measures.IntializeItems(Id);
			}

			if (HasExtensions)
			{
				Extensions.IntializeItems(Id);
			}

			if (HasAdjustments)
			{
				Adjustments.InitializeDbIds(Id);
			}

			if (HasBarcodes)
			{
				Barcodes.InitializeDbIds(Id);
			}

			if (HasVerifyItems)
			{
				VerifyItems.InitializaDbIds(Id);
			}

			if (PalletInfo != null)
			{
				PalletInfo.InitializeDbIds(Id);
			}

			if (PartialItemInfo != null)
			{
				PartialItemInfo.InitializeDbIds(Id);
			}

			if (HasADR)
			{
				ADR.InitializeDbIds(Id);
			}

			// Linking is done last, so the job must already have its ParentStop.
			SetDependencies(job);
		}

		public virtual void SetDependencies(Job parent)
		{
			// Records JobId next to the object reference, then links the job's stop and trip.
			ParentJob = parent;
			JobId = parent.Id;
			SetDependencies(parent.ParentStop);
		}

		public virtual void SetDependencies(Stop stop)
		{
			ParentStop = stop;
			// The trip is always taken from the stop, so the stop must carry its ParentTrip.
			ParentTrip = stop.ParentTrip;
		}

		public void AddAdjustment(Adjustment adjustment)
		{
			// The collection is created on first use; AddMeasure and AddBarcode follow the same
			// pattern.
			if (Adjustments == null)
			{
				Adjustments = new Adjustments();
			}

			Adjustments.Add(adjustment);
		}

		public void AddMeasure(Measure measure)
		{
			if (Measures == null)
			{
				Measures = new Measures();
			}

			Measures.Add(measure);
		}

		public void AddBarcode(string barcode)
		{
			if (Barcodes == null)
			{
				Barcodes = new Barcodes();
			}

			Barcodes.AddBarcode(barcode);
		}

		public void AddGS1Barcode(string barcode)
		{
			if (GS1Barcodes == null)
			{
				GS1Barcodes = new GS1Barcodes();
			}

			// The item's Id is passed along with each GS1 barcode.
			GS1Barcodes.AddGS1Barcode(barcode, Id);
		}

		/// <summary>
		/// true if RemainingPcs &lt;= zero
		/// </summary>
		public bool UpdateServiceQty(int serviceQty = 0)
		{
			// If nothing remains, no counts change and the result is true. A serviceQty of 0 means
			// service everything: with 5 remaining, ActualPcs gains 5 and the result is true. A
			// serviceQty of 3 leaves 2 and returns false; 7 leaves -2 and returns true.
			if (RemainingPcs > 0)
			{
				if (serviceQty == 0)
				{
					serviceQty = RemainingPcs; // first default to RemainingPcs
				}

				ActualPcs += serviceQty;
				RemainingPcs -= serviceQty;
			}
			return RemainingPcs <= 0;
		}

		public int GetAdjustmentTotal(bool onlyNegativeAdjustments = false)
		{
			if (HasAdjustments)
			{
				var adjustments = Adjustments.GetActiveAdjustments();
				if (onlyNegativeAdjustments)
				{
					// Only active adjustments count. For values -2 and 3 the total is 1, and the
					// negative-only total is -2.
					return adjustments.Sum(adj => adj.Value < 0 ? adj.Value : 0);
				}
				return adjustments.Sum(adj => adj.Value);
			}
			return 0;
		}

		public Item CloneItem(Job parentJob, bool reopen = false)
		{
			// Adjustments are included, but payment data is not beyond the ExpectedPayment that
			// CopyItem always clones.
			var copyItem = new Item();
			copyItem.CopyItem(this, parentJob, reopen, includeAdjustments: true);
			return copyItem;
		}

		public void CopyItem(Item source, Job parentJob, bool reopen = false, bool includePaymentData = false, bool includeAdjustments = true)
		{
			// Parents are linked first so the copy belongs to parentJob before any data is set.
			SetDependencies(parentJob);

			// get scalar data first
			Comment = source.Comment;
			// Status is set before ServiceTime so the stamp from the setter is replaced by the
			// source's time.
			Status = source.Status;
			Desc = source.Desc;
			DispId = source.DispId;
			ItemId = source.ItemId;
			ItemKey = source.ItemKey;
			GTIN = source.GTIN;
			ItemName = source.ItemName;
			PurposeId = source.PurposeId;
			Pcs = source.Pcs;
			ProductKey = source.ProductKey;
			ProductDesc = source.ProductDesc;
			IsAdded = source.IsAdded;
			IsAddedDuringArrivalReconcile = source.IsAddedDuringArrivalReconcile;
			IsScanned = source.IsScanned;
			IsEmpty = source.IsEmpty;
			LoadedOnCart = source.LoadedOnCart;
			ServiceTime = source.ServiceTime;
			FieldDataCollected = source.FieldDataCollected;

			// Child collections are cloned and keyed to this item's Id, not the source's.
			Barcodes = Barcodes.CloneBarcodes(source.Barcodes, Id);
			Extensions = Extensions.CloneExtensions(source.Extensions, Id);
			Measures = Measures.CloneMeasures(source.Measures, Id);
			PalletInfo = PalletInfo.ClonePalletInfo(source.PalletInfo, Id);
			GS1Barcodes = GS1Barcodes.CloneBarcodes(source.GS1Barcodes, Id);
			VerifyItems = VerifyItems.CloneVerifyItems(source.VerifyItems, Id);
			ADR = ADR.CloneADR(source.ADR, Id);

			LastStatusChange = source.LastStatusChange;
			LastCompleteOperation = source.LastCompleteOperation;
			LastStatusIsScanned = source.LastStatusIsScanned;
			Sequence = source.Sequence;
			ActualScannedValue = source.ActualScannedValue;
			ShadowJobId = source.ShadowJobId;

			if (reopen)
			{
				// A reopened copy starts pending, and only reopen-enabled adjustments are carried
				// over.
				Status = RoutingStatus.PENDING;


				var newPcs = CloneReopenableAdjustments(source);
				
				// The new count is the negated sum of those adjustments, so -3 and -1 give 4
				// pieces with nothing serviced. With 0, the source's Pcs stays, and on a fresh
				// copy RemainingPcs lazily reads it.
				if (newPcs != 0)
				{
					Pcs = newPcs;
					RemainingPcs = newPcs;
					ActualPcs = 0;
					ArriveReconciledPcs = 0;
				}
			}
			else
			{
				// clone remaining
				RemainingPcs = source.RemainingPcs;
				ActualPcs = source.ActualPcs;
				ArriveReconciledPcs = source.ArriveReconciledPcs;
				if(includeAdjustments)
				{
					Adjustments = Adjustments.CloneAdjustments(source.Adjustments, Id, false);
				}

				if (includePaymentData)
				{
					ExpectedPayment = ItemExpectedPayment.Clone(source.ExpectedPayment);
					PartialCredit = ItemPartialCredit.Clone(source.PartialCredit);
				}
			}

			// Runs on every path, so includePaymentData adds only PartialCredit beyond this.
			ExpectedPayment = ItemExpectedPayment.Clone(source.ExpectedPayment);
		}

		private int CloneReopenableAdjustments(Item sourceItem)
		{
			var newPcs = 0;

			if (sourceItem.HasAdjustments)
			{
				Adjustments adjustments = new Adjustments();
				var reasonUtil = new ReasonUtil(Resolver.Resolve<IConfiguration>());

				foreach (var uadjustment in sourceItem.Adjustments.AdjustmentList)
				{
					// Void adjustments and those whose reason lacks ReopenEnabled are dropped;
					// each kept value is subtracted, turning reductions into pieces to redo.
					if (!uadjustment.IsVoid && reasonUtil.GetReasonById(uadjustment.ReasonId).ReopenEnabled)
					{
						newPcs -= uadjustment.Value;
						adjustments.Add(uadjustment);
					}
				}

				// The filtered set is cloned under this item's Id, with true passed as the clone
				// flag.
				Adjustments = Adjustments.CloneAdjustments(adjustments, Id, true);
			}

			return newPcs;
		}

		public int CompareTo(object obj)
		{
			if (obj is Item)
			{
				var itemObj = obj as Item;

				// Items are equal only with the same ItemId and with ParentJob and Measures equal
				// under ==.
				if (ItemId == itemObj.ItemId && ParentJob == itemObj.ParentJob && Measures == itemObj.Measures)
				{
					return 0;
				}
				// Other items are ordered by ItemId using string comparison; any non-Item argument
				// sorts as -1.
				return ItemId.CompareTo(itemObj.ItemId);
			}
			return -1;
		}

		public string GetServiceItemLogInfo(string qtyInfo = null)
		{
			// An empty scanned value logs as n/a, otherwise it is quoted, for example: Serviced
			// item 'A1' key: 'K' name: 'N' qty: '2' status: 'COMPLETE' scanned: 'X'.
			var scanned = string.IsNullOrEmpty(ActualScannedValue) ? "n/a" : "'"+ ActualScannedValue +"'";
			var result = "Serviced item '" + ItemId + "' key: '" + ItemKey + "' name: '" + ItemName + "' ";
			if (!string.IsNullOrEmpty(qtyInfo))
			{
				result += "qty: '" + qtyInfo + "' ";
			}
			result += $"status: '{Status}' " + "scanned: " + scanned;

			return result;
		}

		public override string ToString()
		{
			// Gives only the item id and name.
			return "Item id: " + ItemId + ", name: " + ItemName;
		}
	}
}
