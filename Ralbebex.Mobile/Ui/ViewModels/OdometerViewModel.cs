/*
 * Collects and checks an odometer reading, appends it to the shared "Odometers" list and persists
 * it. UpdateItems must run first: it sets LastOdometerValue and builds Items, with read-only start
 * and last readings plus one editable row. Confirm reads that editable row and checks it in
 * IsValidOdometerValue. A valid reading goes to SaveValue; otherwise ResetValue handles readings
 * above the six-digit counter limit. SaveValue may show field-data forms for a long trip before it
 * navigates back and invokes OnConfirm.
 */
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Services;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{

    public class OdometerViewModel : MlxViewModel
    {
        /// <summary>
        /// Highest reading a six-digit counter can show; larger entries are treated as a rollover
        /// in ResetValue.
        /// </summary>
        public const double ODOMETER_MAX_VALUE = 999999;
        public const double ODOMETER_MIN_VALUE = 1;

        /// <summary>
        /// Filled in by Unity property injection when the view model is built up through the
        /// container.
        /// </summary>
        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        /// <summary>
        /// Passed to the field-data forms when an end reading exceeds Config.MaxTripDistance.
        /// </summary>
        public IRoute Route { get; set; }
        public Action OnConfirm { get; set; }
        public Action OnCancel { get; set; }
        public string CurrentLabel { get; set; }

        /// <summary>
        /// Last entry of the "Odometers" list, or 0 when it is empty; 0 turns off the distance
        /// bound in GetMaxValue.
        /// </summary>
        private double LastOdometerValue { get; set; }

        public ObservableCollection<OdometerItem> Items { get; set; }

        /// <summary>
        /// Set by SaveValue before navigation starts.
        /// </summary>
        public bool IsValueSaved { get; private set; }

        public bool ConfirmButtonEnabled { get; set; }

        /// <summary>
        /// Builds a fresh list and assigns it to Items. With values [1200, 1350] the rows are start
        /// 1200, last 1350 and an empty editable row under CurrentLabel; with one value there is no
        /// "last" row; with none, only an editable start row.
        /// </summary>
        public void UpdateItems()
        {
            // rebuild list once the values have changed
            GetLastOdometer();
            var items = new ObservableCollection<OdometerItem>();
            var odometerValues = Container.Resolve<List<double>>("Odometers");

            if (!odometerValues.Any())
            {
                items.Add(new OdometerItem() { Enabled = true, Label = Localization.GetString("Odometer_Start"), Value = "", PlaceHolder = Localization.GetString("Odometer_Enter") });
            }
            else
            {
                items.Add(new OdometerItem() { Enabled = false, Label = Localization.GetString("Odometer_Start"), Value = odometerValues.First().ToString() });
                if (odometerValues.Count > 1) { items.Add(new OdometerItem() { Enabled = false, Label = Localization.GetString("Odometer_Last"), Value = odometerValues.Last().ToString() }); }
                items.Add(new OdometerItem() { Enabled = true, Label = CurrentLabel, PlaceHolder = Localization.GetString("Odometer_Enter"), Value = "" });
            }

            Items = items;
        }

        /// <summary>
        /// Upper bound is the last reading plus the configured distance, e.g. 1350 + 500 = 1850;
        /// infinity when either is 0 or below.
        /// </summary>
        private double GetMaxValue()
        {
            double maxDistance = Config.OdometerMaxDistance;

            if (maxDistance <= 0 || LastOdometerValue <= 0)
            {
                return double.PositiveInfinity;
            }

            return maxDistance + LastOdometerValue;
        }

        /// <summary>
        /// Checks run in a fixed order: blank, not a whole number ("1234.5" fails long.TryParse),
        /// below the last reading, below 1, above the distance bound, above 999999. Each failure
        /// except blank shows a message or dialog. A false result sends Confirm on to ResetValue.
        /// </summary>
        private bool IsValidOdometerValue(string sCurrentOdometerValue)
        {
            if (string.IsNullOrWhiteSpace(sCurrentOdometerValue))
            {
                return false;
            }
            if (!long.TryParse(sCurrentOdometerValue, out long lCurOdometer))
            {
                Alert("FD_NotDecimal", "Odometer_Title", onlyDismissable: true);
                return false;
            }

            var odometerValues = Container.Resolve<List<double>>("Odometers");
            if (odometerValues.Any() && odometerValues.Last() > lCurOdometer)
            {
                Alert(Localization.Format("FD_MinValue", odometerValues.Last()), "Odometer_Title");
                return false;
            }

            if (lCurOdometer < ODOMETER_MIN_VALUE)
            {
                Alert(Localization.Format("FD_MinValue", ODOMETER_MIN_VALUE), "Odometer_Title");
                return false;
            }

            // With last 1350, max distance 500 and entry 2000, 2000 > 1850 and stays within
            // 999999, so the user is asked instead of being refused.
            double maxValue = GetMaxValue();
            if (lCurOdometer > maxValue && lCurOdometer <= ODOMETER_MAX_VALUE)
            {
                var yesNoDlg = new YesNoDialog();
                yesNoDlg.Title = "Odometer_Title";
                yesNoDlg.Message = "Common_OdometerMaxPrompt";
                yesNoDlg.MessageData = new object[]
                {
                         lCurOdometer,
                         Config.OdometerMaxDistance,
                         LastOdometerValue
                };
                // On OK the enabled row is saved without further checks, because this method has
                // already returned false.
                yesNoDlg.OnOk = () =>
                {
                    //user decides to save inspite of max value exceeded
                    var currentOdometerValue = Items.FirstOrDefault(i => i.Enabled);
                    SaveValue(currentOdometerValue);
                };
                yesNoDlg.Show();

                return false;
            }

            // Reached when no distance bound applies, the bound is above 999999 or the value is
            // above 999999; Confirm then passes the value to ResetValue.
            if (lCurOdometer > ODOMETER_MAX_VALUE)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the last stored reading into LastOdometerValue. A null or empty list yields 0.
        /// </summary>
        private void GetLastOdometer()
        {
            var odometerValues = Container.Resolve<List<double>>("Odometers");

            if (odometerValues != null && odometerValues.Any())
            {
                LastOdometerValue = odometerValues.Last();
            }
            else
            {
                LastOdometerValue = 0;
            }
        }

        /// <summary>
        /// Check if value exceeds 999999 and reset it if needed
        /// </summary>
        /// <param name="odValue"></param>
        private void ResetValue(OdometerItem odValue)
        {
            // A failed parse leaves 0, so the dialog is skipped; ordinary validation failures also
            // end here with no further action.
            long.TryParse(odValue.Value, out long odInt);

            if (odInt > ODOMETER_MAX_VALUE)
            {
                //the counter has reached its max value of 999999, so it has reset to zero. So special handling in needed
                var resetDlg = new YesNoDialog()
                {
                    Title = "Odometer_Reset",
                    Message = "Odometer_MaxValue",
                    OnOk = () =>
                    {
                        //Save value true
                        SaveValue(odValue);
                    },
                    OnCancel = () =>
                    {
                        var msg = new AlertDialog();
                        msg.Title = "Odometer_Title";
                        msg.RawMessage = Localization.Format("FD_MaxValue", ODOMETER_MAX_VALUE);
                        msg.Show();
                    }
                };
                resetDlg.Show();
            }
        }

        /// <summary>
        /// Does nothing until UpdateItems has set Items. The first enabled row is the only one the
        /// user can edit.
        /// </summary>
        public void Confirm()
        {
            if (Items == null) return;
            var iCurrentOdometerValue = Items.FirstOrDefault(i => i.Enabled);
            if (iCurrentOdometerValue == null || string.IsNullOrEmpty(iCurrentOdometerValue.Value))
            {
                Alert("Odometer_ProvideValue", "Odometer_ValueNeeded", onlyDismissable: true);
                return;
            }
            if (IsValidOdometerValue(iCurrentOdometerValue.Value))
            {
                // The button is disabled before saving so that a second tap cannot add a second
                // reading.
                ConfirmButtonEnabled = false;
                OnPropertyChanged("ConfirmButtonEnabled");
                SaveValue(iCurrentOdometerValue);
                return;
            }

            ResetValue(iCurrentOdometerValue);
        }

        /// <summary>
        /// Saves without validating; callers check first or have the user confirm.
        /// </summary>
        private void SaveValue(OdometerItem odValue)
        {
            SetBusy(true, Localization.GetString("FD_Loading"));
            var curValue = StringUtil.ToDouble(odValue.Value);

            var odometerValues = Container.Resolve<List<double>>("Odometers");
            // Appending to the container's shared list makes this reading the "last" one for later
            // screens.
            odometerValues.Add(curValue);

            // Saving Odometer Value
            Container.Resolve<IOdometerService>().SaveOdometerValue(new OdometerValue { Sequence = odometerValues.Count() - 1, Value = curValue });

            // With last 1350 and current 1900, the distance is 550.
            var distanceDriven = curValue - LastOdometerValue;

            IsValueSaved = true;
            // Pops the page on the UI thread, then clears the busy state and invokes OnConfirm.
            Action navigateBackAction = () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                    SetBusy(false);
                    OnConfirm?.Invoke();
                });
            };

            // Only an end reading is checked: 550 > MaxTripDistance 400 opens the
            // "On_ExceedTripDistance" forms, and navigateBackAction is passed to them.
            if (CurrentLabel == Localization.GetString("Odometer_End") && distanceDriven > Config.MaxTripDistance)
            {
                Container.Resolve<Ralbebex.Mobile.FieldData.Interfaces.IFieldDataUiService>().ShowFieldDataForms("On_ExceedTripDistance", RouteLevel.Route, StopTypes.Invalid, Route, Route.Id, navigateBackAction, null, Route.Name);
            }
            else
            {
                navigateBackAction();
            }
        }
    }

    /// <summary>
    /// One row of the odometer list; Enabled marks the row that Confirm reads.
    /// </summary>
    public class OdometerItem
    {
        public string Value { get; set; }
        public bool Enabled { get; set; }
        public string Label { get; set; }
        public string PlaceHolder { get; set; }
    }
}
