/*
 * Declares the display formatting service: text for the selected stop of a route, job names, stop
 * arrive and depart times, alert time windows and odometer labels, plus lookups of sizes, colors
 * and a separator view by key.
 */
using System;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Interfaces
{
    public interface IFormatService
    {
        /// <summary>
        /// The four selected-stop getters take the route rather than a stop, with isSelected
        /// defaulting to true.
        /// </summary>
        string GetSelectedStopAddress(IRoute route, bool isSelected = true);
        string GetSelectedStopType(IRoute route, bool isSelected = true);
        string GetSelectedStopTitle(IRoute route, bool isSelected = true);
        string GetSelectedStopSequence(IRoute route, bool isSelected = true);
        string GetComment(string comment);
        string GetJobName(Job job);
        string GetArriveTime(Stop stop, bool isPlanned);
        string GetDepartTime(Stop stop, bool isPlanned);
        /// <summary>
        /// These four formatters carry Obsolete with error set to false, so existing callers still
        /// compile but get a warning pointing to ILocalizationService.
        /// </summary>
        [Obsolete("Deprecated, use ILocalizationService version", false)]
        string FormatDate(DateTime dt);
        [Obsolete("Deprecated, use ILocalizationService version", false)]
        string FormatTime(DateTime dt, bool addSeconds = false);
        [Obsolete("Deprecated, use ILocalizationService version", false)]
        string FormatTime(DateTime dt, string rscName, bool addSeconds = false, bool emptyIfInvalid = false);
        [Obsolete("Deprecated, use ILocalizationService version", false)]
        string FormatMinutes(int mins);
        /// <summary>
        /// The open and close variants take the alert type, the raw time string and a DateTime, and
        /// onlyTime defaults to false.
        /// </summary>
        string FormatAlertOpenTime(TimeBaseAlert alertType, string openTime, DateTime earliestTime, bool onlyTime = false);
        string FormatAlertCloseTime(TimeBaseAlert alertType, string closeTime, DateTime latestTime, bool onlyTime = false);
        /// <summary>
        /// Two overloads: one takes separate job and stop time strings, the other a single time
        /// string, each with a resource name.
        /// </summary>
        string FormatAlertTime(string jobTimeStr, string stopTimeStr, string rscName);
        string FormatAlertTime(string timeStr, string rscName);
        /// <summary>
        /// The label resource id defaults to Odometer_End when none is passed.
        /// </summary>
        string GetStopOdometerLabel(IRoute route, string depotLabelRscId = "Odometer_End");
        string FormatPosition(double? position);
        BoxView GetHorizontalSeparator();
        int GetSize(string sizeKey);
        Color GetColor(string colorKey);
        string GetColorHex(string colorKey);
        Color LighterColor(Color color, double ratio);
        Color GetStatusTextColor();
        Color GetRoutingStatusColor(RoutingStatus status);
        Color GetRoutingStatusBoxColor(RoutingStatus status);
        Color GetStopTypeColor(StopTypes stopType);
        Color GetArriveColor(Stop stop, bool visible);
        Color GetDepartColor(Stop stop, bool visible);
        Color GetStopConfLowColor(Stop stop, bool visible);
        Color GetStopConfHighColor(Stop stop, bool visible);
    }
}
