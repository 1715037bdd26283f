/*
 * Walks the driver through a safety check one zone at a time. Zones from all current inspection
 * forms are flattened into one list, and Index selects the current zone. Most bound properties
 * derive from Index through TierModel, so each Index change must be followed by UpdateBindings.
 * Next validates the zone, may warn about a low odometer, and then either advances or opens the
 * summary view; Back steps one zone earlier. The no-defects switch marks every point of the
 * current zone Ok, and the toolbar offers to cancel the check.
 */
using Ralbebex.Mobile.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Dvir.Models;
using Ralbebex.Mobile.Ui.Dvir.Utils;
using Xamarin.Forms;
using System.Linq;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Unity;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class VehicleSafetyCheckViewModel : DvscViewModel
    {
        private enum NavigateZoneDirection
        {
            Back, Forward
        }

        private int Index { get; set; }

        /// <summary>
        /// Guards every Index-based lookup; outside the list, TierModel and ZoneTitle are null.
        /// </summary>
        private bool IsIndexInBound => Index >= 0 && Index < ZoneViewModels.Count;

        public SafetyCheckZoneViewModel TierModel => IsIndexInBound ? ZoneViewModels[Index] : null;

        public string ZoneTitle => IsIndexInBound ? TierModel.AssetKey + ", " + TierModel.Zone.Name : null;

        protected List<SafetyCheckZoneViewModel> ZoneViewModels { get; } = new List<SafetyCheckZoneViewModel>();

        /// <summary>
        /// Visible only when the current form's properties set the default-zone-to-no-defects
        /// option to true; a null zone or a null property set hides it.
        /// </summary>
        public bool IsNoDefectsSwitchVisible => TierModel?.InspectionForm.InspectionProperties?.GetBoolProperty(ModelEnums.OrgConfig.DefaultZoneToNoDefects) == true;

        public string NoDefectsSwitchLabel => Localization.GetString("Label_NoDefects");

        private bool noDefectsSwitchToggled;

        public bool NoDefectsSwitchToggled
        {
            get { return noDefectsSwitchToggled; }
            set
            {
                noDefectsSwitchToggled = value;
                OnPropertyChanged(nameof(NoDefectsSwitchToggled));
            }
        }

        /// <summary>
        /// Enabled unless the current zone is the first zone of the form with InspectionFormIndex
        /// 0. BackButtonCommand uses this as its CanExecute, and the Back navigation itself has no
        /// lower-bound check.
        /// </summary>
        public bool IsBackButtonEnabled => ZoneViewModels.Count >= 1 && (TierModel.InspectionForm.InspectionFormIndex != 0 || !TierModel.IsFirstZone);

        public string BackImage => (string) ImageUtil.GetFileImageSource(IsBackButtonEnabled ? "ic_action_previous_item_white.png" : "ic_action_previous_item.png");

        public string BackText => Localization.GetString("Navigation_BackButton");

        public Color BackTextColor => App.GetResourceColor(IsBackButtonEnabled ? "ActionTextColor" : "DisabledActionTextColor");

        public Command BackButtonCommand { get; }

        public string NextImage => (string) ImageUtil.GetFileImageSource("ic_action_next_item_white.png");

        public string NextText => Localization.GetString("Navigation_NextButton");

        public Command NextButtonCommand { get; }

        /// <summary>
        /// The zone load is started without being awaited; the view fills in when the load finishes
        /// and UpdateBindings raises the notifications.
        /// </summary>
        public VehicleSafetyCheckViewModel()
        {
            LoadZoneViewModels();

            BackButtonCommand = BuildCommand(BackButtonClicked, () => IsBackButtonEnabled, 0.25);
            NextButtonCommand = BuildCommand(NextButtonClicked, null, 0.25);
        }

        /// <summary>
        /// Acts only when the switch is turned on. Every point of the current zone is set to Ok,
        /// saved one by one and has its bound properties refreshed, and then the zone is
        /// revalidated. Turning the switch off changes nothing, and errors are only logged.
        /// </summary>
        public void OnNoDefectsSwitchToggled(object sender, ToggledEventArgs e)
        {
            try
            {
                var Checked = e.Value;
                if (!Checked)
                    return;
                TierModel.InspectionPoints.ForEach(model =>
                {
                    var state = Checked ? ModelEnums.DefectState.Ok : ModelEnums.DefectState.Uninspected;
           
                    var pt = model.InspectionPoint;
                    pt.CurrentInspectionPointState = state.ToString();
                    DatabaseService.Update(pt);

                    model.OnPropertyChanged(nameof(model.CurrentDefectStateImage));
                    model.OnPropertyChanged(nameof(model.HasDefect));
                });
                TierModel.Validate();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error setting Defect checked change event");
            }
            
        }

        #region Navigation
        /// <summary>
        /// Runs on the main thread, and an invalid or missing zone stops here. If the odometer
        /// field is shown and judged low, a dialog asks for confirmation and only its OK advances;
        /// otherwise the step advances directly.
        /// </summary>
        private void NextButtonClicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (TierModel?.Validate() == true) {
                    var warnOdometer = TierModel.IsOdometerFieldVisible;
                        if (warnOdometer)
                        {
                            warnOdometer = await TierModel.HasOdodmeterLow();
                        }
                    if (warnOdometer)
                    {
                        // The flag passed is true for any record type other than a plain
                        // inspection.
                        var lastInspectionRecords = await InspectionService.GetOnlyCurrentAssetLastInspectionRecords(CurrentInspectionRecord.InspectionRecordType != ModelEnums.InspectionType.Inspection);
                        var dialog = new CheckOdometerDialog
                        {
                            Message = "Alert_CheckOdometerMessage",
                            MessageData = await GetOdometerMessageData(lastInspectionRecords),
                            OnOk = async () => { await NavigateNextZones(); }
                        };
                        dialog.Show();
                    }
                    else 
                    {
                        await NavigateNextZones();
                    }
                }
            });
        }

        private void BackButtonClicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await NavigateZoneViewModels(NavigateZoneDirection.Back);
                BackButtonCommand.ChangeCanExecute();
            });
        }

        /// <summary>
        /// After moving forward the no-defects switch is reset, so it starts off on the next zone.
        /// </summary>
        private async Task NavigateNextZones()
        {
            await NavigateZoneViewModels(NavigateZoneDirection.Forward);
            NoDefectsSwitchToggled = false;
        }

        /// <summary>
        /// Forward moves to the next zone, or from the last zone opens the summary view without
        /// changing Index; Back decrements Index and rebinds.
        /// </summary>
        private async Task NavigateZoneViewModels(NavigateZoneDirection move)
        {
            if (move == NavigateZoneDirection.Forward)
            {
                if (Index < ZoneViewModels.Count - 1)
                {
                    Index++;
                    UpdateBindings();
                }
                else
                {
                    await DvscUiService.NavigateToSummaryView();
                }
            }
            else if (move == NavigateZoneDirection.Back)
            {
                Index--;
                UpdateBindings();
            }
        }
        #endregion Navigation

        /// <summary>
        /// Pairs the point with the matching point from the previous inspection and attaches its
        /// three commands.
        /// </summary>
        private InspectionPointModel BuildInspectionPointModel(InspectionPoint point)
        {
            var model = new InspectionPointModel(point, InspectionService.PreviousInspectionPoint(point));

            model.ShowPreviousDefectRecordCommand = BuildCommand(model.ShowPreviousDefectRecord, null, 2);

            model.ShowDefectRecordCommand = BuildCommand(model.ShowDefectRecord, null, 2);

            model.ToggleDefectStateCommand = BuildCommand(model.ToggleDefectState, null, 0);
            
            return model;
        }

        protected SafetyCheckZoneViewModel BuildSafetyCheckZoneViewModel(InspectionForm form, Zone zone, bool first = false)
        {
            var tiers = zone.ListInspectionPoints.InspectionPoints.Select(point => BuildInspectionPointModel(point));

            return new SafetyCheckZoneViewModel(form, zone, tiers, first);
        }

        /// <summary>
        /// For each form in InspectionFormIndex order, zones are added in ZoneOrder up to and
        /// including the first zone with IsConnectionAvailable. That form's later zones are held
        /// back and appended at the end, with later forms' held-back zones placed first. Example:
        /// form 1 has Z1, Z2 (connected), Z3 and form 2 has Y1 (connected), Y2, so the list becomes
        /// Z1, Z2, Y1, Y2, Z3. Failures are logged and end in an alert.
        /// </summary>
        public async Task LoadZoneViewModels()
        {
            var showAlert = false;

            try
            {
                var inspectionForms = (await InspectionService.GetCurrentInspectionForms())
                    .OrderBy(f => f.InspectionFormIndex);

                var zonesOnEnteringRadioCoverage = new List<SafetyCheckZoneViewModel>();

                // Index and the list are reset first, so a reload starts again at the first zone.
                Index = 0;
                ZoneViewModels.Clear();

                for (int i = 0; i < inspectionForms.Count(); i++)
                {
                    var form = inspectionForms.ElementAt(i);
                    var zones = form.ListZones.Zones.OrderBy(z => z.ZoneOrder);

                    for (int j = 0; j < zones.Count(); j++)
                    {
                        var zone = zones.ElementAt(j);

                        // Only the first zone of each form is flagged as first; held-back zones
                        // never are.
                        ZoneViewModels.Add(BuildSafetyCheckZoneViewModel(form, zone, j == 0));

                        //only add zones on entering if any of the zone is connectionAvailable
                        if (zone.IsConnectionAvailable)
                        {
                            var below = zones.Skip(j + 1).Select(z => BuildSafetyCheckZoneViewModel(form, z));
                            zonesOnEnteringRadioCoverage.InsertRange(0, below);
                            break;
                        }
                    }
                }

                ZoneViewModels.AddRange(zonesOnEnteringRadioCoverage);

                UpdateBindings();
            }
            catch (Exception e)
            {
                showAlert = true;
                Logger.Error(e, "Error getting inspection points");
            }
            if (showAlert)
            {
                AlertDialog.Alert("Alert_Title", "Alert_UnableToGatherData");
            }
        }

        /// <summary>
        /// Raises change notifications for each property derived from Index and re-evaluates Back's
        /// CanExecute; call it after every Index change.
        /// </summary>
        private void UpdateBindings()
        {
            OnPropertyChanged(nameof(TierModel));
            OnPropertyChanged(nameof(ZoneTitle));
            OnPropertyChanged(nameof(IsNoDefectsSwitchVisible));
            OnPropertyChanged(nameof(NoDefectsSwitchLabel));
            OnPropertyChanged(nameof(BackImage));
            OnPropertyChanged(nameof(BackTextColor));
            OnPropertyChanged(nameof(IsBackButtonEnabled));
            BackButtonCommand.ChangeCanExecute();
        }

        /// <summary>
        /// Returns the current odometer text, the asset key and the last recorded odometer, in that
        /// order, as the arguments for the check-odometer message.
        /// </summary>
        private async Task<object> GetOdometerMessageData(List<LastInspectionRecord> lastInspectionRecords)
        {
            var currentOdometer = TierModel.OdometerText;
            var assetKey = TierModel?.AssetKey;
            var lastOdometer = await Container.Resolve<Ui.Dvir.Helpers.DVSCValidation>().GetLastOdometerText(TierModel?.AssetKey?.ToString(), lastInspectionRecords);

            return new object[]
            {
                currentOdometer,
                assetKey,
                lastOdometer
            };
        }

        /// <summary>
        /// The single Cancel option resets the inspection record and then runs a completion chosen
        /// by context: back to asset selection for an inspection, to the DVSC dashboard when so
        /// configured, and otherwise the service's cancel handler.
        /// </summary>
        public PopupListDialog CreateToolBarItems()
        {
            var dialog = new PopupListDialog();

            dialog.AddOption("Common_CancelSafetyCheck", () =>
            {
                Action complete;
                if (InspectionService.GetCurrentInspectionRecord().InspectionRecordType == ModelEnums.InspectionType.Inspection)
                {
                    complete = () => { Navigation.ReturnToPage<SelectAssetView>(false); };
                } else if (Config.IsDVSC)
                {
                    complete = () => { Navigation.ReturnToPage<DVSCDashboardView>(false); };
                 }
                else
                {
                    complete = InspectionService.SafetyCheckCanceled;
                }
                ResetInspectionRecord(complete);
            }, false);

            return dialog;
        }
    }
}
