/*
 * Chooses text colors for a stop's arrive, depart and confirmation-window displays by comparing
 * the arrival time with planned, projected, earliest/latest or open/close times, as
 * Config.TimeBasedAlert selects. Localization, Formatter and Config are set by Unity property
 * injection, so an instance must be built up by the container before any color method runs. Each
 * public method returns the application's default text color when the stop is null or the alert
 * does not apply. Otherwise it picks a resource color name and looks it up in the current
 * application's resources.
 */
using System;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Formatters
{
    public class StopArriveDepartFormatter
    {
        public static Application App => Application.Current;

        [Unity.Dependency]
        public ILocalizationService Localization { get; set; }

        [Unity.Dependency]
        public IFormatService Formatter { get; set; }

        [Unity.Dependency]
        public IConfiguration Config { get; set; }

        private DateTime GetTimeOrNow(DateTime time)
        {
            // An invalid arrival time is replaced by the current time, so the color for a stop
            // with no valid arrival follows the clock.
            return DateTimeExtension.IsValidDateTime(time) ? time : DateTime.Now;
        }

        public Color GetArriveColor(Stop stop)
        {
            var result = App.GetDefaultTextColor();

            if (stop != null && !SkipTimeBasedAlert(stop, stop.PlannedArrive, stop.ProjectedArrive))
            {
                var actualArrivedTime = GetTimeOrNow(stop.ArrivedTime);

                // PlannedVsActual compares against planned times, and every other mode uses
                // projected times. The depart time serves as the latest bound, so arriving at or
                // after it counts as late.
                var arriveTime = Config.TimeBasedAlert == TimeBaseAlert.PlannedVsActual ? stop.PlannedArrive : stop.ProjectedArrive;
                var departTime = Config.TimeBasedAlert == TimeBaseAlert.PlannedVsActual ? stop.PlannedDepart : stop.ProjectedDepart;

                result = GetEarliestLatestColor(actualArrivedTime, arriveTime, departTime);
            }

            return result;
        }

        public Color GetDepartColor(Stop stop)
        {
            var result = App.GetDefaultTextColor();
            if (stop != null && !SkipTimeBasedAlert(stop, stop.PlannedDepart, stop.ProjectedDepart))
            {
                // Arrival, not departure, is compared with the depart time, so the color shows
                // whether the stop was reached before it was due to leave.
                var actualArrivedTime = GetTimeOrNow(stop.ArrivedTime);
                var departTime = Config.TimeBasedAlert == TimeBaseAlert.PlannedVsActual ? stop.PlannedDepart : stop.ProjectedDepart;
                result = GetDepartTimeColor(actualArrivedTime, departTime);
            }

            return result;
        }

        public Color GetStopConfLowColor(Stop stop)
        {
            var result = App.GetDefaultTextColor();

            // When the stop is null, the skip check returns true, so no stop fields are read.
            if (!SkipEarliestLatestCheck(stop))
            {
                // Only NoGeoLocation and ProjectedStop get this far. ProjectedStop colors the raw
                // ArrivedTime against the earliest/latest window, and NoGeoLocation uses the
                // open/close times.
                result = Config.TimeBasedAlert == TimeBaseAlert.ProjectedStop
                    ? GetEarliestLatestColor(stop.ArrivedTime, stop.EarliestTime, stop.LatestTime)
                    : GetOpenCloseTimeColor(stop);
            }

            return result;
        }

        public Color GetStopConfHighColor(Stop stop)
        {
            var result = App.GetDefaultTextColor();

            if (!SkipEarliestLatestCheck(stop))
            {
                result = Config.TimeBasedAlert == TimeBaseAlert.ProjectedStop
                    ? GetDepartTimeColor(stop.ArrivedTime, stop.LatestTime)
                    : GetOpenCloseTimeColor(stop);
            }

            return result;
        }

        /// <summary>
        /// Late when latest is valid and arrived is at or after it. Otherwise early before earliest
        /// plus TimeToleranceBase minutes, on time before that plus TimeLimitBase more minutes,
        /// else late. Example: earliest 10:00, tolerance 15 and limit 30 give early before 10:15,
        /// on time before 10:45 and late from then on.
        /// </summary>
        protected Color GetEarliestLatestColor(DateTime arrived, DateTime earliest, DateTime latest)
        {
            string colorResourceName = "LateTimeColor";
            if (!latest.IsValidDateTime() || arrived < latest)
            {
                var earlyColorTime = earliest.AddMinutes(Config.TimeToleranceBase);
                var onTimeColorTime = earlyColorTime.AddMinutes(Config.TimeLimitBase);

                if (arrived < earlyColorTime)
                {
                    colorResourceName = "EarlyTimeColor";
                }
                else if (arrived < onTimeColorTime)
                {
                    colorResourceName = "OnTimeColor";
                }
            }

            return App.GetResourceColor(colorResourceName);
        }

        protected Color GetDepartTimeColor(DateTime arrived, DateTime latest)
        {
            string colorResourceName = "TextColor";
            // An invalid latest time keeps the plain text color; equal times count as late.
            if (latest.IsValidDateTime())
            {
                colorResourceName = (latest > arrived) ? "OnTimeAlertColor" : "LateTimeAlertColor";
            }

            return App.GetResourceColor(colorResourceName);
        }

        protected Color GetOpenCloseTimeColor(Stop stop)
        {
            string colorResourceName = "TextColor";
            // Without a valid GreenTime the plain text color is kept; with an invalid YellowTime,
            // any arrival that is not early counts as late.
            if (stop != null && stop.GreenTime.IsValidDateTime())
            {
                var arrivedTime = GetTimeOrNow(stop.ArrivedTime);
                var earlyColorTime = stop.GreenTime;
                var onTimeColorTime = stop.YellowTime;
                if (arrivedTime < earlyColorTime)
                {
                    colorResourceName = "EarlyTimeColor";
                }
                else if (onTimeColorTime.IsValidDateTime() && arrivedTime < onTimeColorTime)
                {
                    colorResourceName = "OnTimeColor";
                }
                else
                {
                    colorResourceName = "LateTimeColor";
                }
            }

            return App.GetResourceColor(colorResourceName);
        }

        private bool SkipEarliestLatestCheck(Stop stop)
        {
            if (stop == null)
            {
                return true;
            }

            var timeBasedAlert = Config.TimeBasedAlert;
            // Skips for a missed stop, or in any alert mode other than NoGeoLocation and
            // ProjectedStop.
            return stop.HasMissedStatus ||
                timeBasedAlert != TimeBaseAlert.NoGeoLocation &&
                timeBasedAlert != TimeBaseAlert.ProjectedStop;
        }

        private bool SkipTimeBasedAlert(Stop stop, DateTime planned, DateTime projected)
        {
            return StopUtil.SkipTimeBasedAlert(stop, Config.TimeBasedAlert, planned, projected);
        }
    }
}
