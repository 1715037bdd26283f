using System;
using System.Collections.Generic;
using System.Text;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Helper class to track pallet and associated job. If there is more than one job, this
    /// class will set the display to be "Multi"
    /// </summary>
    public class PalletJobMap : Dictionary<string, string>
    {
        private string _multiJobLabel;
        /// <summary>
        /// Resolved and cached on first use per map instance.
        /// </summary>
        private string MultiJobLabel
        {
            get
            {
                if (_multiJobLabel == null)
                {
                    _multiJobLabel = Resolver.Resolve<ILocalizationService>().GetString("Common_MultiJobLabel", false);
                }

                return _multiJobLabel;
            }
        }

        /// <summary>
        /// Add pallet to first. If it's already in the map with a different job, then set the job value to
        /// Multi <i>(Which is the localized value of <b>Common_MultiJobLabel</b>).</i>
        /// </summary>
        /// <param name="palletId"></param>
        /// <param name="jobName"></param>
        public void AddPallet(string palletId, string jobName)
        {
            // Entries with an empty pallet or job are ignored.
            if (!String.IsNullOrEmpty(palletId) && !String.IsNullOrEmpty(jobName))
            {
                string pallet = null;
                if (TryGetValue(palletId, out pallet))
                {
                    // Once set to the multi label a pallet stays that way; any later job, even the
                    // first one again, differs from the label.
                    if (jobName != pallet)
                    {
                        this[palletId] = MultiJobLabel;
                    }
                }
                else
                {
                    this[palletId] = jobName;
                }
            }
        }
    }
}
