/*
 * Adapts a routing Item into a row for the swipe list, supplying its texts, icons, sort order,
 * scan matching and swipe rules from the item and the base class's Config. Each text property goes
 * through GetItemProperty: a configured key is looked up on the item through the shared property
 * extractor, and otherwise a built-in fallback is used. The fallback is used only when no cell
 * keys are configured at all. Several results are cached per instance: the cell key list and the
 * configurable rows are built on first read and not rebuilt afterwards. OnPropertiesChanged tells
 * bindings to refresh the quantity and measure views.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.Helpers;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Routing.Model.Enums;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using Resource = Ralbebex.Mobile.Ui.Strings.Resource;

namespace Ralbebex.Mobile.Ui.Models
{
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class ItemTierModel : SwipeTierModelBase, ICacheableSwipeTierModel
    {
        /// <summary>
        /// How the 2020 pallet count page is opened: to pick a count, or to take the whole pallet.
        /// </summary>
        public enum T2020ViewMode { PICKUP, FORCE_DELIVERY }

        #region Constructor
        /// <summary>
        /// Almost every member reads Item, so it must be non-null before any property is read.
        /// </summary>
        public ItemTierModel(Item item)
        {
            Item = item;
        }
        #endregion

        #region Common

        public Item Item { get; set; }

        public override object DataObj
        {
            get { return Item; }
        }
        public override string TierId
        {
            get { return Item.Id; }
        }

        /// <summary>
        /// Switches the fallback for the third text line from the dependent job text to the
        /// localized item key text.
        /// </summary>
        public bool ShowAddItemInfo { get; set; }

        /// <summary>
        /// Resolved once, when the instance is created, and shared by the text properties, scan
        /// matching, find matching and the configurable rows.
        /// </summary>
        private ExprPropertyExtractor PropertyExtractor { get; } = Resolver.Resolve<ExprPropertyExtractor>();

        public override SwipeListCellLayoutType CellLayoutType
        {
            get { return SwipeListCellLayoutType.ITEMTIERMODEL; }
        }
        #region Image Icons

        public override bool HasDraftFD
        {
            get { return FDFormInstanceUtil.HasDrafts(Item, FDFormInstanceType.MandatoryForm); }
        }

        public override bool HasDraftOptionalForms
        {
            get { return FDFormInstanceUtil.HasDrafts(Item, FDFormInstanceType.OptionalForm); }
        }

        /// <summary>
        /// An item with no parent job, or an empty one, gets the plus box icon; otherwise the job
        /// type picks the pickup or delivery icon, and ScanRequired picks its scan variant.
        /// </summary>
        public override string UncheckedImageName
        {
            get
            {
                if (Item.ParentJob == null || Item.ParentJob.IsEmpty)
                    return "BoxPlus.png";

                if (Item.ParentJob.JobType.IsPickup())
                    return Item.ScanRequired ? "Pickup_scan.png" : "Pickup.png";
                else
                    return Item.ScanRequired ? "Delivery_scan.png" : "Delivery.png";
            }
        }

        public override string CheckedImageName
        {
            get { return "Delivery_checked.png"; }
        }
        #endregion

        #region Infotext1 Infotext2 Measure1 Measure1Label Measure2 Measure2Label 
        /// <summary>
        /// The fallback title comes from GetTitle, which tries the item's identifying fields in a
        /// fixed order.
        /// </summary>
        public override string MainText =>
            GetItemProperty(Config.ItemCellLine1, GetTitle(Item, this.Localization));

        public override string InfoText1 =>
            GetItemProperty(Config.ItemCellLine2, Item.ParentJob?.JobName);
            

        /// <summary>
        /// The fallback for this line depends on ShowAddItemInfo.
        /// </summary>
        public override string InfoText2 =>
            GetItemProperty(Config.ItemCellLine3, ShowAddItemInfo
                      ? Localization.Format("Common_ItemKey", Item.ItemId)
                      : JobUtil.GetDependentJobText(Item, Localization));

        public override string OptionalText1=>
                       GetItemProperty(Config.ItemCellLine4);

        public override string OptionalText2 =>
            GetItemProperty(Config.ItemCellLine5);

        public override string Measure1 =>
            QuantityInfo;
        
        public override string Measure1Label =>
            GetItemProperty(Config.ItemCellMeasure1Label);

        /// <summary>
        /// The fallback is the adjusted value of the first measure when the item has measures,
        /// otherwise the piece count; a count of zero or less shows "1". For example, Pcs = 3 gives
        /// "3", and Pcs = 0 gives "1".
        /// </summary>
        public virtual string QuantityInfo =>
            GetItemProperty(Config.ItemCellMeasure1,
                       Item.HasMeasures ? Item.Measures.MeasureItems[0].AdjustedValue : (Item.Pcs > 0 ? Item.Pcs.ToString() : "1"));

        public override string Measure2Label=>
            GetItemProperty(Config.ItemCellMeasure2Label);

        /// <summary>
        /// An empty PurposeId gives an empty fallback; otherwise the fallback is the name that
        /// PurposeMap holds for that id.
        /// </summary>
        public override string Purpose=>
            GetItemProperty(Config.ItemCellMeasure2, 
                       (string.IsNullOrEmpty(Item.PurposeId) ? string.Empty : PurposeMap.GetName(Item.PurposeId)));

        public List<string> CellProperties
        {
            get
            {
                if (cellProperties == null)
                {
                    cellProperties = new List<string>
                        {
                            Config.ItemCellLine1,
                            Config.ItemCellLine2,
                            Config.ItemCellLine3,
                            Config.ItemCellMeasure1,
                            Config.ItemCellMeasure1Label,
                            Config.ItemCellMeasure2,
                            Config.ItemCellMeasure2Label
                        }.Where(l => !string.IsNullOrEmpty(l)).ToList();
                }
                return cellProperties;
            }
        }

        private List<string> cellProperties;

        protected override bool IsHighlighted
        {
            get { return Item.Highlighted; }
        }

        /// <summary>
        /// A non-blank key is read from the item through the property extractor, and the result
        /// goes through Decrypter. With a blank key, the fallback is used only when no cell key is
        /// configured at all. For example, if ItemCellLine1 is set but ItemCellLine3 is blank,
        /// InfoText2 returns an empty string rather than the dependent job text. A null fallback
        /// becomes an empty string.
        /// </summary>
        protected string GetItemProperty(string key, string defaultValue = null)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                return Decrypter.Decrypt(PropertyExtractor.GetValue(Item, key));
            }
            else
            {
                if (CellProperties.Any())
                {
                    // there is config data for the cells, need to ignore default values (or dvir will come back, etc)
                    defaultValue = string.Empty;
                }
                return Decrypter.Decrypt(defaultValue ?? string.Empty);
            }
        }

        public string Comment
        {
            get { return Decrypter.Decrypt(Item.Comment); }
        }
        #endregion

        #region Status
        /// <summary>
        /// The status of the item.
        /// </summary>
        public override RoutingStatus Status
        {
            get { return Item.Status; }
        }

        /// <summary>
        /// If no converter is set, or the converter returns null, the localized name of the status
        /// enum is shown.
        /// </summary>
        public override string StatusText
        {
            // Hook for an additional translation step prior to localization of item status
            get{ return StatusTextConverter?.Invoke(Item.Status) ?? Localization.GetEnumString(Item.Status); }
        }

        /// <summary>
        /// The load cart service is resolved on every read. An item whose own CanStatus is false
        /// can still change status while cart loading has started.
        /// </summary>
        public override bool CanChangeStatus
        {
            get
            {
                return Item.CanStatus || Resolver.Resolve<LoadCartUtil>().IsLoadingCartStarted;
            }
        }
        /// <summary>
        /// ItemCompleteEnabled
        /// </summary>
        public virtual bool ItemCompleteEnabled
        {
            get { return ItemStatusUtil.ItemCompleteEnabled(Item,Config); }
        }
        #endregion
        #endregion
        #region Item Measures

        public bool HasMeasures
        {
            get
            {
                return Item.HasMeasures;
            }
        }

        /// <summary>
        /// Returns null when the item has no measures, so bindings on this property must accept
        /// null.
        /// </summary>
        public ObservableCollection<Measure> MeasuresList
        {
            get
            {
                if (Item.HasMeasures == false)
                {
                    return null;
                }

                return Item.Measures.MeasureItems.ToObservableCollection();
            }
        }
        #endregion
        #region IComparable

        /// <summary>
        /// Pallets sort before items, items sort by parent job sequence and then item sequence, and
        /// anything else sorts after items. Items without a parent job sort after those with one.
        /// </summary>
        public override int CompareTo(object obj)
        {
            // A pallet model is checked before the cast below, so this model sorts after pallets.
            if (obj is PalletTierModel)
            {
                return 1;
            }

            // Sort Items by parent job, then sequence
            ItemTierModel itemModel = obj as ItemTierModel;
            if (itemModel != null)
            {
                // If either parent job is null, the comparison is on the null flags: a null job
                // against a non-null one gives true.CompareTo(false) = 1, so the item without a
                // job sorts later. When both are null, the result is 0 and item sequence decides.
                int comp = Item.ParentJob == null || itemModel.Item.ParentJob == null
                    ? (Item.ParentJob == null).CompareTo(itemModel.Item.ParentJob == null)
                    : Item.ParentJob.Sequence.CompareTo(itemModel.Item.ParentJob.Sequence);
                if (comp != 0)
                {
                    return comp;
                }
                else
                {
                    return Item.Sequence.CompareTo(itemModel.Item.Sequence);
                }
            }
            return -1;
        }

        #endregion
        #region IConfigurableRows
        /// <summary>
        /// Built on first read with the five optional item row keys, and then kept for the life of
        /// this instance.
        /// </summary>
        public override ConfigurableRowValueList ConfigurableRows
        {
            get
            {
                if (_configurableRows == null)
                {
                    _configurableRows = new ConfigurableRowValueList(PropertyExtractor);
                    _configurableRows.Add(Config.ItemOptionalRow1, Item);
                    _configurableRows.Add(Config.ItemOptionalRow2, Item);
                    _configurableRows.Add(Config.ItemOptionalRow3, Item);
                    _configurableRows.Add(Config.ItemOptionalRow4, Item);
                    _configurableRows.Add(Config.ItemOptionalRow5, Item);
                }

                return _configurableRows;
            }
        }

        ConfigurableRowValueList _configurableRows;
        #endregion
        #region delivery



        /// <summary>
        /// Determines if the item should be highlighed on an incoming scan
        /// </summary>
        /// <param name="matchStr">Scanned string</param>
        /// <returns>True iff the string should match this item</returns>
        public override bool Match(string matchStr)
        {
            // Matches scans only in delivery mode. An item-level scan key compares the extracted
            // key value; otherwise, with route scanning enabled, it compares ItemKey. Both
            // comparisons ignore case. All other cases return false.
            if (Config.IsDeliveryMode)
            {
                if (Config.ScanKey.IsItemLevel)
                {
                    return string.Equals(PropertyExtractor.GetValueFromItem(Item, Config.ScanKey.Key), matchStr, System.StringComparison.OrdinalIgnoreCase);
                }
                else if (Config.ScanRouteEnabled)
                {
                    return string.Equals(Item.ItemKey, matchStr, System.StringComparison.OrdinalIgnoreCase);
                }
            }
            return false;
        }

        /// <summary>
        /// Determine if the item matches the user's find text
        /// </summary>
        /// <param name="findTextUpperCase"></param>
        /// <returns></returns>
        public override bool MatchesFindCriteria(string findTextUpperCase)
        {
            bool matches = false;

            // The caller must pass text that is already upper case, because only the item's side
            // is upper-cased here. The scan key value is also checked in delivery mode with an
            // item-level key, and a null value counts as no match.
            matches = MainText.ToUpper().Contains(findTextUpperCase);

            if (!matches && Config.IsDeliveryMode && Config.ScanKey.IsItemLevel)
                matches = PropertyExtractor.GetValueFromItem(Item, Config.ScanKey.Key)?.ToUpper().Contains(findTextUpperCase) ?? false;

            return matches;
        }

        #endregion

        #region Datalogic swipe gestures


        public override bool DisableLeftToRightSwipeGesture
        {
            get
            {
                // The checks run in order, and the first that applies disables the swipe: config
                // or an explicit block, then an unbroken pallet, then a finished or
                // non-completable item, then a mandatory draft in draft mode. If no pallet is
                // found for PalletId, the null result is not equal to false, so the pallet check
                // passes.
                if (!Config.EnableItemRightSwipe || BlockLeftToRightSwipeGesture)
                    return true;

                // Disable swipe gesture for items on a pallet that is not broken.
                if (Item.ParentTrip.GetPallet(Item.PalletId)?.IsBroken == false)
                    return true;

                // if item is manually complete, disable left to right
                if (Item.HasFinishedStatus || !ItemCompleteEnabled || !ItemStatusUtil.ItemManualCompleteEnabled(Item))
                    return true;

                // disable left to right while an item form draft is in progress
                return Config.FieldDataDraftMode && FDFormInstanceUtil.HasDrafts(Item, FDFormInstanceType.MandatoryForm);
            }
        }

        /// <summary>
        /// This can be used to temporarily disable left to right gesture even if the underlying business logic would otherwise allow it
        /// </summary>
        public bool BlockLeftToRightSwipeGesture { get; set; } = false;
        #endregion
        #region Events
        /// <summary>
        /// After the base notifications, QuantityInfo is raised every time, but MeasuresList only
        /// when the item has measures.
        /// </summary>
        public override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            OnPropertyChanged("QuantityInfo");

            if(Item.HasMeasures)
            {
                OnPropertyChanged("MeasuresList");
            }
        }
        #endregion
        #region Static Api
        /// <summary>
        /// Picks the first non-empty field in the order DispId, ItemName, Desc, ItemId. The first
        /// three go through the resolved decrypter. An added item with none of them gets the
        /// localized unscheduled label, as long as localization is supplied. Otherwise the result
        /// is an empty string, never null.
        /// </summary>
        public static string GetTitle(Item item, ILocalizationService localization)
        {
            var decrypter = Resolver.Resolve<IFieldEncryptionService>();
            string itemTitle = null;

            if (!string.IsNullOrEmpty(item.DispId))
            {
                itemTitle = decrypter.Decrypt(item.DispId);
            }
            else if (!string.IsNullOrEmpty(item.ItemName))
            {
                itemTitle = decrypter.Decrypt(item.ItemName);
            }
            else if (!string.IsNullOrEmpty(item.Desc))
            {
                itemTitle = decrypter.Decrypt(item.Desc);
            }
            else if (!string.IsNullOrEmpty(item.ItemId))
            {
                // ItemId is used as stored, without going through the decrypter.
                itemTitle = item.ItemId;
            }
            else if (item.IsAdded && localization != null)
            {
                itemTitle = localization.GetString(Resource.ItemList_UnscheduledItem);
            }
            return itemTitle ?? string.Empty;
        }
        /// <summary>
        /// Used by the DebuggerDisplay attribute on the class to show the item sequence in the
        /// debugger.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + $" sequenceId: {Item.Sequence}";
        }
        #endregion

        #region ICacheableSwipeTierModel
        /// <summary>
        /// Same value as TierId, so cached models are keyed by the item's Id.
        /// </summary>
        public object HashKey
        {
            get { return Item.Id; }
        }
        #endregion
    }
}
