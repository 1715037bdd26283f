/*
 * Manages the trip lifecycle for the routing service. It splits items by pallet, loads, saves and
 * removes the route in the database and the Unity container, starts and ends trips, handles route
 * and stop delays, moves stop statuses, and sends stop and job messages through Comm.
 * SendStopRequest counts its in-flight calls in counter, and EndOfTripLoop waits on that count
 * before it sends the end of trip. SaveRoute holds routeSyncLock. EndTrip sends the end of trip
 * and stops polling, then either publishes FinalizeSyncEvent in 2020 mode or calls TripComplete,
 * which resets the route and publishes TripEnded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.GlympseInterfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Utils;
using Unity;

namespace Ralbebex.Mobile.Routing.Services
{
  using Ralbebex.Mobile.Core.Extensions;
  using Ralbebex.Mobile.Core.Interfaces;
  
  public partial class RoutingService : IRoutingService
  {
    /// <summary>
    /// Returns null when the item has no pallet info or fits one pallet exactly. Otherwise it
    /// returns the partial items the item was split into, and each one is registered with
    /// psFactory. For example, an item of 10 pcs on pallets of 4 and 3 gives partials of 4 and 3,
    /// plus a remainder of 3 with no pallet.
    /// </summary>
    protected List<Item> SetItemPalletInfo(
      Job job,
      Item item,
      PalletInfoMap palletInfoMap,
      PalletSurrogateFactory psFactory)
    {
      List<Item> list = null;
      // Cleared first so that an item with no matching pallets does not keep pallet info from an
      // earlier call.
      item.PalletInfo = null;
      PalletInfoMap.PalletInfoList infoForItem = palletInfoMap.GetPalletInfoForItem(item);
      if (infoForItem != null && infoForItem.Count > 0)
      {
        // A single pallet holding the whole count is attached directly, so no split happens and
        // the method returns null.
        if (infoForItem.Count == 1 && infoForItem[0].Pcs == item.Pcs)
        {
          item.PalletInfo = infoForItem[0];
        }
        else
        {
          list = new List<Item>();
          int pcs = item.Pcs;
          foreach (PalletInfo palletInfo in infoForItem)
          {
            list.Add(this.CreatePartialItem(item, palletInfo.Pcs, palletInfo));
            // pcs ends as the count not covered by any pallet. It goes negative when the pallets
            // hold more than the item, e.g. 10 pcs on pallets of 6 and 7 gives -3.
            pcs -= palletInfo.Pcs;
          }
          if (pcs > 0)
            list.Add(this.CreatePartialItem(item, pcs, null));
          // Only the first partial in the list is marked primary.
          bool flag = true;
          foreach (Item obj in list)
          {
            obj.PartialItemInfo.Siblings = list;
            obj.PartialItemInfo.IsPrimary = flag;
            if (flag)
            {
              // Any excess is taken off the primary partial. In the 6 and 7 example, the first
              // partial drops from 6 to 3 pcs, so the partials again add up to 10.
              if (pcs < 0)
              {
                obj.Pcs += pcs;
                obj.RemainingPcs = obj.Pcs;
              }
              flag = false;
            }
            // Initialize runs only after Siblings and IsPrimary are set on this item.
            obj.Initialize(job, true);
            psFactory.AddItem(obj);
          }
        }
      }
      return list;
    }

    /// <summary>
    /// Copies the source item under the source's parent job. Pcs and RemainingPcs both start at the
    /// given count, and SourceItemId links the copy back to the original item.
    /// </summary>
    protected Item CreatePartialItem(Item item, int pcs, PalletInfo palletInfo)
    {
      Item itemToCopy = new Item();
      itemToCopy.CopyItem(item, item.ParentJob, false, true, true);
      itemToCopy.Pcs = pcs;
      itemToCopy.RemainingPcs = pcs;
      itemToCopy.PalletInfo = palletInfo;
      itemToCopy.PartialItemInfo = new PartialItemInfo() { SourceItemId = item.ItemId };
      return itemToCopy;
    }

    /// <summary>
    /// Does nothing for a trip without pallets. Otherwise it nulls PalletItems on every pallet.
    /// </summary>
    private void ClearPalletItems(Trip trip)
    {
      if (!trip.HasPallets)
        return;
      foreach (Pallet pallet in trip.Pallets.PalletList)
        pallet.PalletItems = null;
    }

    public Route RetrieveRouteFromDb()
    {
      return this.RouteDbReader.RestoreRoute();
    }

    public Route RestoreRoute()
    {
      // Route updates are switched on only when a stored route exists. Decryption and registration
      // still run with whatever was read.
      Route route = this.RetrieveRouteFromDb();
      if (route != null)
        this.AcceptRouteUpdates(true);
      this.DecryptRouteData(route);
      return this.RegisterRoute(route);
    }

    private Route RegisterRoute(Route route)
    {
      // The type mapping is always registered. The instance registration follows only for a
      // non-null route.
      this.Container.RegisterType<IRoute, Route>();
      if (route != null)
        this.Container.RegisterInstance<IRoute>(route);
      return route;
    }

    public void RemoveRoute()
    {
      // The route is removed from the database first. Then any route resolved from the container
      // is marked as out of service.
      this.RouteDbReader.RemoveRoute();
      IRoute route = this.Container.ResolveOrNull<IRoute>();
      if (route == null)
        return;
      route.IsRouteInService = false;
    }

    public void ResetRoute()
    {
      this.RemoveRoute();
      // Unlike RemoveRoute, this also drops route updates that are still queued.
      this.RouteUpdateManager.DiscardPendingUpdates();
    }

    public Stop RestoreStop(string stopId)
    {
      return this.RouteDbReader.RestoreStop(null, stopId);
    }

    public void SetGeoStops(IRoute route)
    {
      this.RouteDbReader.SetGeoStops(route);
    }

    public void SaveRoute(Route route)
    {
      // True when any customer stop on the serviced trip has more than one geo stop.
      bool HasAnyGeoStops(Route r)
      {
        return r.ServicedTrip.Stops.Where<Stop>(s => s.IsCustomerStop && s.GeoStops.Count > 1).Any<Stop>();
      }

      lock (this.routeSyncLock)
      {
        // The lock covers the whole sequence: delete the old stored route, save, then register.
        // Concurrent saves cannot interleave these steps.
        this.RouteDbReader.RemoveRoute();
        route.IsRouteInService = true;
        // Customer processing runs before the write, so its changes to the route are persisted
        // with it.
        this.Container.Resolve<ICustomerService>().ProcessRoute(route);
        this.RouteDbWriter.SaveRoute(route);
        if (this.Config.EnableGeoStops && HasAnyGeoStops(route))
          this.AppCenter.TrackFeature(AppFeatures.FT_GEOSTOP);
        // Shadow-item processing runs only in 2020 mode, after the route is written.
        if (this.Config.Is2020Mode)
          ShadowItemsUtil.ProcessRoute(route, true);
        this.RegisterRoute(route);
      }
    }

    public void SaveStop(Stop stop)
    {
      this.RouteDbWriter.SaveStop(stop);
    }

    public void SaveSignee(Stop stop, bool removeSignee = false)
    {
      this.RouteDbWriter.SaveSignee(stop, removeSignee);
    }

    public void StartTrip(IRoute route, DateTime preTripStartTime, bool reportOdometer = false)
    {
      // A null route makes this a no-op. The start time and the TRIP_STARTED status are both
      // persisted before the start-trip request goes out.
      if (route == null)
        return;
      this.LogInfo("Starting trip");
      route.RouteStartedTime = DateTime.Now;
      this.DbService.Update<IRoute>(route);
      route.ServicedTrip.Status = RoutingStatus.TRIP_STARTED;
      this.DbService.Update<Trip>(route.ServicedTrip);
      SimpleRequestBuilder simpleRequestBuilder = new SimpleRequestBuilder(this.Container);
      StartTripRequest startTripRequest = simpleRequestBuilder.BuildStartTripRequest(route, reportOdometer, preTripStartTime);
      this.Comm.SendMessage<StartTripRequest>(startTripRequest);
      this.TrySendImagePicture(simpleRequestBuilder);
      this.EventUtil.PublishEvent(this, this.TripStartedEvent);
    }

    /// <summary>
    /// Fires when the "TripCompleted" event is published. In 2020 mode this is where TripComplete
    /// runs.
    /// </summary>
    [SubscribesTo("TripCompleted")]
    private void OnTripComplete(object sender, EventArgs e)
    {
      this.TripComplete();
    }

    [SubscribesTo("LoadingCartStarted")]
    private void OnLoadingCartStarted(object sender, EventArgs e)
    {
      // The loading-cart flag is set and cleared only by these two events.
      this.loadingCartInProgress = true;
    }

    [SubscribesTo("LoadingCartSuspended")]
    private void OnLoadingCartSuspended(object sender, EventArgs e)
    {
      this.loadingCartInProgress = false;
    }

    public void TripComplete()
    {
      // Clears the stored route and pending updates, registers this service instance in the
      // container, and announces the trip end.
      this.ResetRoute();
      this.Container.RegisterInstance<IRoutingService>(this);
      this.EventUtil.PublishEvent(this, this.TripEnded);
    }

    public async void ForceEndOfTrip(IRoute route, bool MWA, bool reportOdometer = false, string timeStamp = null)
    {
      // Does nothing when there is no route or the trip has no stops.
      if (route == null || !route.ServicedTrip.HasStops)
        return;
      this.LogInfo("Force end of trip");
      // Route updates are switched off before any stop is changed, so incoming updates cannot
      // touch the stops being closed.
      this.AcceptRouteUpdates(false);
      this.MissRemainingCustomerStops(route, MWA);
      // The final depot and all of its jobs, items and measures are marked complete and persisted
      // through COMPLETE_STOP before the end of trip is sent.
      if (route.ServicedTrip.FinalDepot != null)
      {
        route.ServicedTrip.FinalDepot.Status = RoutingStatus.COMPLETE;
        route.ServicedTrip.FinalDepot.DepartTime = DateTime.Now;
        this.SetMeasuresToComplete(route.ServicedTrip.FinalDepot.Measures, false);
        if (route.ServicedTrip.FinalDepot.HasJobs)
        {
          Utility.ForEach<Job>(route.ServicedTrip.FinalDepot.Jobs, (Action<Job>) (j =>
          {
            j.Status = RoutingStatus.COMPLETE;
            this.SetMeasuresToComplete(j.Measures, false);
            if (!j.HasItems)
              return;
            j.Items.ForEach((Action<Item>) (i =>
            {
              i.Status = RoutingStatus.COMPLETE;
              this.SetMeasuresToComplete(i.Measures, false);
            }));
          }));
        }
        // Awaiting COMPLETE_STOP makes the end of trip go out after the depot completion, not
        // before it.
        await this.SendStopRequest(route.ServicedTrip.FinalDepot, new MessageConfig(Commands.COMPLETE_STOP));
      }
      this.LastUserActionTimeStamp = timeStamp;
      this.EndTrip(route, true, reportOdometer);
    }

    /// <summary>
    /// Sends the end of trip (its route forms are the forced ones when forced) and stops polling,
    /// GPS and Glympse. In 2020 mode the finalize sync follows and its "TripCompleted" completes
    /// the trip; otherwise the trip completes here.
    /// </summary>
    public async void EndTrip(IRoute route, bool forced = false, bool reportOdometer = false)
    {
      this.LogInfo("End of trip");
      this.AcceptRouteUpdates(false);
      // This await can take about a minute when EndOfTripLoop has to wait. Polling, Glympse and
      // GPS are stopped only after it finishes.
      await this.SendStopRequest(route.ServicedTrip.FinalDepot, new MessageConfig(Commands.END_OF_TRIP, null, reportOdometer, forced));
      this.StopPolling();
      this.Glympse.Stop();
      this.EventUtil.PublishEvent(this, this.StopGpsListeningEvent);
      if (this.Config.Is2020Mode)
        this.EventUtil.PublishEvent(this, this.FinalizeSyncEvent);
      else
        this.TripComplete();
    }

    /// <summary>
    /// Stops the driver has arrived at are always marked missed. The MWA flag only affects stops
    /// not yet reached.
    /// </summary>
    public void MissRemainingCustomerStops(IRoute route, bool MWA)
    {
      // Skips stops that already have a final status, and skips the final depot. For example, with
      // MWA true, an arrived stop is missed and an en-route stop gets MWA. With MWA false, both
      // are missed.
      Utility.ForEach<Stop>(route.ServicedTrip.Stops.Where<Stop>((Func<Stop, bool>) (s => !s.HasFinalStatus && s != route.ServicedTrip.FinalDepot)), (Action<Stop>) (stop =>
      {
        if (stop.Status == RoutingStatus.ARRIVE || !MWA)
          this.SetMissForStop(stop, true);
        else
          this.SetMWAForStop(stop, true);
      }));
    }

    /// <summary>
    /// Starting a route delay is always sent for a non-null route. Completing one is sent only when
    /// the route is marked delayed.
    /// </summary>
    public void StartRouteDelay(IRoute route)
    {
      if (route == null)
        return;
      this.SendRouteDelayRequest(route, true);
    }

    public void CompleteRouteDelay(IRoute route)
    {
      if (route == null || !route.IsDelayed)
        return;
      this.SendRouteDelayRequest(route, false);
    }

    private void SendRouteDelayRequest(IRoute route, bool isDelayed)
    {
      // The flag is persisted before the request is built, so the request is built from the
      // updated state.
      route.IsDelayed = isDelayed;
      this.DbService.Update<IRoute>(route);
      this.SendDelayRequest(route, isDelayed);
    }

    public void StartStopDelay(Stop stop)
    {
      // A delay can start only from ARRIVE. It pauses the time-spent timer, and CompleteStopDelay
      // restarts the timer only from DELAYED.
      if (stop == null || stop.Status != RoutingStatus.ARRIVE)
        return;
      TimeSpentAtStopUtil.StopTimer(stop, false);
      this.SendStopDelayRequest(stop, true);
    }

    public void CompleteStopDelay(Stop stop)
    {
      if (stop == null || stop.Status != RoutingStatus.DELAYED)
        return;
      TimeSpentAtStopUtil.StartTimer(stop, true);
      this.SendStopDelayRequest(stop, false);
    }

    public void DepartStop(Stop stop)
    {
      // Runs on a background task, so the caller returns before the depart request or the poll is
      // scheduled.
      Task.Run((Func<Task>) (async () =>
      {
        // In 2020 mode, a customer stop gets its depart time stored and a depart request sent. A
        // start depot starts regular polling instead.
        if (this.Config.Is2020Mode && stop.IsCustomerStop)
        {
          stop.DepartTime = DateTime.Now;
          this.DbService.Update<Stop>(stop);
          StopUpdateRequestBuilder updateRequestBuilder = this.Container.BuildUp<StopUpdateRequestBuilder>(new StopUpdateRequestBuilder());
          await updateRequestBuilder.SendDepartStopRequest(stop);
        }
        if (this.Config.Is2020Mode && stop.IsStartDepot)
          Resolver.Resolve<IPollService>().StartPolling();
        this.TriggerPollAfterStopComplete(stop);
      }));
    }

    private void SendStopDelayRequest(Stop stop, bool isDelayed)
    {
      // Ending a delay puts the stop back to ARRIVE, the status StartStopDelay requires.
      stop.Status = isDelayed ? RoutingStatus.DELAYED : RoutingStatus.ARRIVE;
      this.DbService.Update<Stop>(stop);
      this.SendDelayRequest(stop, isDelayed);
    }

    private void SendStopDelayRequestForPause(Stop stop, bool isDelayed)
    {
      // Same as the delay variant, except the status is PAUSED and no image is sent.
      stop.Status = isDelayed ? RoutingStatus.PAUSED : RoutingStatus.ARRIVE;
      this.DbService.Update<Stop>(stop);
      this.SendDelayRequestForPause(stop, isDelayed);
    }

    private void SendDelayRequestForPause(object target, bool isDelayed)
    {
      StopRequestBuilder builder = new StopRequestBuilder(this.Container);
      DelayRequest message = builder.BuildDelayRequestForPause(target, isDelayed);
      this.Comm.SendMessage<DelayRequest>(message);
    }

    private void SendDelayRequest(object target, bool isDelayed)
    {
      StopRequestBuilder builder = new StopRequestBuilder(this.Container);
      DelayRequest message = builder.BuildDelayRequest(target, isDelayed);
      this.Comm.SendMessage<DelayRequest>(message);
      this.TrySendImagePicture(builder);
    }

    public void SetEnrouteForStop(Stop stop, bool isAutoEnroute = false)
    {
      // Stops that are final, arrived or already en route are left as they are. This keeps the
      // status from going backwards and avoids sending duplicate messages.
      if (stop == null || stop.HasFinalStatus || stop.Status == RoutingStatus.ARRIVE || stop.Status == RoutingStatus.ENROUTE)
        return;
      // Logged as Geosensing when the en-route status came from automatic detection, otherwise as
      // Manual.
      this.LogInfo("Enroute stop: " + stop?.ToString() + ", mode: " + (isAutoEnroute ? ServiceMode.Geosensing : ServiceMode.Manual).ToString());
      if (isAutoEnroute && stop.IsCustomerStop)
        this.AppCenter.TrackFeature(AppFeatures.FT_GEOSENSING_ENROUTE_CUSTOMER);
      if (stop.IsWirelessStop)
      {
        // Wireless stops get their status set through SetStatusForWirelessStop, and this path
        // sends no TRIP_STATUS message.
        this.SetStatusForWirelessStop(stop, RoutingStatus.ENROUTE, "Status", false, false);
      }
      else
      {
        stop.Status = RoutingStatus.ENROUTE;
        // The Glympse ticket is sent here only when Glympse is on and the ticket was not already
        // sent when the route was received.
        if (!this.Config.GlympseEnableNotificationOnRouteReceive && this.Config.GlympseEnabled)
          this.Glympse.SendTicket(stop);
        this.DbService.Update<Stop>(stop);
        // Jobs still in OUT_LOADING go back to SCHEDULED once the stop is en route.
        if (stop.HasJobs)
          Utility.ForEach<Job>(stop.Jobs.Where<Job>((Func<Job, bool>) (j => j.Status == RoutingStatus.OUT_LOADING)), (Action<Job>) (j =>
          {
            j.Status = RoutingStatus.SCHEDULED;
            this.DbService.Update<Job>(j);
          }));
        // The TRIP_STATUS message is sent on a background task that the caller does not await.
        Task.Run((Func<Task>) (async () => await this.SendStopRequest(stop, new MessageConfig(Commands.TRIP_STATUS))));
      }
    }

    public async Task SendStopRequest(Stop stop, MessageConfig messageConfig)
    {
      // counter holds the number of calls currently running. EndOfTripLoop treats a count of 1 as
      // only the end-of-trip call itself.
      Interlocked.Increment(ref this.counter);
      Stopwatch time = new Stopwatch();
      IRequest request = null;
      time.Start();
      StopRequestBuilder builder = new StopRequestBuilder(this.Container);
      if (messageConfig.Command == Commands.WIRELESS_STOP)
      {
        request = builder.BuildWirelessStopRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request);
      }
      else if (messageConfig.Command == Commands.COMPLETE_STOP)
      {
        request = builder.BuildCompleteStopRequest(stop, messageConfig);
        // ContinueWith gives back the LEAVE_STOP task without awaiting it. This call therefore
        // finishes once COMPLETE_STOP is sent, while LEAVE_STOP may still be running as its own
        // counted call.
        await this.Comm.SendMessage<IRequest>(request).ContinueWith<Task>((Func<Task, Task>) (t => this.SendStopRequest(stop, new MessageConfig(Commands.LEAVE_STOP))));
        this.TrySendImagePicture(builder);
        // The stop messages are broadcast here only when no complete intent was sent earlier for
        // this stop.
        if (!stop.IsCompleteIntentSent)
          this.BroadcastStopMessages(stop, request);
      }
      else if (messageConfig.Command == Commands.STOP_VOIDED)
      {
        request = builder.BuildVoidStopRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request);
        // The reason is cleared only after the void message has been sent.
        stop.ClearReason();
      }
      else if (messageConfig.Command == Commands.ADD_STOP)
      {
        request = builder.BuildManageStopRequest(stop, messageConfig, ManageStopAction.Add);
        await this.Comm.SendMessage<IRequest>(request);
      }
      else if (messageConfig.Command == Commands.END_OF_TRIP)
      {
        // A null stop counts as having no On_Complete forms.
        bool flag = stop != null ? this.StopHasFdForms(stop, "On_Complete", stop.ParentTrip.Id) : false;
        request = builder.BuildEndOfTripRequest(stop, messageConfig);
        // The send waits in EndOfTripLoop when the stop has On_Complete forms or some stops still
        // lack a queued final status message. Otherwise it sends right away.
        if (flag || !this.Route.FinalStatusMessageQueuedForAllStops)
        {
          await Task.Run((Func<Task>) (async () => await this.EndOfTripLoop(request, stop)));
        }
        else
        {
          await this.Comm.SendMessage<IRequest>(request, false);
        }
      }
      else if (messageConfig.Command == Commands.TRIP_STATUS)
      {
        request = builder.BuildEnrouteStopRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request);
      }
      else if (messageConfig.Command == Commands.ARRIVED)
      {
        request = builder.BuildArriveStopRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request, false);
        this.TrySendImagePicture(builder);
        this.BroadcastStopMessages(stop, request);
      }
      else if (messageConfig.Command == Commands.MISS || messageConfig.Command == Commands.MISS_BY_WILL_PICKUP)
      {
        request = builder.BuildMissStopRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request, false);
        this.TriggerPollAfterStopComplete(stop);
      }
      else if (messageConfig.Command == Commands.MISS_DUE_TO_RECONCIILE)
      {
        request = builder.BuildMissDueToReconcileStopRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request, false);
      }
      else if (messageConfig.Command == Commands.TRAILER_MOVED)
      {
        // A moved trailer is reported with the same request as a missed stop.
        request = builder.BuildMissStopRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request, false);
      }
      else if (messageConfig.Command == Commands.LEAVE_STOP)
      {
        // Outside delivery mode, or when job service time is never captured, no leave message is
        // sent. The image attempt below still runs.
        if (this.Config.IsDeliveryMode && this.Config.JobServiceTime != CaptureJobServiceTime.Never)
        {
          request = builder.BuildLeaveStopRequest(stop, messageConfig);
          await this.Comm.SendMessage<IRequest>(request, false);
        }
      }
      else
      {
        request = builder.BuildStatusMessageBaseRequest(stop, messageConfig);
        await this.Comm.SendMessage<IRequest>(request, false);
      }
      this.LogInfo("Message time before image:" + time.Elapsed.ToString());
      // ARRIVED and COMPLETE_STOP already tried to send the image in their branches.
      if (messageConfig.Command != Commands.ARRIVED && messageConfig.Command != Commands.COMPLETE_STOP)
      {
        this.TrySendImagePicture(builder);
      }
      time.Stop();
      this.LogInfo("Message time total:" + time.Elapsed.ToString());
      Interlocked.Decrement(ref this.counter);
    }

    public void SendUnloadCartFieldDataForStopGroup(string groupId)
    {
      // Does nothing when unload cart is disabled or the group id is null or empty. Only completed
      // stops in the group get their field data sent.
      if (!this.Config.UnloadCartEnabled || string.IsNullOrEmpty(groupId))
        return;
      Utility.ForEach<Stop>(this.Route.ServicedTrip.Stops.Where<Stop>((Func<Stop, bool>) (s =>
      {
        if (!(s.UnloadCartGroupId == groupId))
          return false;
        return s.Status == RoutingStatus.COMPLETE;
      })), (Action<Stop>) (s => this.SendUnloacCartFieldData(s)));
    }

    private void SendUnloacCartFieldData(Stop stop)
    {
      this.SendOptionalFieldData(stop, "On_UnloadcartComplete", null);
    }

    public async Task EndOfTripLoop(IRequest request, Stop stop)
    {
      bool loopStarted = false;
      int loop = 0;
      // Waits while other SendStopRequest calls are running and not all final status messages are
      // queued. loop++ <= 60 allows passes for loop values 0 through 60, which is at most 61
      // one-second waits. The request is sent either way.
      while (this.counter != 1 && !this.Route.FinalStatusMessageQueuedForAllStops && loop++ <= 60)
      {
        if (!loopStarted)
        {
          loopStarted = true;
          this.LogInfo("End-of-trip wait loop started");
        }
        await Task.Delay(1000);
      }
      if (loopStarted)
        this.LogInfo("End-of-trip wait loop ended");
      await this.Comm.SendMessage<IRequest>(request);
    }

    private void TriggerPollAfterStopComplete(Stop stop)
    {
      // Runs only with polling on, in 2020 mode, and for either a start depot or a customer stop
      // with a positive stop-complete interval.
      if (!this.Config.PollEnabled || !this.Config.Is2020Mode || !(this.Config.PollIntervalStopCompleteSec > 0 && stop.IsCustomerStop || stop.IsStartDepot))
        return;
      // A newer stop completion cancels the poll still waiting from an earlier one.
      this.CancelStopCompletePoll();
      Task.Run((Func<Task>) (async () =>
      {
        // The start depot uses the poll service's own interval. Customer stops use the configured
        // stop-complete interval.
        await Task.Delay(TimeSpan.FromSeconds((double) (stop.IsStartDepot ? Resolver.Resolve<IPollService>().StartDepot2020PollIntervalSecs : this.Config.PollIntervalStopCompleteSec)), this._stopCompletePollTokenSource.GetToken());
        this.ConfigurablePoll(false, null);
      }));
    }

    /// <summary>
    /// ADD_STOP always sends a manage-stop request. Any other command sends only UPDATE_JOB, and
    /// only in delivery mode with job service time captured, for a non-depot job missing its begin
    /// or complete message. The image is attempted in every case.
    /// </summary>
    public async Task SendJobRequest(Job job, MessageConfig messageConfig)
    {
      StopRequestBuilder builder = new StopRequestBuilder(this.Container);
      if (messageConfig.Command == Commands.ADD_STOP)
      {
        ManageStopRequest message = builder.BuildManageStopRequest(job, messageConfig);
        await this.Comm.SendMessage<ManageStopRequest>(message);
      }
      else if (job != null && !job.ParentStop.IsStartOrFinalDepot && (!job.IsBeginMessageAlreadySent || !job.IsCompleteMessageAlreadySent))
      {
        if (messageConfig.Command == Commands.UPDATE_JOB && this.Config.JobServiceTime != CaptureJobServiceTime.Never && this.Config.IsDeliveryMode)
        {
          UpdateJobRequest message = builder.BuildUpdateJobRequest(job, messageConfig);
          await this.Comm.SendMessage<UpdateJobRequest>(message);
        }
      }
      this.TrySendImagePicture(builder);
    }

    public void SendConfirmLoadMessage(IRoute route)
    {
      // The confirm-load time goes through ToValidwGLNDateTime and is sent together with the
      // route's successful and unsuccessful confirm counts.
      DateTime validWglnDateTime = route.ConfirmLoadTime.ToValidwGLNDateTime();
      ConfirmLoadRequest message = new ConfirmLoadRequestBuilder().BuildRequest(validWglnDateTime, route.ConfirmLoadSuccCount, route.ConfirmLoadUnsuccCount);
      this.Comm.SendMessage<ConfirmLoadRequest>(message);
    }
  }
}
