/*
 * Reads reason entries from the injected configuration and returns those of one reason category,
 * optionally narrowed to a purpose and sorted by label. Each GetXxxReasons method passes a fixed
 * ReasonCategory to GetReasons, while GetReasonById looks up a single entry and returns a shared
 * ReasonNotFound placeholder instead of null. Config and its Reasons list must be set before any
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Core.Util
{
    public class ReasonUtil
    {
        public IConfiguration Config { get; set; }

        /// <summary>
        /// One shared instance, so code that edits its fields changes it for every later miss.
        /// </summary>
        public static SyncResponseReason ReasonNotFound = new SyncResponseReason()
        {
            Code = "???",
            Label = "???"
        };

        public bool HaveSignatureOverrideReasons()
        {
            // Builds and sorts the full filtered list only to test whether it has any entry.
            return GetSignatureOverrideReasons().Any();
        }

        public List<SyncResponseReason> GetSignatureOverrideReasons()
        {
            return GetReasons(ReasonCategory.SignatureOverride);
        }

        public ReasonUtil(IConfiguration config)
        {
            Config = config;
        }

        /// <summary>
        /// Gets the reasons for trip cancelation.
        /// </summary>
        /// <returns>The job close reasons.</returns>
        public List<SyncResponseReason> GetJobCloseReasons()
        {
            return GetReasons(ReasonCategory.CloseOrder);
        }

        /// <summary>
        /// Get item close reasons based on optional purpose Id supplied, if not supplied, it's the main category list
        /// </summary>
        /// <returns>The item close reasons.</returns>
        public List<SyncResponseReason> GetItemCloseReasons(string purposeId = null)
        {
            return GetReasons(ReasonCategory.CloseItem, purposeId);
        }

        public List<SyncResponseReason> GetItemReconcileReasons(string purposeId = null)
        {
            return GetReasons(ReasonCategory.DepartureReconcile, purposeId);
        }

        public List<SyncResponseReason> GetItemArrivalReconcileReasons(string purposeId = null)
        {
            return GetReasons(ReasonCategory.ArrivalReconcile, purposeId);
        }

        public List<SyncResponseReason> GetItemAdjustReasons(string purposeId = null)
        {
            return GetReasons(ReasonCategory.AdjustItem, purposeId);
        }

        public List<SyncResponseReason> GetStopVoidReasons()
        {
            return GetReasons(ReasonCategory.VoidService);
        }

        public List<SyncResponseReason> GetStopEarlyArriveReasons()
        {
            return GetReasons(ReasonCategory.ArriveEarly);
        }

        /// <summary>
        /// Gets the reasons based on category and filtered by allowed purpose
        /// </summary>
        /// <returns>The reasons.</returns>
        public List<SyncResponseReason> GetReasons(ReasonCategory category, string purposeId = null)
        {
            List<SyncResponseReason> reasons = new List<SyncResponseReason>();
            // Reasons store their category as a string, so the enum's numeric value is turned into
            // text, e.g. a category with value 5 is matched as "5".
            string catId = ((int)category).ToString();
            foreach (SyncResponseReason reason in Config.Reasons.Reason)
            {
                if (reason.ReasonCategoryId == catId)
                {
                    // A null purposeId is passed through to AllowPurpose, which decides what an
                    // unfiltered request includes.
                    if (reason.AllowPurpose(purposeId))
                    {
                        reasons.Add(reason);
                    }
                }
            }

            // string.Compare uses the current culture, and a null Label sorts before any other.
            reasons.Sort((r1, r2) => string.Compare(r1.Label, r2.Label));

            return reasons;
        }

        /// <summary>
        /// Gets the reason by identifier.
        /// </summary>
        /// <returns>The reason by identifier.</returns>
        /// <param name="reasonId">Reason identifier.</param>
        public SyncResponseReason GetReasonById(string reasonId)
        {
            // Linear scan that returns the first entry with a matching id; a null id matches only
            // an entry whose ReasonId is also null.
            foreach (SyncResponseReason reason in Config.Reasons.Reason)
            {
                if (reason.ReasonId == reasonId)
                {
                    return reason;
                }
            }

            return ReasonNotFound;
        }
    }
}
