/*
 * Works out which purposes a list of items belongs to, decides whether an item may still be
 * adjusted, and picks the heading for an item list. GetPurposeIdsForPendingItems collects the
 * distinct purposes of pending items, orders them by each purpose's ServiceSequence in PurposeMap,
 * and puts the ALL_PURPOSES entry first when closing by purpose is enabled. The other methods are
 * independent static helpers that share no state.
 */
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class ItemUtil
    {

        /// <summary>
        /// Returns null for a null or empty list, or when purposes differ. A leading null purpose
        /// is skipped, so [null, "A", "A"] gives "A". A null after a value counts as a mismatch, so
        /// ["A", null] gives null.
        /// </summary>
        public static string GetCommonPurposeId(List<Item> itemList)
        {
            string firstPurposeId = null;
            if (itemList != null && itemList.Count > 0)
            {
                if (itemList.Count == 1)
                {
                    firstPurposeId = itemList[0].PurposeId;
                }
                else
                {
                    // it's batch service; check if all items in the same purpose
                    foreach (Item item in itemList)
                    {
                        if (firstPurposeId == null)
                        {
                            firstPurposeId = item.PurposeId;
                        }
                        else if (firstPurposeId != item.PurposeId)
                        {
                            firstPurposeId = null;
                            // Without the break, the next item would see null again and restart
                            // the match, so ["A", "B", "B"] would wrongly give "B".
                            break;
                        }
                    }
                }
            }
            return firstPurposeId;
        }


        public static List<string> GetPurposeIdsForPendingItems(List<Item> itemList)
        {
            List<string> purposeIds = new List<string>();
            // An empty or null list yields an empty list, even when CloseByPurpose is True.
            if (itemList?.Any() == true)
            {
                IConfiguration config = Resolver.Resolve<IConfiguration>();
                if (config.CloseByPurpose == CloseByPurpose.True)
                {
                    purposeIds.Add(Filters.ItemFilter.ALL_PURPOSES);
                }
                IEnumerable<string> orderedPurposeIds = GetOrderedPurposeIdsFromItems(itemList);
                purposeIds.AddRange(orderedPurposeIds);
            }
            return purposeIds;
        }

        private static IEnumerable<string> GetOrderedPurposeIdsFromItems(List<Item> itemList)
        {
            // Each id must resolve in PurposeMap. OrderBy is stable, but purposes with equal
            // ServiceSequence keep the HashSet's order, which is not defined.
            return GetPurposeIdsFromItems(itemList).Select(purposeId => PurposeMap.GetById(purposeId))
                                                   .OrderBy(p => p.ServiceSequence)
                                                   .Select(p => p.PurposeId);
        }

        private static HashSet<string> GetPurposeIdsFromItems(List<Item> itemList)
        {
            // The HashSet removes duplicates, so three pending items with purpose "A" give "A"
            // once.
            HashSet<string> purposeIds = new HashSet<string>();
            foreach (Item item in itemList)
            {
                if (item.Status.IsPending() && item.PurposeId != null)
                {
                    purposeIds.Add(item.PurposeId);
                }
            }
            return purposeIds;
        }

        public static bool AllowItemToBeAdjusted(Item item, IConfiguration config)
        {
            // Reconcile stops and pallet surrogates are never adjustable, whatever their piece
            // counts.
            if (item.ParentStop.IsReconcileStop || item is PalletSurrogate)
            {
                return false;
            }

            if (item.RemainingPcs > 0)
            {
                return true;
            }

            // return true if the item is complete and actualPcs > 0
            return item.ActualPcs > 0 && (config.EnableAdjustAfterService || (PurposeMap.GetById(item.PurposeId).OverfulfillEnabled));
        }

        public static string GetItemListParentLabel(IRoute route, IFormatService formatter, ILocalizationService localization)
        {
            // A selected job takes precedence over a selected stop.
            if (route.SelectedJob != null)
            {
                return JobTierModel.GetTitle(route.SelectedJob, formatter);
            }
            else if (route.SelectedStop != null)
            {
                return StopTierModel.GetTitle(route.SelectedStop, localization);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
