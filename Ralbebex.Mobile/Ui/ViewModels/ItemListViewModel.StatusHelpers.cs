/*
 * Completes items from the list and reacts when a scan matches an item that has already been
 * handled. StoreItemsStatus takes the items in order, makes each one the route's selected item,
 * and asks ItemStatusUtil to mark it COMPLETE. It then awaits a TaskCompletionSource that the
 * success or failure callback resolves, so items are completed one at a time.
 * ShowMatchingItemLogMessage plays the bad beep and then, based on the stop type and Config flags,
 * offers to add a piece, to adjust or restore, or to restore items, or it shows a warning.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
   public partial class ItemListViewModel : ItemListBaseViewModel, IDelayedItemOpProcessor
   {
      #region Helpers

      private async Task StoreItemsStatus(IEnumerable<ItemTierModel> itemsToComplete)
      {
         // Update the status of each item depending on its properties
         foreach (var itm in itemsToComplete)
         {
            // The selected item is set first because the parent job and stop lookups below, and
            // ItemStatusUtil, are reached through Route.
            Route.SelectedItem = itm.Item;
            var job = Route.SelectedItem.ParentJob;
            // An empty item with a parent job goes to AddItem and the method returns, so any later
            // items in the sequence are not completed.
            if (job != null && itm.Item.IsEmpty)
            {
               AddItem(job);
               return;
            }

            // Resolves true on success and false on failure; awaiting it at the end of the loop
            // keeps each item finished before the next one starts.
            var tcs = new TaskCompletionSource<bool?>();

            void OnStatusSet()
            {
               itm.OnPropertiesChanged();
               OnPropertyChanged("RightInfo");
               tcs.TrySetResult(true);
            }

            void OnStatusFailed()
            {
               // Rolls back the scanned flags on failure; for a pallet, each child is also
               // unscanned and loses its ServicedOnPallet mark.
               itm.Item.IsScanned = false;
               var failedPallet = itm.Item as PalletSurrogate;
               if (failedPallet != null)
               {
                  foreach (var child in failedPallet.Items)
                  {
                     child.IsScanned = false;
                     if (child.PalletInfo != null)
                        child.PalletInfo.ServicedOnPallet = false;
                  }
               }
               tcs.TrySetResult(false);
            }

            if (Route.SelectedItem.ParentStop.IsReconcileStop)
            {
               var completeOption = ItemStatusUtil.CompleteOption.ALLITEMS;
               // LASTITEM is used only for a scanned, non-pallet item while the selected stop is
               // not a reconcile stop; every other case completes ALLITEMS.
               if (!Route.SelectedStop.IsReconcileStop && itm.Item.IsScanned &&
                  !(itm.Item is PalletSurrogate))
                  completeOption = ItemStatusUtil.CompleteOption.LASTITEM;

               await ItemStatusUtil.SetItemStatus(itm.Item, RoutingStatus.COMPLETE, completeOption,
                  OnStatusSet,
                  OnStatusFailed);
            }
            else
            {
               var pal = itm.Item as PalletSurrogate;
               if (pal != null)
               {
                  // Each pallet child copies the pallet's scanned flag, is marked as serviced on
                  // the pallet, and is completed through Routing before the pallet's own status is
                  // set.
                  foreach (var item in pal.Items)
                  {
                     item.IsScanned = itm.Item.IsScanned;
                     if (item.PalletInfo != null)
                        item.PalletInfo.ServicedOnPallet = true;

                     Routing.SetCompleteForItem(item);
                  }
               }

               await ItemStatusUtil.SetItemStatus(itm.Item, RoutingStatus.COMPLETE, ItemStatusUtil.CompleteOption.ALLITEMS,
                  OnStatusSet,
                  OnStatusFailed);
            }

            await tcs.Task;
         }
      }
      #endregion

      #region Private or Protected Methods

      private async Task ShowMatchingItemLogMessage(Item item, string scanValue, bool manualEntry)
      {
         // Beeps on every path, before any dialog or alert.
         BadBeep();

         if (Route.SelectedStop.IsReconcileStop)
         {
            // Adding a piece is offered only when the stop allows it and quantities are not fixed
            // at one.
            if (AllowReconcileAddItem(item.ParentStop) && !Config.ItemQuantityAlwaysOne)
            {
               #region Reconcile Add Item Popup

               var dialog = new YesNoDialog
               {
                  Message = "ItemList_ItemAlreadyReconciledAddItem",
                  MessageData = new object[] { scanValue, item.ActualPcs.ToString() },
                  OnOk = () =>
                  {
                     // Confirming adds one piece (for example, 3 becomes 4), saves the item
                     // through the database service and rebuilds the list.
                     item.ActualPcs++;
                     OnPropertyChanged("ActualPcs");
                     Container.Resolve<IDatabaseService>().Update(item);
                     ResetItems();
                  }
               };
               dialog.Show();

               #endregion

               // Logged as soon as the dialog is shown, whether or not the user confirms.
               Logger.Information("Item already reconciled, scan value: {scanValue}, Item quantity adjusted by 1", scanValue);
            }
            else if (Config.EnableScanWarnings || manualEntry)
            {
               Alert("ItemList_ItemAlreadyReconciled", null, null, null, true, false, scanValue);
               Logger.Information("Item already reconciled, scan value: {scanValue}", scanValue);
            }
         }
         else if(Config.Is2020Mode && AllowItemToBeAdjusted(item))
         {
            if (!Config.EnableItemRestore)
               PromptAdjustOnly(item, false);
            else
               AdjustorRestoreItemPopup(item, scanValue);
         }
         else if (Config.EnableItemRestore)
         {
            // Searches UnfilteredItems, so matches hidden by the current filter are counted too.
            var items = (from ItemTierModel itm in UnfilteredItems
                         where itm.Match(scanValue)
                         select itm.Item).ToList();

            // If more that one item matched the corresponding barcode, open Restore items popup to give an option to select the multiple items 
            if (items.Count() > 1)
               RestoreItems(items, true, scanValue);
            else 
               await RestoreItem(item.Id, scanValue);  // otherwise open Restore Item popup
         }
         else
         {
            // Alerts appear only when scan warnings are enabled or the value was typed, but the
            // log entry below is always written.
            if (Config.EnableScanWarnings || manualEntry)
            {
               if (item is PalletSurrogate)
               {
                  // Pallets get their own message, showing the pallet's ItemKey.
                  Alert("Restore_PalletRestoreDisabled", null, null, null, true, true, item.ItemKey);
               }
               else
               {
                  Alert("Restore_ItemRestoreDisabled", null, null, null, true, false, null);

               }
            }
            Logger.Information("Cannot restore item, item restore is disabled, scan value: {scanValue}", scanValue);
         }        
      }

      #endregion
   }
}
