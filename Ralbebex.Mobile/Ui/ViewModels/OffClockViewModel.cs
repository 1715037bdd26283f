/*
 * Backs the break screen. The user picks a Break-category reason; for "Refuel", an odometer
 * reading and amount are required. Setting the reason, amount or odometer re-evaluates
 * GoButtonCmd, whose state comes from GoButtonEnabled. IsValid rejects a reading below the last
 * one in the shared "Odometers" list, and SaveOdometer appends and persists it. StartTimeUpdates
 * records a UTC start time, and a one-second timer refreshes the elapsed time shown.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Models;

using GARVEVEX.Foundation.Core.Utils;
using Xamarin.Forms;
using Unity;
using System;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using System.Linq;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Core.Util;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class OffClockViewModel : MlxViewModel
    {
        #region Properties

        /// <summary>
        /// Must be assigned before SelectedReason, RefuelAmount or Odometer is set, because their
        /// setters call ChangeCanExecute on it.
        /// </summary>
        public Command GoButtonCmd;
        private string _selectedReasonId;
        private string _refuelAmount;
        private string _odometer;

        /// <summary>
        /// Rebuilt from Config on every read.
        /// </summary>
        public List<SyncResponseReason> Reasons => new ReasonUtil(Config).GetReasons(ReasonCategory.Break);

        public string SelectedReason
        {
            // Defaults lazily to the first reason's id; stays null when no Break reasons exist.
            get => _selectedReasonId ?? (_selectedReasonId = Reasons.FirstOrDefault()?.ReasonId);
            set
            {
                _selectedReasonId = value;
                // These properties all derive from the selected id, so each needs its own
                // notification.
                OnPropertyChanged("IsRefuelSelected");
                OnPropertyChanged("SelectedReason");
                OnPropertyChanged("SelectedReasonName");

                // update command to evaluate execute method
                GoButtonCmd.ChangeCanExecute();
            }
        }

        public string SelectedReasonName => new ReasonUtil(Config).GetReasonById(SelectedReason).Label;

        public string RefuelAmount
        {
            get { return _refuelAmount; }
            set
            {
                _refuelAmount = value;
                GoButtonCmd.ChangeCanExecute();
            }
        }

        public string Odometer
        {
            get => _odometer;
            set
            {
                _odometer = value;
                GoButtonCmd.ChangeCanExecute();
            }
        }

        /// <summary>
        /// An unparseable value adds and persists nothing. Sequence is the new entry's index in the
        /// shared list.
        /// </summary>
        public void SaveOdometer()
        {
            var odometerValues = Container.Resolve<List<double>>("Odometers");
            double currentOdometerValue = 0;
            if (StringUtil.ToDouble(Odometer, ref currentOdometerValue))
            {
                odometerValues.Add(currentOdometerValue);

                // Saving Odometer Value
                Container.Resolve<IOdometerService>().SaveOdometerValue(new OdometerValue { Sequence = odometerValues.Count() - 1, Value = currentOdometerValue });
            }
        }

        /// <summary>
        /// Compares the reason's label with the literal "Refuel".
        /// </summary>
        public bool IsRefuelSelected => SelectedReasonName == "Refuel";

        public int BreakTimeInMins
        {
            get
            {
                // Takes the first reason with that label and a nonzero break time; falls back to
                // 0.
                var breakTime = Reasons.FirstOrDefault(reasons => reasons.BreakTimeInMinutes != 0 && reasons.Label == SelectedReasonName)?.BreakTimeInMinutes ?? 0;
                return breakTime;
            }
        }

        /// <summary>
        /// Only refuel is checked. With a last reading of 1350, entering 1300 shows the minimum
        /// alert and fails, and an unparseable entry fails silently.
        /// </summary>
        public bool IsValid()
        {
            if (IsRefuelSelected)
            {
                var odometerValues = Container.Resolve<List<double>>("Odometers");
                double currentOdon = 0;
                if (StringUtil.ToDouble(Odometer, ref currentOdon))
                {
                    if (odometerValues.Any() && odometerValues.Last() > currentOdon)
                    {
                        Alert(Localization.Format("FD_MinValue", odometerValues.Last()), "Odometer_Title");
                        return false;
                    }
                    return true;
                }

                return false;
            }

            return true;
        }

        private bool _isOffClock;
        public bool IsOffClock
        {
            get => _isOffClock;
            set
            {
                _isOffClock = value;
                OnPropertyChanged("IsOffClock");
                OnPropertyChanged("IsOnClock");
                OnPropertyChanged("FormattedOffClockTime");
            }
        }

        public bool IsOnClock => !IsOffClock;

        /// <summary>
        /// Only checks that the fields are non-empty; parsing happens in IsValid.
        /// </summary>
        public bool GoButtonEnabled()
        {
            if (IsOffClock)
                return true;

            if (!IsRefuelSelected)
                return true;

            if (string.IsNullOrEmpty(Odometer))
                return false;

            if (string.IsNullOrEmpty(RefuelAmount))
                return false;

            return true;
        }

        public DateTime CurrentTime { get; set; }
        public string FormattedCurrentTime => Localization.FormatTime(CurrentTime);
        /// <summary>
        /// The "hh" format gives the TimeSpan hour component, so 1 h 5 min 3 s shows as "01:05:03".
        /// </summary>
        public string FormattedOffClockTime => (DateTime.UtcNow - CurrentTime).ToString("hh\\:mm\\:ss");

        public void StartTimeUpdatesForRefuel()
        {
            if (IsRefuelSelected)
            {
                StartTimeUpdates();
            }
        }

        public void StartTimeUpdates()
        {
            CurrentTime = DateTime.UtcNow;
            // Returning true makes Xamarin.Forms repeat the callback every second.
            Device.StartTimer(new TimeSpan(0, 0, 1), () =>
            {
                OnPropertyChanged("FormattedOffClockTime");
                return true;
            });
        }

        #endregion
    }
}
