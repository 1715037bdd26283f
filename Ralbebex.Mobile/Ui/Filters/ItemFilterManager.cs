/*
 * Keeps one ItemFilter per key object in two static maps, one for purpose filters and one for
 * category filters. Repeated requests for the same key return the same instance until Reset or
 * ResetFilter removes it. GetFilter uses the category map only when the configuration filters by
 * category and alwaysPurpose is false.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Filters
{
    public class ItemFilterManager
    {
        private static bool PurposeFilterByCategory => Resolver.Resolve<IConfiguration>().PurposeFilterByCategory;

        #region FilterMaps

        /// <summary>
        /// Keys are matched by the key objects' own Equals and GetHashCode, through the
        /// dictionary's default comparer.
        /// </summary>
        public class FilterMap : Dictionary<object, ItemFilter>
        {

        }

        protected static FilterMap purposeFilterMap = new FilterMap();
        protected static FilterMap categoryFilterMap = new FilterMap();

        #endregion

        #region Static Methods

        public static void Reset()
        {
            purposeFilterMap.Clear();
            categoryFilterMap.Clear();
        }

        public static ItemFilter GetFilter(object obj, bool alwaysPurpose = false)
        {
            if (!alwaysPurpose && PurposeFilterByCategory)
            {
                return GetFilter(categoryFilterMap, obj, true);
            }
            return GetFilter(purposeFilterMap, obj, false);
        }

        private static ItemFilter GetFilter(FilterMap map, object obj, bool filterByCategory)
        {
            // A missing key gets a new filter in this map's mode, which is stored; an existing
            // filter is returned after CheckAuthorization runs with the same key.
            if (!map.TryGetValue(obj, out ItemFilter filter))
            {
                filter = new ItemFilter(obj, filterByCategory);
                map[obj] = filter;
            }
            else
            {
                filter.CheckAuthorization(obj);
            }
            return filter;
        }

        public static void ResetFilter(object obj)
        {
            // Removes the key from both maps, so the next GetFilter builds a new filter in either
            // mode; null is skipped because Dictionary.Remove rejects a null key.
            if (obj != null)
            {
                purposeFilterMap.Remove(obj);
                categoryFilterMap.Remove(obj);
            }
        }

        #endregion
    }
}
