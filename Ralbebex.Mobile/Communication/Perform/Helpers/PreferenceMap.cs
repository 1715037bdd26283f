using System;
using System.Linq;
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Persistence.Routing.Services;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Map of Mobile preferences
    /// </summary>
    public class PreferenceMap
    {
        /// <summary>
        /// Underlying map
        /// </summary>
        protected Dictionary<string, string> map;

        /// <summary>
        /// Singleton reference
        /// </summary>
        protected static PreferenceMap Singleton { get; set; }

        /// <summary>
        /// Retrieve the singleton map instance
        /// </summary>
        /// <returns></returns>
        public static PreferenceMap GetMap()
        {
            // Not thread-safe; two threads calling at the same time can each create an instance.
            if (Singleton == null)
            {
                Singleton = new PreferenceMap();
            }

            return Singleton;
        }

        /// <summary>
        /// Reset the singleton so that the next request will builds a new map
        /// </summary>
        public static void Reset()
        {
            // Reset only drops the reference; a caller still holding the old map keeps its cached
            // values.
            Singleton = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected PreferenceMap()
        {
        }

        /// <summary>
        /// Create the map
        /// </summary>
        protected void CreateMap()
        {
            // Built lazily on the first Get, and kept until Reset replaces the singleton.
            map = new Dictionary<string, string>();

            var preferenceRecords = MemTableStore.getMemRecordStore("PreferenceRecord");
            foreach (EMobileRecord record in preferenceRecords)
            {
                PreferenceRecord pref = record as PreferenceRecord;
                // Dictionary.Add throws on a repeated preference name, so two records with the
                // same name break map creation.
                map.Add(pref.name, pref.value);
            }
        }

        /// <summary>
        /// Get the preference associated with the given key, returning the defaultVal if it doesn't exist.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public string Get(string key, string defaultVal = "")
        {
            if (map == null)
            {
                CreateMap();
            }

            string val = defaultVal;
            // TryGetValue sets val to null on a miss, so defaultVal must be returned explicitly.
            if (!map.TryGetValue(key, out val))
            {
                return defaultVal;
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// Get the preference associated with the given key as an int, returning the defaultVal if it doesn't exist.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public int GetAsInt(string key, int defaultVal = 0)
        {
            // Null is passed as the default so that a missing key reaches the converter and falls
            // back to defaultVal.
            return StringUtil.ToInt(Get(key, null), defaultVal);
        }

        /// <summary>
        /// Get the preference associated with the given key as a bool, returning the defaultVal if it doesn't exist.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public bool GetAsBool(string key, bool defaultVal = false)
        {
            return StringUtil.ToBool(Get(key, null), defaultVal);
        }

        /// <summary>
        /// Get the preference associated with the given key as an enum, returning the defaultVal if it doesn't exist.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public string GetAsEnumString<T>(string key, T defaultVal) where T : struct
        {
            // Get is called with "" as its default here, so a missing key is parsed from an empty
            // string.
            return EnumUtil.ParseToString<T>(Get(key), defaultVal);
        }

        /// <summary>
        /// Get the preference associated with the given key as a bool, BUT expressed as an Int.
        /// Note: this is for cases where older code needs to access the value of the preference
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        public string GetAsBoolIntStr(string key, bool defaultVal = false)
        {
            return (StringUtil.ToBool(Get(key, null), defaultVal).BoolToIntStr());
        }

        /// <summary>
        /// Dynamic Mobile forms (MF) stores preferences with a special prefix.
        /// This method allows code to clear those preferences based on the given prefix.
        /// </summary>
        /// <param name="mfKeyPrefix"></param>
        public void ClearMobileFormPrefs(string mfKeyPrefix)
        {
            //  First build up list of keys that match the prefix
            if (map != null)
            {
                List<string> keysToRemove = map.Keys.Where(k => k.StartsWith(mfKeyPrefix)).ToList();

                //  Iterate through list and remove matched entries from the map
                foreach (string key in keysToRemove)
                {
                    map.Remove(key);
                }
            }

            //  Then build and execute a query using the prefix to clear them from the database.
            T2020DatabaseService db = T2020DatabaseService.GetService();
            // LIKE also treats '_' and '%' inside the prefix as wildcards, so the database delete
            // can match more keys than StartsWith does.
            mfKeyPrefix += "%"; //  Append the wildcard character.
            string query = "DELETE FROM PreferenceRecord WHERE name like ?";
            db.Query<PreferenceRecord>(query, mfKeyPrefix);
        }
    }
}
