/*
 * Turns route, stop, job and alert data into display strings and colors for the UI. Text goes
 * through the injected localization service, so resource ids such as Alerts_Arrive or
 * Common_NotApplicable pick the wording, while colors and sizes come from style keys looked up in
 * the style service. Selected-stop methods read IRoute.SelectedStop and return an empty string
 * when the flag is off, the route is null or the selection is not a Stop. Alert times arrive
 * either as short strings like "0930" or as DateTime values and pass through a chain of
 * FormatAlertTime overloads, while arrive, depart and confidence colors are handed to a lazily
 * created StopArriveDepartFormatter.
 */
using System;
using System.Globalization;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Utilities;
using Ralbebex.Mobile.UiControls.XamlControls;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.Formatters;
using Ralbebex.Mobile.Ui.Interfaces;
using Unity;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Ui.Services
{
    public class FormatService : IFormatService
    {
        #region .--- Services and Sub Services ---

        //SERVICE #1.Unity Container
        [Unity.Dependency] public IUnityContainer Container { get; set; }
        [Unity.Dependency] public ILocalizationService Localization { get; set; }
        [Unity.Dependency] public IStyleService StyleService { get; set; }
        [Unity.Dependency] public IConfiguration Config { get; set; }
        /// <summary>
        /// Used by GetJobName to turn each value extracted from a job into display text before
        /// joining.
        /// </summary>
        [Unity.Dependency] public IFieldEncryptionService Decrypter { get; set; }

        /// <summary>
        /// Created on first use and then kept for this service. BuildUp injects the formatter's
        /// dependency properties from the container, which a plain new would leave unset.
        /// </summary>
        protected StopArriveDepartFormatter StopArriveDepartFormatter
        {
            get
            {
                if (_stopArriveDepartFormatter == null)
                {
                    _stopArriveDepartFormatter = Container.BuildUp(new StopArriveDepartFormatter());
                }
                return _stopArriveDepartFormatter;
            }
        }
        private StopArriveDepartFormatter _stopArriveDepartFormatter;

        #endregion


        #region .--- Public methods - IFormatService ---

        public string GetSelectedStopAddress(IRoute route, bool isSelected = true)
        {
            // Returns empty when isSelected is false, when no Stop is selected or when its address
            // is empty, so a stop with only a city and state shows nothing. For Address "A",
            // Address2 "B", City "C" and State "D" the result is "A,B,C,D"; without Address2 it is
            // "A,C,D".
            if (isSelected && route?.SelectedStop is Stop stop && !string.IsNullOrEmpty(stop.Address))
            {
                //For display purposes, we concatenate the second address if it exists
                string address2 = (string.IsNullOrEmpty(stop.Address2) ? string.Empty : "," + stop.Address2);
                return String.Format("{0},{1},{2}", stop.Address + address2, stop.City, stop.State);
            }
            return string.Empty;
        }

        public string GetSelectedStopType(IRoute route, bool isSelected = true)
        {
            if (isSelected && route?.SelectedStop is Stop stop)
            {
                // The enum name of the stop type is used as the localization key, so each
                // StopTypes value needs a matching resource entry.
                return string.Format("({0})", Localization.GetString(stop.StopType.ToString()));
            }
            return string.Empty;
        }

        public string GetSelectedStopTitle(IRoute route, bool isSelected = true)
        {
            if (isSelected && route?.SelectedStop is Stop stop)
            {
                return stop.StopLabel;
            }
            return string.Empty;
        }

        public string GetSelectedStopSequence(IRoute route, bool isSelected = true)
        {
            if (isSelected && route?.SelectedStop is Stop stop)
            {
                // Sequence is shown one-based: a stop with Sequence 0 displays "1".
                return (stop.Sequence + 1).ToString();
            }
            return string.Empty;
        }

        public string GetComment(string comment)
        {
            if (string.IsNullOrEmpty(comment))
            {
                return "";
            }
            // A null or empty comment gives an empty string instead of a label with nothing after
            // it.
            return  Localization.Format("Common_Comment", comment);
        }

        public string GetJobName(Job job)
        {
            if (job == null)
            {
                return string.Empty;
            }

            PropertyExtractor extractor = Container.Resolve<PropertyExtractor>();
            string ret = string.Empty;

            // Each key in the configured OrderListDisplay is read from the job, decrypted and
            // appended after a slash. For values "x" and "y", ret becomes "/x/y" and TrimStart
            // yields "x/y". TrimStart removes every leading slash, so an empty first value gives
            // "y" rather than "/y".
            Config.OrderListDisplay.ForEach(key =>
            {
                string raw = extractor.GetValueFromJob(job, key);
                string decrypted = Decrypter.Decrypt(raw);
                ret += "/" + decrypted;
            });
            return ret.TrimStart('/');
        }

        public string GetArriveTime(Stop stop, bool isPlanned)
        {
            if (stop == null)
            {
                return string.Empty;
            }
            // isPlanned picks the planned time, otherwise the projected one; the actual arrival
            // time always fills the second slot of Alerts_Arrive.
            string planned = isPlanned ? FormatTime(stop.PlannedArrive) : FormatTime(stop.ProjectedArrive);
            return Localization.Format("Alerts_Arrive", planned, FormatTime(stop.ArrivedTime));
        }

        public string GetDepartTime(Stop stop, bool isPlanned)
        {
            if (stop == null)
            {
                return string.Empty;
            }
            // Same pattern as GetArriveTime, using the planned or projected departure and the
            // actual departure time.
            string planned = isPlanned ? FormatTime(stop.PlannedDepart) : FormatTime(stop.ProjectedDepart);
            return Localization.Format("Alerts_Depart", planned, FormatTime(stop.DepartTime));
        }

        public string FormatDate(DateTime dt)
        {
            return Localization.FormatDate(dt);
        }

        public string FormatTime(DateTime dt, bool addSeconds = false)
        {
            return Localization.FormatTime(dt, addSeconds);
        }

        public string FormatMinutes(int mins)
        {
            return Localization.FormatMinutes(mins);
        }

        public string FormatTime(DateTime dt, string rscName, bool addSeconds = false, bool emptyIfInvalid = false)
        {
            return Localization.FormatTime(dt, rscName, addSeconds, emptyIfInvalid);
        }

        public string FormatAlertOpenTime(TimeBaseAlert alertType, string openTime, DateTime earliestTime, bool onlyTime = false)
        {
            return FormatAlertTime(alertType, openTime, earliestTime, "Alerts_Open", "Alerts_Earliest", onlyTime);
        }

        public string FormatAlertCloseTime(TimeBaseAlert alertType, string closeTime, DateTime latestTime, bool onlyTime = false)
        {
            return FormatAlertTime(alertType, closeTime, latestTime, "Alerts_Close", "Alerts_Latest", onlyTime);
        }

        private string FormatAlertTime(TimeBaseAlert alertType, string timeStr, DateTime dt, string openCloseRscId, string earliestLatestRscId, bool onlyTime = false)
        {
            // NoFlexibility and the default case prefer the string time with the open/close
            // resource. Backwards ignores the string and uses the DateTime with the
            // earliest/latest resource.
            switch (alertType)
            {
                case TimeBaseAlert.NoFlexibility:
                    // Only null falls through to the not-applicable text here; an empty string is
                    // still passed on to the string formatter.
                    if (timeStr != null)
                    {
                        // With onlyTime, the literal "{0}" is passed where a resource id would go,
                        // in place of the open or close label.
                        return onlyTime ? FormatAlertTime(timeStr, "{0}") : FormatAlertTime(timeStr, openCloseRscId);
                    }
                    return Localization.FormatAll(openCloseRscId, "Common_NotApplicable");
                case TimeBaseAlert.Backwards:
                    // An invalid date shows the earliest/latest label with the not-applicable text
                    // instead of formatting dt.
                    return dt.IsValidDateTime()
                        ? FormatTime(dt, earliestLatestRscId)
                        : Localization.FormatAll(earliestLatestRscId, "Common_NotApplicable");
                default:
                    if (!string.IsNullOrEmpty(timeStr))
                    {
                        return onlyTime ? FormatAlertTime(timeStr, "{0}") : FormatAlertTime(timeStr, openCloseRscId);
                    }
                    // Unlike the Backwards case, dt is formatted here without a validity check.
                    return FormatTime(dt, earliestLatestRscId);
            }
        }

        public string FormatAlertTime(string jobTimeStr, string stopTimeStr, string rscName)
        {
            // The job's own time wins over the stop's; empty is returned when both are null or
            // empty.
            if (!string.IsNullOrEmpty(jobTimeStr))
            {
                return FormatAlertTime(jobTimeStr, rscName);
            }
            if (!string.IsNullOrEmpty(stopTimeStr))
            {
                return FormatAlertTime(stopTimeStr, rscName);
            }
            return string.Empty;
        }

        public string FormatAlertTime(string timeStr, string rscName)
        {
            // Expects at least two characters; "0930" becomes "09:30", while a shorter string
            // is kept as it is.
            string timeStr2 = timeStr.Length < 2 ? timeStr : timeStr.Insert(2, ":");
            try
            {
                // Only a 24-hour HH:mm value parses. Anything else throws, and the catch returns
                // the text with the colon already inserted, so "2500" comes back as "25:00".
                DateTime dt = DateTime.ParseExact(timeStr2, "HH:mm", CultureInfo.InvariantCulture);
                return FormatTime(dt, rscName);
            }
            catch
            {
                return timeStr2;
            }
        }

        public string GetStopOdometerLabel(IRoute route, string depotLabelRscId = "Odometer_End")
        {
            // The depot label is used when there is no selected stop or serviced trip, or when the
            // selected stop is the trip's final depot; any other stop shows its own name.
            if (route?.SelectedStop == null ||
                route?.ServicedTrip == null ||
                route.SelectedStop == route.ServicedTrip.FinalDepot)
            {
                return Localization.GetString(depotLabelRscId);
            }
            Stop stop = route.SelectedStop;
            return stop.StopName;
        }

        public string FormatPosition(double? position)
        {
            // A value of exactly 0 is treated like null and shown as not defined; other values use
            // the numeric format string held in the Common_PositionFormat resource.
            if (position != null && position.Value != 0)
            {
                return position.Value.ToString(Localization.GetString("Common_PositionFormat"));
            }
            return Localization.GetString("Common_PositionNotDefined");
        }

        public int GetSize(string sizeKey)
        {
            return StyleService.GetSize(sizeKey);
        }


        // ----------------------------- functions used by the form view in the generic list item view ------------------------

        public BoxView GetHorizontalSeparator()
        {
            // Height comes from the Separator_Height style size and color from the
            // CellOutlineColor key.
            return new XSeparator(GetSize("Separator_Height"), "CellOutlineColor");
        }

        public Color GetStatusTextColor()
        {
            return GetColor("Status_TextColor");
        }

        public Color GetColor(string colorKey)
        {
            return StyleService.GetColor(colorKey);
        }

        public string GetColorHex(string colorKey)
        {
            return StyleService.GetColorHex(colorKey);
        }

        public Color LighterColor(Color color, double ratio)
        {
            return ColorUtil.LighterColor(color, ratio);
        }

        public Color GetRoutingStatusColor(RoutingStatus status)
        {
            // For ARRIVE the key is RoutingStatus_ARRIVE_Color; RoutingStatus_Default_Color is
            // passed to GetColor as a second key.
            string rsname = $"RoutingStatus_{status.ToString()}_Color";
            return StyleService.GetColor(rsname, "RoutingStatus_Default_Color");
        }

        public Color GetRoutingStatusBoxColor(RoutingStatus status)
        {
            switch (status)
            {
                // ARRIVE and BEGIN share the in-progress box color; every other status gets the
                // default box color.
                case RoutingStatus.ARRIVE:
                case RoutingStatus.BEGIN:
                    return GetColor("RoutingStatusBox_InProgress_Color");
                default:
                    return GetColor("RoutingStatusBox_Default_Color");
            }
        }

        public Color GetStopTypeColor(StopTypes stopType)
        {
            // Depots and markers, deliveries, pickups, combined stops and the break-like types
            // each map to one shared color; any type not listed uses StopTypes_Default_Color.
            switch (stopType)
            {
                case StopTypes.STARTDEPOT:
                case StopTypes.FINALDEPOT:
                case StopTypes.Marker:
                    return GetColor("StopTypes_Depot_Color");

                case StopTypes.DELIVERY:
                case StopTypes.DeliveryTime:
                    return GetColor("StopTypes_Delivery_Color");

                case StopTypes.PICKUP:
                case StopTypes.PickupTime:
                    return GetColor("StopTypes_Pickup_Color");

                case StopTypes.BOTH:
                    return GetColor("StopTypes_Both_Color");

                case StopTypes.LUNCH:
                case StopTypes.FUEL:
                case StopTypes.Service:
                case StopTypes.Safety:
                case StopTypes.Relief:
                case StopTypes.SLEEP:
                    return GetColor("StopTypes_Break_Color");

                default:
                    return GetColor("StopTypes_Default_Color");
            }
        }

        public Color GetArriveColor(Stop stop, bool visible)
        {
            // Invisible items get a transparent color without calling the formatter, so the stop
            // is not used in that case. The depart and confidence color methods below follow the
            // same rule.
            if (!visible)
            {
                return Color.Transparent;
            }
            return StopArriveDepartFormatter.GetArriveColor(stop);
        }

        public Color GetDepartColor(Stop stop, bool visible)
        {
            if (!visible)
            {
                return (Color.Transparent);
            }
            return StopArriveDepartFormatter.GetDepartColor(stop);
        }

        public Color GetStopConfLowColor(Stop stop, bool visible)
        {
            if (!visible)
            {
                return Color.Transparent;
            }
            return StopArriveDepartFormatter.GetStopConfLowColor(stop);
        }

        public Color GetStopConfHighColor(Stop stop, bool visible)
        {
            if (!visible)
            {
                return Color.Transparent;
            }
            return StopArriveDepartFormatter.GetStopConfHighColor(stop);
        }

        #endregion
    }
}
