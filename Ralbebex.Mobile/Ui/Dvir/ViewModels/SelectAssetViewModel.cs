/*
 * Drives the asset selection screen of the vehicle safety check. It reads the template inspection
 * forms from InspectionService and groups them into AssetGroupModels according to
 * VehicleSafetyCheckState, and the driver can add, delete, drop, restore and reorder assets.
 * Successful deletes, drops and reorders end by calling LoadSelectedAssets, which rebuilds all
 * groups, sets the up/down icons on the last group and reruns Validate. The last group is the
 * editable list: reordering, delete lookup, the emptiness check and order saving all work on it
 * through TransitionAssetModels. In SafetyServices the class also fetches a default truck and then
 * a default trailer, recording ignored or not-safe flags on InspectionService so that a declined
 * asset is not fetched again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Dvir.Models;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using ModelEnums = Ralbebex.Mobile.Dvir.Model.Enums.ModelEnums;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class SelectAssetViewModel : AssetFetchViewModel
    {
        #region Asset List

        /// <summary>
        /// Backing field for AssetGroupModels. LoadSelectedAssets replaces it with a newly built
        /// collection rather than editing it in place.
        /// </summary>
        private CustomObservableCollection<AssetGroupModel> assetGroupModel =
            new CustomObservableCollection<AssetGroupModel>();

        /// <summary>
        /// True when a truck is in any group, not only the last one. Validate uses it as its second
        /// check.
        /// </summary>
        public bool HasTruckAssetSelected => AssetGroupModels.Any
           (group => group.AssetModels.Any(asset => asset.AssetType == ModelEnums.AssetTypeEnum.Truck));

        /// <summary>
        /// Counts the trucks in all groups, so two trucks in one group count as 2.
        /// </summary>
        private int TruckCount => AssetGroupModels.Sum
            (group => group.AssetModels.Count(asset => asset.AssetType == ModelEnums.AssetTypeEnum.Truck));

        /// <summary>
        /// The last group's assets, which is the editable list for reorder, delete lookup,
        /// validation and order saving. With no groups it yields a new empty collection each time,
        /// so its count is zero.
        /// </summary>
        private CustomObservableCollection<AssetModel> TransitionAssetModels => AssetGroupModels.LastOrDefault()?.AssetModels ??
            new CustomObservableCollection<AssetModel>();

        public string OrgLabel => Localization.GetString("Common_OrganisationNameHeader");

        public string Org => Config.DeviceInfo.OrgName;

        public string DriverLabel => Localization.GetString("Common_DriverNameHeader");

        public string Driver => Config.DeviceInfo.DriverName;

        public string SelectedAssetsLabel => Localization.GetString("Asset_SelectedAssetsText");

        public string AddButtonText => Localization.GetString("Common_Add");

        /// <summary>
        /// Hidden in SelectiveHookCapOverride, where the groups offer drop and undo actions instead
        /// of deletion.
        /// </summary>
        public bool IsAddButtonVisible => InspectionService.VehicleSafetyCheckState !=
         VehicleSafetyCheckState.SelectiveHookCapOverride;

        public Command AddAssetCommand { get; }

        /// <summary>
        /// The setter raises PropertyChanged so that bound views pick up the whole new collection,
        /// since LoadSelectedAssets assigns a fresh one on every rebuild.
        /// </summary>
        public CustomObservableCollection<AssetGroupModel> AssetGroupModels
        {
            get => assetGroupModel;
            set
            {
                assetGroupModel = value;
                OnPropertyChanged(nameof(AssetGroupModels));
            }
        }

        public override string SubmitButtonText => Localization.GetString("Common_Start");

        #endregion

        public SelectAssetViewModel()
        {
            AddAssetCommand = BuildCommand
            (
                async () => await OnAddAsset()
            );
        }

        #region Private Method

        private void SetBusyLoading(bool isBusy, string busyTitle, bool cancelable = false)
        {
            SetBusyEx(isBusy, busyTitle);
        }

        private async Task OnAddAsset()
        {
            await DvscUiService.NavigateToAddAssetView();
        }

        /// <summary>
        /// Raised when all asset forms are received.
        /// </summary>
        protected override async Task OnAssetInspectionFormReceived()
        {
            // Rebuilds the list first, then tries the next default asset. LoadDefaultAsset skips a
            // key that already has a template form, so once the truck's form is present, the next
            // pass moves on to the trailer.
            await LoadSelectedAssets();
            await LoadDefaultAssets();
        }

        /// <summary>
        /// Raised when an asset fetching fails.
        /// </summary>
        /// <param name="assetKey">The assetKey</param>
        /// <param name="error">The error message.</param>
        protected override void OnAssetFailed(string assetKey, string error)
        {
            // Pressing OK here reports a failure rather than a cancel, so OnDefaultAssetFailed
            // marks the asset not safe instead of ignored.
            var dialog = new AlertDialog()
            {
                Title = "AssetSelectionView_PageTitle",
                Message = error,
                MessageData = assetKey,
                OnOk = () => OnDefaultAssetFailed(assetKey)
            };

            dialog.Show();
        }

        /// <summary>
        /// Raised when an asset fetching fails.
        /// </summary>
        protected void OnDefaultAssetFailed(string assetKey, bool cancel = false)
        {
            // A cancel of true marks the asset ignored and false marks it not safe. Either flag
            // makes LoadDefaultAssets skip that key on later passes. A key that matches neither
            // default asset changes nothing.
            if (assetKey == InspectionService.DefaultTruckAssetId)
            {
                InspectionService.IsDefaultTruckAssetIgnored = cancel;
                InspectionService.IsDefaultTruckAssetNotSafe = !cancel;

                // Only an unsafe default truck can end the safety check here; for a trailer, only
                // its flags are set.
                if (InspectionService.NeedToExitDvscOnUnsafeAsset(false, out var message))
                {
                    // hook safety check canceled on Unsafe Truck timeout
                    InspectionService.SafetyCheckCanceled?.Invoke();
                    AlertDialog.Alert("AssetSelectionView_PageTitle", message);
                }
            }
            else if (assetKey == InspectionService.DefaultTrailerAssetId)
            {
                InspectionService.IsDefaultTrailerAssetIgnored = cancel;
                InspectionService.IsDefaultTrailerAssetNotSafe = !cancel;
            }
        }

        /// <summary>
        /// Raised when an asset fetching times out.
        /// </summary>
        protected void OnDefaultAssetTimeout(string assetKey)
        {
            // A timeout goes through the same dialog as a failure, so after OK the asset is also
            // recorded as not safe.
            TimeOutAction();
            OnAssetFailed(assetKey, "AssetSelectionView_RequestTimeout");
        }

        /// <summary>
        /// Raised when an asset fetching canceled.
        /// </summary>
        protected void OnDefaultAssetCanceled(string assetKey)
        {
            // A cancel from the user is recorded as ignored, because OnDefaultAssetFailed is
            // called with cancel true.
            OnDefaultAssetFailed(assetKey, true);
        }

        /// <summary>
        /// Returns true only when a fetch was started. That requires a non-empty key, no template
        /// form with that AssetKey yet, and an asset not flagged ignored or unsafe. The busy
        /// overlay is cancelable and routes a cancel to OnDefaultAssetCanceled. If the review
        /// lifecycle request exceeds TimeOutPeriodMilliSeconds, OnDefaultAssetTimeout runs.
        /// </summary>
        private async Task<bool> LoadDefaultAsset(string key, bool ignored)
        {
            bool status = false;
            if (!string.IsNullOrEmpty(key))
            {
                var forms = await InspectionService.GetAllTemplateInspectionForms();
                var hasForm = forms.Any(form => form.AssetKey.Equals(key));
                // if there is already such asset we do not set default asset
                if (!hasForm && !ignored)
                {
                    AssetKey = key;
                    SetBusy(true, Localization.GetString("Asset_RetrievingReviewRecord"), true,
                        () => OnDefaultAssetCanceled(key));
                    await TaskUtil.TimeoutAfter(DvirPollService.GetAssetReviewLifeCycle(key, SyncCancelTokenSource.GetToken()),
                        TimeOutPeriodMilliSeconds, () => OnDefaultAssetTimeout(key));
                    status = true;
                }
            }

            return status;
        }

        public async Task<bool> LoadDefaultAssets()
        {
            // asset spin control state is based on asset CrudLifeCycle
            // for tristate hooking we do not need to do anything
            if (InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.SafetyServices)
            {
                // The trailer is tried only when no truck fetch was started, so each call starts
                // at most one fetch.
                var res = await LoadDefaultAsset(InspectionService.DefaultTruckAssetId,
                    InspectionService.IsDefaultTruckAssetIgnored || InspectionService.IsDefaultTruckAssetNotSafe);
                if (!res)
                {
                    res = await LoadDefaultAsset(InspectionService.DefaultTrailerAssetId,
                        InspectionService.IsDefaultTrailerAssetIgnored || InspectionService.IsDefaultTrailerAssetNotSafe);
                }

                return res;
            }

            // Other states never fetch default assets and report false.
            return false;
        }

        /// <summary>
        /// Builds one group from the forms in InspectionFormIndex order. Trucks get index 0 and no
        /// move commands; other assets are renumbered 1, 2, 3 in their existing order and get move
        /// commands. Example: a truck at index 3 and trailers at 1 and 2 become truck 0 and
        /// trailers 1 and 2, so the truck sorts first. The customize action runs after numbering,
        /// so it can set IsUpDownEnabled and the delete action.
        /// </summary>
        private AssetGroupModel GetAssetGroupModel(IEnumerable<InspectionForm> forms, Action<AssetModel> customize = null)
        {
            AssetGroupModel model = new AssetGroupModel();
            var assets = new List<AssetModel>();

            var index = 1;

            // A null forms sequence yields an empty group.
            forms?.OrderBy(form => form.InspectionFormIndex)
                .ForEach(form =>
                {
                    var assetModel = new AssetModel(form);
                    if (form.AssetKind != ModelEnums.AssetTypeEnum.Truck)
                    {
                        assetModel.MoveUpCommand = new Command(() => OnMoveUp(assetModel));
                        assetModel.MoveDownCommand = new Command(() => OnMoveDown(assetModel));
                        assetModel.InspectionForm.InspectionFormIndex = index++;
                    }
                    else
                    {
                        assetModel.InspectionForm.InspectionFormIndex = 0;
                    }

                    customize?.Invoke(assetModel);
                    assets.Add(assetModel);
                });

            // Sorting by the new indices puts trucks ahead of the renumbered assets.
            model.AssetModels.AddRange(assets.OrderBy(a => a.InspectionForm.InspectionFormIndex));
            return model;
        }

        /// <summary>
        /// Rebuilds every group from the stored template forms. Icons, validation and the busy
        /// state are applied in finally, so they also run after the early returns and after an
        /// exception.
        /// </summary>
        public async Task LoadSelectedAssets()
        {
            var showAlert = false;
            var groups = new CustomObservableCollection<AssetGroupModel>();
            try
            {
                SetBusyLoading(true, "Common_Loading");
                var forms = await InspectionService.GetAllTemplateInspectionForms();
                if (forms == null)
                {
                    showAlert = true;
                    return;
                }

                if (forms.Count == 0)
                {
                    // With no forms left, all asset lifecycles are deleted and the current groups
                    // cleared; finally then assigns the empty collection.
                    await CleanUpAssetLifeCycle();
                    return;
                }

                if (forms.Count > 0)
                {
                    switch (InspectionService.VehicleSafetyCheckState)
                    {
                        // Only in-transition assets are shown. The truck's up/down is turned off
                        // because ReorderAsset refuses position 0 in this state.
                        case VehicleSafetyCheckState.SafetyServices:
                            {
                                // all assets added by driver
                                groups.Add(GetAssetGroupModel(forms.Where(form => form.IsInTransition), asset =>
                                {
                                    asset.DeleteAssetImage = "delete.png";
                                    asset.DeleteAssetCommand =
                                        new Command<string>((assetKey) => OnDeleteAsset(assetKey));
                                    asset.IsUpDownEnabled = asset.AssetType != ModelEnums.AssetTypeEnum.Truck;
                                }));
                                break;
                            }
                        // Builds two groups: the existing assets with no actions, and the
                        // in-transition assets, which can be deleted and reordered. The separator
                        // marks the second group.
                        case VehicleSafetyCheckState.HookCapCheck:
                            {
                                // init all assets
                                groups.Add(GetAssetGroupModel(forms.Where(form => !form.IsInTransition)));

                                // safety mandatory async requested assets
                                groups.Add(GetAssetGroupModel(forms.Where(form => form.IsInTransition), asset =>
                                {
                                    asset.DeleteAssetImage = "delete.png";
                                    asset.DeleteAssetCommand =
                                        new Command<string>((assetKey) => OnDeleteAsset(assetKey));
                                    asset.IsUpDownEnabled = true;
                                }));
                                if (groups.Count > 1)
                                    groups.Last().IsSeperatorVisible = true;

                                break;
                            }
                        // Builds three groups. The first holds trucks. The second holds non-truck
                        // assets in place, whose button sets IsInTransition to mark them for drop.
                        // The third holds in-transition assets, whose undo button clears that
                        // flag. Each press reloads, so the asset moves between the second and
                        // third groups.
                        case VehicleSafetyCheckState.SelectiveHookCapOverride:
                            {
                                // init all assets
                                groups.Add(GetAssetGroupModel(forms.Where(form => form.AssetKind == ModelEnums.AssetTypeEnum.Truck)));
                                groups.Add(GetAssetGroupModel(forms.Where(form => !form.IsInTransition && form.AssetKind != ModelEnums.AssetTypeEnum.Truck), asset =>
                                {
                                    asset.DeleteAssetImage = "ic_action_drop_icon.png";
                                    asset.DeleteAssetCommand = new Command<string>(async (assetKey) => await OnHandleAssetDrop(assetKey, true));
                                }));
                                groups.Add(GetAssetGroupModel(forms.Where(form => form.IsInTransition), asset =>
                                {
                                    asset.DeleteAssetImage = "ic_action_undo.png";
                                    asset.DeleteAssetCommand = new Command<string>(async (assetKey) => await OnHandleAssetDrop(assetKey, false));
                                    asset.IsUpDownEnabled = true;
                                }));
                                if (groups.Count > 2)
                                    groups.Last().IsSeperatorVisible = true;

                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                showAlert = true;
                Logger.Error(ex, $"Error in gathering of selected assets");
            }
            finally
            {
                // last group can have condition when it goes to under zero
                var offset = InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.SafetyServices ? 1 : 0;
                var lastAssetModels = groups.LastOrDefault()?.AssetModels;
                if (lastAssetModels != null)
                {
                    SetUpDownIcons(lastAssetModels, offset);
                }

                // An existing but empty last group, for example after every added asset is
                // deleted, removes the current inspection record and its children.
                if (lastAssetModels?.Count == 0)
                {
                    // in case of valid pass and no new asset added delete record ( until new) to make driver options available
                    await InspectionService.DeleteInspectionRecordAndChildren(CurrentInspectionRecord?.Id);
                }

                // Assigning once at the end raises a single change notification, and Validate then
                // reads the new last group.
                AssetGroupModels = groups;
                Validate();
                SetBusy(false);
            }
            // Shown after finally has applied the rebuilt, possibly empty, list.
            if (showAlert)
            {
                AlertDialog.Alert("Alert_Title", "Alert_UnableToGetAssets");
            }
        }

        /// <summary>
        /// Looks the asset up in the last group only. Outside delivery mode, a truck can be removed
        /// only when DvscChangeVehicle allows it. After a confirmed deletion, OnDefaultAssetFailed
        /// marks the asset ignored, so LoadDefaultAssets does not fetch a deleted default asset
        /// again.
        /// </summary>
        private void OnDeleteAsset(string assetKey)
        {
            var assetType = TransitionAssetModels.First(a => a.AssetKey.Equals(assetKey)).AssetType;
            if (!Config.IsDeliveryMode && assetType == ModelEnums.AssetTypeEnum.Truck && !Config.DvscChangeVehicle)
            {
                var dialog = new AlertDialog()
                {
                    Title = "AssetSelectionView_PageTitle",
                    Message = "AssetSelectionView_ChangeVehicleNotAllowed",
                };

                dialog.Show();
                return;
            }

            var dialog2 = new ConfirmationDialog()
            {
                Message = "Asset_DeleteAsset",
                OnOk = async () =>
                {
                    await DeleteAsset(assetKey);
                    OnDefaultAssetFailed(assetKey, true);
                }
            };
            dialog2.Show();
        }

        /// <summary>
        /// Removes the asset's current inspection form if one exists, then its template form and
        /// lifecycle, then reloads. LoadSelectedAssets clears the busy state in its finally block.
        /// </summary>
        private async Task DeleteAsset(string assetKey)
        {
            SetBusyLoading(true, "Common_Loading");

            var form = (await InspectionService.GetCurrentInspectionForms())?
                .Where((t) => t.AssetKey == assetKey).FirstOrDefault();
            if (form != null)
            {
                // deletes inspectionForm for driver added asset
                await InspectionService.DeleteInspectionFormAndChildren(form);
            }

            // Deletes safety check added asset
            await InspectionService.DeleteTemplateInspectionFormForAsset(assetKey);
            await InspectionService.DeleteAssetLifeCycle(assetKey);
            await LoadSelectedAssets();
        }

        /// <summary>
        /// A makeAvailableForDrop of true flags the asset for drop by setting IsInTransition; false
        /// restores it. Errors are logged, and the list then stays as it was.
        /// </summary>
        private async Task OnHandleAssetDrop(string assetKey, bool makeAvailableForDrop)
        {
            try
            {
                var form = await InspectionService.GetCompleteTemplateInspectionForms(assetKey);
                if (form != null)
                {
                    form.IsInTransition = makeAvailableForDrop;
                    DatabaseService.Update<InspectionForm>(form); // updates inspectionForm for asset
                }

                await LoadSelectedAssets();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error in handling asset drop selection" + assetKey);
            }
        }


        private void OnMoveUp(AssetModel asset)
        {
            ReorderAsset(asset, -1);
        }

        private void OnMoveDown(AssetModel asset)
        {
            ReorderAsset(asset, 1);
        }

        /// <summary>
        /// A change of -1 means up and +1 means down. The move swaps InspectionFormIndex values
        /// with the neighbour at the target position, then resorts and saves. Example in
        /// SafetyServices with truck, A (1) and B (2): moving A down targets position 2, so A gets
        /// 2 and B gets 1. A's up icon is then enabled (2 &gt; bound 1) and its down icon disabled
        /// (2 &gt;= Count - 1).
        /// </summary>
        private void ReorderAsset(AssetModel source, int change)
        {
            try
            {
                var assets = TransitionAssetModels.ToList();
                // Target position after the move. In SafetyServices position 0 is refused, so
                // nothing moves into the first slot, which there holds the truck.
                var index = assets.FindIndex(t => t.AssetId == source.AssetId) + change;
                if (index < (InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.SafetyServices ? 1 : 0))
                {
                    source.IsUpEnabled = false;
                    return;
                }

                // Moving past the last position only disables the down action.
                if (index == assets.Count)
                {
                    source.IsDownEnabled = false;
                    return;
                }

                // Re-order indexes
                var temp = assets[index];
                // Only the two swapped indices change, so the numbering stays contiguous.
                var tempIndex = source.InspectionForm.InspectionFormIndex;
                source.InspectionForm.InspectionFormIndex = temp.InspectionForm.InspectionFormIndex;
                temp.InspectionForm.InspectionFormIndex = tempIndex;

                var bound = InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.SafetyServices ? 1 : 0;
                source.UpImage = GetUpIconName(source.InspectionForm.InspectionFormIndex, bound);
                source.DownImage = GetDownIconName(source.InspectionForm.InspectionFormIndex, assets.Count - 1);

                // Re-draw view if there's any column newly enabled
                var orderedList = assets.OrderBy(a => a.InspectionForm.InspectionFormIndex).ToList();
                // Replace reorders the last group in place. UpdateInspectionFormOrder then writes
                // the new indices, so the reload that follows reads the same order back.
                TransitionAssetModels.Replace(orderedList);

                UpdateInspectionFormOrder();

                LoadSelectedAssets();
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Error(ex, "Error reordering assets");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error reordering assets");
            }
        }

        /// <summary>
        /// Up is disabled at or before the first movable position, for example index 1 with bound
        /// 1.
        /// </summary>
        private string GetUpIconName(int index, int bound)
        {
            return index <= bound ? "up_disabled.png" : "up_inactive.png";
        }

        /// <summary>
        /// Down is disabled at or past the last position.
        /// </summary>
        private string GetDownIconName(int index, int bound)
        {
            return index >= bound ? "down_disabled.png" : "down_inactive.png";
        }

        /// <summary>
        /// Sets icons from position offset to the end and leaves earlier items untouched.
        /// canChangeOrder needs at least two movable items. Example: with offset 1 and three assets
        /// (max 2), both trailers keep their flag; with two assets (max 1), the single trailer
        /// loses up/down. Up is disabled at position offset and down at max.
        /// </summary>
        private void SetUpDownIcons(IEnumerable<AssetModel> models, int offset = 0)
        {
            // Set the iniitial bound for items
            var max = models.Count() - 1;

            var canChangeOrder = offset < max;
            for (int col = offset; col <= max; col++)
            {
                var item = models.ElementAt(col);
                item.IsUpDownEnabled = item.IsUpDownEnabled && canChangeOrder;
                item.UpImage = GetUpIconName(col, offset);
                item.DownImage = GetDownIconName(col, max);
            }
        }

        /// <summary>
        /// Validates again, saves the last group's order and creates the safety check record from
        /// the first of the last inspection records, using a null report ID when there are none. It
        /// then navigates by state: the lifecycle view for SelectiveHookCapOverride, the optional
        /// start view when a hook inspection is not mandatory, otherwise the safety check view.
        /// </summary>
        protected override async void OnSubmit(object parameter)
        {
            Validate();
            if (IsValid)
            {
                SetBusyLoading(true, "Common_Loading");
                // to be sure that all checks vs inspection forms pass
                await UpdateInspectionFormOrder();
                var lifeCycle = (await InspectionService.LoadLastInspectionRecords()).FirstOrDefault();
                await InspectionService.CreateSafetyCheckInspectionRecord(lifeCycle?.LastInspectionReportID);
                // asset spin control
                if (InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.SelectiveHookCapOverride)
                {
                    // need to proceed to Asset CrudLifeCycle
                    await DvscUiService.NavigateToAssetLifeCycleView();
                }
                else if (!InspectionService.IsInspectionForHookMandatory)
                {
                    await DvscUiService.NavigateToSafetyCheckOptionalStartView();
                }
                else
                {
                    await DvscUiService.NavigateToVehicleSafetyCheckView();
                }

                SetBusy(false);
            }
        }

        /// <summary>
        /// Returns true when the page removal has been handed to the state's revert call. False
        /// lets the caller run its default back navigation.
        /// </summary>
        internal bool OnNavigationBackPressed()
        {
            var backAction = new Action(() =>
            {
                Navigation.RemoveCurrentPage();
            });
            var handled = true;
            if (InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.HookCapCheck)
            {
                InspectionService.RevertMidTripHook(true, backAction);
            }
            else if (InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.SelectiveHookCapOverride)
            {
                InspectionService.RevertMidTripDrop(true, backAction);
            }
            else
            {
                handled = false;
            }

            return handled;
        }

        /// <summary>
        /// Deletes all asset lifecycles and empties the current groups. It is used when no template
        /// forms remain.
        /// </summary>
        private async Task CleanUpAssetLifeCycle()
        {
            await InspectionService.DeleteAllAssetLifeCycles();
            AssetGroupModels?.Clear();
        }

        /// <summary>
        /// Writes every form of the last group to the database, storing the InspectionFormIndex
        /// values set by GetAssetGroupModel and ReorderAsset.
        /// </summary>
        private async Task UpdateInspectionFormOrder()
        {
            AssetGroupModels.Last().AssetModels
            .ToList()
            .ForEach(asset => DatabaseService.Update(asset.InspectionForm));
        }

        #endregion

        #region Validation

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one message is shown: an
        /// empty list, then no truck, then more than one truck.
        /// </summary>
        public override bool Validate()
            => base.Validate(TransitionAssetModels.Count() > 0, "Asset_SelectAsset") &&
            base.Validate(HasTruckAssetSelected, "Asset_AddTruck") &&
            base.Validate(TruckCount == 1, "Asset_OneTruckOnly");

        #endregion
    }
}
