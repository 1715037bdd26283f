/*
 * Drives the summary screen that closes a safety check. It loads the current inspection forms into
 * swipe rows and checks that a truck is present (or a mid-trip check is running) and that failed
 * assets are allowed. It then requires a signature before completing the inspection. Swipe buttons
 * on a row start replace or remove flows, and each flow goes through the signature screen before
 * reporting the form as unsafe. CurrentInspectionForms is shared state read by the validation
 * properties; until LoadSwipeList fills it, the list is empty and the truck rule fails unless a
 * mid-trip check is in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.Collections;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using static Ralbebex.Mobile.Dvir.Model.Enums.ModelEnums;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Dvir.Models;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class SummaryViewModel : DvscViewModel
    {
        /// <summary>
        /// Reads the cached forms, so it reflects the last LoadSwipeList or truck-removal reload,
        /// not the service's live state.
        /// </summary>
        bool HasTruck => CurrentInspectionForms.Any(t => t.AssetKind == AssetTypeEnum.Truck);

        /// <summary>
        /// A missing AssetStateUtil counts every form as not failed, so the unsafe-asset rule
        /// passes and the swipe hint stays hidden.
        /// </summary>
        bool HasUnsafeAssets => CurrentInspectionForms.Any(f =>
        {
            var assetStateUtil = AssetStateUtil;

            if (assetStateUtil == null)
            {
                return false;
            }

            var state = assetStateUtil.GetAssetState(f);
            return state == AssetState.Failed;
        });

        public override GPSState GPSActionForScreen
        {
            get
            {
                // Outside DVSC the base rule applies; in DVSC this screen always requires a GPS
                // fix.
                if (!Config.IsDVSC)
                {
                    return base.GPSActionForScreen;
                }
                return GPSState.Required;
            }
        }

        #region Assets

        public string OrgLabel => Localization.GetString("Common_OrganisationNameHeader");

        public string Org => Config.DeviceInfo.OrgName;

        public string DriverLabel => Localization.GetString("Common_DriverNameHeader");

        public string Driver => Config.DeviceInfo.DriverName;

        public string SelectedAssetsLabel => Localization.GetString("Asset_SelectedAssetsText");

        List<InspectionForm> CurrentInspectionForms = new List<InspectionForm>();

        public CustomObservableCollection<SummaryTierModel> SwipeList { get; } = new CustomObservableCollection<SummaryTierModel>();

        /// <summary>
        /// Each row takes a fixed 50 units, so three rows give a list height of 150.
        /// </summary>
        public int SummaryAssetListHeight => SwipeList.Count * 50;

        /// <summary>
        /// Shown only while the check is in progress and at least one form is in the failed state.
        /// </summary>
        public bool IsSwipeHintVisible => VehicleSafetyCheckState == VehicleSafetyCheckState.InProgress && HasUnsafeAssets;

        public string SwipeHint => Localization.GetString("Summary_SwipeUnsafeAssetsMessage");

        public string SignatureLabel => Localization.GetString("Summary_Signature");

        bool isSignatureButtonEnabled;

        public bool IsSignatureButtonEnabled
        {
            get { return isSignatureButtonEnabled; }
            set
            {
                isSignatureButtonEnabled = value;
                OnPropertyChanged(nameof(IsSignatureButtonEnabled));
            }
        }

        public string SignatureButtonText => Localization.GetString(HasSignature ? "Summary_View" : "Summary_Sign");

        /// <summary>
        /// A new Command is built each time this property is read.
        /// </summary>
        public Command SignatureCommand => new Command(async o => await OnSignatureButtonClicked());

        public XButtonStyle SignatureButtonStyle => (HasSignature) ? XButtonStyle.Primary : XButtonStyle.Destructive;

        bool hasSignature;

        /// <summary>
        /// The setter also refreshes SignatureButtonText and SignatureButtonStyle, which derive
        /// from this flag. A signed state shows the primary View button, and an unsigned state
        /// shows the destructive Sign button.
        /// </summary>
        public bool HasSignature
        {
            get { return hasSignature; }
            set
            {
                hasSignature = value;
                OnPropertyChanged(nameof(HasSignature));
                OnPropertyChanged(nameof(SignatureButtonText));
                OnPropertyChanged(nameof(SignatureButtonStyle));
            }
        }

        public override string SubmitButtonText => Localization.GetString("CommonDVSC_Complete");

        /// <summary>
        /// Dismissing the alert leads to the dashboard or to asset selection through ReturnBack.
        /// </summary>
        public void ShowNoAssetAlert()
        {
            DialogBase dialog = new AlertDialog();
            dialog.Title = "Alert_SummaryNoInspectionRecord";
            dialog.Message = "Summary_NoInspectionAlert";
            dialog.OnOk = ReturnBack;
            dialog.Show();
        }

        public async Task LoadSwipeList()
        {
            // The alert is deferred to the finally block so it appears only after the busy
            // indicator is cleared. If both paths set it, the catch assignment wins.
            Action showAlert = null;
            try
            {
                SetBusy(true, Localization.GetString("Common_Loading"));

                CurrentInspectionForms = await InspectionService.GetCurrentInspectionForms();

                // An empty result is turned into an exception so that it takes the same logging
                // and alert path as a failed load.
                if (CurrentInspectionForms.Any() == false)
                {
                    throw new Exception("Current inspection forms not found");
                }

                // Rows follow InspectionFormIndex order, and each row gets BuildSwipeButtonList to
                // work out its swipe buttons.
                var items = CurrentInspectionForms
                    .OrderBy(f => f.InspectionFormIndex)
                    .Select(f => new SummaryTierModel(f, BuildSwipeButtonList));

                SwipeList.Replace(items);

                var inspectionRecord = InspectionService.GetCurrentInspectionRecord();
                var hasTruck = CurrentInspectionForms.Any(f => f.AssetKind == AssetTypeEnum.Truck);
                var hasTrailer = CurrentInspectionForms.Any(f => f.AssetKind == AssetTypeEnum.Trailer);

                // && binds tighter than ||, so the alert shows when there is no record, or when
                // only trailers are present outside a mid-trip check. For example, one trailer, no
                // truck and no mid-trip check give the alert.
                if (inspectionRecord == null || !hasTruck && hasTrailer && !IsMidTripInProgress)
                {
                    showAlert = () => AlertDialog.Alert("Alert_SummaryNoInspectionRecord", "Summary_NoInspectionAlert");
                }

                // Both are computed from the list and the forms, so bindings must be told after
                // those change.
                OnPropertyChanged(nameof(SummaryAssetListHeight));
                OnPropertyChanged(nameof(IsSwipeHintVisible));

                // Refreshes IsSignatureButtonEnabled from the newly loaded forms.
                Validate();
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error getting selected assets");
                showAlert = () => AlertDialog.Alert("Alert_Title", "Alert_UnableToGetAssets");
            }
            finally
            {
                SetBusy(false);
                showAlert?.Invoke();
            }
        }

        private ActionButtonCollection BuildSwipeButtonList(SwipeListTierBase tmb)
        {
            // A tier that is not a SummaryTierModel gives a null form to the status calculation.
            var stm = tmb as SummaryTierModel;
            var model = stm?.InspectionForm;

            return new ActionButtonCollection(new AvailableStatusesForInspectionForm(CurrentInspectionRecord, model));
        }

        protected void SetActionButtonCollection(SummaryTierModel stm)
        {
            // This delegate implements the logic for deciding which buttons should be shown on the row.
            stm.SwipeButtonListBuilder = BuildSwipeButtonList;
        }

        public void OnActionButtonClick(string tierId, ButtonActionType actionType)
        {
            // Tier ids match form ids, which maps the swiped row back to its inspection form.
            var form = CurrentInspectionForms.Where(f => f.Id == tierId).FirstOrDefault();
            var key = form.AssetKey;
            var assetType = form.AssetKind;

            switch (actionType)
            {
                // After confirmation and a signature, HandleAssetFailure receives two actions: a
                // replace action that opens the add-asset screen with submit as its callback, and
                // the submit action itself.
                case ButtonActionType.REPLACE:
                    DialogBase replacedialog = new ConfirmationDialog();
                    replacedialog.Message = "Summary_ReplaceAsset";
                    replacedialog.OnOk = () =>
                    {
                        CaptureSignature(() =>
                        {
                            Action submit = async () => await SubmitVehicleSafetyCheckForUnsafeAsset(form);
                            Action replace = () => DvscUiService.NavigateToAddAssetView(submit);

                            InspectionService.HandleAssetFailure(key, true, replace, submit);
                        });

                    };
                    replacedialog.Show();

                    break;
                case ButtonActionType.REMOVE:
                    if (assetType == AssetTypeEnum.Truck)
                    {
                        // The removal flow is attached to OnCancel of this yes/no dialog, not to
                        // OnOk.
                        var removedialog = new YesNoDialog
                        {
                            Message = "Summary_RemoveTruck",
                            OnCancel = () =>
                            {
                                CaptureSignature(async () =>
                                {
                                    // Reports the truck as unsafe and then reloads the forms. If
                                    // any form remains, the whole inspection record and its
                                    // children are deleted before ReturnBack runs.
                                    await SubmitVehicleSafetyCheckForUnsafeAsset(form);

                                    CurrentInspectionForms = await InspectionService.GetCurrentInspectionForms();
                                    // With ?. a null list makes this comparison false, so nothing
                                    // is deleted in that case.
                                    if (CurrentInspectionForms?.Count >= 1)
                                    {
                                        await InspectionService.DeleteInspectionRecordAndChildren(CurrentInspectionRecord.Id);
                                    }

                                    InspectionService.HandleAssetFailure(key, true, ReturnBack, null);

                                });
                            }
                        };

                        removedialog.Show();
                    }
                    else
                    {
                        // For an asset other than a truck, the flow reports it, reloads the rows
                        // so the summary reflects the change, then pops the top page.
                        DialogBase dialog = new ConfirmationDialog();
                        dialog.Message = "Summary_RemoveAsset";
                        dialog.OnOk = () =>
                        {
                            CaptureSignature(async () =>
                            {
                                await SubmitVehicleSafetyCheckForUnsafeAsset(form);

                                await LoadSwipeList();

                                Navigation.PopAsyncOnMainThread();
                            });
                        };
                        dialog.Show();
                    }

                    break;
            }
        }

        /// <summary>
        /// ok is handed to the signature screen as its callback, so the replace and remove steps
        /// are tied to the signature flow.
        /// </summary>
        private void CaptureSignature(Action ok = null)
        {
            DvscUiService.NavigateToSignatureView(ok);
        }

        private async Task SubmitVehicleSafetyCheckForUnsafeAsset(InspectionForm form)
        {
            await DvirPollService.SendUnsafeAsset(form);
        }
        #endregion

        #region Signature

        public void LoadSignature()
        {
            var image = InspectionService.GetUserSignatureMedia(CurrentInspectionRecord.Id);
            // Setting HasSignature through the property also refreshes the button text and style.
            HasSignature = image != null && image.HasMedia;
        }

        private async Task OnSignatureButtonClicked()
        {
            // Passes a callback that pops the top page of the navigation stack.
            await DvscUiService.NavigateToSignatureView(() => Navigation.PopAsyncOnMainThread());
        }

        #endregion

        private void ReturnBack()
        {
            if (Config.IsDVSC)
            {
                Navigation.ReturnToPage<DVSCDashboardView>();
            }
            else
            {
                Navigation.ReturnToPage<SelectAssetView>();
            }
        }

        protected override async void OnSubmit(object parameter)
        {
            // Ignores taps while a load or save is running, so one submit cannot start twice.
            if (IsBusy)
                return;

            SetBusy(true, Localization.GetString("Common_Saving"));

            if (Validate())
            {
                if (await InspectionService.CompleteInspection())
                {
                    if (Config.IsDVSC)
                    {
                        Navigation.ReturnToPage<DVSCDashboardView>();
                    }
                    else
                    {
                        // Outside DVSC, the completion callback is raised instead of navigating
                        // from here.
                        InspectionService.SafetyCheckCompleted?.Invoke();
                    }
                }
                else
                {
                    Logger.Error("Error saving inspection record.");

                    DialogBase dialog = new ConfirmationDialog();
                    dialog.Message = "Summary_ErrorSaving";
                    // OK retries the whole submit with the same parameter, which runs validation
                    // again.
                    dialog.OnOk = () => OnSubmit(parameter);

                    dialog.Show();
                }
            }

            SetBusy(false);
        }
        public bool ValidateAssets()
        {
            // The second check runs only if the first passes, so only the first failing rule is
            // evaluated. A truck or a mid-trip check is required, and failed assets are accepted
            // only when CanProceedWithUnsafeAssets is set.
            return Validate(HasTruck || IsMidTripInProgress, "Asset_AddTruck", "")
                && Validate(!HasUnsafeAssets || CanProceedWithUnsafeAssets, "Summary_RemoveUnsafeAssets", "");
        }

        public override bool Validate()
        {
            // The signature button is enabled as soon as the asset rules pass, and only then is
            // the signature itself checked. For example, a truck present, no failed assets and no
            // signature give an enabled button but a false result.
            IsSignatureButtonEnabled = ValidateAssets();
            return IsSignatureButtonEnabled
                && Validate(HasSignature, "Summary_PleaseSign", "");
        }

        public PopupListDialog CreateToolBarItems()
        {
            PopupListDialog dialog = new PopupListDialog();

            // The cancel action is fixed when the menu is built: the dashboard in DVSC, otherwise
            // the service's cancel callback. It is then handed to ResetInspectionRecord.
            var cancel = Config.IsDVSC
                ? new Action(() => Navigation.ReturnToPage<DVSCDashboardView>())
                : InspectionService.SafetyCheckCanceled;

            dialog.AddOption("Common_CancelSafetyCheck", () =>
            {
                ResetInspectionRecord(cancel);
            });

            return dialog;
        }
    }
}
