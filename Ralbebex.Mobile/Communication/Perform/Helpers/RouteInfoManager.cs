/*
 * Keeps one persisted RouteInfo record as shared route state, cached in a static field after the
 * first load. It hands out counters, a pallet set and extended stop info from that record. Callers
 * that change the record take routeInfoLock, change it in memory, then write it back with
 * DbService.Update, so concurrent increments don't lose updates. Clear drops both the cache and
 * the stored rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Communication.Perform.Models;
using Newtonsoft.Json;
using Ralbebex.Mobile.Persistence.Routing.Services;
using System.Linq;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class RouteInfoManager
    {
        private static ILoggerService Logger = new T2020LoggerProxy("RouteInfoManager");

        private static object routeInfoLock = new object();
        /// <summary>
        /// Cached record. Null means the next GetRouteInfo goes back to the database.
        /// </summary>
        private static RouteInfo _routeInfo;
        public const int RESEQUENCE_MULTIPLIER = 1000;
        private static T2020DatabaseService DbService => T2020DatabaseService.GetService();

        private const char PalletListSeparator = ';';

        /// <summary>
        /// Loads the record once, through GetOrInsert with CreateRouteInfo as the factory for a new
        /// one. Later calls return the same cached instance that the other methods change in place.
        /// </summary>
        public static RouteInfo GetRouteInfo()
        {
            if (_routeInfo == null)
            {
                string query = "SELECT * FROM RouteInfo";
                try
                {
                    _routeInfo = DbService.GetOrInsert(
                        () => CreateRouteInfo(), //createNew
                        query   //sql
                    );
                }
                catch (SQLite.SQLiteException ex)
                {
                    // Logs the failing query and rethrows it, so callers still see the SQLite
                    // error.
                    Resolver.Resolve<ILoggerService>().Error(ex, "GetRouteInfo failed -- query: " + query);
                    throw ex;
                }
            }
            return _routeInfo;
        }

        private static RouteInfo CreateRouteInfo()
        {
            return new RouteInfo();
        }

        /// <summary>
        /// Bumps NumTimesResequenced and scales it. For example, a count going from 2 to 3 returns
        /// 3000.
        /// </summary>
        public static int IncrementSequenceOffset()
        {
            int incrCount = IncrementCount(ri => ++ri.NumTimesResequenced);
            return RESEQUENCE_MULTIPLIER*incrCount;
        }

        /// <summary>
        /// The cache is nulled before the rows are deleted, so the next GetRouteInfo doesn't hand
        /// back the deleted instance. It reloads instead.
        /// </summary>
        public static void Clear()
        {
            ClearRouteInfo();
            DbService.DeleteAll<RouteInfo>();
        }

        private static void ClearRouteInfo()
        {
            _routeInfo = null;
        }

        #region Pallet HashSet
        /// <summary>
        /// Splits the stored string on ';', so duplicate entries collapse. A null or empty string
        /// gives an empty set.
        /// </summary>
        public static HashSet<string> GetPalletHashSet()
        {
            var rtInfo = RouteInfoManager.GetRouteInfo();
            if (!string.IsNullOrEmpty(rtInfo.PalletListStr))
            {
                return new HashSet<string>(rtInfo.PalletListStr.Split(PalletListSeparator));
            }
            return new HashSet<string>();    //Return an empty set
        }

        /// <summary>
        /// Joins the entries with ';' in the set's enumeration order. An empty set returns early
        /// and leaves the stored string as it was.
        /// </summary>
        public static void UpdatePalletHashSet(HashSet<string> hashSet)
        {
            if (hashSet.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (var str in hashSet)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(PalletListSeparator);
                    }
                    sb.Append(str);
                }

                lock (routeInfoLock)
                {
                    var rtInfo = RouteInfoManager.GetRouteInfo();
                    rtInfo.PalletListStr = sb.ToString();
                    DbService.Update(rtInfo);
                }
            }
        }
        #endregion

        /// <summary>
        /// Each read of this property advances and saves the counter. If ActualSeq is 4, the read
        /// returns 5.
        /// </summary>
        public static int NextActualSeq => IncrementCount(ri => ++ri.ActualSeq);

        public static int NextSchedEntryNum => IncrementCount(ri => ++ri.SchedEntryNum);

        private delegate int IncrementDelegate(RouteInfo ri);
        /// <summary>
        /// Runs the delegate and saves under the lock, so the read, increment and write happen as
        /// one step. Returns the delegate's result, which is the value after the increment.
        /// </summary>
        private static int IncrementCount(IncrementDelegate incrFtn)
        {
            lock (routeInfoLock)
            {
                var rtInfo = RouteInfoManager.GetRouteInfo();
                //Increment counter and db update
                int incrVal = incrFtn(rtInfo);
                DbService.Update(rtInfo);
                return incrVal;
            }
        }


        /// <summary>
        /// Returns null when nothing is stored or when the JSON can't be parsed. Parse failures are
        /// logged as warnings rather than thrown.
        /// </summary>
        public static ExtStopInfo GetExtStopInfo()
        {
            lock (routeInfoLock)
            {
                try
                {
                    var rtInfo = RouteInfoManager.GetRouteInfo();
                    if (!string.IsNullOrEmpty(rtInfo.ExtStopInfo))
                    {
                        return JsonConvert.DeserializeObject<ExtStopInfo>(rtInfo.ExtStopInfo);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning("GetExtStopInfo exception: " + ex.Message);
                }
            }
            return null;
        }

        public static void ClearExtStopInfo()
        {
            SaveExtStopInfo(null);
        }

        /// <summary>
        /// A null argument is stored as an empty string, which GetExtStopInfo reads back as null.
        /// The write is skipped when the value is null and the stored string is already empty.
        /// Exceptions are logged, not thrown.
        /// </summary>
        public static void SaveExtStopInfo(ExtStopInfo extStopInfo)
        {
            lock (routeInfoLock)
            {
                try
                {
                    var rtInfo = RouteInfoManager.GetRouteInfo();
                    if ((extStopInfo == null) && string.IsNullOrEmpty(rtInfo.ExtStopInfo))
                    {
                        Logger.Debug("SaveExtStopInfo: no change, nothing to save");
                    }
                    else
                    {
                        rtInfo.ExtStopInfo = (extStopInfo == null) ? "" : JsonConvert.SerializeObject(extStopInfo);
                        Logger.Debug("SaveExtStopInfo: " + rtInfo.ExtStopInfo);
                        DbService.Update(rtInfo);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning("SaveExtStopInfo exception: " + ex.Message);
                }
            }
        }
    }
}
