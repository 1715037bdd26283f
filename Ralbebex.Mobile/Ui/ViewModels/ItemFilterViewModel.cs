/*
 * Drives the item filter screen, where the user narrows a stop's or pallet's items by status, item
 * option and purpose, each shown with a label and a count. The choices live in the ItemFilter
 * object, and the counts come from maps that ItemFilterHelper builds. UpdateMaps rebuilds those
 * maps on every OnPropertiesChanged: the item-option map depends on the chosen status, and the
 * purpose map depends on status and item option. LoadData needs ItemFilter and ItemFilterHelper
 * set; it hands the unfiltered items to the helper and fills the labels and totals. The Original
 * values are compared in IsFilterChanged and restored by RevertItemFilter.
 */
using System;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.Routing.Model.Enums;
using System.Collections.Generic;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Enums;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ItemFilterViewModel : FilterViewModelBase, StatusFilterDataProvider
    {
        private ItemFilterLabelBuilder _labelBuilder;
        private IRoute _route;

        /// <summary>
        /// Every selection property reads and writes through this object, so it must be set before
        /// any of them is used.
        /// </summary>
        public ItemFilter ItemFilter { get; set; }
        public RoutingStatus OriginalStatus { get; set; }
        public string OriginalItemOption { get; set; }
        public string OriginalPurposeId { get; set; }
        /// <summary>
        /// Null means the guide flag has not been captured yet. OnPurposeChanged captures it once,
        /// and RevertItemFilter restores it only if it was captured.
        /// </summary>
        public bool? OriginalBlockGuideByPurpose { get; set; }

        public ItemFilterHelper ItemFilterHelper { get; set; }
        public TierModelBaseCollection UnfilteredItems { get; set; }

        public bool DoneButtonIsVisible
        {
            get
            {
                return true;
            }
        }

        public ItemFilterLabelBuilder ItemFilterLabelBuilder
        {
            get
            {
                if (_labelBuilder == null)
                {
                    _labelBuilder = Container.BuildUp(new ItemFilterLabelBuilder());
                }
                return _labelBuilder;
            }
        }

        public bool IsPalletFilter { get; set; }

        protected IRoute Route
        {
            get
            {
                return _route ?? (_route = Container.Resolve<IRoute>());
            }
        }

        /// <summary>
        /// Stays null until UpdateMaps runs, so the count getters depend on LoadData or
        /// OnPropertiesChanged having run.
        /// </summary>
        protected CriteriaMap<RoutingStatus> StatusCountMap { get; set; }

        public RoutingStatus Status
        {
            get
            {
                return ItemFilter.Status;
            }
            set
            {
                ItemFilter.Status = value;
            }
        }

        public string StatusLabel
        {
            get
            {
                return GetStatusLabel(Status);
            }
        }

        public string StatusCount
        {
            get
            {
                return GetStatusOptionCount(Status);
            }
        }

        public List<RoutingStatus> StatusOptions
        {
            get
            {
                return GetStatusOptions();
            }
        }

        public string GetStatusOptionCount(RoutingStatus opt)
        {
            return StatusCountMap.GetSumAsStr(opt);
        }

        protected CriteriaMap<string> ItemOptionCountMap { get; set; }

        public string ItemOption
        {
            get
            {
                return ItemFilter.ItemOption;
            }
            set
            {
                ItemFilter.ItemOption = value;
            }
        }

        /// <summary>
        /// Compares only item option, purpose and status; a change to BlockGuideByPurpose alone
        /// does not count.
        /// </summary>
        public bool IsFilterChanged
        {
            get
            {
                return !((ItemFilter.ItemOption == OriginalItemOption) &&
                         (ItemFilter.PurposeId == OriginalPurposeId) &&
                         (ItemFilter.Status == OriginalStatus));
            }
        }

        public string ItemOptionLabel
        {
            get
            {
                return GetItemOptionLabel(ItemOption);
            }
        }

        public string ItemOptionCount
        {
            get
            {
                return GetItemOptionCount(ItemOption);
            }
        }

        public List<string> ItemOptions
        {
            get
            {
                return ItemFilterHelper.GetItemOptions();
            }
        }

        public string GetItemOptionCount(string opt)
        {
            return ItemOptionCountMap.GetSumAsStr(opt);
        }

        public bool ItemOptionVisible
        {
            get
            {
                return ItemFilterHelper.UseItemFilter;
            }
        }

        protected CriteriaMap<string> PurposeCountMap { get; set; }

        public string PurposeId
        {
            get
            {
                return ItemFilter.PurposeId;
            }
            set
            {
                ItemFilter.PurposeId = value;
            }
        }

        public string PurposeLabel
        {
            get
            {
                return GetPurposeLabel(PurposeId);
            }
        }

        public string PurposeCount
        {
            get
            {
                return GetPurposeOptionCount(PurposeId);
            }
        }

        /// <summary>
        /// Rebuilt and re-sorted on every read.
        /// </summary>
        public List<PurposeInfo> PurposeInfos
        {
            get
            {
                return BuildSortedPurposeInfoList();
            }
        }

        public string GetPurposeOptionCount(string opt)
        {
            return PurposeCountMap.GetSumAsStr(opt);
        }

        public bool SortPurposes
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Places the ALL_PURPOSES entry first. The rest are ordered by service sequence when
        /// PurposeGuideBySeq is not Disabled, otherwise by label ignoring case, so "beta" and
        /// "Alpha" sort as Alpha, beta.
        /// </summary>
        protected List<PurposeInfo> BuildSortedPurposeInfoList()
        {
            var piList = new List<PurposeInfo>();

            var opts = ItemFilterHelper.GetPurposeOptions();
            foreach (var opt in opts)
            {
                PurposeInfo pi = new PurposeInfo
                {
                    PurposeId = opt,
                    Label = GetPurposeLabel(opt),
                    Seq = GetPurposeSequence(opt)
                };
                piList.Add(pi);
            }

            var guideBySeq = Config.PurposeGuideBySeq != Mobile.Core.Enums.PurposeGuideBySeq.Disabled;

            piList.Sort(delegate (PurposeInfo a, PurposeInfo b)
            {
                if (a.PurposeId == ItemFilter.ALL_PURPOSES)
                {
                    return -1;
                }
                if (b.PurposeId == ItemFilter.ALL_PURPOSES)
                {
                    return 1;
                }
                return guideBySeq ? a.Seq.CompareTo(b.Seq) : String.Compare(a.Label, b.Label, true);
            });

            return piList;
        }

        /// <summary>
        /// Takes the sequence from the purpose's category when filtering by category, otherwise
        /// from the purpose itself.
        /// </summary>
        protected int GetPurposeSequence(string purposeId)
        {
            return Config.PurposeFilterByCategory
                ? PurposeMap.GetCategoryByCatId(purposeId).ServiceSequence
                : PurposeMap.GetById(purposeId).ServiceSequence;
        }

        /// <summary>
        /// Order matters: the item-option map is built for the current Status, and the purpose map
        /// for the current Status and ItemOption.
        /// </summary>
        protected void UpdateMaps()
        {
            StatusCountMap = ItemFilterHelper.GetStatusCountMap();
            ItemOptionCountMap = ItemFilterHelper.GetPalletCountMap(Status);
            PurposeCountMap = ItemFilterHelper.GetPurposeCountMap(Status, ItemOption);
        }

        public override void LoadData()
        {
            if (ItemFilter != null && ItemFilterHelper != null)
            {
                // The resource id depends on the filter context; see GetTotalLabelRscId.
                TotalLabel = Localization.GetString(GetTotalLabelRscId());
                VisibleLabel = Localization.GetString("ItemFilter_VisibleItems");
                ItemFilterHelper.LoadData(UnfilteredItems);
                UpdateMaps();
                // Also rebuilds the maps a second time and derives the total and visible counts.
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Pallet context takes priority over authorized signers, which takes priority over the
        /// plain stop total.
        /// </summary>
        private string GetTotalLabelRscId()
        {
            if (ItemFilterHelper.IsPalletFilter)
            {
                return "ItemFilter_TotalItemsOnPallet";
            }
            else if (ItemFilter.AuthSignersRequired)
            {
                return "ItemFilter_AuthorizedItemsOnStop";
            }
            else
            {
                return "ItemFilter_TotalItemsOnStop";
            }
        }

        /// <summary>
        /// When item option changes, we need try to move to the next unfinished purpose. This only
        /// applys when GuideByPurpose is turned on.
        /// </summary>
        public void OnItemOptionChanged(bool changed)
        {
            // With guiding on, choosing a specific item option resets the purpose to ALL_PURPOSES.
            // Returning to ALL_ITEMS while the purpose is ALL_PURPOSES asks the helper for the
            // next purpose by sequence.
            if (changed && ItemFilter.GuideByPurposeEnabled)
            {
                if (ItemOption == ItemFilter.ALL_ITEMS)
                {
                    if (PurposeId == ItemFilter.ALL_PURPOSES)
                    {
                        var nextPurpose = ItemFilterHelper.GetNextPurposeBySequence(PurposeId);
                        if (nextPurpose != ItemFilter.PurposeId)
                        {
                            ItemFilter.PurposeId = nextPurpose;
                        }
                    }
                }
                else
                {
                    ItemFilter.PurposeId = ItemFilter.ALL_PURPOSES;
                }
            }
            // Raised even when nothing changed, so labels and counts are always refreshed.
            OnPropertiesChanged();
        }

        /// <summary>
        /// When purpose changes, we remember the GuideByPurpose value. When purpose
        /// is set to ALL, we want filter to temporarily turn off the GuideByPurpose flag
        /// to let the user see all the visible items. When purpose goes from All to a specified one, restore
        /// the remembered GuideByPurpose value if it has been changed.
        /// </summary>
        public void OnPurposeChanged()
        {
            // Captured only on the first call, so later purpose changes keep the value from before
            // any change.
            if (!OriginalBlockGuideByPurpose.HasValue)
            {
                OriginalBlockGuideByPurpose = ItemFilter.BlockGuideByPurpose;
            }
            // True exactly when the purpose is ALL_PURPOSES and false for any specific purpose.
            ItemFilter.BlockGuideByPurpose = (PurposeId == ItemFilter.ALL_PURPOSES);
            OnPropertiesChanged();
        }

        public override void OnPropertiesChanged()
        {
            UpdateMaps();
            // Total counts items of every status. Visible is the purpose map's sum for the current
            // purpose, and that map already reflects the chosen status and item option.
            TotalCount = StatusCountMap.GetSum(ItemFilter.ALL_STATUSES);
            VisibleCount = PurposeCountMap.GetSum(PurposeId);

            OnPropertyChanged("StatusLabel");
            OnPropertyChanged("ItemOptionLabel");
            OnPropertyChanged("PurposeLabel");
            OnPropertyChanged("StatusCount");
            OnPropertyChanged("ItemOptionCount");
            OnPropertyChanged("PurposeCount");
            base.OnPropertiesChanged();
        }

        public string GetStatusLabel(RoutingStatus status)
        {
            return ItemFilterLabelBuilder.GetStatusLabel(status);
        }

        public string GetItemOptionLabel(string palletId)
        {
            return ItemFilterLabelBuilder.GetItemOptionLabel(palletId);
        }

        public string GetPurposeLabel(string purposeId)
        {
            return ItemFilterLabelBuilder.GetPurposeLabel(purposeId);
        }

        public List<RoutingStatus> GetStatusOptions()
        {
            return ItemFilterHelper.GetStatusOptions();
        }

        /// <summary>
        /// Restores the three choices; the guide flag is restored only if OnPurposeChanged captured
        /// it.
        /// </summary>
        public void RevertItemFilter()
        {
            ItemFilter.ItemOption = OriginalItemOption;
            ItemFilter.Status = OriginalStatus;
            ItemFilter.PurposeId = OriginalPurposeId;
            if (OriginalBlockGuideByPurpose != null)
            {
                ItemFilter.BlockGuideByPurpose = (bool)OriginalBlockGuideByPurpose;
            }
        }
    }

    /// <summary>
    /// One entry of the purpose list: its id, its display label, and the sequence used when sorting
    /// by service sequence.
    /// </summary>
    public class PurposeInfo
    {
        public string PurposeId { get; set; }
        public string Label { get; set; }
        public int Seq { get; set; }
    }
}
