using System;
using System.Diagnostics;
using System.Threading;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Models;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Responsible of managing the tape break timer.
    /// </summary>
    public class BreakTimer
    {
        /// <summary>
        /// Localization service.
        /// </summary>
        [Unity.Dependency]
        public ILocalizationService Localization { get; set; }

        /// <summary>
        /// Sets the break time to be displayed on the screen.
        /// </summary>
        protected Action<string> SetBreakTime { get; set; }

        /// <summary>
        /// Sets the is on break prop in view page.
        /// </summary>
        protected Action SendIsOnBreakPropChange { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Ralbebex.Mobile.Ui.Helpers.BreakTimer"/> class.
        /// </summary>
        /// <param name="setBreakTime">Sets the break time.</param>
        /// <param name="sendIsOnBreakPropChange">Sets the is on break prop change.</param>
        public BreakTimer(Action<string> setBreakTime, Action sendIsOnBreakPropChange)
        {
            SetBreakTime = setBreakTime;
            SendIsOnBreakPropChange = sendIsOnBreakPropChange;
        }

        /// <summary>
        /// The break timer token source.
        /// </summary>
        private CancellationTokenSource _breakTimerTokenSource;

        /// <summary>
        /// The break watch.
        /// </summary>
        private Stopwatch _breakWatch;

        /// <summary>
        /// Start timing/watching from the moment this method is called
        /// </summary>
        /// <param name="stop">Stop.</param>
        public void Start(Stop stop)
        {
            // Calling Start again replaces the source and stopwatch without cancelling the earlier
            // periodic task.
            _breakTimerTokenSource = new CancellationTokenSource();

            _breakWatch = new Stopwatch();
            _breakWatch.Start();

            // Refreshes the displayed break time once per second until EndTimer cancels the token.
            PeriodicTask.Run(() => UpdateBreakTime(stop), new TimeSpan(0, 0, 1), _breakTimerTokenSource.Token);

            if (SendIsOnBreakPropChange != null)
            {
                SendIsOnBreakPropChange();
            }
        }

        /// <summary>
        /// Updates the break time.
        /// </summary>
        /// <param name="stop">Stop.</param>
        private void UpdateBreakTime(Stop stop)
        {
            string breakType = Localization.GetEnumString(stop.StopType);
            TimeSpan timeSpan = new TimeSpan(_breakWatch.Elapsed.Ticks);
            // Hours wrap at 24 because only the Hours component is shown; 25 hours elapsed reads
            // as 01.
            string seconds = timeSpan.Seconds.To2DigitString();
            string minutes = timeSpan.Minutes.To2DigitString();
            string hours = timeSpan.Hours.To2DigitString();

            string breakTime = Localization.Format("StopDetail_OnBreak", breakType, hours, minutes, seconds);

            SetBreakTime(breakTime);
        }

        /// <summary>
        /// End the timer
        /// </summary>
        public void EndTimer()
        {
            // The token check makes a second EndTimer call do nothing and avoids using a disposed
            // source.
            if(_breakTimerTokenSource != null && _breakTimerTokenSource.IsCancellationRequested == false)
            {
                _breakTimerTokenSource.Cancel();
                _breakTimerTokenSource.Dispose();

                _breakWatch.Stop();

                if (SendIsOnBreakPropChange != null)
                {
                    SendIsOnBreakPropChange();
                }
            }
        }

        /// <summary>
        /// Checks if the stop has a timer attached to it.
        /// </summary>
        /// <returns><c>true</c>, if stop has timer, <c>false</c> otherwise.</returns>
        public bool IsOnBreak()
        {
            // Returns false if Start was never called, because the stopwatch is created there.
            return _breakWatch != null && _breakWatch.IsRunning;
        }
    }
}
