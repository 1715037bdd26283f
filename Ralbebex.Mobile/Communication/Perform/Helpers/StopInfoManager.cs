/*
 * Keeps one StopInfo row per stop id in the SQLite-backed database service, looked up through
 * GetStopInfo, which creates the row if the lookup finds none. Each setter reads the row through
 * GetStopInfo, changes one or more fields and writes it back with Update, so after any call here
 * the stop has a row. ServiceLuid also acts as a flag: a non-zero value means the service data was
 * generated. Clear removes every row.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Communication.Perform.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Persistence.Routing.Services;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class StopInfoManager
    {
        private static object stopInfoLock = new object();

        /// <summary>
        /// Expression-bodied, so GetService is called on every access rather than being cached in a
        /// field.
        /// </summary>
        private static T2020DatabaseService DbService => T2020DatabaseService.GetService();

        /// <summary>
		/// Retrieves StopInfo record on provided stopId. Creates a new one if non-existent.
		/// </summary>
		/// <param name="stopId"></param>
		/// <returns></returns>
		public static StopInfo GetStopInfo(string stopId)
        {
            // The stop id is bound to the ? placeholder and not spliced into the SQL; only the
            // table and column names come from nameof.
            var query = $"SELECT * FROM {nameof(StopInfo)} WHERE {nameof(StopInfo.StopId)} = ?";
            try
            {
                // The lambda defers building the default record, so CreateStopInfo is never called
                // here directly, only through GetOrInsert.
                return DbService.GetOrInsert<StopInfo>(() => CreateStopInfo(stopId), query, stopId);
            }
            catch (SQLiteException ex)
            {
                // Logs the query text, which has the placeholder but not the stop id value, then
                // rethrows so callers still see the failure.
                Resolver.Resolve<ILoggerService>().Error(ex, $"GetStopInfo failed -- query: {query}");

                throw ex;
            }
        }

        private static StopInfo CreateStopInfo(string stopId)
        {
            var stopInfo = new StopInfo();
            stopInfo.StopId = stopId;

            return stopInfo;
        }

        public static void SaveArriveReason(StatusMessageBaseRequest req)
        {
            StopInfo stop = GetStopInfo(req.StopId);
            // ToInt is given 0 as its fallback for ReasonId.
            stop.ArriveTimeReasonId = StringUtil.ToInt(req.ReasonId, 0);
            stop.ArriveTimeReasonNote = req.ReasonNote;
            DbService.Update(stop);
        }

        /// <summary>
        /// marked when 2020 service data is generated from .mxml
        /// </summary>
        /// <param name="stopId"></param>
        /// <param name="serviceLuid"></param>
        public static void SetIs2020ServiceDataGenerated(string stopId, int serviceLuid)
        {
            StopInfo stopInfo = GetStopInfo(stopId);
            // Any non-zero value marks the data as generated; storing 0 here would make
            // GetIs2020ServiceDataGenerated report false again.
            stopInfo.ServiceLuid = serviceLuid;
            DbService.Update(stopInfo);
        }

        /// <summary>
        /// tells whether the 2020 service data has been generated
        /// </summary>
        /// <param name="stopId"></param>
        /// <returns></returns>
        public static bool GetIs2020ServiceDataGenerated(string stopId)
        {
            // Because GetStopInfo inserts on a miss, asking about an unknown stop creates its row
            // with ServiceLuid 0 and returns false.
            return (GetServiceLuid(stopId) != 0);
        }

        public static int GetServiceLuid(string stopId)
        {
            return GetStopInfo(stopId).ServiceLuid;
        }

        /// <summary>
        /// clears all stop info
        /// </summary>
        public static void Clear()
        {
            // Deletes every StopInfo row; a later lookup for any stop creates a fresh row with
            // default values.
            DbService.DeleteAll<StopInfo>();
        }
    }
}
