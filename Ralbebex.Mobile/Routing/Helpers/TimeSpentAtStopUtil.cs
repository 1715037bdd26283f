/*
 * Tracks how long a driver has been at a stop and formats it as hours and minutes. All state lives
 * on the Stop. TimeOnStop accumulates finished visits, ArrivedTime and StartTime anchor the live
 * count, AlreadySpentTime snapshots earlier seconds, and a non-zero FreezeTime holds a frozen
 * display value. Pause sets FreezeTime, Unpause clears it, and StopTimer either adds the current
 * visit to TimeOnStop or resets it. Every display path checks the DisplayTimeAtStop setting,
 * resolved from the container on each call.
 */
using System;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public static class TimeSpentAtStopUtil
    {
        public static void StartTimer(Stop stop, bool reArrive = false)
        {
            if (Resolver.Resolve<IConfiguration>().DisplayTimeAtStop)
            {
                // Starting clears any frozen value so the display counts live again.
                Unpause(stop);

                if (reArrive)
                    stop.ArrivedTime = DateTime.Now;

                // StartTime prefers a valid ArrivedTime, then keeps an existing valid StartTime,
                // and only then falls back to now.
                if (stop.ArrivedTime.IsValidDateTime())
                    stop.StartTime = stop.ArrivedTime;
                else if (!stop.StartTime.IsValidDateTime())
                    stop.StartTime = DateTime.Now;

                stop.AlreadySpentTime = (int)stop.TimeOnStop.TotalSeconds; //// Track the time that was already spent at the stop
            }
        }

        public static bool ShowTimeForStop(IConfiguration config, Stop stop)
        {
            // True only when display is enabled and the stop's time is non-zero, because
            // FormatTimeSpan returns null for a zero span.
            return FormatStopTime(stop) != null;
        }

        public static bool ShowTimeForFD(IConfiguration config, Stop stop)
        {
            // With the default pauseStop, this freezes the stop's time as a side effect.
            return GetTimeForFD(stop) != null;
        }

        public static bool UpdateTimeForStop(Stop stop)
        {
            return stop?.IsStarted ?? false;
        }

        /// <summary>
        /// Returns a string to freeze that time and keeps counting it.
        /// </summary>
        public static string GetTimeForFD(Stop stop, bool pauseStop = true)
        {
            if (Resolver.Resolve<IConfiguration>().DisplayTimeAtStop && stop != null)
            {
                if (pauseStop)
                    Pause(stop);
                else if (stop.IsStarted)
                    Unpause(stop);
                
                // A frozen value takes priority. Because Pause sets it only once, repeated calls
                // return the same frozen time.
                if (stop.FreezeTime != new TimeSpan())
                {
                    return FormatTimeSpan(stop.FreezeTime);
                }
                else if (stop.StartTime != new DateTime())
                {
                    // StartTime is moved back by the earlier seconds. For example, StartTime
                    // 10:00, AlreadySpentTime 300 and now 10:10 give 15 minutes.
                    var val = DateTime.Now.Subtract((stop.StartTime.AddSeconds(-stop.AlreadySpentTime)));
                    return FormatTimeSpan(val);
                }
            }
            return null;
        }

        /// <summary>
        /// Calculates and returns the time that was spent at the stop
        /// </summary>
        public static string FormatStopTime(Stop stop)
        {
            if (stop == null || !Resolver.Resolve<IConfiguration>().DisplayTimeAtStop)
                return null;

            if (stop.IsStarted) {
                HandleUnexpectedStopReset(stop);
                Unpause(stop);

                if (stop.ArrivedTime.IsValidDateTime())
                {
                    // ArrivedTime is moved back by the time already accumulated. For example,
                    // ArrivedTime 9:00, TimeOnStop 20 minutes and now 9:30 give 50 minutes.
                    var val = DateTime.Now.Subtract(stop.ArrivedTime.AddSeconds(-stop.TimeOnStop.TotalSeconds));
                    return FormatTimeSpan(val);
                }
                return null;
            }

            // A stop that has not started shows only its accumulated time.
            return FormatTimeSpan(stop.TimeOnStop);
        }

        /// <summary>
        /// Formats the string returned in the labelTimeAtStop UILabel.
        /// </summary>
        private static string FormatTimeSpan(TimeSpan tSpan)
        {
            if (tSpan == new TimeSpan() || !Resolver.Resolve<IConfiguration>().DisplayTimeAtStop)
                return null;

            var localization = Resolver.Resolve<ILocalizationService>();
            // Minutes are the two-digit minute component, and hours are the truncated total, so
            // spans over a day keep counting hours. For example, 1h 5m 30s gives "1" and "05".
            var minutes = tSpan.ToString("mm");
            var hours = ((int)(tSpan.TotalHours)).ToString();
            return localization.Format("Stop_TimeTwoValues",  hours, minutes);
        }

        /// <summary>
        /// Called when stop leaves Arrived state or resets some other way.  Reset signifies a
        /// full, uncompleted stop.  Otherwise we add to existing time.
        /// </summary>
        public static void StopTimer(Stop stop, bool reset = false)
        {
            if (reset)
                ResetTimeOnStop(stop);
            else
                AddSpentTime(stop);
        }

        public static void ResetTimeOnStop(Stop stop)
        {
            stop.TimeOnStop = new TimeSpan();
        }

        public static void AddSpentTime(Stop stop)
        {
            // Adds the whole seconds since ArrivedTime and drops the fraction.
            stop.TimeOnStop += TimeSpan.FromSeconds((int)(DateTime.Now.Subtract(stop.ArrivedTime)).TotalSeconds);  //get additional time to the TimeSpan TimeSpentAtStop
        }

        public static void Pause(Stop stop)
        {
            if (stop.StartTime.IsValidDateTime())
            {
                // Only the first pause stores a value, and it stays until Unpause resets
                // FreezeTime to zero.
                if (stop.FreezeTime == new TimeSpan())
                {
                    stop.FreezeTime = DateTime.Now.Subtract(stop.StartTime.AddSeconds(-stop.AlreadySpentTime)); // Used tracked time that was already spent at the stop sice we opened the checkin page
                }
            }
        }

        public static void Unpause(Stop stop)
        {
            if (stop != null) 
            {
                stop.FreezeTime = new TimeSpan();
            }
        }

        private static void HandleUnexpectedStopReset(Stop stop) 
        {
            // A started stop that has lost its ArrivedTime gets one from StartTime, or now, so
            // FormatStopTime still has a base for the live count.
            if (!stop.ArrivedTime.IsValidDateTime()) 
                {
                    if (stop.StartTime.IsValidDateTime()) 
                    {
                        stop.ArrivedTime = stop.StartTime;
                    } 
                    else 
                    {
                        stop.ArrivedTime = DateTime.Now;
                        stop.StartTime = DateTime.Now;
                    }
                }
        }
    }
}
