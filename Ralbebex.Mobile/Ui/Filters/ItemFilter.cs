/*
 * Holds the current item filter selection for an owner such as a stop or pallet: a routing status,
 * a pallet id (ItemOption) and a purpose or purpose category id, each with its own "all" value.
 * Filter accepts an item only when all three match. Status matching also applies signer
 * authorization, which CheckAuthorization derives from a Stop owner's signee; it places no
 * restriction while authorizedPurposeIds is null. The Change methods and CheckGuideByPurpose
 * rewrite the selection; CheckGuideByPurpose does so by loading pending items into an
 * ItemFilterHelper built on this filter and taking its next purpose by service sequence.
 */
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Ralbebex.Mobile.Ui.Filters
{
    public class ItemFilter
    {
        public static RoutingStatus ALL_STATUSES = RoutingStatus.UNKNOWN; // Any undefined status is "ALL"
        public static string ALL_ITEMS = "~"; // Item.PalletId is never this value
        /// <summary>
        /// Compared by string equality in MatchPurpose, so it must differ from every purpose and
        /// category id.
        /// </summary>
        public static string ALL_PURPOSES = int.MinValue.ToString();
        public static string NO_PURPOSE_ID = PurposeMap.NO_PURPOSE.PurposeId;

        /// <summary>
        /// Purpose ids the stop's signee may handle; while null, authorization is not required and
        /// every purpose matches.
        /// </summary>
        private HashSet<string> authorizedPurposeIds;

        public object Owner { get; set; }
        public RoutingStatus Status { get; set; }
        public string ItemOption { get; set; }
        public string PurposeId { get; set; }
        public bool BlockGuideByPurpose { get; set; }

        public bool AuthSignersRequired => authorizedPurposeIds != null;
        public PurposeGuideBySeq PurposeGuideBySeq { get; set; }

        private bool PurposeFilterByCategory { get; set; }

        private ItemFilterLabelBuilder LabelBuilder { get; set; }

        public ItemFilter(object owner, bool filterByCategory)
        {
            Owner = owner;
            PurposeFilterByCategory = filterByCategory;

            Status = RoutingStatus.PENDING;
            ItemOption = ALL_ITEMS;
            PurposeId = ALL_PURPOSES;

            // Resolved through the resolver at construction, so a configuration must be registered
            // before any filter is created.
            var config = Resolver.Resolve<IConfiguration>();
            PurposeGuideBySeq = config.PurposeGuideBySeq;

            CheckAuthorization(owner);
        }

        public void CheckAuthorization(object owner)
        {
            // If the owner is not a Stop that requires an authorized signer, or the signee has no
            // authorization ids, the previous set is left unchanged.
            if (owner is Stop stop && stop.AuthSignerRequired)
            {
                var authIds = stop.Signee?.AuthorizationIds;
                if (authIds != null)
                {
                    var previousIds = authorizedPurposeIds;
                    authorizedPurposeIds = PurposeMap.GetPurposeIdsForCategories(authIds);

                    // The purpose selection goes back to "all" when the authorized set is first
                    // built or changes, because the old selection may no longer be permitted.
                    if (previousIds == null || !previousIds.SetEquals(authorizedPurposeIds))
                    {
                        PurposeId = ALL_PURPOSES;
                    }
                }
            }
        }

        public bool Filter(Item item)
        {
            return item != null &&
                MatchStatus(item) &&
                MatchItemOption(item) &&
                MatchPurpose(item);
        }

        public bool MatchAuthorization(Item item)
        {
            return MatchAuthorization(item.PurposeId);
        }

        public bool MatchAuthorization(string purposeId)
        {
            // With no authorization set, every purpose id, including null, is allowed.
            return authorizedPurposeIds?.Contains(purposeId) ?? true;
        }

        public bool AuthorizedToAddItems()
        {
            return MatchAuthorization(PurposeMap.EMPTY_JOB_PURPOSE.PurposeId);
        }

        public bool MatchStatus(Item item)
        {
            // && binds tighter than ||. So the "all" status admits every item that is not hidden,
            // an exact status match admits hidden items too, and both cases must then pass
            // authorization.
            return (Status == ALL_STATUSES && !item.IsHidden || item.Status == Status)
                && MatchAuthorization(item);
        }

        public bool MatchItemOption(Item item)
        {
            return ItemOption == ALL_ITEMS || item.PalletId == ItemOption;
        }

        private string GetItemPurposeId(Item item)
        {
            return item.PurposeId ?? NO_PURPOSE_ID;
        }

        public bool MatchPurpose(Item item)
        {
            if (PurposeId == ALL_PURPOSES)
                return true;
            // In category mode PurposeId holds a category id, so the item's purpose is mapped to
            // its category before comparing. Only outside this mode does an item without a purpose
            // compare as NO_PURPOSE_ID.
            if (PurposeFilterByCategory)
                return PurposeMap.GetCategoryId(item.PurposeId) == PurposeId;
            return GetItemPurposeId(item) == PurposeId;
        }

        public string GetSummaryLabel(IUnityContainer container)
        {
            // The builder is created once, injected by the container and cached; later calls
            // ignore the container they pass in.
            if (LabelBuilder == null)
                LabelBuilder = container.BuildUp(new ItemFilterLabelBuilder());
            return LabelBuilder.GetFilterSummaryLabel(this);
        }

        public void ChangeFilterToViewPallet(string palletId)
        {
            ItemOption = palletId;
            PurposeId = ALL_PURPOSES;
        }

        /// <summary>
        /// Only selections that are already narrowed are moved toward the item, so the pending item
        /// becomes visible while any "all" selection stays as it is.
        /// </summary>
        public void ChangeFilterToViewPendingItem(Item item)
        {
            if (Status != ItemFilter.ALL_STATUSES)
                Status = RoutingStatus.PENDING;
            if (ItemOption != ItemFilter.ALL_ITEMS && ItemOption != item.PalletId)
                ItemOption = ItemFilter.ALL_ITEMS;
            if (PurposeId != ItemFilter.ALL_PURPOSES)
            {
                if (PurposeFilterByCategory)
                    PurposeId = PurposeMap.GetCategoryId(item.PurposeId);
                else
                    PurposeId = GetItemPurposeId(item);
            }
        }

        public void CheckGuideByPurpose(IEnumerable<SwipeTierModelBase> items, bool triggeredByReset)
        {
            if (GuideByPurposeEnabled && !BlockGuideByPurpose)
            {
                // Guiding runs on a reset or while no pallet is selected. The helper counts only
                // pending items, so PurposeId stays on the current purpose if it is still loaded;
                // otherwise it moves to the purpose with the lowest service sequence.
                if (triggeredByReset || ItemOption == ItemFilter.ALL_ITEMS)
                {
                    var helper = new ItemFilterHelper(this);
                    helper.LoadData(items, true);
                    PurposeId = helper.GetNextPurposeBySequence(PurposeId);
                }
            }
        }

        public bool GuideByPurposeEnabled => PurposeGuideBySeq != PurposeGuideBySeq.Disabled;
    }
}
