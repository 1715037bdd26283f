/*
 * Builds localized display labels for the inspection screens, resolving the localization service
 * from the container on every use.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;


namespace Ralbebex.Mobile.Ui.Dvir.Utils
{
    public class DVSCFormatter
    {
        protected static ILocalizationService Localization => Resolver.Resolve<ILocalizationService>();

        /// <summary>
        /// pos is zero-based and count is passed unchanged, so note 0 of 3 is formatted with the
        /// arguments 1 and 3.
        /// </summary>
        public static string NotePositionLabel(int pos, int count) => Localization.Format("ReviewPointNotes_Position", pos + 1, count);

        /// <summary>
        /// Format user/datetime label. If isPreviousAvailable is set the format of the string is changed slightly...
        /// </summary>
        public static string LastCheckAssetInfoLabel(DateTime lastInspected, string lastUserName, bool convertUTCToLocal = true, bool isPreviousAvailable = false)
        {
            // The value is round-tripped through its string form; if parsing fails,
            // dtLastInspected stays default(DateTime) and the date shows as unknown.
            var isValidLastInspected = DateTime.TryParse(lastInspected.ToString(), out DateTime dtLastInspected);
            var localLastInspected = dtLastInspected;
            // Local conversion is skipped for times the local zone marks as invalid, such as a
            // clock-forward gap, so the value is left unchanged.
            if (convertUTCToLocal && !TimeZoneInfo.Local.IsInvalidTime(dtLastInspected))
            {
                localLastInspected = dtLastInspected.ToLocalTime();
            }
            var dateTimeString = isValidLastInspected ? Localization.FormatShortDateTime(localLastInspected) : Localization.GetString("Common_Unknown");
            if (string.IsNullOrEmpty(lastUserName))
                lastUserName = Localization.GetString("Common_Unknown");
            // Both templates receive the user name and then the date string; the flag only picks
            // which template is used.
            if (isPreviousAvailable)
            {
                return Localization.Format("VehicleSafetyCheckSummaryView_PreviousCheckAssetInfo", lastUserName, dateTimeString);
            }
            return Localization.Format("Common_LastCheckAssetInfo", lastUserName, dateTimeString);
        }
    }
}
