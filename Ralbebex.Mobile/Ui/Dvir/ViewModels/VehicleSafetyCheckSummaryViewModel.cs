/*
 * Drives the screen that summarises past safety checks. It loads the last inspection records,
 * optionally narrowed by a subclass Filter, groups them per asset into AssetSummaryModal items,
 * and lists each check's points that are not Ok. The submit button either closes the page or
 * starts a mid-trip hook check, and the drop button starts a mid-trip drop check, depending on the
 * service's current safety-check state. Subclasses customise loading through Filter, NeedNotice,
 * GetLastInspectionRecords, ValidateEntries and OnAssetLifeCycleSummaryListLoaded.
 */
using System.Collections.Specialized;
using Ralbebex.Mobile.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Dvir.Models;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Ralbebex.Mobile.Ui.Dvir.Utils;
using Xamarin.Forms;
using System.Linq;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class VehicleSafetyCheckSummaryViewModel : DvscViewModel
    {
        private VehicleSafetyCheckState SafetyCheckState => InspectionService.VehicleSafetyCheckState;

        /// <summary>
        /// True once the check is complete or a mid-trip hook or drop is under way. It switches the
        /// submit button between Close and Hook and, by default, shows the drop button.
        /// </summary>
        public bool IsReadyForMidTrip
        {
            get
            {
                return SafetyCheckState == VehicleSafetyCheckState.CheckComplete ||
                       SafetyCheckState == VehicleSafetyCheckState.MidTripHooking ||
                       SafetyCheckState == VehicleSafetyCheckState.MidTripDropping;
            }
        }

        /// <summary>
        /// Null by default and passed straight to LoadLastInspectionRecords; subclasses override it
        /// to narrow the records loaded.
        /// </summary>
        public virtual string Filter => null;

        protected virtual bool NeedNotice => false;

        public virtual bool IsDropButtonVisible => IsReadyForMidTrip;

        private CustomObservableCollection<AssetSummaryModal> assetSummaryList = new CustomObservableCollection<AssetSummaryModal>();

        public CustomObservableCollection<AssetSummaryModal> AssetSummaryList
        {
            get { return assetSummaryList; }
            set
            {
                assetSummaryList = value;
                OnPropertyChanged(nameof(AssetSummaryList));
            }
        }

        public virtual bool IsSubmitButtonVisible => true;

        public override string SubmitButtonText
        {
            get
            {
                if (!IsReadyForMidTrip)
                    return Localization.GetString("Common_Close");
                return Localization.GetString("Common_HookAssetButtonText");
            }
        }

        public string DropAssetButtonText => Localization.GetString("Common_DropAssetButtonText"); 

        /// <summary>
        /// A new Command is built on every read, so each binding gets its own instance.
        /// </summary>
        public Command DropButtonCommand
        {
            get
            {
                return new Command(async o => {
                    await OnDropButtonClicked();
                });
            }
        }

        protected override async void OnSubmit(object parameter)
        {
            if (!IsReadyForMidTrip)
            {
                Navigation.RemoveCurrentPage();
            }
            else
            {
                await InspectionService.StartMidTripHookSafetyCheck();
            }
        }

        private async Task OnDropButtonClicked()
        {
            var vsChecks = await InspectionService.GetAllCompleteTemplateInspectionForms(null);           
            // Checked before starting a drop: with fewer than two completed forms an alert is
            // shown and no drop check starts.
            if (vsChecks.Count < 2)
            {
                var Alert = new GARVEVEX.Foundation.Ui.Dialogs.AlertDialog();
                Alert.Title = "VehicleSafetyCheckSummaryView_AlertNoAssetToDropTitle";
                Alert.Message = "VehicleSafetyCheckSummaryView_AlertNoAssetToDrop";
                Alert.Show();
                return;
            }
            await InspectionService.StartMidTripDropSafetyCheck(); 
        }

        protected virtual async Task ValidateEntries()
        {
			await Task.CompletedTask;
        }

        protected virtual void OnAssetLifeCycleSummaryListLoaded()
        {
        }

        /// <summary>
        /// Errors are logged and swallowed. Busy is cleared in finally, and the alert is shown only
        /// after that, so the busy state is gone before the alert appears.
        /// OnAssetLifeCycleSummaryListLoaded runs only if loading succeeded.
        /// </summary>
        public async Task LoadAssetLifeCycleSummaryList()
        {
            var showAlert = false;
            try
            {
                await FindLastInspectionRecords();

                OnAssetLifeCycleSummaryListLoaded();
            }
            catch (Exception e)
            {
                showAlert = true;
                Logger.Error(e, "Error getting reason list");
            }
            finally
            {
                SetBusy(false);
            }

            if (showAlert)
            {
                AlertDialog.Alert("Alert_Title", "Alert_UnableToGetAssets");
            }
        }

        protected async Task FindLastInspectionRecords()
        {
            BuildAssetLifeCycleSummaryList(await GetLastInspectionRecords());
            await ValidateEntries();
        }

        protected virtual async Task<List<LastInspectionRecord>> GetLastInspectionRecords()
        {
            return await InspectionService.LoadLastInspectionRecords(Filter);
        }

        /// <summary>
        /// Groups records by AssetKey, and the first record seen for a key supplies the asset's
        /// form. Each check's Index is its position within its asset, so records for A, B, A give A
        /// the checks 0 and 1 and B the check 0.
        /// </summary>
        protected void BuildAssetLifeCycleSummaryList(List<LastInspectionRecord> inspectionRecords)
        {
            var assets = new Dictionary<string, AssetSummaryModal>();
            
            inspectionRecords.ForEach(record =>
            {
                var inspectionForm = record.InspectionForm;
                var assetKey = inspectionForm.AssetKey;

                if (!assets.TryGetValue(assetKey, out var modal))
                {
                    modal = new AssetSummaryModal(inspectionForm);
                    assets[assetKey] = modal;
                }

                var safetyCheck = new AssetSafetyCheckModal(record);
                safetyCheck.Index = modal.AssetSafetyCheckModels.Count;
                safetyCheck.NeedNotice = NeedNotice;

                // Reads SelectedItem when the command runs, not when it is built; with no
                // selection the index is -1 and the handler returns at its null check.
                safetyCheck.ShowInspectionPointDefectRecordCommand = BuildCommand(() => {
                    ShowInspectionPointDefectRecord(safetyCheck.SelectedItem, safetyCheck.SelectedItem?.Siblings.IndexOf(safetyCheck.SelectedItem) ?? -1);
                }, null, 2);

                // Only points whose cumulative state is not Ok are listed, across all zones of the
                // form.
                var points = record.InspectionForm.ListZones.Zones
                    .SelectMany(z => z.ListInspectionPoints.InspectionPoints)
                    .Where(p => p.CumulativeDefectState != ModelEnums.DefectState.Ok)
                    .Select(p => new InspectionPointSummaryModel(safetyCheck, p));

                safetyCheck.InspectionPoints.AddRange(points);
                modal.AssetSafetyCheckModels.Add(safetyCheck);
            });

            // Assets are ordered by kind before the list is replaced; the setter raises the change
            // notification for the new collection.
            var returnValue = assets.Values.OrderBy(o => o.InspectionForm.AssetKind);

            AssetSummaryList = new CustomObservableCollection<AssetSummaryModal>(returnValue);
        }

        /// <summary>
        /// Opens a carousel of all sibling points' defect records, positioned on index, but only if
        /// the tapped point has a driver or repair note; otherwise it shows a no-notes alert.
        /// </summary>
        public void ShowInspectionPointDefectRecord(InspectionPointSummaryModel model, int index)
        {
            if (model == null)
            {
                return;
            }

            var point = model.InspectionPoint;
			if (!string.IsNullOrEmpty(point.DriverNoteRecord) || !string.IsNullOrEmpty(point.RepairNoteRecord))
			{
                var defectRecords = model.Siblings.Select(m => new PreviousDefectRecordViewModel(m.InspectionPoint));
                var viewModel = Container.Resolve<CarouselPreviousDefectRecordViewModel>();
				viewModel.DefectRecords.AddRange(defectRecords, NotifyCollectionChangedAction.Add);
				viewModel.Position = index;
                var view = Container.Resolve<CarouselPreviousDefectRecordView>(new ParameterOverride("viewModel", viewModel));
                Navigation.PushAsync(view);
			}
			else
			{
				AlertDialog.Alert("Information_Title", "Common_NoNotes");
			}
		}
    }
}
