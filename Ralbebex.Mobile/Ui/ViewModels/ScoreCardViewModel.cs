/*
 * Exposes the scorecard document URL: GetUrl asks ScoreCardUtil for it and logs the value, and any
 * exception is logged as an error instead of being thrown.
 */
using System;
using Ralbebex.Mobile.Ui.Util;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ScoreCardViewModel : MlxViewModel
    {
        /// <summary>
        /// Gets the sharepoint doc URL.
        /// </summary>
        public string GetUrl()
        {
            try
            {
                string sharepointScorecardDocUrl = ScoreCardUtil.GetUrl();
                Logger.Information($"Driver ScoreCard -- ScoreCard URL: {sharepointScorecardDocUrl}");
                return sharepointScorecardDocUrl;
            }
            catch(Exception ex)
            {
                Logger.Error($"Driver ScoreCard -- Exception when opening ScoreCard: {ex}");
                // Callers get null rather than an exception when the lookup fails, so they must
                // check for null before using the URL.
                return null;
            }
        }
    }
}
