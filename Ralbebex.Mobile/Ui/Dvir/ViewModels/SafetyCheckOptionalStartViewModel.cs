/*
 * Drives the optional-start step of a safety check. LoadAssetList builds one odometer entry per
 * inspection form, and ValidateOdometer checks the entries and writes valid readings back to the
 * forms. OnSubmit compares each reading against the last inspection records. Low readings must be
 * acknowledged one dialog at a time, tracked by asset key in IgnoreLowOdometerForms. Once none
 * remain unacknowledged, the user chooses between starting the full safety check and signing to
 * complete the current record as informal.
 */
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Dvir.Extensions;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Dvir.Models;
using Ralbebex.Mobile.Ui.Dvir.Utils;
using Ralbebex.Mobile.Ui.Dvir.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Core.Enums;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class SafetyCheckOptionalStartViewModel : DvscViewModel
    {
        /// <summary>
        /// Resolved from the container on every access rather than cached.
        /// </summary>
        DVSCValidation DVSCValidation => Container.Resolve<DVSCValidation>();
        /// <summary>
        /// Keyed by AssetKey, this holds assets whose low odometer the user has accepted, so later
        /// submits skip their dialog. It is cleared when the inspection is completed by signature.
        /// </summary>
        Dictionary<string, InspectionForm> IgnoreLowOdometerForms { get; } = new Dictionary<string, InspectionForm>();

        public override ModelEnums.GPSState GPSActionForScreen => ModelEnums.GPSState.NewInformal;

        private CustomObservableCollection<AssetOdometerModel> assetList =
            new CustomObservableCollection<AssetOdometerModel>();

        public CustomObservableCollection<AssetOdometerModel> AssetList
        {
            get { return assetList; }
            set
            {
                assetList = value;
                OnPropertyChanged();
            }
        }

        public override string SubmitButtonText => Localization.GetString("Common_Continue");

        bool HasOdodmeterLow(InspectionForm form, List<LastInspectionRecord> records, string odometer)
        {
            return DVSCValidation.HasCurrentOdodmeterLow(records, odometer, form.AssetKey);
        }

        public async Task LoadAssetList()
        {
            // showAlert stays true unless a non-empty list was built. A null or empty form list
            // and any exception therefore all end in the alert, which is shown after busy is
            // cleared.
            bool showAlert = true;
            try
            {
                SetBusyEx(true, "Common_Loading");
                List<InspectionForm> inspectionFormList = 
                    (await InspectionService.GetCurrentInspectionRecordAndForms())
                    .ListInspectionForms?.InspectionForms;
                if (inspectionFormList != null && inspectionFormList.Count > 0)
                {
                    // Entries follow InspectionFormIndex order, and each model receives
                    // ValidateOdometer as its callback.
                    var customerObservable = new CustomObservableCollection<AssetOdometerModel>(
                        inspectionFormList.OrderBy(f => f.InspectionFormIndex)
                            .Select( f => new AssetOdometerModel(f, ValidateOdometer)));
                    AssetList = customerObservable;
                    showAlert = false;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error in creating asset odometer collection");
            }
            finally
            {
                SetBusy(false);
                if (showAlert)
                {
                    AlertDialog.Alert("Alert_Title", "Alert_UnableToGetAssets");
                }
            }
        }

        protected override async void OnSubmit(object parameter)
        {
            // Taps are ignored while a load or other busy operation is running.
            if (IsBusy)
            {
                return;
            }

            // Validation runs first, and when it passes it also copies the readings into the
            // forms.
            ValidateOdometer();

            if (IsValid)
            {
                // Passes true when the current record type is not the pre-trip safety check.
                var records = await InspectionService.GetOnlyCurrentAssetLastInspectionRecords(
                    CurrentInspectionRecord.InspectionRecordType != ModelEnums.InspectionType.PRETRIP);

                var forms = await InspectionService.GetCurrentInspectionForms();
                var isLow = false;
                // Each pass stops at the first unacknowledged low asset. For example, with assets
                // A and B both low, the first submit shows A's dialog. After OK, A is ignored, so
                // the next submit skips it and shows B's dialog. After OK on that, a third submit
                // finds none left and goes on to ConfirmNoDefects.
                foreach(var form in forms)
                {
                    // Takes the reading from the first asset entry that has this form's AssetKey.
                    var odometer = AssetList.Where(a => a.AssetKey == form.AssetKey).First().Odometer;
                    if(HasOdodmeterLow(form, records, odometer))
                    {
                        if(IgnoreLowOdometerForms.ContainsKey(form.AssetKey))
                        {
                            continue;
                        }
                        isLow = true;
                        var dialog = new CheckOdometerDialog
                        {
                            Message = "Alert_CheckOdometerMessage",
                            MessageData = new object[] { odometer, form.AssetKey, 
                                await DVSCValidation.GetLastOdometerText(form.AssetKey, records)
                            },
                            OnOk = delegate
                            {
                                // OK only records the acknowledgement, so the user must submit
                                // again to move on.
                                IgnoreLowOdometerForms[form.AssetKey] = form;
                            }
                        };
                        dialog.Show();
                        break;
                    }
                    // A reading that is no longer low drops its acknowledgement, so a later low
                    // reading for that asset asks again.
                    IgnoreLowOdometerForms.Remove(form.AssetKey);
                }
                if(!isLow)
                {
                    ConfirmNoDefects();
                }
            }
        }

        void ConfirmNoDefects()
        {
            // Yes starts the full safety check. No goes to signature capture and completes the
            // current record as informal.
            var dialog = new YesNoCancelDialog
            {
                Title = "SafetyCheckOptionalStartView_OptionalStartConfirmDialog",
                Message = "SafetyCheckOptionalStartView_OptionalStartConfirmDialogMessage",
                OnYes = async delegate
                { 
                    await StartNormalSafetyCheck();
                },
                OnNo = async delegate
                {
                    await CaptureSignatureAndCompleteInspection();
                }
            };
            dialog.Show();
        }

        async Task StartNormalSafetyCheck()
        {
            var state = InspectionService.VehicleSafetyCheckState;
            // In mid-trip states the current record is first reset with
            // ResetCurrentInspectionRecordWithoutOdometerUpdate before the safety check view
            // opens. In other states the record is left as it is.
            if (state == VehicleSafetyCheckState.MidtripDVSIWOD || state == VehicleSafetyCheckState.MidtripDVSINormal)
            {
                await InspectionService.ResetCurrentInspectionRecordWithoutOdometerUpdate();
            }

            await DvscUiService.NavigateToVehicleSafetyCheckView();
        }

        async Task CaptureSignatureAndCompleteInspection()
        {
            // Acknowledgements are cleared before leaving this step.
            IgnoreLowOdometerForms.Clear();
            // The delegate handed to NavigateToSignatureView completes the informal record and
            // recomputes and stores each returned form's asset state. Only then does it complete
            // the inspection.
            await DvscUiService.NavigateToSignatureView(async delegate
            {
                (await InspectionService.CompleteInformalInspectionRecord()).ForEach(delegate (InspectionForm f)
                {
                    f.AssetState = AssetStateUtil.GetAssetState(f).ToString();
                    DatabaseService.Update(f);
                });
                if (await InspectionService.CompleteInspection())
                {
                    // On success, with DVSC configured, navigation returns to the dashboard page.
                    // Otherwise the service's SafetyCheckCompleted callback is invoked if one is
                    // set.
                    if (Config.IsDVSC)
                    {
                        Navigation.ReturnToPage<DVSCDashboardView>();    
                    }
                    else
                    {
                        InspectionService.SafetyCheckCompleted?.Invoke();
                    }
                }
                else
                {
                    Logger.Error("Error saving inspection record.");

                    new AlertDialog
                    {
                        Message = "SafetyCheckOptionalStartView_ErrorSavingInspection",
                        OnOk = async delegate
                        {
                            // Acknowledging the error reloads the current record, deletes its
                            // signature and pops the page.
                            var record = await InspectionService.GetCurrentInspectionRecordAndForms();
                            InspectionService.DeleteSignature(record);
                            Navigation.PopAsyncOnMainThread();
                        }
                    }.Show();
                }
            });
        }

        async Task SaveOdometerText()
        {
            // Each form whose AssetKey equals an entry's key, compared case-sensitively, gets that
            // entry's reading and is saved on its own.
            var forms = await InspectionService.GetCurrentInspectionForms();
            foreach (var a in AssetList)
            {
                foreach(var form in forms)
                {
                    if (form.AssetKey.Equals(a.AssetKey))
                    {
                        form.Odometer = a.Odometer;
                        DatabaseService.Update(form);
                    }
                }
            }
        }

        public void ValidateOdometer()
        {
            // Stops at the first asset that fails, leaving its errors in place and saving nothing.
            // Only when every entry passes, including an empty list, are the errors cleared and
            // the readings saved.
            foreach(var a in AssetList)
            {
                if (!this.ValidateOdometer(a.Odometer))
                {
                    // Stop validation when it hits first error
                    return;
                }
            }

            ClearErrors();
            // This call is not awaited, so the method returns before the form updates finish.
            SaveOdometerText();
        }
    }
}
