/*
 * Shows the current time on a depart screen. StartUpdatingTime refreshes ActualTime once per
 * second until StopUpdatingTime cancels it, and the depart confirmation is handed to the
 * ConfirmDepart callback.
 */
using System;
using System.Threading;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    class DepartViewModel : MlxViewModel
    {
        public Action ConfirmDepart { get; set; }

        public Stop Stop {get; set;}

        public string ActualTime {get; set;}

        CancellationTokenSource tokenSource;

        public void StartUpdatingTime()
        {
            // A non-null token source means updating is already running, so a second start is
            // ignored.
            if (tokenSource != null) return;
            Action updateTime = () => { 
                ActualTime = Localization.FormatTime(DateTime.Now, true); 
                OnPropertyChanged("ActualTime"); 
            };
            // The update runs once right away, so ActualTime is filled before the first periodic
            // tick.
            updateTime();
            tokenSource = new CancellationTokenSource();
            PeriodicTask.Run(updateTime, TimeSpan.FromSeconds(1), tokenSource.Token);
        }

        public void StopUpdatingTime()
        {
            if (tokenSource != null) {
                tokenSource.Cancel();
                // The token source is cleared so a later StartUpdatingTime can begin again.
                tokenSource = null;
            }
        }

        public void OnDepart() 
        {
            // ConfirmDepart must be assigned before this is called.
            ConfirmDepart();
        }
    }
}
