/*
 * Keeps two static lookup tables, one from purpose id to synced purpose and one from category id
 * to purpose category, which the two UpdateMap overloads clear and refill from sync data. Lookups
 * fall back to the shared NO_PURPOSE or NO_CATEGORY objects instead of returning null. A built-in
 * empty-job purpose and category are added next to the synced entries, and their labels are filled
 * from configuration or localization when an update finds them unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Core.Util
{
    /// <summary>
    /// Data structure for quick lookups of the synced purposes
    /// </summary>
    public class PurposeMap
    {
        /// <summary>
        /// Returned by GetCategoryByCatId for an unknown id, so callers can read its fields without
        /// a null check.
        /// </summary>
        public static SyncResponsePurposeCategory NO_CATEGORY = new SyncResponsePurposeCategory()
        {
            PurposeCategoryId = "0",
            Key = "???",
            Code = "???",
            ServiceSequence = int.MaxValue - 1
        };

        /// <summary>
        /// Its Code stays null until SetPurposeLabels fills it, and UpdateMap treats that null as
        /// the cue to try.
        /// </summary>
        public static SyncResponsePurposeCategory EMPTY_JOB_CATEGORY = new SyncResponsePurposeCategory()
        {
            PurposeCategoryId = "9999",
            Key = "???",
            ServiceSequence = int.MaxValue - 2
        };
        /// <summary>
        /// Must match EMPTY_JOB_PURPOSE.PurposeId, since GetPurposeIdsForCategories adds this id
        /// without consulting the map.
        /// </summary>
        public static string EmptyJobPurposeId { get { return "-1"; } }
        /// <summary>
        /// Shared fallback from the lookups below; it is one instance, so a field changed on a
        /// returned result changes it for every caller.
        /// </summary>
        public static SyncResponsePurpose NO_PURPOSE = new SyncResponsePurpose()
        {
            PurposeId = "0",
            Key = "???",
            Name = "???",
            TruncatedName = "???",
            Abbr = "???",
            PurposeCategoryId = PurposeCategory.OtherId,
            ServiceSequence = int.MaxValue - 1,
        };
        /// <summary>
        /// Name, TruncatedName and Abbr start null and are set by SetPurposeLabels.
        /// </summary>
        public static SyncResponsePurpose EMPTY_JOB_PURPOSE = new SyncResponsePurpose()
        {
            PurposeId = "-1",
            Key = EMPTY_JOB_KEY,
            PurposeCategoryId = "9999",
            ServiceSequence = int.MaxValue - 2,      // gets very end, but before the NO_PURPOSE purpose
        };

        private const string EMPTY_JOB_KEY = "EMPTY-JOB";

        private static Dictionary<string, SyncResponsePurpose> Map { get; set; }

        private static Dictionary<string, SyncResponsePurposeCategory> CategoryMap { get; set; }

        static PurposeMap()
        {
            Map = new Dictionary<string, SyncResponsePurpose>();
            CategoryMap = new Dictionary<string, SyncResponsePurposeCategory>();
        }

        /// <summary>
        /// Update the lookup table used to resolve purpose ids to names
        /// </summary>
        /// <param name="purposes"></param>
        public static void UpdateMap(SyncResponsePurposes purposes)
        {
            // A null Name means the labels have not been set yet, for instance because no
            // localization service resolved on an earlier call.
            if (EMPTY_JOB_PURPOSE.Name == null)
            {
                SetPurposeLabels();
            }
            // The old table is cleared even when the new data is null or empty, so lookups then
            // return NO_PURPOSE.
            Map.Clear();
            if (purposes != null && purposes.HasData)
            {
                foreach (var purpose in purposes.Purpose)
                {
                    // For purpose ids "2" and "3" the first letter is upper-cased, e.g. a Name
                    // "abc" becomes "Abc"; null or one-character names are left alone.
                    if (purpose.PurposeId == "2" || purpose.PurposeId == "3")
                    {
                        if (purpose.Name != null && purpose.Name.Length > 1)
                        {
                            // legacy - these purposes used to have capitalized names in the jobGroup segments
                            purpose.Name = purpose.Name[0].ToString().ToUpper() + purpose.Name.Substring(1);
                        }
                    }
                    // Dictionary.Add throws ArgumentException if two synced purposes share a
                    // PurposeId.
                    Map.Add(purpose.PurposeId, purpose);
                }

                // Synced data may already define id "-1"; the built-in empty-job purpose is added
                // only if it does not, and only when some data arrived.
                if (!Map.ContainsKey(EMPTY_JOB_PURPOSE.PurposeId))
                {
                    Map.Add(EMPTY_JOB_PURPOSE.PurposeId, EMPTY_JOB_PURPOSE);
                }
            }
        }

        /// <summary>
        /// Update the lookup table used to resolve purpose category ids to description
        /// </summary>
        /// <param name="purposes"></param>
        public static void UpdateMap(SyncResponsePurposeCategories purposeCats)
        {
            if (EMPTY_JOB_CATEGORY.Code == null)
            {
                SetPurposeLabels();
            }
            // Unlike the purpose table, the empty-job category is added below even when no
            // category data arrived.
            CategoryMap.Clear();
            if (purposeCats != null && purposeCats.HasData)
            {
                foreach (var cat in purposeCats.PurposeCategory)
                {
                    CategoryMap.Add(cat.PurposeCategoryId, cat);
                }

            }
            if (!CategoryMap.ContainsKey(EMPTY_JOB_CATEGORY.PurposeCategoryId))
            {
                CategoryMap.Add(EMPTY_JOB_CATEGORY.PurposeCategoryId, EMPTY_JOB_CATEGORY);
            }
        }

        /// <summary>
        /// Uses the configured EmptyJobLabel, trimmed, or the localized "Common_EmptyJob" string
        /// when that is missing or blank, and copies it into the category Code and the purpose Name
        /// and TruncatedName. Nothing is set when no localization service resolves.
        /// </summary>
        protected static void SetPurposeLabels()
        {
            ILocalizationService locService = Resolver.Resolve<ILocalizationService>();
            if (locService != null)
            {
                IConfiguration config = Resolver.Resolve<IConfiguration>();
                string emptyJobLabel = config?.EmptyJobLabel?.Trim();
                if (string.IsNullOrEmpty(emptyJobLabel))
                {
                    emptyJobLabel = locService.GetString("Common_EmptyJob");
                }
                EMPTY_JOB_CATEGORY.Code = emptyJobLabel;
                EMPTY_JOB_PURPOSE.Name = emptyJobLabel;
                EMPTY_JOB_PURPOSE.TruncatedName = emptyJobLabel;
                EMPTY_JOB_PURPOSE.Abbr = locService.GetString("Common_EmptyJobAbbreviation");
            }
        }

        public static SyncResponsePurpose GetById(string purposeId)
        {
            SyncResponsePurpose result = NO_PURPOSE;
            // TryGetValue sets result to null on a miss, so the fallback is returned explicitly; a
            // null id skips the lookup.
            if (purposeId != null && Map.TryGetValue(purposeId, out result))
            {
                return result;
            }
            return NO_PURPOSE; // empty result if nothing found
        }

        public static string GetName(string purposeId)
        {
            return GetById(purposeId).Name;
        }

        public static string GetCategoryId(string purposeId)
        {
            return GetById(purposeId).PurposeCategoryId;
        }

        public static SyncResponsePurposeCategory GetCategoryByCatId(string purposeCatId)
        {
            SyncResponsePurposeCategory cat = null;
            CategoryMap.TryGetValue(purposeCatId, out cat);
            return cat == null ? NO_CATEGORY : cat;
        }

        /// <summary>
        /// All purposes which offer the barcode in their 'acceptedBarcodes' list.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns>
        ///     A list containing the exact match, or if no exact match,
        ///     a list with asterisx matches, or if no exact matches
        ///     a list with the exact NO_PURPOSE object
        /// </returns>
        public static List<SyncResponsePurpose> GetByBarcode(string barcode, bool includeAsterisk = false)
        {
            List<SyncResponsePurpose> noMatches = new List<SyncResponsePurpose>() { NO_PURPOSE };
            if (barcode != null)
            {
                // Scans every purpose, so all purposes listing the same barcode come back.
                List<SyncResponsePurpose> matches = Map.Values.Where(p => p.BarcodeValuesList.Any(bv => bv == barcode)).ToList();
                if (!matches.Any() && includeAsterisk)
                {
                    // Only the first purpose offering the "*" wildcard is taken, in the order the
                    // dictionary enumerates its values.
                    matches = Map.Values.Where(p => p.BarcodeValuesList.Any(bv => bv == "*")).Take(1).ToList();
                }
                return matches.Any() ? matches : noMatches;
            }
            return noMatches;
        }

        public static HashSet<string> GetPurposeIdsForCategories(List<string> categoryIds)
        {
            HashSet<string> purposeIdList = new HashSet<string>();
            if (categoryIds != null)
            {
                foreach (SyncResponsePurpose purpose in Map.Values)
                {
                    if (categoryIds.Contains(purpose.PurposeCategoryId))
                    {
                        purposeIdList.Add(purpose.PurposeId);
                    }
                }

                // 10/22-2018 - EmptyJob should be allowed in Pickup list(CAP back)
                if (categoryIds.Contains(PurposeCategory.PickupId))
                {
                    // Id "-1" is added whenever the pickup category "2" is requested, even with no
                    // empty-job purpose in the map; e.g. categories ["2"] yield the pickup
                    // purposes plus "-1".
                    purposeIdList.Add(PurposeMap.EmptyJobPurposeId);
                }
            }

            return purposeIdList;
        }
    }
}
