/*
 * Handles selecting, swiping and pressing action buttons on stop rows, and decides which stop rows
 * the list shows. LoadItems builds one tier model per stop of the route's serviced trip. It gives
 * the collection manager two hooks: StopListFilter keeps rows that match resequence mode or the
 * current menu filter, and ApplyPostFilterRestrictions trims en route and pending rows to the
 * configured look-ahead. A button press finds the row by tier id and makes its stop the route's
 * selected stop. It then dispatches on the action type to the stop utility, a confirmation dialog
 * or navigation. Tier ids are looked up with a stop's Id, and many status changes end by
 * refreshing the affected row through OnStopUpdateDone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.UiControls.Enums;

namespace Ralbebex.Mobile.Ui.ViewModels
{
   public partial class StopListViewModel : ListViewModelBase
   {
      public override void OnTierSelected (string tierId, bool selected)
      {
         // When Items is null or the id is not a stop row, tier stays null and only the binding
         // update at the end runs.
         Ralbebex.Mobile.Ui.Models.StopTierModel tier = this.Items?.GetById (tierId) as Ralbebex.Mobile.Ui.Models.StopTierModel;
         if (tier != null) {
            tier.IsSelected = selected;
            // In resequence mode selection is exclusive. Any other selected row is cleared and
            // notified so its view redraws, then the whole list is reset.
            if (this.IsResequenceMode) {
               if (selected) {
                  Ralbebex.Mobile.Ui.Models.SwipeTierModelBase previouslySelected = System.Linq.Enumerable.FirstOrDefault <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> ((System.Collections.Generic.IEnumerable <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase>)this.Items, (Ralbebex.Mobile.Ui.Models.SwipeTierModelBase item) => {
                     return item.IsSelected && item != tier;
                  });
                  if (previouslySelected != null) {
                     previouslySelected.IsSelected = false;
                     previouslySelected.OnPropertiesChanged ();
                  }
               }
               tier.IsSelected = selected;
               this.ResetList ();
            } else {
               // The tapped stop becomes the selected stop first. If the scan below finds no
               // selected row, for example when the only selected row was just deselected, this
               // value stays.
               this.Route.SelectedStop = tier.Stop;
               // Scans selected rows in list order. A row in an active status (InService, ARRIVE,
               // DELAYED, DelayEnded, Resumed) wins and ends the scan. Otherwise each selected row
               // overwrites the choice, so the last one wins. Example: A pending, B ARRIVE and C
               // pending, all selected, gives B. With only A and C selected, it gives C.
               foreach (Ralbebex.Mobile.Ui.Models.StopTierModel current in this.Items) {
                  bool found = false;
                  if (current.IsSelected) {
                     switch (current.Status) {
                     case RoutingStatus.InService:
                     case RoutingStatus.ARRIVE:
                     case RoutingStatus.DELAYED:
                     case RoutingStatus.DelayEnded:
                     case RoutingStatus.Resumed:
                        this.Route.SelectedStop = current.Stop;
                        found = true;
                        break;
                     default:
                        // Both branches store the current row's stop, because current.IsSelected
                        // is already true here and the first branch only applies when current is
                        // the tapped row.
                        if (selected && tier.Stop == current.Stop) {
                           this.Route.SelectedStop = tier.Stop;
                        } else if (current.IsSelected) {
                           this.Route.SelectedStop = current.Stop;
                        }
                        break;
                     }
                  }
                  if (found) {
                     break;
                  }
               }
            }
         }
         this.UpdateBindings ();
      }

      public void ButtonbarCheckedItemsAction ()
      {
         if (this.Items == null) {
            return;
         }
         foreach (Ralbebex.Mobile.Ui.Models.SwipeTierModelBase current in System.Linq.Enumerable.ToList <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (System.Linq.Enumerable.Where <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> ((System.Collections.Generic.IEnumerable <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase>)this.Items, (Ralbebex.Mobile.Ui.Models.SwipeTierModelBase o) => {
            return o.IsSelected;
         }))) {
            string tierId = current.TierId;
         }
      }

      protected void ApplyPostFilterRestrictions (Ralbebex.Mobile.Ui.Helpers.TierModelBaseCollection filteredStops)
      {
         // Runs only when a look-ahead count is configured and the list is not showing completed
         // stops.
         if (base.Config.NumberOfStopsAhead > 0 && this.CurrentStopFilter != global::MobileLink.Core.Ui.Enums.StopMenuFilter.CompletedStops) {
            // The candidates are rows that are en route or pending, in their filtered order. Only
            // these can be hidden; rows in other statuses stay untouched.
            System.Collections.Generic.List <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> all = System.Linq.Enumerable.ToList <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (System.Linq.Enumerable.Where <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> ((System.Collections.Generic.IEnumerable <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase>)filteredStops, (Ralbebex.Mobile.Ui.Models.SwipeTierModelBase stm) => {
               return stm.Status == RoutingStatus.ENROUTE || Ralbebex.Mobile.Routing.Model.Enums.RoutingStatusExtensions.IsPending (stm.Status);
            }));
            System.Collections.Generic.List <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> min = System.Linq.Enumerable.ToList <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (System.Linq.Enumerable.Take <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (all, base.Config.NumberOfStopsAhead));
            // With no candidates there is nothing to trim.
            if (!System.Linq.Enumerable.Any <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (min)) {
               return;
            }
            // If none of the first N rows can take a status change, the first row beyond N that
            // can is added, so at least one actionable stop stays visible. Example: N = 2 and all
            // = [A, B, C, D], with only D available. Then min becomes [A, B, D], and only C is
            // removed.
            if (!System.Linq.Enumerable.Any <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (min, (Ralbebex.Mobile.Ui.Models.SwipeTierModelBase stm) => {
               return this.StopUtil.IsStopAvailableToStatus ((stm as Ralbebex.Mobile.Ui.Models.StopTierModel).Stop);
            }) && System.Linq.Enumerable.Count <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (all) > System.Linq.Enumerable.Count <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (min)) {
               Ralbebex.Mobile.Ui.Models.SwipeTierModelBase nextAvailable = System.Linq.Enumerable.FirstOrDefault <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (System.Linq.Enumerable.Skip <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (all, base.Config.NumberOfStopsAhead), (Ralbebex.Mobile.Ui.Models.SwipeTierModelBase stm) => {
                  return this.StopUtil.IsStopAvailableToStatus ((stm as Ralbebex.Mobile.Ui.Models.StopTierModel).Stop);
               });
               if (nextAvailable != null) {
                  min.Add (nextAvailable);
               }
            }
            // Removes every candidate that is not in min. Rows outside the en route and pending
            // set never appear in all, so they remain.
            filteredStops.Remove (System.Linq.Enumerable.Except <Ralbebex.Mobile.Ui.Models.SwipeTierModelBase> (all, min));
         }
      }

      public override void LoadItems (Ralbebex.Mobile.Ui.Helpers.TierModelCollectionManager tmcMgr)
      {
         // Registers this view model's type name and both filter hooks on the manager before any
         // rows are added, so the added rows go through them.
         tmcMgr.OwnerInfo = base.GetType ().Name;
         tmcMgr.Filter = new Ralbebex.Mobile.Ui.Helpers.TierModelCollectionManager.TierModelBaseFilter (this.StopListFilter);
         tmcMgr.PostFilterAction = new Ralbebex.Mobile.Ui.Helpers.TierModelCollectionManager.TierModelBasePostFilterRestrictions (this.ApplyPostFilterRestrictions);
         try {
            // With no route nothing is loaded and no property notifications are raised.
            if (this.Route != null) {
               System.Collections.Generic.List <Ralbebex.Mobile.Ui.Models.StopTierModel> stmList = new System.Collections.Generic.List <Ralbebex.Mobile.Ui.Models.StopTierModel> ();
               Ralbebex.Mobile.Routing.Model.Models.Trip trip = this.Route.ServicedTrip;
               this.SetHighlight (RouteLevel.Stop);
               if (trip != null && trip.HasStops) {
                  // Stops already held by the manager, checked by stop Id, are skipped so a reload
                  // does not add duplicate rows.
                  trip.Stops.ForEach ((Ralbebex.Mobile.Routing.Model.Models.Stop stop) => {
                     if (!tmcMgr.Contains (stop.Id)) {
                        Ralbebex.Mobile.Ui.Models.StopTierModel stm = new Ralbebex.Mobile.Ui.Models.StopTierModel (stop);
                        this.SetActionButtonCollection (stm);
                        stmList.Add (stm);
                     }
                  });
                  if (System.Linq.Enumerable.Any <Ralbebex.Mobile.Ui.Models.StopTierModel> ((System.Collections.Generic.IEnumerable <Ralbebex.Mobile.Ui.Models.StopTierModel>)stmList)) {
                     // New rows are sorted with StopTierModel's own ordering before they are added
                     // together in one call.
                     stmList.Sort ();
                     tmcMgr.AddRange (stmList, false);
                  }
               }
               this.Items.ClearOneCheckedEntry ();
               // These notifications make the views re-read visibility properties that depend on
               // the freshly loaded rows.
               this.OnPropertyChanged ("IsFindButtonVisible");
               this.OnPropertyChanged ("StatusIconIsVisible");
               this.OnPropertyChanged ("SelectAllCustomerGeoStopsVisible");
            }
         } catch (System.Exception exception) {
            this.Logger.Error (exception, "Load stops error",  new object[0]);
         }
      }

      protected void SetActionButtonCollection (Ralbebex.Mobile.Ui.Models.StopTierModel stm)
      {
         // Each row gets a delegate back to BuildSwipeButtonList, so its swipe buttons come from
         // this view model.
         stm.SwipeButtonListBuilder = new Ralbebex.Mobile.UiControls.SwipeElements.SwipeListTierBase.SwipeButtonListBuilderDelegate (this.BuildSwipeButtonList);
      }

      protected bool StopListFilter (Ralbebex.Mobile.Ui.Models.SwipeTierModelBase tmb)
      {
         // Rows that are not stop rows, and filter values not handled by the switch, are excluded
         // by the final return false.
         Ralbebex.Mobile.Ui.Models.StopTierModel stopTierModel = tmb as Ralbebex.Mobile.Ui.Models.StopTierModel;
         if (stopTierModel != null) {
            Ralbebex.Mobile.Routing.Model.Models.Stop stop = stopTierModel.Stop;
            // Resequence mode overrides the menu filter entirely.
            if (this.IsResequenceMode) {
               return this.IsValidReseqStop (stop);
            }
            switch (this.CurrentStopFilter) {
            case global::MobileLink.Core.Ui.Enums.StopMenuFilter.IncompleteStops:
               return !stop.HasFinalStatus;
            case global::MobileLink.Core.Ui.Enums.StopMenuFilter.AllStops:
               return true;
            case global::MobileLink.Core.Ui.Enums.StopMenuFilter.PendingStops:
               return Ralbebex.Mobile.Routing.Model.Enums.RoutingStatusExtensions.IsPending (stop.Status);
            case global::MobileLink.Core.Ui.Enums.StopMenuFilter.CompletedStops:
               return stop.HasFinalStatus;
            case global::MobileLink.Core.Ui.Enums.StopMenuFilter.UnloadCart:
               return stop.IsUnloadCartMember;
            case global::MobileLink.Core.Ui.Enums.StopMenuFilter.PausedStops:
               // Paused stops are matched by comparing the stop's status, as an integer, with a
               // fixed numeric code.
               return 203 == (int)stop.Status;
            case global::MobileLink.Core.Ui.Enums.StopMenuFilter.Customer:
               return stop.IsCustomerStop;
            }
         }
         return false;
      }

      public void SwipeToActionItem (string tierId, Ralbebex.Mobile.UiControls.Events.ClickEventArgs.SwipeDirection direction, System.Action callback)
      {
         // Only a left swipe selects the row's stop; other directions do nothing.
         if (direction != Ralbebex.Mobile.UiControls.Events.ClickEventArgs.SwipeDirection.None && direction == Ralbebex.Mobile.UiControls.Events.ClickEventArgs.SwipeDirection.Left) {
            this.SetSelectedStopByTierId (tierId);
         }
      }

      public Ralbebex.Mobile.Ui.Models.StopTierModel SetSelectedStopByTierId (string tierId)
      {
         if (this.Items == null) {
            return null;
         }
         Ralbebex.Mobile.Ui.Models.StopTierModel stopTierModel;
         // Returns null without touching the route when the list is empty or the id is not a stop
         // row.
         if ((stopTierModel = this.Items.GetById (tierId) as Ralbebex.Mobile.Ui.Models.StopTierModel) == null) {
            return null;
         }
         // Item and job selections are cleared before the stop is set, so the route holds one
         // consistent stop-level selection.
         this.Route.SelectedItem = null;
         this.Route.SelectedJob = null;
         this.Route.SelectedStop = stopTierModel.Stop;
         return stopTierModel;
      }

      private Ralbebex.Mobile.Ui.Models.StopTierModel FindStopByStopId (string stopId)
      {
         if (this.Items == null) {
            return null;
         }
         Ralbebex.Mobile.Routing.Model.Models.Stop stop;
         // Searches the serviced trip by StopId, then selects the matching row through the stop's
         // Id. The route's selection changes as a side effect.
         if ((stop = System.Linq.Enumerable.FirstOrDefault <Ralbebex.Mobile.Routing.Model.Models.Stop> ((System.Collections.Generic.IEnumerable <Ralbebex.Mobile.Routing.Model.Models.Stop>)this.Route.ServicedTrip.Stops, (Ralbebex.Mobile.Routing.Model.Models.Stop s) => {
            return s.StopId == stopId;
         })) == null) {
            return null;
         }
         string tierId = stop.Id;
         return this.SetSelectedStopByTierId (tierId);
      }

      public override void ActionButtonClick (string tierId, int actionType)
      {
         // ProcessActionButtonClick is async void, so this returns as soon as that method reaches
         // its first incomplete await.
         this.ProcessActionButtonClick (tierId, actionType);
      }

      protected async void ProcessActionButtonClick (string tierId, int actionType)
      {
         // The stop is selected before the update check, so it stays selected even when the action
         // is refused.
         Ralbebex.Mobile.Ui.Models.StopTierModel stm = this.SetSelectedStopByTierId (tierId);
         if (stm == null) {
            return;
         }
         // While a route update runs, every action is refused with a toast and no timestamp is
         // recorded.
         if (Ralbebex.Mobile.Ui.Helpers.RouteUpdateUiManager.RouteUpdateInProgress) {
            new GARVEVEX.Foundation.Ui.Dialogs.Toast ("StopList_RouteUpdateInProgress").Show ();
            return;
         }
         this.SetLastUserActionTimeStamp ();
         switch ((ButtonActionType)actionType) {
         case ButtonActionType.STARTTRIP:
            this.StartTrip ();
            break;
         case ButtonActionType.ENROUTE:
            // Auto en route is allowed on the geosense service before the load cart check, which
            // may prompt the user.
            GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve <Ralbebex.Mobile.Routing.Interfaces.IGeosenseService> ().AllowAutoEnroutePendingStops ();
            await this.WarnIfLoadCartEnabled ((ButtonActionType)actionType, stm.Stop, async () => {
               await this.SetEnroute (stm, this.ShowLocationOnEnroute (stm.Stop));
            });
            break;
         case ButtonActionType.ARRIVE:
            await this.WarnIfLoadCartEnabled ((ButtonActionType)actionType, stm.Stop, async () => {
               await this.StopUtil.SetArrive (stm.Stop, () => this.OnStopUpdateDone (stm));
            });
            break;
         case ButtonActionType.MISS:
            // The stop is flagged as updating before the confirmation is shown.
            stm.Stop.StatusUpdateInProgress = true;
            this.ConfirmAction ("StopDetail_MissConfirm", async delegate {
               await this.StopUtil.SetMiss (stm.Stop, delegate {
                  this.Trigger (ChangeAction.MISS, null);
                  this.DoRefreshTier (stm);
               });
            }, null);
            break;
         case ButtonActionType.SKIP:
            // OnSkipStop receives this callback to set and clear the stop's busy flag itself.
            Action<bool> setBusy = delegate(bool isBusy) {
               stm.Stop.StatusUpdateInProgress = isBusy;
            };
            // A different confirmation text is used when job service time capture is configured.
            this.ConfirmAction (base.Config.JobServiceTime != Ralbebex.Mobile.Core.Enums.CaptureJobServiceTime.None ? "StopDetail_SkipConfirmationRequireBegin" : "StopDetail_SkipConfirmation", async delegate {
               await this.StopUtil.OnSkipStop (stm.Stop, new Action (this.PausedOrCompleteAction), setBusy);
            }, null);
            break;
         case ButtonActionType.PAUSE:
            this.ConfirmAction ("StopDetail_PauseConfirm", async delegate {
               await this.StopUtil.SetPause (stm.Stop, null);
               this.Trigger (ChangeAction.MODIFY, null);
               this.DoRefreshTier (stm);
            }, null);
            break;
         case ButtonActionType.RESUME:
            var geosenseService2 = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve <Ralbebex.Mobile.Routing.Interfaces.IGeosenseService> ();
            // The progress timer is paused before the resume check. The cancel delegate of the
            // confirmation restarts it.
            geosenseService2.PauseProgressTimer (true);
            if (this.OkToResume (stm.Stop)) {
               this.ConfirmAction ("StopDetail_ResumeConfirm", async delegate {
                  await this.StopUtil.EndPause (stm.Stop, null);
                  await this.DoRefreshTier (stm);
               }, delegate {
                  geosenseService2.PauseProgressTimer (false);
               });
            }
            // Returns instead of breaking, which has the same effect because nothing follows the
            // switch.
            return;
         case ButtonActionType.COMPLETE:
            // Checked geo stops, if any, route completion to the multi-stop dialog instead of the
            // single stop.
            var geoStops = this.GetMultipleGeoStopsChecked ();
            await this.OnComplete (stm, geoStops, false);
            break;
         case ButtonActionType.BEGIN:
            await this.StopUtil.SetBegin (stm.Stop, new Action (this.BeginAction));
            break;
         case ButtonActionType.DELAY:
            await this.StopUtil.SetDelay (stm.Stop, new Action (this.DelayAction));
            break;
         case ButtonActionType.COMPLETEDELAY:
            await this.StopUtil.EndDelay (stm.Stop, new Action (this.ArriveAction));
            break;
         case ButtonActionType.ACCEPT:
            this.StopUtil.SetAccept (stm.Stop, new Action (this.AcceptedAction));
            break;
         case ButtonActionType.REJECT:
            await this.StopUtil.SetReject (stm.Stop, new Action (this.RejectAction));
            break;
         case ButtonActionType.Correct:
            await this.ShowCorrectList (tierId);
            break;
         case ButtonActionType.VOID:
            // Voiding is refused in order: a synced stop when the config does not allow voiding
            // synced stops, then an arrive-reconciled stop, then a stop with any item whose
            // numeric status equals a fixed code. Only when none apply is confirmation asked.
            if (stm.Stop.Is2020ServerSynced && !base.Config.EnableVoidStopsSynched) {
               new GARVEVEX.Foundation.Ui.Dialogs.AlertDialog {
                  Message = "StopDetail_StopCannotVoidSynced"
               }.Show ();
            } else {
               if (stm.Stop.IsArriveReconciled) {
                  new GARVEVEX.Foundation.Ui.Dialogs.AlertDialog {
                     Message = "StopDetail_StopCannotVoidArriveReconciled"
                  }.Show ();
               } else {
                  List <Ralbebex.Mobile.Routing.Model.Models.Item> items = stm.Stop.Items;
                  if (items != null && items.Any ((Ralbebex.Mobile.Routing.Model.Models.Item i) => {
                     return 202 == (int)i.Status;
                  })) {
                     new GARVEVEX.Foundation.Ui.Dialogs.AlertDialog {
                        Message = "StopDetail_StopCannotVoidItemReopened"
                     }.Show ();
                  } else {
                     this.ConfirmAction ("StopDetail_VoidConfirm", delegate {
                        this.StopUtil.SetVoidForStop (stm.Stop, null);
                        this.Trigger (ChangeAction.MODIFY, null);
                        this.OnStopUpdateDone (stm);
                     }, null);
                  }
               }
            }
            break;
         case ButtonActionType.RECEIPT:
            // The callback passed to the receipt view refreshes bindings and the row once it runs.
            await base.Navigation.PushAsync (Ralbebex.Mobile.Ui.Views.ReceiptWebView.CreateReceiptView (base.Container, stm.Stop, Ralbebex.Mobile.Core.Messages.ReceiptFormatType.Stop, async delegate {
               this.Trigger (ChangeAction.MODIFY, null);
               await this.DoRefreshTier (stm);
            }, true, false));
            break;
         case ButtonActionType.REVISIT:
            this.RevisitStop ();
            break;
         case ButtonActionType.ADD_ITEM:
            this.StopUtil.AddItemsToStop (stm.Stop);
            break;
         case ButtonActionType.ADD_TO_UNLOAD_CART:
            // Cart actions add the stop to the resolved cart group, then refresh the row's
            // cart-related properties.
            GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve <Ralbebex.Mobile.Ui.Services.UnloadCartUtil> ().AddStopToGroup (stm.Stop);
            this.RefreshStopCartProps (stm);
            break;
         case ButtonActionType.ADD_TO_LOAD_CART:
            GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve <Ralbebex.Mobile.Ui.Helpers.LoadCartUtil> ().AddStopToGroup (stm.Stop);
            this.RefreshStopCartProps (stm);
            break;
         case ButtonActionType.REVIEW_FORMS:
            await this.ReviewForms (stm);
            break;
         case ButtonActionType.RESUME_DRAFT:
            this.ResumeDraft (stm);
            break;
         case ButtonActionType.DISCARD_DRAFT:
            await this.DiscardDraft (stm);
            break;
         default:
            break;
         }
      }

      System.Threading.Tasks.Task DiscardDraft (Ralbebex.Mobile.Ui.Models.StopTierModel stm)
      {
         // Yes deletes the stop-level draft form instances and refreshes the row; No does nothing.
         // The returned task comes from the dialog's ShowAsyncOnUI.
         return new GARVEVEX.Foundation.Ui.Dialogs.YesNoDialog {
            Title = "DiscardDraftDialog_Title",
            Message = "DiscardDraftDialog_Message",
            OnYes = delegate {
               Ralbebex.Mobile.Persistence.FieldData.Utils.FDFormInstanceUtil.DeleteDraftInstances (stm.Stop, Ralbebex.Mobile.FieldData.Entities.FDFormInstanceType.Stop);
               this.OnStopUpdateDone (stm);
            }
         }.ShowAsyncOnUI ();
      }

      void ResumeDraft (Ralbebex.Mobile.Ui.Models.StopTierModel stm)
      {
         // The last status is replayed only when stop drafts exist and a last status was recorded.
         if (Ralbebex.Mobile.Persistence.FieldData.Utils.FDFormInstanceUtil.HasDrafts (stm.Stop, Ralbebex.Mobile.FieldData.Entities.FDFormInstanceType.Stop) && stm.Stop.LastStatusChange != RoutingStatus.UNKNOWN) {
            this.SetStopStatus (stm.TierId, stm.Stop.LastStatusChange);
         }
      }

      /// <summary>
      /// Maps InService and OnSite to numeric action codes that ProcessActionButtonClick casts to
      /// ButtonActionType; every other status does nothing. The value passed in is a tier id
      /// despite the parameter name.
      /// </summary>
      void SetStopStatus(string stopId, Ralbebex.Mobile.Routing.Model.Enums.RoutingStatus status)
      {
         if (status != RoutingStatus.InService) {
            if (status == RoutingStatus.OnSite) {
               this.ProcessActionButtonClick (stopId, 5);
               return;
            }
         } else {
            this.ProcessActionButtonClick (stopId, 6);
         }
      }

      System.Threading.Tasks.Task ReviewForms (Ralbebex.Mobile.Ui.Models.StopTierModel stModel)
      {
         return new Ralbebex.Mobile.Ui.Dialogs.ReviewFormsDialog (stModel, Ralbebex.Mobile.FieldData.Entities.FDFormInstanceType.Stop, false).ShowAsyncOnUI ();
      }

      private async System.Threading.Tasks.Task WarnIfLoadCartEnabled(Ralbebex.Mobile.UiControls.Enums.ButtonActionType action, Ralbebex.Mobile.Routing.Model.Models.Stop stop, Func<System.Threading.Tasks.Task> onDone)
      {
         var lcUtil = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve <Ralbebex.Mobile.Ui.Helpers.LoadCartUtil> ();
         // Runs onDone directly unless all of these hold: 2020 mode, a load cart group exists, the
         // stop is a depot, and the action is ENROUTE, or ARRIVE without en route status capture.
         // In that case the user is asked first.
         if ((!base.Config.Is2020Mode || !lcUtil.IsGroupCreated) || !stop.IsDepot || (action != ButtonActionType.ENROUTE && (action != ButtonActionType.ARRIVE || base.Config.CaptureEnrouteStatus))) {
            await onDone ();
         } else {
            new GARVEVEX.Foundation.Ui.Dialogs.YesNoDialog {
               Message = "LoadCart_DismissGroupPrompt",
               OnYes = async delegate {
                  // On Yes the group is dismissed, the cart visibility and items are refreshed,
                  // and then the status action runs. No OnNo handler is set, so declining skips
                  // the action.
                  lcUtil.DismissGroup ();
                  this.OnPropertyChanged ("LoadCartVisible");
                  this.ResetItems ();
                  await onDone ();
               }
            }.Show ();
         }
      }

      private bool ShowLocationOnEnroute (Ralbebex.Mobile.Routing.Model.Models.Stop stop)
      {
         // Location is hidden only for the start depot when StartTripOperation equals "2"; every
         // other stop shows it.
         if (stop.IsStartDepot && base.Config.StartTripOperation == "2") {
            return false;
         }
         return true;
      }

      private async System.Threading.Tasks.Task OnComplete (Ralbebex.Mobile.Ui.Models.StopTierModel stm, List<Ralbebex.Mobile.Ui.Models.StopTierModel> geoStops, bool isAutoComplete)
      {
         // Any checked geo stops send completion to the multi-stop dialog, and the tapped row
         // itself is not completed here.
         if (geoStops != null && System.Linq.Enumerable.Any<Ralbebex.Mobile.Ui.Models.StopTierModel> (geoStops)) {
            DisplayMultipleStopCompletionDialog (geoStops, isAutoComplete);
         } else {
            // StopUtil's check can veto completing the stop before any mode-specific path runs.
            if (!Ralbebex.Mobile.Ui.Helpers.StopUtil.CanCompleteUnfinishedStop (stm.Stop, base.Config)) {
               return;
            }
            if (!base.Config.Is2020Mode) {
               await this.CompleteStop (stm, isAutoComplete);
            } else {
               if (stm.Stop.IsCustomerStop) {
                  await this.T2020ItemsComplete (stm.Stop);
               } else {
                  // A start depot with no valid confirm-load time and ConfirmLoad enabled opens
                  // the confirm load page instead of completing. The push is queued on the main
                  // thread without awaiting, so this method returns first.
                  if (stm.Stop.StopType == Ralbebex.Mobile.Routing.Model.Enums.StopTypes.STARTDEPOT && !GARVEVEX.Foundation.Core.Utils.DateTimeExtension.IsValidDateTime (this.Route.ConfirmLoadTime) && Ralbebex.Mobile.Core.Enums.Extensions.IsEnabled (base.Config.ConfirmLoad)) {
                     Xamarin.Forms.Device.BeginInvokeOnMainThread (async delegate {
                        await base.Navigation.PushAsync <Ralbebex.Mobile.Ui.Views.ConfirmLoadPage> ();
                     });
                  } else {
                     await this.CompleteStop (stm, isAutoComplete);
                  }
               }
            }
         }
      }

      #region Status change follow-ups

      /// <summary>
      /// Kinds of change the list is told about after a status action.
      /// </summary>
      enum ChangeAction { MISS, MODIFY }

      /// <summary>
      /// En route to the stop; with showLocation the stop's location instructions are shown
      /// first, when it has any.
      /// </summary>
      private async Task SetEnroute (Ralbebex.Mobile.Ui.Models.StopTierModel stm, bool showLocation = false)
      {
         // When the dialog is shown, the en route status is set from its callback, and the return
         // prevents a second status change.
         if (showLocation && this.IsLocationInstructionExpressionTrue (stm.Stop)) {
            this.DisplayLocationInstructionDialog (stm.Stop, async () => await this.StopUtil.SetEnroute (stm.Stop, () => this.OnStopUpdateDone (stm)));
            return;
         }
         await this.StopUtil.SetEnroute (stm.Stop, () => this.OnStopUpdateDone (stm));
      }

      /// <summary>
      /// The list's counts and bars follow the route after a status change.
      /// </summary>
      private void Trigger (ChangeAction action, object data)
      {
         // Every change kind ends in the same binding refresh.
         this.UpdateBindings ();
      }

      private Task DoRefreshTier (Ralbebex.Mobile.Ui.Models.StopTierModel stm)
      {
         // The work is synchronous; a completed task is returned so callers can await this like
         // the other refresh paths.
         this.OnStopUpdateDone (stm);
         return Task.CompletedTask;
      }

      // After the status change the selected stop's row is refreshed.
      private void PausedOrCompleteAction () => this.RefreshSelectedStop ();
      private void BeginAction () => this.RefreshSelectedStop ();
      private void DelayAction () => this.RefreshSelectedStop ();
      private void ArriveAction () => this.RefreshSelectedStop ();
      private void AcceptedAction () => this.RefreshSelectedStop ();
      private void RejectAction () => this.RefreshSelectedStop ();

      private void RefreshSelectedStop ()
      {
         // The row is found by the selected stop's Id. If nothing is selected or the stop has no
         // row in the list, nothing is refreshed.
         if (this.Route.SelectedStop != null && this.Items?.GetById (this.Route.SelectedStop.Id) is Ralbebex.Mobile.Ui.Models.StopTierModel stm) {
            this.OnStopUpdateDone (stm);
         }
      }

      #endregion
   }
}
