/*
 * Turns item-list actions and barcode scans into status changes on route items, using the list's
 * Items and UnfilteredItems collections, Route.SelectedStop and Route.SelectedItem, and many
 * Config flags. ProcessActionButtonClick resolves the target items and dispatches on the button
 * type. Completion runs through CompleteOrShowBarcodeMessage, then either the typed-code
 * confirmation or OnCompleteItem, then the pallet popup or ServiceItems, which calls CompleteItems
 * inside BeginJobIfRequired. OnItemScanned picks a CompleteOption and single-scan flag from mode,
 * purpose and reconcile settings before handing off to ProcessScannedItem. Most paths end by
 * resetting and refreshing the list so the changed statuses show.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.FieldData;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Ui.Controls.Pickers;
using Ralbebex.Mobile.UiControls.Enums;
using GARVEVEX.Foundation.Geolocation;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using static Ralbebex.Mobile.Ui.Helpers.ItemStatusUtil;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
    {
        /// <summary>
        /// Resolves which items an action applies to and routes to the matching handler. With
        /// serviceAllChecked every checked entry is used; otherwise only the tier with tierId is
        /// used. actionType is an int carrying a ButtonActionType value. Handlers that act on one
        /// item use itModel; handlers that act on a set use itemsToService or its filtered form.
        /// </summary>
        protected void ProcessActionButtonClick(string tierId, int actionType, bool serviceAllChecked = false)
        {
            ItemTierModel itModel = null;
            List<ItemTierModel> itemsToService = null;

            // With no list loaded no tier can be resolved, so every action is ignored.
            if (Items == null)
            {
                return;
            }

            // Service-all mode needs at least one checked entry. If none are checked the click
            // does nothing.
            if (serviceAllChecked)
            {
                if (Items.CheckedEntries.Count == 0)
                    return;

                itemsToService = Items.CheckedEntries.Cast<ItemTierModel>().ToList();
                // The tapped tier is still looked up because the single-item actions below, such
                // as ADJUST or REMOVE, act on it rather than on the checked set.
                itModel = Items.GetById(tierId) as ItemTierModel;                
            }
            else
            {
                itModel = Items.GetById(tierId) as ItemTierModel;
                if (itModel == null)
                    return;

                // A lone item is wrapped in a list so the shared handlers can treat both modes the
                // same way.
                itemsToService = new List<ItemTierModel> {itModel};
            }

            // The items of the set that the action applies to.
            List<Item> GetClosingAction(ButtonActionType action) =>
                itemsToService.Select(i => i.Item).Where(i => GetAvailableStatusesForItem(i).Contains(action)).ToList();

            switch ((ButtonActionType)actionType)
            {
                case ButtonActionType.COMPLETE:
                    // The progress text is shown only when several items are processed. A single
                    // completion shows the busy state with no message.
                    SetBusy(true, serviceAllChecked ? Localization.GetString("Common_ProcessingItems", logMissing: false) : null);
                    // The busy indicator is set at once and ends with the completion, which is
                    // posted to the main thread because it can open dialogs.
                    Device.BeginInvokeOnMainThread(() => CompleteOrShowBarcodeMessage(itemsToService, () => SetBusy(false)));
                    break;
                case ButtonActionType.View:
                    // Unless config allows skipping forms, a multi-item view stops here when any
                    // target item has View forms.
                    if (!Config.BypassFormsWhenStatusingMultipleItems && ItemStatusUtil.CheckedItemsContainsFD(itemsToService,
                        i => FDUtil.ItemFDExist(i, "View")))
                        break;

                    // The work runs off the UI thread. Only the first target item's job is passed
                    // to BeginJobIfRequired, so a check spanning jobs starts just that one.
                    Task.Run(async () => await BeginJobIfRequired(itemsToService.First().Item.ParentJob, async () =>
                    {
                        var opts = new List<Option>();
                        List<FieldDataForm> forms = new List<FieldDataForm>();

                        foreach (var item in itemsToService)
                        {
                            // Labels each option with its stop and job. For example, sequence 3,
                            // job "J1" and stop name "Main" give "3/J1 @ Main". With no stop name
                            // the label is "3/J1".
                            string parentNo = item.Item.ParentStop?.Sequence + "/" + item.Item.ParentJob.JobName + (!string.IsNullOrEmpty(item.Item.ParentStop?.StopName) ? " @ " + item.Item.ParentStop?.StopName : string.Empty);
                            // opts and forms both collect the forms of every item, in the same
                            // order.
                            opts.AddRange((await FDUtil.FDFormsForItemAsync(item.Item, FormActions.View)).Select(x => new Option(x.Name, 0, false, parentNo, itemsToService.Count > 1)));
                            forms.AddRange((await FDUtil.FDFormsForItemAsync(item.Item, FormActions.View)));
                        }
                        if (forms.Count == 0)
                        {
                            Alert("NoFormsAssociated");
                        }
                        else
                        {
                            // Removes duplicate options by their ordinal string, scanning from the
                            // end so the earliest copy survives. For example, [A, B, A] becomes
                            // [A, B], and [A, A, A] becomes [A]. Matching entries are removed from
                            // forms at the same index so the two lists stay aligned.
                            for (int i = opts.Count - 1; i >= 0; i--)
                            {
                                for (int k = 0; k < opts.Count; k++)
                                {
                                    var x = opts[i].ToString();
                                    var y = opts[k].ToString();
                                    if (k != i && string.Compare(x, y, StringComparison.Ordinal) == 0)
                                    {
                                        opts.RemoveAt(i);
                                        forms.RemoveAt(i);
                                        break;
                                    }
                                }
                            }

                            var picker = new OptionPickerDialog(opts)
                            {
                                Title = "FieldData_Forms",
                                OnSelection = new Action<List<Option>>((options) =>
                                {
                                    if (options?.Count > 0)
                                    {
                                        // The first selected option's OptionIndex is used as a
                                        // position in forms, which relies on the alignment kept
                                        // above.
                                        var form = forms[options[0].OptionIndex];
                                        // The chosen form is opened for every target item that has
                                        // a View form of that name, not only for the item the
                                        // option came from.
                                        foreach (var item in itemsToService.Where(i => FDUtil.ItemHasFDForm(i.Item, FormActions.View, form.Name)))
                                        {
                                            FDUtil.ShowItemFD(item.Item, FormActions.View, null, singleFormWithName: form.Name);
                                        }
                                    }
                                })
                            };

                            await picker.ShowAsyncOnUI();
                        }

                    },null));
                    break;
                case ButtonActionType.CLOSE:
                    // Closing several items bypasses completion forms, so the close is refused
                    // when any target item has On_Complete or On_ManualComplete forms and config
                    // does not allow skipping them.
                    if (!Config.BypassFormsWhenStatusingMultipleItems && ItemStatusUtil.CheckedItemsContainsFD(
                        itemsToService, i => FDUtil.ItemFDExist(i, "On_Complete")
                                             || FDUtil.ItemFDExist(i, "On_ManualComplete"))
                        )
                        break;

                    // GetClosingAction drops items whose available statuses lack this action. For
                    // example, already-closed items in a mixed check are skipped rather than
                    // closed twice.
                    CloseItems(GetClosingAction((ButtonActionType)actionType));                    
                    break;
                case ButtonActionType.FrmldDepart:
                    CloseItems(GetClosingAction((ButtonActionType)actionType));
                    break;

                case ButtonActionType.REOPEN:
                    // Only items that currently allow REOPEN are passed on for confirmation.
                    VerifyReopenItems(GetClosingAction((ButtonActionType)actionType));
                    break;

                case ButtonActionType.T2020LoadOrUnloadPallet:
                    // Both pallet modes open the split item page for the tapped tier once its job
                    // has been started if needed.
                    BeginJobIfRequired(itModel.Item.ParentJob, ()=> GoToAddItemPalletCountPage(ItemTierModel.T2020ViewMode.PICKUP, itModel), null);
                    break;
                case ButtonActionType.T2020UnloadAllPallet:
                    BeginJobIfRequired(itModel.Item.ParentJob, () => GoToAddItemPalletCountPage(ItemTierModel.T2020ViewMode.FORCE_DELIVERY, itModel), null);
                    break;
                case ButtonActionType.BREAK_PALLET:

                    // Unlike the status actions, breaking gets the whole target list without
                    // filtering by available status.
                    BreakPallets(itemsToService);
                    break;

                case ButtonActionType.RESTORE:
                    RestoreItems(GetClosingAction((ButtonActionType)actionType));
                    break;
                case ButtonActionType.ADJUST:
                    AdjustItem(itModel);
                    break;
                case ButtonActionType.PARTIAL_CREDIT:
                    PartialCreditItem(itModel);
                    break;
                case ButtonActionType.REMOVE:
                    RemoveItem(itModel.Item);
                    break;
                case ButtonActionType.RunOut:
                    // RunOut is applied to the last item of the target set. In single-item mode
                    // that is the tapped item.
                    BeginJobIfRequired(itModel.Item.ParentJob, () => ItemStatusUtil.SetItemStatus(itemsToService.Last().Item, RoutingStatus.RunOut), null);
                    break;
                case ButtonActionType.REVIEW_FORMS:
                    ReviewForms(itModel);
                    break;
                case ButtonActionType.RESUME_DRAFT:
                    ResumeDraft(itModel);
                    break;
                case ButtonActionType.DISCARD_DRAFT:
                    DiscardDraft(itModel);
                    break;
            }
        }

        /// <summary>
        /// Reapplies the last recorded status to an item that has a draft control form. It does
        /// nothing when no draft instance exists.
        /// </summary>
        private void ResumeDraft(ItemTierModel itModel)
        {
            var draftforms = FDFormInstanceUtil.GetFormInstances(itModel.Item, FDFormInstanceType.Control, FormState.FormDraft);
            if (draftforms?.FirstOrDefault() != null)
            {
                // An Incomplete last status is not replayed. Only completed-style changes are
                // restored from the draft.
                if (itModel.Item.LastStatusChange != RoutingStatus.Incomplete)
                {
                    var item = itModel.Item;
                    // The scanned flag is restored first, so the replayed status records the same
                    // scanned or manual mode as the original change. The saved
                    // LastCompleteOperation is cast back to a CompleteOption.
                    item.IsScanned = item.LastStatusIsScanned;
                    Task.Run((async () =>
                    await ItemStatusUtil.SetItemStatus(item, item.LastStatusChange, (ItemStatusUtil.CompleteOption)item.LastCompleteOperation, () =>
                    {
                        ResetItems();
                    }, null)));
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before deleting the item's draft control form instances. Only the
        /// Yes choice deletes them and resets the list.
        /// </summary>
        private void DiscardDraft(ItemTierModel itModel)
        {
            new YesNoDialog
            {
                Title = "DiscardDraftDialog_Title",
                Message = "DiscardDraftDialog_Message",
                OnYes = () =>
                {
                    FDFormInstanceUtil.DeleteDraftInstances(itModel.Item, FDFormInstanceType.Control);
                    ResetList();
                }
            }.ShowAsyncOnUI();
        }

        /// <summary>
        /// The count of a pallet to load or unload is taken on the split item page; unloading the
        /// whole pallet leaves no count to choose.
        /// </summary>
        private void GoToAddItemPalletCountPage(ItemTierModel.T2020ViewMode mode, ItemTierModel itModel)
        {
            // The page receives true only for PICKUP. FORCE_DELIVERY passes false.
            Navigation.LaunchPageOnMainThread(SplitItemPage.Resolve(Container, itModel.Item, mode == ItemTierModel.T2020ViewMode.PICKUP, this));
        }

        private void ReviewForms(ItemTierModel itModel)
        {
            new ReviewFormsDialog(itModel, FDFormInstanceType.Control).ShowAsyncOnUI();
        }

        /// <summary>
        /// Entry point of the complete flow. It widens the target set for reconciliation, then
        /// chooses a typed-code confirmation, an error message, or normal completion.
        /// </summary>
        private async Task CompleteOrShowBarcodeMessage(List<ItemTierModel> checkedItems, Action callback, Action cancel = null)
        {
            if (Config.Is2020Mode  && Route.SelectedStop.ReconcileType != ReconcileType.NONE)
            {
                var checkedItmsList = checkedItems.Select(itm => itm.Item).ToList();
                // At a reconciling stop in 2020 mode, every item grouped with a checked item is
                // added to checkedItems, skipping ones already present. This mutates the caller's
                // list, so later steps see the enlarged set.
                MultiItemReconcileMap.Lookup(checkedItmsList).ForEach(item =>
                {
                    var model = Items.GetById(item.Id) as ItemTierModel;
                    if(!checkedItems.Contains(model))
                        checkedItems.Add(model);
                });
            }

            // A required scan can be bypassed by typing a code for a single item only. Several
            // items needing a scan produce an error instead.
            if (ItemScanRequired(checkedItems))
            {
                if (checkedItems.Count == 1)
                {
                    ShowEnterBarcodeMessage(checkedItems, callback);
                }
                else
                {
                    ShowCantServiceMultipleItemsMsg();
                }
            }
            else
            {
               await OnCompleteItem(checkedItems, callback, cancel);
            }
        }

        /// <summary>
        /// Returns false for an empty list. In 2020 mode, a scan is required only when the first
        /// item's stop requires scans and at least one item's purpose requires scanned items.
        /// Otherwise both the ScanEnabled and ScanRequired config flags must be set.
        /// </summary>
        private bool ItemScanRequired(List<ItemTierModel> checkedItems)
        {
            bool required = false;
            if (checkedItems.Any())
            {
                if (Config.Is2020Mode)
                {
                    // Only the first item's stop is checked, so every item in the list is assumed
                    // to share that stop's setting.
                    if (checkedItems.FirstOrDefault().Item.ParentStop.ScanRequired)
                    {
                        required = checkedItems.Any(itm => PurposeMap.GetById(itm.Item.PurposeId).ScanItemsRequired);
                    }
                }
                else
                {
                    required = Config.ScanEnabled && Config.ScanRequired;
                }
            }
            return required;
        }


        /// <summary>
        /// Replaces a required scan with a typed confirmation. The user must re-enter a freshly
        /// generated string shown in the message before the items are completed.
        /// </summary>
        private void ShowEnterBarcodeMessage(List<ItemTierModel> checkedItems, Action callback)
        {
            var generator = new RandomStringGenerator(Localization);
            string verifyStr = generator.Generate();
            string message = Localization.Format("ItemList_ForceScanMessage", verifyStr);

            // log usage to Mobile Center Analytics service
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.ForceScanNeeded);
            var dialog = new InputDialog
            {
                Title = "Common_Confirm",
                Options = { new InputDialog.Option(message, 0) },
                OnOk = new Action<List<string>>(async (texts) =>
                {
                    string enteredText = texts[0];
                    // The comparison is exact and case-sensitive. Any difference shows an error
                    // and resets the list without completing anything.
                    if (enteredText == verifyStr)
                    {
                        await CompleteItems(checkedItems);
                        callback?.Invoke();
                        Items.ClearCheckedItems();
                        ResetItems();
                    }
                    else
                    {
                        Alert("ItemList_ForceScanError");
                        ResetList();
                    }
                    ItemPropertiesChanged();
                }),
            };
            // Cancelling only resets the list. The callback is not invoked on this path.
            dialog.OnCancel = ResetList;

            dialog.Show();
        }

        protected void ShowCantServiceMultipleItemsMsg()
        {
            Alert("ItemList_ForceScanMultipleItemsError", null, null, ResetList);
        }

        /// <summary>
        /// Completes the given items, unless a single empty item starts an add-item flow or a
        /// pallet choice dialog takes over. The list is reset and the callback runs in every case.
        /// </summary>
        protected async Task OnCompleteItem(List<ItemTierModel> checkedItems, Action callback, Action cancel = null)
        {
            // A single empty placeholder is not completed. Instead the add-item flow opens for its
            // job, provided the job has purposes that can be added.
            if (checkedItems.Count == 1 && checkedItems[0].Item.IsEmpty)
            {
                Item item = checkedItems.First().Item;
                var addAvailablePurposes = Container.BuildUp(new T2020EmptyJobUtil()).GetAddAvailablePurposesForJob(item.ParentJob);
                if (addAvailablePurposes.Any())
                {
                    AddItem(checkedItems[0].Item.ParentJob, "", true);
                }
                else
                {
                    Alert("AddItem_NoPurposes");
                }
            }
            else if (!BreakOrServicePallet(checkedItems))
            {
                // Reached only when no pallet choice dialog was shown. That dialog is shown only
                // for exactly one breakable pallet surrogate.
                await ServiceItems(checkedItems, cancel);
            }

            // When a pallet dialog was shown, this reset and the callback run right away, without
            // waiting for the user's choice.
            ResetList();

            callback?.Invoke();
            ItemPropertiesChanged();
        }

        /// <summary>
        /// Completes several items in one pass after checking that none needs forms or is empty. A
        /// refusal shows a toast on the main thread and returns without changes.
        /// </summary>
        protected async Task ServiceItems(List<ItemTierModel> checkedItems, Action cancel = null)
        {
            // In 2020 mode a multi-item complete is blocked by mobile Service forms. The
            // completion-form check in the else branch is then never evaluated, even when bypass
            // is off.
            if (Config.Is2020Mode && checkedItems.Count > 1)
            {
                if (await Task.Run(() => checkedItems.Any(itm => FDUtil.ItemFDMFExist(itm.Item, "Service"))))
                {
                    Device.BeginInvokeOnMainThread(() => new GARVEVEX.Foundation.Ui.Dialogs.Toast("Common_CheckedItemsContainsFD").Show());
                    return;
                }
            }
            else if(!Config.BypassFormsWhenStatusingMultipleItems && checkedItems.Count > 1 )
            {
                if (await Task.Run(() => checkedItems.Any(itm => FDUtil.ItemFDExist(itm.Item, "On_Complete") ||  FDUtil.ItemFDExist(itm.Item, "On_ManualComplete"))))
                {
                    Device.BeginInvokeOnMainThread(() => new GARVEVEX.Foundation.Ui.Dialogs.Toast("Common_CheckedItemsContainsFD").Show());
                    return;
                }
            }

            // Empty placeholders cannot be completed in bulk, so one empty item blocks the whole
            // set.
            if (checkedItems.Any(i => i.Item.IsEmpty))
            {
                Device.BeginInvokeOnMainThread(() => new GARVEVEX.Foundation.Ui.Dialogs.Toast("Common_CheckItemsContainsEmpty").Show());
                return;
            }

            //wait until complete to prevent two sig dialogs from opening when choose service all option.
            TaskCompletionSource<object> tcs = new TaskCompletionSource<object>();

            //On context switch, isBusy was getting set before
            //the last items status operation completed occassionaly.
            await BeginJobIfRequired(checkedItems.First().Item.ParentJob, async () =>
            {
                // Only the first item's job is passed to BeginJobIfRequired. All items are then
                // completed in that action.
                await CompleteItems(checkedItems);

                ItemPropertiesChanged();
                ResetItems();
                ResetList();

                // Releases the await below, so ServiceItems returns only after the completion and
                // list resets inside the action have run.
                tcs.TrySetResult(null);
            }, cancel);

            await tcs.Task;
        }

        /// <summary>
        /// Reports whether any item has forms for frmAction. mobileForms switches the check from
        /// ItemFDExist to ItemFDMFExist.
        /// </summary>
        private bool GetItemMFFDExist(List<ItemTierModel> checkedItems, string frmAction, bool mobileForms = false)
        {
            if (mobileForms)
                return ItemStatusUtil.CheckedItemsContainsFD(checkedItems, i => FDUtil.ItemFDMFExist(i, frmAction));

            return ItemStatusUtil.CheckedItemsContainsFD(checkedItems, i => FDUtil.ItemFDExist(i, frmAction));
        }

        /// <summary>
        /// Single-item form of the check above, with the same switch between the two form lookups.
        /// </summary>
        private bool GetItemMFFDExist(ItemTierModel itm, string frmAction, bool mobileForms = false)
        {
            if (mobileForms)
                return FDUtil.ItemFDMFExist(itm.Item, frmAction);

            return FDUtil.ItemFDExist(itm.Item, frmAction);
        }

        /// <summary>
        /// The pallet choice applies only to a one-item list. Any other count returns false so the
        /// caller services the items normally.
        /// </summary>
        protected bool BreakOrServicePallet(List<ItemTierModel> checkedItems)
        {
            var result = false;
            if (checkedItems.Count == 1)
            {
                result = BreakOrServicePallet(checkedItems[0]);
            }
            return result;
        }

        /// <summary>
        /// Builds the service-or-break dialog for a breakable pallet surrogate, or returns null for
        /// any other item.
        /// </summary>
        private OptionDialog BreakOrServicePalletPopup(ItemTierModel itModel, bool isScanned = false)
        {
            if (!isScanned)
            {
                // When the call does not come from a scan, any stored scan value is cleared. This
                // applies even to items that get no dialog.
                itModel.Item.ActualScannedValue = null;
            }

            var palletSurrogate = itModel.Item as PalletSurrogate;
            // Only pallets marked PALLET_MAY_BE_BROKEN offer the choice. Other surrogates and
            // ordinary items return null.
            if (palletSurrogate != null && palletSurrogate.Pallet.BreakType == PalletBreakType.PALLET_MAY_BE_BROKEN)
            {
                var dialog = new OptionDialog
                {
                    Button1Text = "ItemList_ServicePalletButton",
                    Button2Text = "ItemList_BreakPalletButton",
                    OnButton1 = async () =>
                    {
                        await CompletePallet(itModel, isScanned);
                    },
                    OnButton2 = () =>
                    {
                        BreakPallet(palletSurrogate, false);
                    }
                };
                // Cancelling changes nothing but refreshes the tier. The refresh happens when the
                // list page is showing.
                dialog.OnCancel = () =>
                {
                    OnItemUpdateDone(itModel, false);
                };
                dialog.FormatMessage("ItemList_BreakOrServicePallet", palletSurrogate.Pallet.PalletKey);
                return dialog;
            }

            return null;
        }

        /// <summary>
        /// Sets IsScanned before completing, so the completion records whether the pallet was
        /// scanned or serviced by hand.
        /// </summary>
        private async Task CompletePallet(ItemTierModel itModel, bool isScanned = false)
        {
            itModel.Item.IsScanned = isScanned;
            await CompleteItems(new List<ItemTierModel> { itModel });
            ResetItems();
        }

        /// <summary>
        /// Returns true when a dialog was shown. Show is not awaited, so the choice is handled
        /// later by the dialog's buttons.
        /// </summary>
        protected bool BreakOrServicePallet(ItemTierModel itModel)
        {
            var result = false;

            var dialog = BreakOrServicePalletPopup(itModel);
            if (dialog != null)
            {
                dialog.Show();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Refreshes the list after an item changes. The full refresh runs on the main thread only
        /// when forced or when the item list page is showing; otherwise only the property
        /// notification is raised.
        /// </summary>
        protected void OnItemUpdateDone(ItemTierModel itm, bool alwaysUpdatePage)
        {
            if (alwaysUpdatePage || Navigation.IsCurrentPage<ItemListPage>())
            {
                Device.BeginInvokeOnMainThread(() =>
                    {
                        // The filter is reapplied first so a changed status can move the item in
                        // or out of view before the tier is rechecked and the list refreshed.
                        TierModelCollectionManager.ReapplyFilter();
                        if (itm != null)
                        {
                            CheckFilter(itm.TierId);
                            itm.OnPropertiesChanged();                            
                            ResetItems();
                        }

                        ItemPropertiesChanged();
                        RefreshList();
                        ResetList();
                    }
                );
            }
            else
            {
                ItemPropertiesChanged();
            }
        }

        public async Task OnItemScanned(string tierId, string scanValue, bool manualEntry = false, bool waitTillComplete = false)
        {
            // Looks up the tier in the unfiltered collection, so an item hidden by the current
            // filter can still be scanned. The raw scan value is stored on the item before
            // processing.
            var item = UnfilteredItems.GetById(tierId) as ItemTierModel;
            item.Item.ActualScannedValue = scanValue;
            await OnItemScanned(item, scanValue, manualEntry, waitTillComplete);
        }

        /// <summary>
        /// Decides how a scan completes an item and passes the choice to ProcessScannedItem. A null
        /// tier is ignored.
        /// </summary>
        public async Task OnItemScanned(ItemTierModel itemTM, string scanValue, bool manualEntry = false, bool waitTillComplete = false)
        {
            if (itemTM == null)
                return;

            Item item = itemTM.Item;
            // The item becomes the route's selected item even when servicing is not allowed and
            // the method returns next.
            Route.SelectedItem = item;

            if (!AllowServiceItems)
                return;

            // A scan of an already finished item goes to ProcessFinishedItem and never changes its
            // status here.
            if (item.HasFinishedStatus)
            {
                await ProcessFinishedItem(item, scanValue, manualEntry);
                return;
            }

            CompleteOption option = CompleteOption.ALLITEMS;
            bool isSingleScan = false;

            // Outside 2020 mode every scan is a single scan with ALLITEMS. The branches below
            // apply only in 2020 mode.
            if (Config.Is2020Mode)
            {
                var theSurrogate = item as PalletSurrogate;
                if (theSurrogate != null)
                {
                    // A breakable pallet gives the bad beep because the user still has to choose
                    // service or break. Any other pallet gives the good beep.
                    if (theSurrogate.Pallet.BreakType == PalletBreakType.PALLET_MAY_BE_BROKEN)
                    {
                        BadBeep();
                    }
                    else
                    {
                        PlatformSpecificService.GoodBeep();
                    }
                    
                    // isScanned is true, so the stored scan value is kept. A non-breakable pallet
                    // gets no dialog and is completed directly as scanned.
                    var dialog = BreakOrServicePalletPopup(itemTM,true);

                    if (dialog != null)
                    {
                        await dialog.ShowAsync();
                    }
                    else
                    {
                        await CompletePallet(itemTM, true);
                    }

                    return;
                }

                bool _;
                // Only values that parse as GS1 are stored on the item, in their serializable
                // form. The out flag is discarded.
                if (GS1BarcodeParser.ParseBarcode(scanValue, out _) != null)
                {
                    item.AddGS1Barcode(GS1BarcodeParser.MakeGS1BarcodeSerializable(scanValue));
                }

                var purpose = PurposeMap.GetById(item.PurposeId);
                // Without a known purpose the scan is dropped, with no status change and no
                // feedback.
                if (purpose == null)
                {
                    return;
                }

                // Either purpose flag lets one scan complete the item without asking for a unit
                // count.
                bool enableUnitsDialogForSingleScan = purpose.ReceiveMultiQtyOnceEnabled || purpose.ScanCompletesItemEnabled;

                //If reconcile is enabled, don't display unit dialog for reconciled bulk item on single scan
                if (Route.SelectedStop.ReconcileType != ReconcileType.NONE)
                {
                    var itemsToReconcile = new List<Item>();
                    // With multi-quantity receiving, the whole reconcile group of the scanned item
                    // is completed. With no group, or without that flag, only the scanned item is
                    // completed.
                    if (purpose.ReceiveMultiQtyOnceEnabled)
                    {
                        HashSet<Item> group = MultiItemReconcileMap.Lookup(item);
                        if (group != null)
                        {
                            itemsToReconcile = group.ToList();
                        }
                        else
                        {
                            itemsToReconcile.Add(item);
                        }
                    }
                    else
                    {
                        itemsToReconcile.Add(item);
                    }

                    // List.ForEach does not await the async lambda, so these status changes run
                    // without being awaited. Execution reaches ProcessScannedItem with
                    // isSingleScan false and ALLITEMS.
                    itemsToReconcile.ForEach(async i =>
                    {
                        Route.SelectedItem = i;

                        // The single-piece test reads the scanned item's RemainingPcs for every
                        // group member. Route.SelectedItem ends as the last member processed.
                        if (enableUnitsDialogForSingleScan || item.RemainingPcs == 1)
                            await ItemStatusUtil.SetItemStatus(i, RoutingStatus.COMPLETE, CompleteOption.ALLITEMS, null, null);
                    });
                }
                else if (purpose.ScanCompletesItemEnabled)
                {
                    // When a scan completes the item, one scan finishes it with ALLITEMS.
                    isSingleScan = true;
                }
                else if (!item.IsScanned)
                {
                    isSingleScan = true;
                    // The first scan of an unscanned item completes only one piece when more
                    // remain. For example, 5 remaining pieces give FIRSTITEM, while 1 remaining
                    // piece keeps ALLITEMS.
                    if (item.RemainingPcs > 1)
                    {
                        option = CompleteOption.FIRSTITEM;
                    }
                }
                else if (item.RemainingPcs == 1)
                {
                    // A scanned item with one piece left is finished with LASTITEM. A scanned item
                    // with several pieces left keeps ALLITEMS with isSingleScan false.
                    option = CompleteOption.LASTITEM;
                    isSingleScan = true;
                }
            }
            else
            {
                isSingleScan = true;
            }

            // waitTillComplete and manualEntry are passed through unchanged from the caller.
            await ProcessScannedItem(itemTM, RoutingStatus.COMPLETE, option, isSingleScan, manualEntry,waitTillComplete);
        }

        /// <summary>
        /// Tells whether items may be added while reconciling at this stop. Start and final depots
        /// use their own config flags.
        /// </summary>
        protected bool AllowReconcileAddItem(Stop stop)
        {
            switch (stop.StopType)
            {
                case StopTypes.STARTDEPOT:
                    return Config.EnableStartDepotReconciliationAddItem;
                case StopTypes.FINALDEPOT:
                    return Config.EnableFinalDepotReconciliationAddItem;
                case StopTypes.ADHOCDEPOT:
                    // An ad hoc depot uses the arrival or departure flag that matches its
                    // reconcile type. With any other reconcile type it falls through to false.
                    if (stop.ReconcileType == ReconcileType.ARRIVAL)
                        return Config.AdHocDepotArriveAddItemsEnabled;
                    if (stop.ReconcileType == ReconcileType.DEPARTURE)
                        return Config.AdHocDepotDepartAddItemsEnabled;
                    break;
            }
            // Stop types not listed above never allow adding items during reconciliation.
            return false;
        }

        /// <summary>
        /// Asks whether to adjust the item, wording the prompt for a pallet item when onPallet is
        /// set. Confirming wraps the item in a new T2020ItemTierModel and passes it to AdjustItem.
        /// </summary>
        private void PromptAdjustOnly(Item item, bool onPallet=  false)
        {
            var yesNo = new YesNoDialog();
            yesNo.Message = onPallet ? "PalletItem_AdjustItem" : "ItemList_AdjustItem";
            yesNo.MessageData = item.ItemKey;
            yesNo.OnOk = () => AdjustItem(new T2020ItemTierModel(item));
            yesNo.Show();
        }

    }
}
