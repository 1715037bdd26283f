/*
 * Builds the list of button actions offered for one stop by filling itself, as a
 * List<ButtonActionType>, when it is constructed. UpdateStatuses clears the list and then runs a
 * fixed chain of gates: trip not started, delivery drafts, cart groups, pre-trip, voiding and
 * status-change permission. The first gate that applies adds its buttons and returns, so the later
 * gates never run. The Add* helpers read the configuration flags together with the stop and its
 * trip, and several of them add an explanatory message entry instead of an action. StopsInProgress
 * is cached for one update and reset at the start of each update.
 */
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.Helpers
{
    /// <summary>
    /// Entries keep the order in which the gates add them, and a single pass can mix action buttons
    /// with message entries such as CannotChangeStatus or CannotVoidStopMessage.
    /// </summary>
    public class AvailableStatusesForStop : List<ButtonActionType>
    {
        protected Stop Stop { get; set; }

        public IConfiguration Config { get; set; }

        /// <summary>
        /// This may be null because the constructor defaults it. Only CanShowReceipt reads it, and
        /// there a null value means no receipt outside 2020 mode.
        /// </summary>
        public StopUtil stopUtil;

        /// <summary>
        /// This is computed lazily over every stop of the parent trip, including this stop. The
        /// result is held in _stopsInProgress until UpdateStatuses resets it to null.
        /// </summary>
        protected bool StopsInProgress
        {
            get
            {
                if (!_stopsInProgress.HasValue)
                {
                    _stopsInProgress = Stop.ParentTrip.Stops.Any(s => s.InProgress);
                }
                return _stopsInProgress.Value;
            }
        }

        protected bool? _stopsInProgress;

        /// <summary>
        /// Config must be assigned before UpdateStatuses runs, because nearly every gate reads it.
        /// A null stop leaves the list empty.
        /// </summary>
        public AvailableStatusesForStop(Stop stop, IConfiguration config, StopUtil stopUtil = null)
        {
            Config = config;
            this.stopUtil = stopUtil;

            UpdateStatuses(stop);
        }

        /// <summary>
        /// Adds the cart option.
        /// </summary>
        /// <returns><c>true</c>, if cart option was added, <c>false</c> otherwise.</returns>
        private bool AddCartOption()
        {
            // The || short-circuits, so the unload group is checked first and the load group only
            // when no unload button was added. At most one cart button results.
            return AddOption(Resolver.Resolve<UnloadCartUtil>()) || AddOption(Resolver.Resolve<LoadCartUtil>());

            bool AddOption(ICartUtil util)
            {
                // The conditional binds as (!EnableGeoStops || Count == 1) ? ... : false. With geo
                // stops enabled, a stop with, say, 2 geo stops is rejected without asking the
                // util.
                bool isSuitableForCartGroup = !Config.EnableGeoStops || Stop.GeoStops.Count == 1 ? util.IsGroupCreated && util.IsSuitableForCartGroup(Stop) : false;
                if (isSuitableForCartGroup)
                    this.Add(util is UnloadCartUtil ? ButtonActionType.UnloadCart : ButtonActionType.LoadCart);
                return isSuitableForCartGroup;
            }
        }

        /// <summary>
        /// Adds the review forms option.
        /// </summary>
        /// <returns><c>true</c> if form option was added, <c>false</c> otherwise.</returns>
        /// <param name="stop">Stop.</param>
        private bool AddReviewForms(Stop stop)
        {
            // The result is passed on to AllowStopStatusChanges, where an added review button
            // suppresses the CannotChangeStatus message for a finalized stop.
            if (stop.HasFinishedForms(FDFormInstanceType.Delivery))
            {
                this.Add(ButtonActionType.REVIEW_FORMS);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the delivery option.
        /// </summary>
        /// <returns><c>true</c> if delivery option was added, <c>false</c> otherwise.</returns>
        /// <param name="stop">Stop.</param>
        private bool AddResumeAndDiscardDraft(Stop stop)
        {
            // Both buttons are added together. A true result ends UpdateStatuses, so no other
            // option is offered while a delivery draft exists.
            if (stop.HasDrafts(FDFormInstanceType.Delivery))
            {
                this.Add(ButtonActionType.ResumeDelivery);
                this.Add(ButtonActionType.DiscardDeliveries);
                return true;
            }
            return false;
        }
        private void UpdateStatuses(Stop stop)
        {
            // Clearing first lets the list be rebuilt from scratch, and Stop must be set before
            // any helper reads it.
            Clear();
            this.Stop = stop;

            if(this.Stop == null)
            {
                return;
            }

            // The cached in-progress flag may belong to a previous stop, so it is dropped before
            // any gate can read it.
            this._stopsInProgress = null;

            // Before the trip starts, only the start-trip button or the not-started message is
            // offered.
            if(this.Stop.ParentTrip.ParentRoute.IsTripStarted == false)
            {
                AddStartTrip();
                return;
            }

            // This records whether a review-forms button was added. It stays false outside
            // delivery mode.
            bool completeSubstitue = false;
            if (this.Config.IsDeliveryMode)
            {
                completeSubstitue = this.AddReviewForms(this.Stop);

                // A review-forms button added just before remains in the list alongside the draft
                // buttons.
                if(this.AddResumeAndDiscardDraft(this.Stop))
                {
                    return;
                }
            }

            // A cart button replaces every status option, although an earlier review-forms button
            // stays.
            if (AddCartOption())
            {
                return;
            }

            // A pre-trip stop can only lead to adding a stop or rejecting, never to status
            // transitions.
            if(Stop.Status == RoutingStatus.PreTrip)
            {
                AddNewStopOptions();
                return;
            }

            // CanVoidAStop can add CANNOTVOIDSTOPMESSAGE while returning false. In that case
            // execution continues into the status-change gate with the message already in the
            // list.
            if (CanVoidAStop())
            {
                AddVoid();
                if (CanShowReceipt())
                    Add(ButtonActionType.RECEIPT);

                return;
            }

            // Even when this returns false it may already have added revisit, receipt or message
            // entries.
            if (AllowStopStatusChanges(completeSubstitue))
            {
                if (Stop.IsBreak)
                {
                    // While an unload cart group exists, a break stop gets no buttons at all.
                    if(Resolver.Resolve<UnloadCartUtil>().IsGroupCreated == false)
                    {
                        AddBreakStatuses();
                    }
                    return;
                }
                else if(!Config.Is2020Mode && Stop.Status == RoutingStatus.ARRIVE && !Stop.IsDepot && Stop.HasJobs 
                    && Stop.Jobs.All(j => j.HasFinalStatus || j.Status == RoutingStatus.SKIP))
                {
                    // Outside 2020 mode, an arrived non-depot stop whose jobs are all final or
                    // skipped gets the finishing choices in place of the normal transitions.
                    AddAllJobsFinishedStatuses();
                    return;
                }

                // ADD_ITEM, when allowed, is placed before the transition buttons.
                AddAddItem();
                AddStopTransitionStatuses();
            }
        }
        
        private void AddAddItem()
        {
            if(this.CanAddItem())
            {
                this.Add(ButtonActionType.ADD_ITEM);
            }
        }

        private bool CanAddItem()
        {
            // All five conditions must hold. The stop must be in 2020 mode with add-item enabled,
            // must not be arrived, must be a customer stop, and must have at least one empty job.
            if(this.Config.Is2020Mode && Config.EnableAddItem
                && Stop.Status != RoutingStatus.ARRIVE && Stop.IsCustomerStop
                && Stop.HasJobs && Stop.Jobs.Any(j => j.IsEmpty))
            {
                return true;
            }

            return false;
        }

        private bool CanShowReceipt()
        {
            // Receipts apply only to finalized stops. In 2020 mode a selected receipt decides;
            // otherwise stopUtil must report receipts as both defined and enabled.
            if(Stop.HasFinalStatus)
            {
                if(Config.Is2020Mode)
                {
                    return Stop.SelectedReceipt != null;
                }
                else if (stopUtil != null)
                {
                    return stopUtil.ReceiptsDefinedForStop(Stop) && stopUtil.ReceiptsEnabledForStop(Stop);
                }
            }
            return false;
        }

        private bool CanVoidAStop()
        {
            // All three flags must hold before the final-depot check is even reached; otherwise
            // nothing is added and the result is false.
            if (Config.Is2020Mode && Config.EnableVoidStops && Stop.CanVoidStatus)
            {
                // Voiding is possible only while the final depot, if any, is still pending;
                // otherwise the reason is shown as CannotVoidStops.
                if (Stop.ParentTrip.FinalDepot == null || Stop.ParentTrip.FinalDepot.Status.IsPending())
                {
                    return true;
                }

                // The message is added while false is returned, so UpdateStatuses continues and
                // may add more entries after it.
                Add(ButtonActionType.CANNOTVOIDSTOPMESSAGE);
            }

            return false;
        }

        /// <summary>
        /// Allows the stop status changes.
        /// </summary>
        /// <returns><c>true</c>, if stop status changes is allowed, <c>false</c> otherwise.</returns>
        private bool AllowStopStatusChanges(bool hasReviewForms)
        {
            // A finalized stop always returns false here. Revisit is preferred over receipt, and
            // the CannotChangeStatus message appears only when neither applies and no review-forms
            // button was added.
            if (Stop.HasFinalStatus)
            {
                if(CanRevisit())
                {
                    AddRevisit();
                }
                else if (CanShowReceipt())
                {
                    Add(ButtonActionType.RECEIPT);
                }
                else
                {
                    if(!hasReviewForms)
                    {
                        Add(ButtonActionType.CannotChangeStatus);
                    }
                }
                return false;
            }

            // No stop but the start depot can be added or acted on until the start depot is done
            // (completed or departed); a missing start depot does not block it.
            if (Stop.StopType != StopTypes.STARTDEPOT)
            {
                // The start depot is read from the route's serviced trip, not from the stop's own
                // parent trip.
                Stop startDepot = Stop.ParentTrip.ParentRoute.ServicedTrip.StartDepot;
                if (startDepot != null && !startDepot.HasFinalStatus)
                {
                    Add(ButtonActionType.CannotAddStop);
                    return false;
                }
            }

            return true;
        }

        private void AddBreakStatuses()
        {
            // Statuses without a case, and DEPART, OnBreak and MISSED, add nothing. A pending or
            // new break can start only while no stop of the trip is in progress.
            switch (Stop.Status)
            {
                case RoutingStatus.PENDING:
                case RoutingStatus.NEW:
                    if(StopsInProgress == false)
                    {
                        Add(ButtonActionType.StartBreak);
                        AddMiss();
                    }
                    break;
                case RoutingStatus.ARRIVE:
                case RoutingStatus.BEGIN:
                    // Passing true skips AllowCompleteStop, so an arrived or begun break can
                    // always be completed.
                    AddComplete(true);
                    break;
                case RoutingStatus.ENROUTE:
                    AddArrive();
                    AddMiss();
                    AddSkip();
                    break;
                case RoutingStatus.SKIP:
                    AddEnroute();
                    AddMiss();
                    break;
                case RoutingStatus.DEPART:
                case RoutingStatus.OnBreak:
                case RoutingStatus.MISSED:
                    break;
            }
        }

        /// <summary>
        /// After all jobs of a stop finished, operator can complete, skip or miss the stop
        /// </summary>
        private void AddAllJobsFinishedStatuses()
        {
            // The checks run in order. For example, jobs [SKIP, DEPART] match none of the All
            // checks, and the Any(DEPART) test then adds COMPLETE. AddSkip and AddMiss still apply
            // their own gates, so they may add nothing.
            if (Stop.Jobs.All(j => j.Status == RoutingStatus.SKIP))
            {
                AddSkip();
            }
            else if (Stop.Jobs.All(j => j.Status == RoutingStatus.MISSED))
            {
                AddMiss();
            }
            else if (Stop.Jobs.All(j => j.Status == RoutingStatus.DepartedFromTravel))
            {
                Add(ButtonActionType.COMPLETE);
            }
            else
            {
                if (Stop.Jobs.Any(j => j.Status == RoutingStatus.DEPART) ||
                    Stop.Jobs.All(j => !j.Status.IsPending()))
                {
                    Add(ButtonActionType.COMPLETE);
                }
            }
            AddContinue();
        }

        private void AddNewStopOptions()
        {
            // Once an ad hoc depot of the trip is arrived, a pre-trip stop gets no buttons.
            if(!AdHocDepotIsArrived)
            {
                Add(ButtonActionType.AddStop);
                if (Config.RejectOrder)
                {
                    Add(ButtonActionType.REJECT);
                }
            }
        }

        /// <summary>
        /// Returns true when adhoc depot is arrived, in this case no more stops can be added
        /// </summary>
        private bool AdHocDepotIsArrived
        {
            get
            {
                // A missing parent trip counts as no arrived ad hoc depot.
                var service = Stop.ParentTrip?.Stops;
                if (service == null) return false;
                return service.Any(s => s.IsAdHocDepot && s.Status == RoutingStatus.ARRIVE);
            }
        }

        /// <summary>
        /// Gets the first geo stop sequence.
        /// </summary>
        /// <returns>The first geo stop sequence.</returns>
        /// <param name="stop">Stop.</param>
        private int GetFirstGeoStopSequence(Stop stop)
        {
            // By default this is the stop's own sequence. With more than one geo stop, it is the
            // lowest sequence among the unfinished geo stops, and at least one must be unfinished
            // because Min on an empty sequence throws.
            int stopSequence = stop.Sequence;
            if (Config.EnableGeoStops && stop.GeoStops != null && stop.GeoStops.Count > 1)
            {
                stopSequence = stop.GeoStops.Where(s => !s.HasFinalStatus).Min(geoStop => geoStop.Sequence);
            }
            return stopSequence;
        }

        /// <summary>
        /// Checks if stop can be arrived or enroute
        /// </summary>
        /// <returns><c>true</c>, if enroute or arrive, <c>false</c> otherwise.</returns>
        private bool CanGoEnrouteOrArrive()
        {
            // Depots, and any stop when stop order is not enforced, may always move forward.
            if (Stop.IsStartOrFinalDepot || !Config.EnforceStopsOrder)
            {
                return true;
            }
            // The stop must hold the lowest unfinished sequence in the trip. For example, with
            // unfinished sequences 3, 5 and 7, only the stop whose first unfinished geo sequence
            // is 3 passes.
            return Stop.ParentTrip.Stops.Where(stop => !stop.HasFinalStatus).Min(s => s.Sequence) == GetFirstGeoStopSequence(Stop);
        }

        private void AddStopTransitionStatuses()
        {
            // Any other status falls to the default case, which shows CannotArriveEnroute unless
            // add-item applies. When add-item applies, ADD_ITEM was already added before this
            // switch.
            switch (Stop.Status)
            {
                case RoutingStatus.PENDING:
                case RoutingStatus.NEW:
                    AddEnrouteOrArrive();
                    AddMiss();
                    // Skipping straight from pending or new is offered only in delivery mode.
                    if (Config.IsDeliveryMode)
                    {
                        AddSkip();
                    }
                    break;
                case RoutingStatus.ENROUTE:
                    AddArrive();
                    AddMiss();
                    AddSkip();
                    break;
                case RoutingStatus.ARRIVE:
                    AddComplete();
                    AddMiss();
                    AddSkip();
                    AddDelay();
                    AddPause();
                    AddContinue();
                    break;
                case RoutingStatus.SKIP:
                    AddEnrouteOrArrive();
                    AddMiss();
                    break;
                case RoutingStatus.OnBreak:
                    Add(ButtonActionType.EndBreak);
                    break;
                case RoutingStatus.PAUSED:
                case RoutingStatus.DELAYED:
                    AddResume();
                    if (Config.Is2020Mode)
                    {
                        // should be allowed so that the driver can check the items before deciding whether to miss / skip.
                        AddMiss();
                    }
                    AddSkip();
                    break;
                default:
                    if (!CanAddItem())
                    {
                        Add(ButtonActionType.CannotArriveEnroute);
                    }
                    break;
            }
        }

        private void AddEnrouteOrArrive()
        {
            // A stop that is not next in enforced order gets neither button.
            if(!CanGoEnrouteOrArrive())
            {
                return;
            }

            // When the enroute status is captured, a pending stop must go enroute first instead of
            // arriving directly.
            if (!Config.CaptureEnrouteStatus)
            {
                AddArrive();
            }
            else
            {
                AddEnroute();
            }
        }

        private void AddStartTrip()
        {
            Route route = Stop.ParentTrip.ParentRoute;
            // STARTTRIP is offered only on the start-depot stop of a trip that has a start depot.
            // Every other stop, or a trip without a start depot, gets the not-started message.
            if (route.ServicedTrip.StartDepot != null && !route.IsTripStarted && Stop.StopType == StopTypes.STARTDEPOT)
            {
                Add(ButtonActionType.STARTTRIP);
            }
            else
            {
                Add(ButtonActionType.TRIP_NOT_STARTED_MESSAGE);
            }
        }

        private void AddDelay()
        {
            // Only these two delay modes show DELAY; any other setting adds nothing.
            if(Config.DelaySetup == DelayMode.Before_It_Starts
                || Config.DelaySetup == DelayMode.Upon_Arrival)
            {
                Add(ButtonActionType.DELAY);
            }
        }

        private void AddPause()
        {
            if (Config.EnablePauseStop)
            {
                // && binds tighter than ||, so this reads (2020 mode and not a depot) or (delivery
                // mode, not a start or final depot, and not a break).
                if(Config.Is2020Mode && !Stop.IsDepot || Config.IsDeliveryMode && !Stop.IsStartOrFinalDepot && !Stop.IsBreak)
                    Add(ButtonActionType.PAUSE);
            }
        }

        private void AddResume()
        {
            Add(ButtonActionType.RESUME);
        }

        private void AddEnrouteOrArriveStatusForDoubleEndedStop(Stop stop, ButtonActionType status)
        {
            // Callers pass this.Stop, so the geo-stop count below refers to the same stop. A
            // customer stop with zero geo stops gets no button.
            if(stop.IsCustomerStop)
            {
                if(!stop.AllDependencyPickupsCompleted && !stop.AllowDropOffOnly)
                {
                    Add(ButtonActionType.PICKUP_DEPENDENCIES_MESSAGE);
                    return;
                }
                else if (Stop.GeoStops.Count >= 1)
                {
                    Add(status);
                }
            } else
            {
                Add(status);
            }
        }

        private void AddArrive()
        {
            // With no stop in progress and no enroute capture, ARRIVE goes through the dependency
            // checks. Otherwise a plain ARRIVE is added only when the trip has no stop in service,
            // and no dependency check is made.
            if (!StopsInProgress && !Config.CaptureEnrouteStatus)
            {
                AddEnrouteOrArriveStatusForDoubleEndedStop(Stop, ButtonActionType.ARRIVE);
            }
            else if(!Stop.ParentTrip.HasStopInService)
            {
                Add(ButtonActionType.ARRIVE);
            }
        }

        private void AddEnroute()
        {
            // While another stop is in progress, the message is shown only when MISS is not
            // possible, because the caller adds MISS in that case.
            if (!StopsInProgress)
            {
                AddEnrouteOrArriveStatusForDoubleEndedStop(Stop, ButtonActionType.ENROUTE);
            }
            else if (!CanMiss())
            {
                Add(ButtonActionType.CannotArriveEnroute);
            }
        }

        private void AddSkip()
        {
            // Counts other stops of the trip that are not yet finalized; this stop itself is
            // excluded.
            bool AnyUnfinishedStops() => Stop.ParentTrip.Stops.Any(s => s != Stop && !s.HasFinalStatus);
            // Start and intermediate depots never qualify. A final depot qualifies only outside
            // 2020 mode and only when every other stop is finalized.
            bool IsNotDepot() => !Stop.IsStartDepot && !Stop.IsIntermediateDepot && (!Stop.IsFinalDepot || !Config.Is2020Mode && !AnyUnfinishedStops());
            // Ignore the final depot is skipped without finishing all stops if the driver wants to skip all remaining stops. Skip should appear even if it is the final depot.
            bool ForceSkip() => Config.IsDeliveryMode && Stop.IsFinalDepot && Stop.Status == RoutingStatus.ENROUTE && (AnyUnfinishedStops());

            // ForceSkip bypasses both the ShowSkip setting and the depot rule. The merchandiser
            // pickup check below applies in either case.
            if ((Config.ShowSkip.AllowSkipStop() && IsNotDepot()) || ForceSkip())
            {
                if (Config.IsMerchandiser)
                {
                    // with a customer stop we have allow miss/skip after performing the pickups.
                    if (Stop.AllDependencyPickupsCompleted)
                    {
                        Add(ButtonActionType.SKIP);
                    }
                }
                else
                {
                    Add(ButtonActionType.SKIP);
                }
            }
        }

        private bool CanMiss()
        {
            // NoMiss blocks everything, and so does an arrived stop in 2020 mode. Otherwise
            // ShowMiss, or MWA for a pending, enroute or skipped stop, opens the gate, and the
            // stop must also allow misses and be neither a start or final depot nor a geo stop.
            bool canMiss = false;

            if (!Stop.NoMiss)
            {
                if (Stop.Status == RoutingStatus.ARRIVE && Config.Is2020Mode)
                {
                    canMiss = false;
                }
                else if (Config.ShowMiss.AllowMissStop() || (Config.EnableMWA && (Stop.Status.IsPending() || Stop.Status == RoutingStatus.ENROUTE || Stop.Status == RoutingStatus.SKIP)))
                {
                    if (Stop.AllowMiss && !Stop.IsStartOrFinalDepot && Stop.StopType != StopTypes.GeoStop)
                    {
                        canMiss = true;
                    }
                }
            }

            return canMiss;
        }

        private void AddMiss()
        {
            if (CanMiss())
            {
                Add(ButtonActionType.MISS);
            }
        }

        private void AddComplete(bool alwaysAdd = false)
        {
            // alwaysAdd is used for breaks and bypasses every rule in AllowCompleteStop.
            if (alwaysAdd || AllowCompleteStop())
            {
                Add(ButtonActionType.COMPLETE);
            }
        }

        /// <summary>
        /// Returns true when there is no local pending stops before this stop or this stop is a geostop of a customer stop
        /// </summary>
        /// <returns><c>true</c>, if there is no local pending stops before or it is a geo stop, <c>false</c> otherwise.</returns>
        private bool AllowCompleteStop()
        {
            // In 2020 mode, only start and final depots can be completed here, each only when its
            // reconciliation is not required, and every other stop gets false. Outside 2020 mode
            // the routing service must allow completion, and non-depot stops additionally need a
            // job service time setting other than transaction start and finish capture.
            if (Config.Is2020Mode) 
            {
                if(Stop.IsStartDepot)
                {
                    return !Config.StartDepotReconciliationRequired;
                }
                return Stop.IsFinalDepot && !Config.FinalDepotReconciliationRequired;
            }
            else
            {
                return Resolver.Resolve<IRoutingService>().AllowCompleteStop(Stop) && (Stop.IsStartOrFinalDepot || Config.JobServiceTime != CaptureJobServiceTime.Capture_Transaction_Start_Finish_Time);
            }
        }

        private void AddVoid()
        {
            Add(ButtonActionType.VOID);
        }

        private bool CanRevisit()
        {
            // Revisit needs a started trip, a customer stop, a start depot that is absent or
            // finalized, a final depot that is absent or not finalized, no started stop, and at
            // least one finalized customer stop. Here the depots come from the parent trip.
            if (Config.EnableAddRevisitStop)
            {
                if (Stop.IsCustomerStop && Stop.ParentTrip.ParentRoute.IsTripStarted)
                {
                    if ((Stop.ParentTrip.StartDepot == null || Stop.ParentTrip.StartDepot.HasFinalStatus)
                        && (Stop.ParentTrip.FinalDepot == null || !Stop.ParentTrip.FinalDepot.HasFinalStatus)
                        && !Stop.ParentTrip.Stops.Any(s => s.IsStarted))
                    {
                        return Stop.ParentTrip.FinalStatusedCustomerStopCount > 0;
                    }
                }
            }
            return false;
        }

        private void AddRevisit()
        {
            Add(ButtonActionType.REVISIT);
        }

        private void AddContinue()
        {
        }
    }
}
