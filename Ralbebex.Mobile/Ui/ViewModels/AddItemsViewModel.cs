/*
 * Backs a page where the user builds a list of new items for one job, typed in or found by
 * barcode, before committing them to the route. The entry fields (key, name, quantity, reason,
 * purpose, job type) gate AddButtonEnabled. AddNewItem turns them into an Item, wraps it in an
 * ItemTierModel with a single remove swipe button, appends it to UnfilteredItems and clears the
 * fields. In 2020 mode an empty parent job also receives each item at once through the nested
 * TemporaryJobItems, which OnCancel and the existing-job path of OnDoneClicked take back out.
 * ParentJob and ParentStop must be set before LoadData, because reasons, purposes, job types and
 * the temporary tracking all read them. OnDoneClicked then either hands the list to the routing
 * service for an existing job or attaches it to an added job, and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Unity;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Ralbebex.Mobile.UiControls.Enums;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AddItemsViewModel : ListViewModelBase
    {
        /// <summary>
        /// Item level 3
        /// </summary>
        public const int ITEM_LEVEL = 3;

        private string _itemKey = string.Empty;

        #region Properties
        [Unity.Dependency]
        public IRoute Route { get; set; }

        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        public Stop ParentStop
        {
            // A stop set directly takes precedence, so a job with no explicit stop still resolves
            // one through its own ParentStop.
            get { return _parentStop ?? ParentJob?.ParentStop; }
            set { _parentStop = value; }
        }

        private Stop _parentStop;

        public Job ParentJob
        {
            get { return _parentJob; }
            // Each assignment builds a fresh TemporaryJobItems for the new job, so any items
            // tracked for the previous job are no longer cleared by OnCancel or done. Assign it
            // before adding items.
            set
            {
                _parentJob = value;
                TemporaryItems = new TemporaryJobItems(_parentJob);
            }
        }

        private Job _parentJob;

        /// <summary>
        /// When true, the currently selected item created by the AddItemsViewModel should be added to the currently selected stop.
        /// </summary>
        public bool AddJobToStop { get; set; }

        /// <summary>
        /// Since MatchPurpose has to do with Stops only, we only need to see if the ParentStop has this required.
        /// </summary>
        public bool PurposeMatchRequired => ParentStop?.PurposeMatchRequired ?? false;

        public override bool ScanIsVisible => !HasCheckedItems;

        public bool DeleteIsVisible => HasCheckedItems;

        public bool DoneIsVisible => Items.Any();

        public Action OnDoneAction { get; set; }

        public bool ItemNameIsVisible => !Config.Is2020Mode;

        public string Title => Localization.GetString(Config.Is2020Mode ? "AddItems_ItemTitle" : "AddItems_JobTitle");

        public string RightInfo => Localization.FormatCount("AddItems_ItemCountInfo", Items?.Count ?? 0);

        private TemporaryJobItems TemporaryItems;

        public bool AddButtonEnabled
        {
            // In 2020 mode a reason (when required), key and quantity are needed, plus a purpose
            // when the purpose picker is shown. Otherwise key, name and a job type are needed;
            // JobTypeText is empty for SkipStop, so that type keeps the button disabled.
            get
            {
                if (Config.Is2020Mode)
                {
                    var isValid = ReasonIsValid && ValidString(ItemKey) && ValidString(ItemQuantity);
                    if (isValid && PurposeIsVisible)
                        isValid = PurposeIsValid;
                    return isValid;
                }

                return ValidString(ItemKey) && ValidString(ItemName) && ValidString(JobTypeText);
            }
        }

        /// <summary>
        /// Whitespace-only input counts as empty, so "  " fails while " A1 " passes.
        /// </summary>
        private new bool ValidString(string str) => !string.IsNullOrEmpty(str?.Trim());

        public HashSet<string> AlreadyChecked { get; set; } = new HashSet<string>();

        public bool HasCheckedItems => Items.Any(i => i.IsSelected);
        #endregion

        #region SwipeButtonBuilders
        public override void ActionButtonClick(string tierId, int actionType)
        {
            ProcessActionButtonClick(tierId, actionType);
        }

        /// <summary>
        /// REMOVE is the only action handled, matching the single button that BuildSwipeButtonList
        /// offers. It first drops the entry from AlreadyChecked and then from the list.
        /// </summary>
        private void ProcessActionButtonClick(string tierId, int actionType)
        {
            if (Items == null)
                return;

            var itModel = Items.GetById(tierId) as ItemTierModel;
            if (itModel == null)
                return;

            var selectedItems = new List<SwipeTierModelBase> { itModel };

            if (actionType == (int)ButtonActionType.REMOVE)
            {
                RemoveFromMap(selectedItems);
                RemoveItems(selectedItems);
            }
        }
        public override void OnTierSelected(string tierId, bool selected)
        {
            // The checkbox state changes the status icon and the visibility of the delete and scan
            // buttons, so both notifications follow the flag.
            Items.GetById(tierId).IsSelected = selected;
            OnPropertyChanged(nameof(StatusIconIsVisible));
            OnListEntryCheckUpdate();
        }

        public override void LoadItems(TierModelCollectionManager tmcMgr)
        {
            // Only tags the manager with the owner's type name. Entries reach this list through
            // AddNewItem rather than through a load here.
            tmcMgr.OwnerInfo = GetType().Name;
        }
        #endregion

        #region Remove
        internal void RemoveItem(SwipeTierModelBase itModel)
        {
            var selectedItems = new List<SwipeTierModelBase>();
            // The temporary copy is removed here, and RemoveItems tries the same removal again. A
            // second removal of an absent item has no further effect on the list.
            TemporaryItems?.Remove((itModel as ItemTierModel).Item);
            selectedItems.Add(itModel);
            RemoveItems(selectedItems);
        }

        /// <summary>
        /// With no argument, every checked entry is removed, which is the path the delete button
        /// takes.
        /// </summary>
        internal void RemoveItems(List<SwipeTierModelBase> tierList = null)
        {
            if (tierList == null)
                tierList = Items.CheckedEntries;

            foreach (var itm in tierList)
            {
                RemoveItemFromList(itm);

                // Items are taken out of the job's own list only when the job already has items,
                // so removing entries from a job without items only edits this page.
                if (ParentJob.HasItems && (itm as ItemTierModel) is ItemTierModel itTier)
                {
                    TemporaryItems?.Remove(itTier.Item);
                    ParentJob.Items.Remove(itTier.Item);

                }
            }

            // The refresh is queued on the UI thread because it resets bound collections and
            // raises property notifications.
            Device.BeginInvokeOnMainThread(ListUpdated);
        }

        private void ListUpdated()
        {
            ResetItems();
            OnPropertiesChanged();
            ResetList();
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Raised after list changes, so bindings re-read the entry fields, the button visibility
        /// and the item count together.
        /// </summary>
        public void OnPropertiesChanged()
        {
            OnPropertyChanged(nameof(ItemPurpose));
            OnPropertyChanged(nameof(ItemReason));
            OnPropertyChanged(nameof(ItemKey));
            OnPropertyChanged(nameof(ItemName));
            OnPropertyChanged(nameof(ItemQuantity));
            OnPropertyChanged(nameof(ScanIsVisible));
            OnPropertyChanged(nameof(DeleteIsVisible));
            ForceOnPropertyChanged(nameof(DoneIsVisible));
            OnPropertyChanged(nameof(AddButtonEnabled));
            OnPropertyChanged(nameof(RightInfo));
        }

        /// <summary>
        /// Every entry field feeds AddButtonEnabled, so each field change also re-evaluates the
        /// button.
        /// </summary>
        private void OnAddPropertyChanged(string propName)
        {
            OnPropertyChanged(propName);
            OnPropertyChanged(nameof(AddButtonEnabled));
        }

        private void SetActionButtonCollection(ItemTierModel itModel)
        {
            itModel.SwipeButtonListBuilder = BuildSwipeButtonList;
        }

        private ActionButtonCollection BuildSwipeButtonList(SwipeListTierBase tmb)
        {
            var swipeButtons = new ActionButtonCollection();
            swipeButtons.AddButtonAction(ButtonActionType.REMOVE);

            return swipeButtons;
        }

        public override SwipeTierModelBase FindMatch(string matchStr)
        {
            // Matching runs only in 2020 mode, where the name field is hidden. It returns the
            // first unfiltered entry whose Match accepts the string, or null.
            if (!ItemNameIsVisible)
            {
                var foundTier = UnfilteredItems.FirstOrDefault(i => i.Match(matchStr));
                if (foundTier != null)
                    return foundTier;
            }

            return null;
        }

        public override void OnListEntryCheckUpdate()
        {
            base.OnListEntryCheckUpdate();
            OnPropertyChanged(nameof(DeleteIsVisible));
        }

        public bool ListHasItems => Items.Any();

        #region Barcode
        public string ItemKey
        {
            get { return _itemKey; }
            set
            {
                // The value is only stored and announced when it differs. Any new key clears
                // BarcodeProcessed, so a stale scan result is not applied to a different key.
                if (_itemKey != value)
                {
                    _itemKey = value;
                    OnAddPropertyChanged(nameof(ItemKey));
                    BarcodeProcessed = false;
                }
            }
        }

        public bool BarcodeProcessed { get; internal set; }

        public bool ScanEnabled => Config.ScanEnabled && Config.ScanKey.IsItemLevel;

        private string _itemName = string.Empty;

        public string ItemName
        {
            get { return _itemName; }
            set
            {

                _itemName = value;
                OnAddPropertyChanged(nameof(ItemName));
            }
        }

        public List<StopTypes> JobTypes { get; set; }

        /// <summary>
        /// SkipStop maps to an empty text, which AddButtonEnabled treats as no job type chosen.
        /// </summary>
        public string JobTypeText => JobType != StopTypes.SkipStop
            ? Localization.GetEnumString(JobType)
            : string.Empty;

        private StopTypes jobType;

        public StopTypes JobType
        {
            get { return jobType; }
            set
            {
                jobType = value;
                OnAddPropertyChanged(nameof(JobTypeText));
            }
        }
        #endregion

        #region Purpose
        public string ItemPurposeText => ItemPurpose?.Name ?? Localization.GetString("AddItem_PurposeSelectButtonDefaultText");

        /// <summary>
        /// Reconcile jobs never show the purpose picker, and outside 2020 mode it is hidden as
        /// well.
        /// </summary>
        public bool PurposeIsVisible => Config.Is2020Mode && !(ParentJob?.IsReconcileJob ?? false);

        private bool _itemPurposeEnabled = true;
        public bool ItemPurposeEnabled
        {
            get { return _itemPurposeEnabled; }
            set
            {
                _itemPurposeEnabled = value;
                OnPropertyChanged(nameof(ItemPurposeEnabled));
            }
        }
        #endregion

        #region Error handling
        public bool GoBackOnFailure { get; set; }
        #endregion

        /// <summary>
        /// This property is for adding a pending item instead of an accepted item to the current trip (T2020)
        /// </summary>
        public bool AddPendingItems { get; set; }

        public SyncResponsePurpose ItemPurposeDefault { get; set; }

        private SyncResponsePurpose _itemPurpose;

        public SyncResponsePurpose ItemPurpose
        {
            get => _itemPurpose;
            set
            {
                _itemPurpose = value;
                OnAddPropertyChanged(nameof(ItemPurposeText));
            }
        }

        /// <summary>
        /// Depot stops need no purpose, so a null ItemPurpose is still valid there.
        /// </summary>
        public bool PurposeIsValid => IsDepot || ItemPurpose != null;
        #endregion

        #region Quantity
        public int ItemQuantityAsInt => ItemQuantity.ToInt(1);
        private String _itemQuantity;
        public String ItemQuantity
        {
            // While no quantity has been typed (null), the getter falls back to "1" when the
            // config forces quantity one, otherwise to empty, which fails validation.
            get { return _itemQuantity ?? ItemQuantityDefault; }
            set
            {
                _itemQuantity = value;
                OnAddPropertyChanged(nameof(ItemQuantity));
            }
        }

        public String ItemQuantityDefault => Config.ItemQuantityAlwaysOne ? "1" : string.Empty;

        public bool ItemQuantityEnabled => !Config.ItemQuantityAlwaysOne;
        #endregion

        #region Reason
        public string ItemReasonText => ItemReason?.Label ?? Localization.GetString("AddItem_ReasonSelectButtonDefaultText");

        public List<SyncResponseReason> ItemReasons { get; private set; }

        private SyncResponseReason _itemReason;
        public SyncResponseReason ItemReason
        {
            get => _itemReason;
            set
            {
                _itemReason = value;
                OnAddPropertyChanged(nameof(ItemReasonText));
            }
        }
        /// <summary>
        /// A reason is required unless there is a parent job that is empty. For example, a new
        /// empty 2020 job accepts items without a reason.
        /// </summary>
        public bool ReasonRequired => ParentJob == null || !ParentJob.IsEmpty;

        public bool ReasonIsValid => ItemReason != null || !ReasonRequired;

        public SyncResponseReason ItemReasonDefault { get; private set; }
        #endregion

        #region Load Data

        public List<SyncResponsePurpose> AvailablePurposes { get; private set; }

        public List<MeasureConfigurationItem> MeasureConfigurationItems { get; private set; }

        /// <summary>
        /// ParentJob and ParentStop must already be set, since every loader below reads them.
        /// Measure items load in every mode.
        /// </summary>
        public void LoadData()
        {
            LoadMeasureConfigurationItems();
            if (Config.Is2020Mode)
            {
                LoadReasons();
                LoadPurposes();
            }
            else
                LoadJobTypes();
        }

        private void LoadJobTypes()
        {
            JobTypes = new List<StopTypes> { StopTypes.DELIVERY, StopTypes.PICKUP };
            // The stop type decides the preselected job type. For example, an ArriveConfirmed or
            // Unknown stop gives DELIVERY, a BreakTime stop gives PICKUP, and a stop of type
            // PICKUP stays PICKUP. Without a stop, the job's own type is used, or DELIVERY when
            // there is no job either.
            if (ParentStop == null)
                JobType = ParentJob?.JobType ?? JobTypes[0];
            else if (ParentStop.StopType == StopTypes.ArriveConfirmed || ParentStop.StopType == StopTypes.Unknown)
                JobType = StopTypes.DELIVERY;
            else if (ParentStop.StopType == StopTypes.BreakTime)
                JobType = StopTypes.PICKUP;
            else if (ParentStop.StopType == StopTypes.TryDelivery)
                JobType = StopTypes.DELIVERY;
            else
                JobType = ParentStop.StopType;
        }

        public void LoadMeasureConfigurationItems()
        {
            try
            {
                // Cleared first, so any exception while reading the route, or finding no
                // item-level entries, leaves the property null. CreateDeliveryItem then adds no
                // measures.
                MeasureConfigurationItems = null;
                if (Route.HasMeasureConfiguration)
                {
                    var items = new List<MeasureConfigurationItem>();
                    foreach (var mci in Route.MeasureConfiguration.MeasureConfigurationItems)
                    {
                        if (mci.Level == ITEM_LEVEL)
                            items.Add(mci);
                    }
                    if (items.Count > 0)
                        MeasureConfigurationItems = items;
                }
            }
            catch (Exception)
            { }
        }

        protected void LoadReasons()
        {
            // Arrival reconciliation draws reasons from the ItemArrival category, and every other
            // case uses ItemAdd.
            var category = IsArriveReconcile ? ReasonCategory.ItemArrival : ReasonCategory.ItemAdd;
            var reasonUtil = new ReasonUtil(Config);
            ItemReasons = reasonUtil.GetReasons(category, null);
            // Exactly one available reason becomes the default and is preselected. Zero or several
            // leave the user to choose.
            if (ItemReasons != null && ItemReasons.Count == 1)
                ItemReasonDefault = ItemReasons.First();
            else
                ItemReasonDefault = null;

            ItemReason = ItemReasonDefault;
        }

        protected bool IsDepot => ParentStop?.IsDepot ?? false;

        protected bool IsArriveReconcile => ParentStop != null && ParentStop.ReconcileType == ReconcileType.ReconcileArrive;

        protected void LoadPurposes()
        {
            // Purposes are fetched only for a non-depot stop with a parent job. A single available
            // purpose becomes the preselected default, and a null list clears the default.
            if (ParentJob != null && !IsDepot)
                AvailablePurposes = Container.BuildUp(new T2020EmptyJobUtil()).GetAddAvailablePurposesForJob(ParentJob);

            if (AvailablePurposes != null)
            {
                if (AvailablePurposes.Count == 1)
                    ItemPurposeDefault = AvailablePurposes.First();
            }
            else
                ItemPurposeDefault = null;

            ItemPurpose = ItemPurposeDefault;
        }
        #endregion

        #region Find Barcode
        private Dictionary<Item, ItemTierModel> itemsMapOfCLonedStops;

        /// <summary>
        /// Built once and cached. Later calls return the same map, and an empty dictionary is
        /// stored when nothing matches so the query is not repeated. Outside 2020 mode, or without
        /// an OriginalStopId, it returns the cached value, which is null until built.
        /// </summary>
        private Dictionary<Item, ItemTierModel> GetItemsOfClonedStops()
        {
            if (itemsMapOfCLonedStops == null && Config.Is2020Mode && !String.IsNullOrEmpty(ParentStop.OriginalStopId))
            {
                // Collects completed items from finished stops that share the parent stop's
                // original stop, including that original stop itself. Each map value comes from
                // EntryToApply, so these entries carry a null tier model.
                var items = this.Route.ServicedTrip.Stops
                    .Where(s => (s.StopId == ParentStop.OriginalStopId || s.OriginalStopId == ParentStop.OriginalStopId) && s.HasItems && s.HasFinalStatus)
                    .SelectMany(s => s.Jobs)
                    .SelectMany(j => j.Items)
                    .Where(i => i.Status == RoutingStatus.COMPLETE)
                    .ToDictionary(i => i, i => EntryToApply(i));
                if (items != null && items.Any())
                {
                    itemsMapOfCLonedStops = items;
                }
                else
                {
                    itemsMapOfCLonedStops = new Dictionary<Item, ItemTierModel>();
                }
            }
            return itemsMapOfCLonedStops;
        }

        private static ItemTierModel EntryToApply(Item i) => null;

        public (ItemTierModel, Item) FindBarcodeInList(string barcode)
        {
            // Each Item may appear only once across the page list and the cloned-stop map, because
            // ToDictionary throws on a duplicate key.
            var matches = UnfilteredItems.ToDictionary(itm => (itm as ItemTierModel).Item, itm => itm as ItemTierModel);
            // Items already completed on cloned stops are also searched, but only in 2020 mode for
            // a non-empty job on a stop that has an original stop id. A hit there returns (null,
            // item).
            if (Config.Is2020Mode && !String.IsNullOrEmpty(ParentStop.OriginalStopId) && !ParentJob.IsEmpty)
            {
                matches = matches.Concat(GetItemsOfClonedStops()) //Also query the items of cloned stops
                    .ToDictionary(i => i.Key, i => i.Value);
            }
            var barcodeToFind = barcode.Trim();
            foreach (var item in matches)
            {
                // The comparison uses the trimmed barcode against ItemKey in 2020 mode or ItemId
                // otherwise, and it is case-sensitive.
                if (GetItemBarcode(item.Key) == barcodeToFind)
                    return (item.Value, item.Key);
            }

            return (null, null);
        }

        public bool BarcodeIsOnJob(string barcode)
        {
            // Unlike FindBarcodeInList, this passes the barcode as given, without trimming, and
            // checks only the job's own items.
            return (ParentJob?.Items?.Any(i => GetItemBarcode(i) == barcode) ?? false);
        }

        public string GetItemBarcode(Item item)
        {
            return Config.Is2020Mode ? item?.ItemKey : item?.ItemId;
        }
        #endregion

        public ItemTierModel AddNewItem(List<decimal> msrVal, bool scanned)
        {
            // Each successful add resets the failure flag, so only a later failure decides whether
            // the page should go back.
            GoBackOnFailure = false;

            var itm = Config.Is2020Mode ? Create2020Item() : CreateDeliveryItem(msrVal);
            itm.IsAdded = true;
            itm.IsAddedDuringArrivalReconcile = IsArriveReconcile;
            itm.IsScanned = scanned;
            itm.SetDependencies(ParentJob);
            // The model shows the added-item info and carries only the remove button. It is
            // appended to UnfilteredItems and mirrored into an empty 2020 job through
            // TemporaryItems.
            var itmModel = ItemTierModelFactory.Create(itm, Container, Config) as ItemTierModel;
            itmModel.ShowAddItemInfo = true;
            itmModel.BlockLeftToRightSwipeGesture = true;   //added to make sure the remove button doesn't stick out when scrolling off screen
            SetActionButtonCollection(itmModel);

            UnfilteredItems.Add(itmModel);
            TemporaryItems?.Add(itm);
            // The fields are cleared after the item is built from them. Clearing ItemKey also
            // resets BarcodeProcessed through its setter, and the quantity returns to its default.
            ItemKey = string.Empty;
            ItemName = string.Empty;
            ItemQuantity = ItemQuantityDefault;
            ListUpdated();

            return itmModel;
        }

        public void RemoveFromMap(List<SwipeTierModelBase> items)
        {
            // Entries are keyed by InfoText2, so this undoes the bookkeeping only when purpose or
            // customer parsing is enabled.
            if (items != null && Config.ParsePurposeOrCustomerEnabled)
                foreach (var i in items)
                    AlreadyChecked.Remove(i.InfoText2);
        }

        protected Item Create2020Item()
        {
            var qty = ItemQuantityAsInt;

            // ItemId is the current time of day, so an item created at 14:05:09.123 gets
            // "140509123". Two items created in the same millisecond would share an id.
            var item = new Item
            {
                ItemName = ItemName,
                ItemKey = ItemKey,
                ItemId = DateTime.Now.ToString("HHmmssfff"),
                DispId = Localization.GetString("ItemList_UnscheduledItem"),
                PurposeId = ItemPurpose?.PurposeId,
                AddedReasonId = ItemReason?.ReasonId,
                Pcs = qty,
                RemainingPcs = 0
            };

            // A pending item keeps its whole quantity as remaining pieces. An accepted item is
            // marked COMPLETE with the quantity as actual pieces and nothing remaining.
            if (AddPendingItems)
            {
                item.Status = RoutingStatus.PENDING;
                item.RemainingPcs = qty;
            }
            else
            {
                item.Status = RoutingStatus.COMPLETE;
                item.ActualPcs = qty;
            }

            item.AddBarcode(ItemKey);

            return item;
        }

        protected Item CreateDeliveryItem(List<decimal> msrVal)
        {
            var item = new Item
            {
                ItemName = ItemName,
                ItemId = ItemKey,
                ItemKey = ItemKey,
                Measures = new Measures { MeasureItems = new List<Measure>() },
                Status = RoutingStatus.PENDING,
            };

            // Measures are paired with the configuration by position and only when the counts
            // agree. For example, two configuration entries A and B with values [1.5, 2] give
            // A=1.5 and B=2, while a single value adds no measures at all.
            if (msrVal != null && MeasureConfigurationItems != null && msrVal.Count == MeasureConfigurationItems.Count)
            {
                int i = 0;
                foreach (MeasureConfigurationItem mci in MeasureConfigurationItems)
                {
                    item.Measures.Add(new Measure
                    {
                        Key = mci.Key,
                        MeasureId = mci.MeasureId,
                        MeasureName = mci.Name,
                        PlannedValue = msrVal[i]
                    });
                    i++;
                }
            }

            return item;
        }

        internal bool OnCancel()
        {
            // Returns true when the confirmation dialog takes over the back action. Only
            // confirming it removes the temporary items and pops the page. With an empty list it
            // returns false and the caller proceeds.
            if (GetItemList().Any())
            {
                var dialog = new YesNoDialog
                {
                    Message = "AddItem_CloseMessage",
                    OnOk = async () =>
                    {
                        TemporaryItems?.Clear();
                        await Navigation.PopAsync();
                    }
                };
                dialog.Show();
                return true;
            }
            return false;
        }

        /// <summary>
        /// This is async void, so exceptions from the added-job path are not observed by callers.
        /// OnDoneAction runs after the commit and navigation calls return.
        /// </summary>
        public async void OnDoneClicked()
        {
            if (ParentJob == null)
                return;

            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_ADD_ITEM);

            if (UseExistingJob())
                AddItemsToExistingJob();
            else
                await AddItemsToAddedJob();

            OnDoneAction?.Invoke();
        }

        public void IncrementItemQty(Item item, bool scanned)
        {
            // A scan adds one piece to an existing item, for example 2 becoming 3, while manual
            // entry replaces the count with the typed quantity. The result then goes to
            // RemainingPcs for pending items or to ActualPcs otherwise.
            if (scanned)
                item.Pcs += 1;
            else
                item.Pcs = ItemQuantityAsInt;

            if (AddPendingItems)
                item.RemainingPcs = item.Pcs;
            else
                item.ActualPcs = item.Pcs;
        }

        private bool UseExistingJob()
        {
            // In 2020 mode, items go to the existing job unless the page was opened to add a job
            // to the stop. In both modes, the route's selected job being the parent job also
            // counts as existing.
            if (Config.Is2020Mode && !AddJobToStop)
                return true;
            if (Route.SelectedJob != null && Route.SelectedJob == ParentJob)
                return true;
            return false;
        }

        private void AddItemsToExistingJob()
        {
            var itemList = GetItemList();

            // The temporary copies are taken out of ParentJob.Items before AddItemsToRoute
            // receives the list.
            TemporaryItems?.Clear();

            Routing.AddItemsToRoute(Route, ParentJob, itemList);

            if (!AddPendingItems)
                itemList.ForEach(i => Routing.SetCompleteForItem(i));

            Items.Clear();

            if (Config.Is2020Mode)
            {
                if (AddPendingItems)
                    Navigation.PopAsyncOnMainThread();
                else
                {
                    // After committing accepted items to an empty 2020 job, the job's empty
                    // placeholder is removed. Navigation returns to a previous item list page when
                    // there is one, and otherwise pops.
                    if (ParentJob.IsEmpty)
                        Container.BuildUp(new T2020EmptyJobUtil()).RemoveEmptyItem(ParentJob);
                    if (Navigation.GetPreviousPage() is ItemListPage)
                    {
                        if (!Navigation.ReturnToPage<ItemListPage>(false))
                        {
                            Navigation.PopAsyncOnMainThread();
                        }
                    }
                    else
                        Navigation.PopAsyncOnMainThread();
                }
            }
            else
                Navigation.PopAsyncOnMainThread();
        }

        private async Task AddItemsToAddedJob()
        {
            var itemList = GetItemList();

            // The job takes the chosen type, and the items are appended (or become the list)
            // before Initialize binds each one to the job.
            ParentJob.JobType = JobType;
            if (ParentJob.Items == null)
                ParentJob.Items = itemList;
            else
                ParentJob.Items.AddRange(itemList);

            itemList.ForEach(i => i.Initialize(ParentJob, true));

            UpdateJob();

            if (Navigation.GetPreviousPage() is ItemListPage)
            {
                Items.Clear();
                Navigation.ReturnToPage<ItemListPage>(false);
            }
            else
                await Navigation.PopAsync();
        }

        private void UpdateJob()
        {
            // When the parent stop is the route's selected stop, the job goes through the routing
            // service and is completed, and its items lose the added flag and are saved again.
            // Otherwise the job is only linked to the stop locally.
            if (Route.SelectedStop == ParentStop)
            {
                Routing.AddJobToRoute(Route, ParentStop, ParentJob);
                Routing.SetCompleteForJob(ParentJob);
                ParentJob.Items.ForEach(i => i.IsAdded = false); // these items become normal items again
                Resolver.Resolve<IDatabaseService>()
                    .InsertOrReplaceAll(ParentJob.Items); // needed because the items are no longer marked added
                return;
            }

            ParentStop.AddJob(ParentJob);
            ParentJob.ParentStop = ParentStop;
        }

        private List<Item> GetItemList()
        {
            // Every list entry is expected to be an ItemTierModel, since Cast throws on any other
            // type.
            return Items.Cast<ItemTierModel>().ToList().Select(i => i.Item).ToList();
        }

        /// <summary>
        /// Mirrors newly added items into the parent job's item list, but only in 2020 mode when
        /// that job is empty. It remembers them so they can be taken back out as a group.
        /// </summary>
        private class TemporaryJobItems
        {
            private readonly Job parentJob;
            private List<Item> items;

            public TemporaryJobItems(Job parentJob)
            {
                this.parentJob = parentJob;
            }

            private bool EnableTemporaryItems()
            {
                if (Resolver.Resolve<IConfiguration>().Is2020Mode)
                    return parentJob?.IsEmpty ?? false;
                return false;
            }

            public void Add(Item item)
            {
                if (EnableTemporaryItems())
                {
                    if (items == null)
                        items = new List<Item>();
                    parentJob.Items.Add(item);
                    items.Add(item);
                }
            }

            public void Remove(Item item)
            {
                if (EnableTemporaryItems())
                {
                    parentJob.Items.Remove(item);
                    items?.Remove(item);
                }
            }

            public void Clear()
            {
                // Iterates over a copy because Remove deletes from the tracked list during the
                // loop.
                items?.ToList().ForEach(i => Remove(i));
            }
        }
    }
}
