/*
 * Counts occurrences of three-part keys and turns those counts into per-level count maps for
 * filter menus. Add records one occurrence of a key triple in map, which matches keys by value
 * through CriteriaEqualityComparer. The GetLevelNMap methods then sum those counts, limiting each
 * level by the keys chosen at the levels above, and add a total under that level's "all" key.
 * Key0All, Key1All and Key2All should be set before maps are built, because they both lift the
 * restriction in the filters and label the totals.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Ui.Filters
{
    public class FilterMenuHelper<T0, T1, T2>
    {
        public T0 Key0All { get; set; }
        public T1 Key1All { get; set; }
        public T2 Key2All { get; set; }

        protected delegate object GetKeyDelegate(ICriteria criteria);

        protected delegate bool FilterDelegate(ICriteria criteria);

        /// <summary>
        /// Holds one Counter per distinct key triple. Keys compare by their three values, not by
        /// reference, so separate criteria objects with equal keys share a counter.
        /// </summary>
        protected Dictionary<ICriteria, Counter> map = new Dictionary<ICriteria, Counter>(new CriteriaEqualityComparer());

        public FilterMenuHelper()
        {
        }

        public void Clear()
        {
            map.Clear();
        }

        public CriteriaMap<T0> GetLevel0Map()
        {
            return GetCriteriaMap(Key0All, criteria => (criteria.Key0), criteria => (true));
        }

        public CriteriaMap<T1> GetLevel1Map(object key0)
        {
            return GetCriteriaMap(Key1All, criteria => (criteria.Key1), (criteria) => Level1Filter(key0, criteria));
        }
        /// <summary>
        /// Passing Key0All as key0 lifts the restriction, so every stored criteria counts toward
        /// the level-1 map.
        /// </summary>
        private bool Level1Filter(object key0, ICriteria criteria)
        {
            return (object.Equals(key0, Key0All) || object.Equals(key0, criteria.Key0));
        }

        public CriteriaMap<T2> GetLevel2Map(object key0, object key1)
        {
            return GetCriteriaMap(Key2All, criteria => (criteria.Key2), (criteria) => Level2Filter(key0, key1, criteria));
        }
        private bool Level2Filter(object key0, object key1, ICriteria criteria)
        {
            return ((object.Equals(key0, Key0All) || object.Equals(key0, criteria.Key0)) &&
                (object.Equals(key1, Key1All) || object.Equals(key1, criteria.Key1)));
        }

        /// <summary>
        /// Sums the counts per key among the criteria that filter accepts. For example, with
        /// (PENDING,P1,A)=2, (PENDING,0,B)=3 and (COMPLETE,P1,A)=1, GetLevel1Map(PENDING) yields
        /// P1=2, 0=3 and allKey=5.
        /// </summary>
        protected CriteriaMap<T> GetCriteriaMap<T>(T allKey, GetKeyDelegate getKey, FilterDelegate filter)
        {
            Counter agg = null;
            var cm = new CriteriaMap<T>();
            var total = 0;

            foreach (var criteria in map.Keys)
            {
                if (filter(criteria) && map.TryGetValue(criteria, out agg))
                {
                    var key = (T)getKey(criteria);
                    var count = 0;
                    // TryGetValue leaves count at 0 for a new key, so the first criteria for that
                    // key starts the sum.
                    cm.TryGetValue(key, out count);
                    cm[key] = count + agg.Count;
                    total = total + agg.Count;
                }
            }

            // Dictionary.Add throws if allKey already appears as a real key, so allKey must be a
            // value that no stored criteria carries at this level.
            cm.Add(allKey, total);
            return cm;
        }

        protected void Add(ICriteria criteria)
        {
            Counter agg = null;
            // The stored key is criteria.Instance() rather than the argument, so it stays fixed
            // even when the caller reuses and changes the object it passed in.
            if (!map.TryGetValue(criteria, out agg))
            {
                agg = new Counter();
                map.Add(criteria.Instance(), agg);
            }
            agg.Count++;
        }

        class CriteriaEqualityComparer : IEqualityComparer<ICriteria>
        {
            public bool Equals(ICriteria c1, ICriteria c2)
            {
                if (c1 == null || c2 == null) return c2 == null && c1 == null;
                return
                    object.Equals(c1.Key0, c2.Key0) &&
                    object.Equals(c1.Key1, c2.Key1) &&
                    object.Equals(c1.Key2, c2.Key2);
            }
            public int GetHashCode(ICriteria bx)
            {
                // XORs the three key hashes, which agrees with Equals because both use the same
                // three keys.
                return (bx.Key0.GetHashCode()
                    ^ bx.Key1.GetHashCode()
                    ^ bx.Key2.GetHashCode()).GetHashCode();
            }
        }

        public interface ICriteria
        {
            object Key0 { get; }
            object Key1 { get; }
            object Key2 { get; }
            ICriteria Instance();
        }

        public class Criteria : ICriteria
        {
            public object Key0 { get; set; }
            public object Key1 { get; set; }
            public object Key2 { get; set; }
            public ICriteria Instance() { return new Criteria { Key0 = Key0, Key1 = Key1, Key2 = Key2 }; }
        }

        public class Counter
        {
            public int Count = 0;
        }
    }

    public class CriteriaMap<T> : Dictionary<T, int>
    {
        /// <summary>
        /// Returns 0 for an absent key, so an option with no matching items shows a zero count.
        /// </summary>
        public int GetSum(T key)
        {
            int sum = 0;
            if (!TryGetValue(key, out sum))
            {
                return 0;
            }
            return sum;
        }

        public string GetSumAsStr(T key)
        {
            return GetSum(key).ToString();
        }
    }
}
