/*
 * Builds the action buttons offered for one item or for a selection of items. The class derives
 * from List<ButtonActionType> and fills itself in its constructor. For a single item it checks, in
 * order: whether the trip has started, form drafts and finished forms in delivery mode, restore,
 * reopen, and then actions that depend on the mode. For several items it builds a fresh instance
 * per item, intersects their lists, and for more than one item removes actions that cannot be
 * applied to a batch. The private constructor stores the container, configuration and flags before
 * either UpdateStatuses overload runs, because the add helpers read them.
 */
using System.Collections.Generic;
using System.Linq;
using Unity;
using Ralbebex.Mobile.UiControls.Enums;

#region Ralbebex
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.FieldData.Entities;
using Unity.Resolution;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Core.Util;
#endregion

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class AvailableStatusesForItem : List<ButtonActionType>
    {
        /// <summary>
        /// Carries the Unity dependency attribute, but the constructor also assigns it directly.
        /// The multi-item path uses it to resolve IRoute.
        /// </summary>
        [Dependency]
        private IUnityContainer Container { get; set; }

        private IConfiguration Config { get; set; }

        private bool SwipeUndoEnabled { get; set; }

        private readonly bool IsLoadCart;

        public AvailableStatusesForItem(IUnityContainer container, Item item, IConfiguration config, bool swipeUndoEnabled, bool isLoadCart)
            : this(container, config, swipeUndoEnabled, isLoadCart)
        {
            UpdateStatuses(item);
        }

        public AvailableStatusesForItem(IUnityContainer container, List<Item> items, IConfiguration config, bool swipeUndoEnabled, bool isLoadCart)
            : this(container, config, swipeUndoEnabled, isLoadCart)
        {
            UpdateStatuses(items);
        }

        /// <summary>
        /// Shared initialiser that runs before the public constructors' bodies, so Config and
        /// IsLoadCart are set before any helper reads them.
        /// </summary>
        private AvailableStatusesForItem(IUnityContainer container, IConfiguration config, bool swipeUndoEnabled, bool isLoadCart)
        {
            Container = container;
            Config = config;
            SwipeUndoEnabled = swipeUndoEnabled;
            IsLoadCart = isLoadCart;
        }

        private void UpdateStatuses(Item item)
        {
            Clear();
            // A null item leaves the list empty.
            if (item == null)
            {
                return;
            }
            // Requires a non-null parent stop, trip and route. When the trip has not started, the
            // message is the only entry, so no action buttons are offered.
            if (!item.ParentStop.ParentTrip.ParentRoute.IsTripStarted)
            {
                Add(ButtonActionType.TRIP_NOT_STARTED_MESSAGE);
                return;
            }


            var reviewFormAdded = false;

            // In delivery mode, finished driver forms add REVIEW_FORMS, and the flag later
            // suppresses the navigation fallbacks. If drafts exist, the method ends here, skipping
            // restore, reopen and all status actions.
            if (Config.IsDeliveryMode)
            {
                reviewFormAdded = AddReviewForms(item);

                if (AddResumeAndDiscardDraft(item))
                {
                    return;
                }
            }

            AddRestore(item, IsLoadCart);

            // A reopenable item gets REOPEN and nothing further, apart from any RESTORE or
            // REVIEW_FORMS already added.
            if (!AddReopen(item))
            {
                // Load-cart mode offers status actions even when item.CanStatus is false.
                if (item.CanStatus || IsLoadCart)
                {
                    if (Config.Is2020Mode)
                    {
                        // A completed item in this mode gets at most ADJUST, then returns,
                        // skipping break pallet, partial credit, close and complete.
                        if (item.Status == RoutingStatus.COMPLETE)
                        {
                            AddAdjust(item);
                            return;
                        }

                        AddBreakPallet(item);
                        AddPartialCredit(item);

                        // Items at CompleteFinaldepot still get break pallet and partial credit,
                        // but not adjust or close.
                        if (item.Status != RoutingStatus.CompleteFinaldepot)
                        {
                            AddAdjust(item);
                            AddClose();
                        }
                    }
                    else
                    {
                        AddException(item);
                    }

                    // Reached in both modes except after the COMPLETE early return; AddComplete
                    // applies its own checks.
                    AddComplete(item);
                }
                else if (item.IsAdded && item.ParentJob.IsEmpty)
                {
                    // AddRemove repeats the IsAdded check and adds configuration and stop
                    // conditions, so this branch may add nothing.
                    AddRemove(item);
                }
                else if (!reviewFormAdded && !Contains(ButtonActionType.RESTORE))
                {
                    // This fallback applies only when no status, remove, review or restore action
                    // applied. Outside 2020 mode, a completed item offers ItemArrived; otherwise,
                    // pending dependency pickups offer JobArrived.
                    if (!Config.Is2020Mode && item.ParentJob != null)
                    {
                        if (item.Status == RoutingStatus.COMPLETE)
                        {
                            Add(ButtonActionType.ItemArrived);
                        }
                        else if (!item.ParentJob.AreDependencyPickupsCompleted)
                        {
                            Add(ButtonActionType.JobArrived);
                        }
                    }

                    // ServicingJobs is offered whenever the parent stop is not in ARRIVE status.
                    if (item.ParentStop.Status != RoutingStatus.ARRIVE)
                    {
                        Add(ButtonActionType.ServicingJobs);
                    }
                }
            }
        }

        /// <summary>
        /// Requires a non-null list. An empty list leaves statuses null, which yields an empty
        /// result.
        /// </summary>
        private void UpdateStatuses(List<Item> items)
        {
            Clear();

            IEnumerable<ButtonActionType> statuses = null;
            // Intersect keeps only actions that every item allows, for example {RESTORE, COMPLETE}
            // and {COMPLETE, ADJUST} give {COMPLETE}. It is deferred and drops duplicates, so the
            // chain is evaluated when AddRange enumerates it.
            items.ForEach((i) =>
            {
                if (statuses == null)
                {
                    statuses = new AvailableStatusesForItem(Container, i, Config, SwipeUndoEnabled, IsLoadCart);
                }
                else
                {
                    statuses = statuses.Intersect(new AvailableStatusesForItem(Container, i, Config, SwipeUndoEnabled, IsLoadCart));
                }
            });


            // A single item keeps its own actions unchanged; the batch filter applies only to two
            // or more items.
            if (items.Count > 1)
            {
                var filtered = new List<ButtonActionType>
                {
                    ButtonActionType.REVIEW_FORMS
                };

                if (Config.Is2020Mode)
                {
                    filtered.AddRange(new List<ButtonActionType>
                    {
                        ButtonActionType.REMOVE,
                        ButtonActionType.PARTIAL_CREDIT,
                        ButtonActionType.ADJUST,
                        ButtonActionType.BREAK_PALLET

                    });

                    // Requires the resolved route to have a selected stop. When that stop has any
                    // reconcile type, COMPLETE is withheld from the batch.
                    if (Container.Resolve<IRoute>().SelectedStop.ReconcileType != ReconcileType.None)
                    {
                        filtered.Add(ButtonActionType.COMPLETE);
                    }

                    // CLOSE is removed only when some item has no purpose and close-by-purpose is
                    // Step1 or Step2.
                    if (items.Any(i => i.PurposeId == null))
                    {
                        if (Config.CloseByPurpose == CloseByPurpose.Step1 || Config.CloseByPurpose == CloseByPurpose.Step2)
                        {
                            filtered.Add(ButtonActionType.CLOSE);
                        }
                    }
                }

                statuses = statuses.Except(filtered);
            }
            
            // statuses is still null when the list was empty.
            AddRange(statuses ?? Enumerable.Empty<ButtonActionType>());
        }

        private void AddMiss()
        {
            Add(ButtonActionType.MISS);
        }

        /// <summary>
        /// Load-cart mode never shows CLOSE.
        /// </summary>
        private void AddClose()
        {
            if (!IsLoadCart)
            {
                Add(ButtonActionType.CLOSE);
            }
        }

        private void AddRemove(Item item)
        {
            if (Config.Is2020Mode && item.ParentStop.IsCustomerStop && Config.EnableAddItem && item.IsAdded)
            {
                Add(ButtonActionType.REMOVE);
            }
        }

        /// <summary>
        /// Returns true only when REOPEN was added. That needs a completed item, a parent stop that
        /// is complete or has a missed status, and CanBeReopened() returning true. A null parent
        /// stop gives false.
        /// </summary>
        private bool AddReopen(Item item)
        {
            if (item.Status == RoutingStatus.COMPLETE || item.Status == RoutingStatus.CompleteFinaldepot)
            {
                if (item.ParentStop != null)
                {
                    if (item.ParentStop.Status == RoutingStatus.COMPLETE || item.ParentStop.HasMissedStatus)
                    {
                        if (item.CanBeReopened())
                        {
                            Add(ButtonActionType.REOPEN);

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The result tells UpdateStatuses that form review was offered, which suppresses its
        /// navigation fallbacks.
        /// </summary>
        private bool AddReviewForms(Item item)
        {
            if (FDFormInstanceUtil.HasFinishedForms(item, FDFormInstanceType.DRIVER))
            {
                Add(ButtonActionType.REVIEW_FORMS);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// True means drafts exist, and the caller stops evaluating further actions.
        /// </summary>
        private bool AddResumeAndDiscardDraft(Item item)
        {
            if (FDFormInstanceUtil.HasDrafts(item, FDFormInstanceType.DRIVER))
            {
                Add(ButtonActionType.RESUME_DRAFT);
                Add(ButtonActionType.DISCARD_DRAFT);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Pallet surrogates, empty items and load-cart mode never get ADJUST. With RemainingPcs 3
        /// it is shown. With 0, it needs an overfulfil purpose on a non-reconcile item, or
        /// adjust-after-service with ActualPcs above 0 or an overfulfil purpose.
        /// </summary>
        private void AddAdjust(Item item)
        {
            if (!(item is PalletSurrogate) && !item.IsEmpty && !IsLoadCart)
            {
                var show = item.RemainingPcs > 0;
                if (!show)
                {
                    if (PurposeMap.GetById(item.PurposeId).OverfulfillEnabled && !item.IsReconcileItem)
                    {
                        show = true;
                    }
                    else if (Config.EnableAdjustAfterService)
                    {
                        if (item.ActualPcs > 0 || PurposeMap.GetById(item.PurposeId).OverfulfillEnabled)
                        {
                            show = true;
                        }
                    }
                }

                // In 2020 mode with a job, any one of these vetoes ADJUST: a completed item at a
                // completed stop, a job reconciling at End, an ad hoc depot reconciling at Start,
                // or the final depot.
                if (show && Config.Is2020Mode && item.ParentJob != null)
                {
                    if (item.Status == RoutingStatus.COMPLETE && item.ParentStop.Status == RoutingStatus.COMPLETE)
                    {
                        show = false;
                    }

                    if (item.ParentJob.ReconcileType == ReconcileType.End)
                    {
                        show = false;
                    }
                    else if (item.ParentStop.IsAdHocDepot && item.ParentJob.ReconcileType == ReconcileType.Start)
                    {
                        show = false;
                    }
                    else if (item.ParentStop.IsFinalDepot)
                    {
                        show = false;
                    }
                }

                if (show)
                {
                    Add(ButtonActionType.ADJUST);
                }
            }
        }

        /// <summary>
        /// All four conditions must hold; load-cart mode never gets PARTIAL_CREDIT.
        /// </summary>
        private void AddPartialCredit(Item item)
        {
            if (Config.PaymentPartialCreditEnabled
                && item.AllowsPartialCredit
                && !item.IsEmpty
                && !IsLoadCart)
            {
                Add(ButtonActionType.PARTIAL_CREDIT);
            }
        }

        /// <summary>
        /// Only pallet surrogates qualify, since the as cast gives null for other items. The pallet
        /// must also be unbroken and the item not empty.
        /// </summary>
        private void AddBreakPallet(Item item)
        {
            var pallet = item as PalletSurrogate;

            if (pallet != null && !pallet.Pallet.IsBroken && !item.IsEmpty)
            {
                Add(ButtonActionType.BREAK_PALLET);
            }
        }

        /// <summary>
        /// Both utility checks must pass, and the item must not already have a final status.
        /// </summary>
        private void AddComplete(Item item)
        {
            if (ItemStatusUtil.ItemCompleteEnabled(item, Config) && ItemStatusUtil.ItemManualCompleteEnabled(item)
                 && !item.HasFinalStatus)
            {
                Add(ButtonActionType.COMPLETE);
            }
        }

        private void AddException(Item item)
        {
            // Offered only outside load-cart mode, when exceptions are shown at job level or both
            // levels, and only for items without a final status.
            if (!Config.Is2020Mode && !IsLoadCart && (Config.ShowException == ShowExceptionMenu.JobLevel || Config.ShowException == ShowExceptionMenu.BothLevels))
            {
                if (!item.HasFinalStatus)
                {
                    Add(ButtonActionType.EXCEPTION);
                }
            }
        }

        /// <summary>
        /// CanBeRestored receives the load-cart flag and decides whether RESTORE appears.
        /// </summary>
        private void AddRestore(Item item, bool isLoadCart)
        {
            if (item.CanBeRestored(isLoadCart))
            {
                Add(ButtonActionType.RESTORE);
            }
        }
    }
}
