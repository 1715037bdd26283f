using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Geolocation;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Messages;
using Unity;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Routing.Utils;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.GlympseInterfaces;
using GARVEVEX.Foundation.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Persistence.Routing.Services;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Core.Events;

namespace Ralbebex.Mobile.Routing.Services
{
	/// <summary>
	/// The routing service.
	/// </summary>
	public partial class RoutingService : IRoutingService
	{
		#region Privates

		IRouteUpdateManager _routeUpdateManager;

		bool acceptRouteUpdates;

		#region Shift Event Handlers

		RouteDbWriter _routeDbWriter;

		RouteDbReader _routeDbReader;

		#endregion /Shift Event Handlers/

		bool loadingCartInProgress;

		int counter;

		#endregion /Privates/

		#region Dependencies

		[Dependency]
		public ICommunicator Comm { get; set; }

		[Dependency]
		public ILoggerService Logger { get; set; }

		[Dependency]
		public IEventUtil EventUtil { get; set; }

		[Dependency]
		public IConfiguration Config { get; set; }
        
		[Dependency]
		public IRoutingDatabaseService DbService { get; set; }

		[Dependency]
		public IUnityContainer Container { get; set; }

		[Dependency]
		public ILocalizationService Localization { get; set; }

		[Dependency]
		public IGlympseService Glympse { get; set; }

		#endregion /Dependencies/
        
		#region Lazy Instantiated Properties

		IRouteUpdateManager RouteUpdateManager => _routeUpdateManager ?? (_routeUpdateManager = Container.Resolve<IRouteUpdateManager>());

		public IAppCenterReporterService AppCenter
		{
			get { return GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IAppCenterReporterService>(); }
		}

		public IRoute Route
		{
			get { return GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IRoute>(); }
		}

		public RestorePointDictionary RestoreDictionary
		{
			get { return GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<RestorePointDictionary>(); }
		}

        #endregion /Lazy Instantiated Properties/

        #region Events

        /// <summary>
        /// Signals the arrival of a new or pending route update
        /// </summary>
		[Publishes("RouteReceived", typeof(EventHandler<RouteReceivedArgs>))]
		public event EventHandler<RouteReceivedArgs> RouteReceivedEvent;

		/// <summary>
		/// Signals that a route request has failed.
		/// </summary>
		[Publishes("RouteRequestFailed", typeof(EventHandler<RouteRequestFailedEventArgs>))]
		public event EventHandler<RouteRequestFailedEventArgs> RouteRequestFailedEvent;
        
        /// <summary>
        /// Publishes an event informing any listeners that a route update is not available.
        /// </summary>
        [Publishes("RouteNotAvailable")]
        public event EventHandler RouteNotAvailableEvent;

        /// <summary>
        /// Publishes an event when the route has been updated AND the new stop is ready for scanning.
        /// </summary>
        [Publishes("RouteUpdated")]
        public event EventHandler RouteUpdateEvent;

		/// <summary>
		/// Publishes an event when the route has been updated AND Audio
		/// </summary>
		[Publishes("RouteUpdateAlert")]
		public event EventHandler RouteUpdateAlert;

		/// <summary>
		/// Publishes an event when the pending route has been updated.
		/// </summary>
		[Publishes("RouteUpdatePending")]
		public event EventHandler<RouteUpdatePendingEventArgs> RouteUpdatePendingEvent;

		/// <summary>
		/// Publishes an event when the pending route has been updated.
		/// </summary>
		[Publishes("RouteUpdateApplied")]
		public event EventHandler RouteUpdateAppliedEvent;

		/// <summary>
		/// Publishes an event when the trip is started.
		/// </summary>
		[Publishes("TripStarted")]
		public event EventHandler TripStartedEvent;

		/// <summary>
		/// Publishes an event when the trip is ended.
		/// </summary>
		[Publishes("TripEnded")]
		public event EventHandler TripEnded;

		/// <summary>
		/// Publishes an event when a scanned piece advances the 'next selected stop'.
		/// </summary>
		[Publishes("StopSequenceUpdate")]
		public event EventHandler StopSequenceUpdateEvent;

		/// <summary>
		/// Publishes an event when the stop sequence is committed.
		/// </summary>
		[Publishes("StopSequenceCommit")]
		public event EventHandler<StopSequenceCommitEventArgs> StopSequenceCommitEvent;

		/// <summary>
		/// Publishes an event to have the 'End Stop UI' stop listening to GPS data.
		/// </summary>
		[Publishes("StopGpsListening")]
		public event EventHandler StopGpsListeningEvent;

		/// <summary>
		/// Publishes an event to finalize synchronization.
		/// </summary>
		[Publishes("FinalizeSync")]
		public event EventHandler FinalizeSyncEvent;

		/// <summary>
		/// Publishes an event when the route is abandoned.
		/// </summary>
		[Publishes("AbandonRoute")]
		public event EventHandler RouteAbandonedEvent;

		/// <summary>
		/// Route verify event handler.
		/// </summary>
		[Publishes("RouteVerify", typeof(EventHandler<RouteVerifyArgs>))]
		public event EventHandler<RouteVerifyArgs> RouteVerifyEvent;

		/// <summary>
		/// Publishes an event to have the 'StopStatus UI' listens with status.
		/// </summary>
		[Publishes("StopStatusBegin", typeof(EventHandler<StopStatusChangeEventArgs>))]
		public event EventHandler<StopStatusChangeEventArgs> StopStatusBeginEvent;

		/// <summary>
		/// Publishes an event to have the 'StopStatus UI' stop listening after completion.
		/// </summary>
		[Publishes("StopStatusComplete")]
		public event EventHandler StopStatusCompleteEvent;

		#endregion events

		#region Ready/Request Accept/Route Updates

		void AcceptRouteUpdates(bool enabled)
		{
			acceptRouteUpdates = enabled;
			LogInfo($"Accept route updates - {(enabled ? "enabled" : "disabled")}");
		}
		#endregion /Ready/Request Accept/Route Updates/
		
		#region Other
        
		public bool IsRouteInService
		{
			// The live route is asked first; when none is registered the saved route in the
			// database answers.
			get { return Container.ResolveOrNull<IRoute>()?.IsRouteInService ?? RouteDbReader.IsRouteInService; }
		}

		public bool IsTripStarted
		{
			get { return Container.ResolveOrNull<IRoute>()?.IsTripStarted ?? RouteDbReader.IsTripStarted; }
		}

		public bool IsTripInProgress
		{
			get { return Container.ResolveOrNull<IRoute>()?.IsTripInProgress ?? RouteDbReader.IsTripInProgress; }
		}

		public Stop CurrentStop => Container.ResolveOrNull<IRoute>()?.SelectedStop;

		// Every stop of the route, all its trips.
		public List<Stop> Stops => Container.ResolveOrNull<IRoute>()?.Trip?.Where(t => t.Stops != null).SelectMany(t => t.Stops).ToList() ?? new List<Stop>();

		public RouteDbWriter RouteDbWriter => _routeDbWriter ?? (_routeDbWriter = Container.BuildUp(new RouteDbWriter()));

		public RouteDbReader RouteDbReader => _routeDbReader ?? (_routeDbReader = Container.BuildUp(new RouteDbReader()));

		public Model.Models.Route GetRoute() => RouteDbReader.GetRoute();

		#endregion /Other/

		#region Request Route Update

		/// <summary>
		/// Requests the route.
		/// </summary>
		public void RequestRoute()
		{
			LogInfo("Requesting route");

			AcceptRouteUpdates(true);

			// Older pending updates are dropped before asking again, so only the answer to this
			// request gets applied.
			RouteUpdateManager.DiscardPendingUpdates();

            RouteUpdateManager.Enabled = true;

			var simpleRequestBuilder = new SimpleRequestBuilder(Container);
		    RequestRouteRequest request = simpleRequestBuilder.BuildRequestRouteRequest();
		    Comm.SendMessage(request, false);
		}

		/// <summary>
		/// Requests a route update.
		/// </summary>
		public void RequestRouteUpdate()
		{
			LogInfo("Requesting route update");

            RouteUpdateManager.DiscardPendingUpdates();

            RouteUpdateManager.Enabled = true;

            // Updates are collected through short polling instead of one request message.
            StartShortPolling();
		}

		#endregion /Request Route Update/
        
		#region Update Route

		bool IsFixedStop(Stop s)
		{
			// A stop counts as fixed (carried over as is rather than remapped onto the new route)
			// when it has a final status, is being status-updated, is a wireless stop or a load
			// cart member, or has started and is not the final depot; a started plain stop is
			// fixed only if it is a reconcile stop with items and no dependent stops.
			return s.HasFinalStatus || (s.IsStarted && s.StopType != StopTypes.FINALDEPOT && (s.StopType != StopTypes.Stop || (s.IsReconcileStop && !s.HasDependentStops && s.HasItems))) || s.IsWirelessStop || s.StatusUpdateInProgress || s.IsLoadCartMember;
		}

	    public List<StopSnapshot> ExtractStopSnapshotsFromRoute(IRoute route)
	    {
	        var stopSnaps = new List<StopSnapshot>();
	        route?.ServicedTrip?.Stops?.ForEach(stop => stopSnaps.Add(new StopSnapshot()
	        {
	            IsDepot = stop.IsDepot,
	            StopType = stop.StopType,
	            StopKey = stop.StopKey,
	            StopId = stop.StopId,
	            StopName = stop.StopName,
	            Address = stop.Address,
	            Address2 = stop.Address2,
	            City = stop.City,
	            PCode = stop.PCode,
	            State = stop.State,
	            Sequence = stop.Sequence,
	            InProgress = stop.InProgress,
	            HasFinalStatus = stop.HasFinalStatus,
	            Status = stop.Status
	        }));
	        return stopSnaps;
	    }

		/// <summary>
		/// Updates the route.
		/// </summary>
		/// <param name="oldRoute">Old route.</param>
		/// <param name="newRoute">New route.</param>
		/// <param name="forceEvent">Force event, even if there is a deferral in place</param> 
		public void UpdateRoute(IRoute oldRoute, Model.Models.Route newRoute, bool forceEvent = false, bool isAdHocDepotUpdate = false)
		{
			try
			{
				// If there is no current route in service, we just save the new route
				// and return...
				if (oldRoute == null || !oldRoute.IsRouteInService)
				{
					SaveNewRoute(newRoute, false);
					return;
				}

				// Use the same database ID from the original route - 
				// all other aspects of the route are new.
				newRoute.Id = oldRoute.Id;
				newRoute.Initialize();

				// Do not update a route if (a) we are at the final depot or
				// (b) there are no stops on the current route.
				if (oldRoute.ServicedTrip.FinalDepot != null && oldRoute.ServicedTrip.FinalDepot.HasFinalStatus ||
					!oldRoute.ServicedTrip.HasStops)
				{
					return;
				}

				LogInfo("Start updating route");

				// The 2020 mode appends the new stops to the current route; otherwise the current
				// route is merged into the new one.
				if (Config.Is2020Mode)
				{
					AppendNewRouteToOldRoute(oldRoute, newRoute, isAdHocDepotUpdate);
				}
				else
				{
					MergeOldRouteWithNewRoute(oldRoute, newRoute, forceEvent);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, $"Routing -- {GetType().FullName}, UpdateRoute exception");
			}
		}

		protected void MergeOldRouteWithNewRoute(IRoute oldRoute, Model.Models.Route newRoute, bool forceEvent = false)
		{
			// Add deliver/collect geolocations to the new route...
			SetGeoStops(newRoute);

			// Anything causing an exception status?
			newRoute.ServicedTrip.Stops.Where(s => s.IsBreak && s.Status == RoutingStatus.EXCEPTION).ForEach(s => { s.Status = RoutingStatus.Undelivered; });

			// Carry over some aspects of the trip and route that do NOT exist in the trip itself...
			if (oldRoute.IsTripStarted)
			{
				newRoute.RouteStartedTime = oldRoute.RouteStartedTime;
			}

			if (oldRoute.IsRouteReceivedReported)
			{
				newRoute.IsRouteReceivedReported = true;
			}

			// Update the status/etc on each stop...
			oldRoute.ServicedTrip.Stops.ForEach(stop =>
			{
				if (string.IsNullOrEmpty(stop.StopId))
				{
					// Stops without an id borrow it from the new-route stop with the same key, so
					// the merge can find its mirror; it stays null if no key matches.
					stop.StopId = GetStopIdFromStopKey(stop.StopKey, newRoute);
				}

				if (IsFixedStop(stop))
				{
					Logger.Debug($"Updating fixed stop: {stop}");
					UpdateFixedStop(newRoute, stop);
				}
				else
				{
					Logger.Debug($"Updating modifiable stop: {stop}");
					UpdateModifiableStop(newRoute, stop);
				}
			});

			// Job dependencies are rebuilt after all stops are updated, since they point across
			// stops of the new route.
			UpdateRouteDependencies(newRoute);

			// Carry over the selected stop...
			if (oldRoute.SelectedStop != null)
			{
				SetSelectedStop(newRoute, oldRoute);
			}

			// Carry over delayed value...
			newRoute.IsDelayed = oldRoute.IsDelayed;

			// Save the route...
			SaveNewRoute(newRoute, true, forceEvent);
		}

		private string GetStopIdFromStopKey(string stopKey, IRoute newRoute)
		{
			if (!string.IsNullOrEmpty(stopKey))
			{
				var stops = newRoute.ServicedTrip?.Stops;
				if (stops != null)
				{
					foreach (var stop in stops)
					{
						if (stopKey == stop.StopKey)
						{
							return stop.StopId;
						}
					}
				}
			}

			return null;
		}

		private void UpdateRouteDependencies(Model.Models.Route newRoute)
		{
			foreach (Stop s in newRoute.ServicedTrip.Stops)
			{
				if (s.HasJobs)
				{
					s.Jobs.Where(j => j.HasDependencies).ForEach(j => { j.SetDependencies(j.ParentStop); });
				}
			}
		}

		protected void AppendNewRouteToOldRoute(IRoute oldRoute, Model.Models.Route newRoute, bool isAdHocDepotUpdate = false)
		{
			if (newRoute.ServicedTrip.HasStops)
			{
				var oldStops = oldRoute.ServicedTrip.Stops;

				// Remove the depot stop from the OLD route...
				var removeDepotStop = oldStops.FirstOrDefault(s => s.StopType == StopTypes.FINALDEPOT);

				if (removeDepotStop != null)
				{
					// Remove the final depot stop from the old route...
					oldStops.Remove(removeDepotStop);

					int newDepotSequence = removeDepotStop.Sequence;

					// Stops added from the depot screen wait as pending; otherwise they join the
					// trip directly as on-trip.
					var newStopStatus = (isAdHocDepotUpdate) ? RoutingStatus.PENDING : RoutingStatus.OnTrip;

					// Add the new stops to the old route with updated sequences...
					foreach (Stop stop in newRoute.ServicedTrip.Stops)
					{
						// Depots in the incoming route are skipped so the old route keeps exactly
						// one final depot.
						if (stop.IsDepot)
						{
							continue;
						}

						// New stops take sequence numbers starting at the old final depot's
						// sequence, so with the depot at 7 and three new stops they get 7, 8 and 9
						// and the depot moves to 10.
						stop.Sequence = newDepotSequence++;
						stop.Status = newStopStatus;

						// Do this because it includes logic to appropriately adjust transit times.
						AssignStopToTrip(stop, oldRoute.ServicedTrip);

						oldStops.Add(stop);

						RouteDbWriter.SaveStop(stop);
					}

					// Put the final depot back in at the end...
					removeDepotStop.Sequence = (newDepotSequence);
					RouteDbWriter.SaveStop(removeDepotStop);
					oldStops.Add(removeDepotStop);

					CopyPallets(oldRoute.ServicedTrip, newRoute.ServicedTrip);

					// Process the route now - properly identifying stops that are "Shadows" and keeps track of them in memory
					if (Config.Is2020Mode)
					{
						ShadowItemsUtil.ProcessRoute(oldRoute, true);
					}

					// update was manually initiated from depot screen and supervisor doesn't want the alert/audio
					if (!isAdHocDepotUpdate)
					{
						PublishRouteUpdateEvent();
					}
				}
				else
				{
					// Without a final depot there is no sequence to append after, so the update is
					// dropped and the old route stays as it was.
					Logger.Error("Routing -- Route not updated - final depot is missing");
				}
			}
		}

		private void CopyPallets(Trip oldTrip, Trip newTrip)
		{
			if (newTrip.HasPallets)
			{
				var newPallets = newTrip.Pallets;
				if (oldTrip.Pallets == null)
				{
					oldTrip.Pallets = new Pallets();
				}

				if (oldTrip.Pallets.PalletList == null)
				{
					oldTrip.Pallets.PalletList = new List<Pallet>();
				}

				foreach (var pallet in newPallets.PalletList)
				{
					oldTrip.Pallets.PalletList.Add(pallet);
				}

				// Pallets are tied to the old trip's id before saving, because the new trip itself
				// is never stored when appending.
				newPallets.Initialize(oldTrip.Id);
				RouteDbWriter.SavePallets(newPallets);
			}
		}

        #endregion /Update Route/

        #region Apply Pending Route Updates

	    public bool HasPendingRouteUpdate
	    {
	        get { return RouteUpdateManager.HasUpdate; }
	    }

	    /// <summary>
	    /// Flag to handle timing issues between arrival of route updates on the screen having the notification
	    /// and a second route update coming in shortly after that...
	    /// </summary>
	    /// <returns></returns>
	    public bool PendingRouteUpdateInProgress { get; set; }
        
        public string LastUserActionTimeStamp { get; set; }

        public void PublishRouteUpdatePendingEvent(RouteUpdatePendingEventArgs args)
		{
            LogInfo("Publishing RouteUpdatePendingEvent");
            EventUtil.PublishEvent(this, RouteUpdatePendingEvent, args);
        }
        

		/// <summary>
		/// We just take the top pending route
		/// </summary>
		public void ApplyPendingRouteUpdate(bool isAdHocDepotUpdate, bool publishUpdateEvent, bool updateOnDepot)
		{
			if (!RouteUpdateManager.HasUpdate)
			{
				return;
			}

			// Held true while updates are applied so an update arriving meanwhile is not handled
			// as a fresh notification.
			PendingRouteUpdateInProgress = true;

			Model.Models.Route nextRoute;
			// Every queued update is applied in order until the queue is empty, not only the first
			// one.
			while ((nextRoute = RouteUpdateManager.GetNextUpdate(false) as Model.Models.Route) != null)
			{
				ApplyRouteUpdate(nextRoute, updateOnDepot, isAdHocDepotUpdate);
			}

			PendingRouteUpdateInProgress = false;

			// Depot-screen updates skip the scan route completion and the applied event, so no
			// alert is raised.
			if (!isAdHocDepotUpdate)
			{
				ScanRouteComplete();
				if (publishUpdateEvent)
				{
					LogInfo($"Route updated - publishing RouteUpdateApplied");
					EventUtil.PublishEvent(this, RouteUpdateAppliedEvent);
				}
			}
			else
			{
				LogInfo($"Route updated");
			}
		}

		#endregion /Apply Pending Route Updates/
        
		#region Private Methods

		/// <summary>
		/// Saves the new route.
		/// </summary>
		/// <param name="newRoute">New route.</param>
		/// <param name="merged">If set to <c>true</c> merged.</param>
		void SaveNewRoute(Model.Models.Route newRoute, bool merged, bool forceEvent = false)
		{
			SaveRoute(newRoute);

			// Decryption happens after the route is saved, so the stored copy keeps the data as
			// received.
			DecryptRouteData(newRoute);

			var customerService = Container.Resolve<ICustomerService>();
			customerService.ProcessRoute(newRoute);

			// A forced event ignores any deferral, completes the scan route and publishes
			// RouteUpdateEvent right away.
			if (forceEvent)
			{
				ScanRouteComplete();
				PublishRouteUpdateEvent();
				return;
			}

			// If we are deferring and this is a merged route, just put the event
			// on hold until later... route updates tend to come in 'faster' than the user can
			// acknowledge the initial arrival of a route update.
			if (merged && RouteUpdateManager.Defer)
			{
				return;
			}

			ScanRouteComplete();

			PublishRouteUpdateEvent();
		}

		private void ScanRouteComplete()
		{
			if (Config.ScanRouteEnabled)
			{
				var scanRouteService = Container.Resolve<IScanRouteService>();
				scanRouteService.CompleteDummyStop();
			}
		}

		void PublishRouteUpdateEvent()
		{
			LogInfo($"Route updated - publishing RouteUpdateEvent");

			EventUtil.PublishEvent(this, RouteUpdateEvent);
		}

		/// <summary>
		/// Updates the modifiable stop.
		/// </summary>
		/// <param name="newRoute">new route.</param>
		/// <param name="stop">Stop.</param>
		void UpdateModifiableStop(Model.Models.Route newRoute, Stop stop)
		{
			Stop mirrorStop = GetMirrorStop(newRoute, stop);

			if (mirrorStop != null)
			{
				// adopt the old database id...
				mirrorStop.Id = stop.Id;

				mirrorStop.Initialize(mirrorStop.ParentTrip);
				// once a stop is at a final status, there is no going back (system decision).
				// BUT there are statuses that just can't go to 'pending' - like rejected, accepted and so forth.
				// So exclude those sets of conditions, and just let the new stop replace the old...
				if (!mirrorStop.HasFinalStatus || !stop.Status.IsPending())
				{
					if (mirrorStop.IsStarted)
					{
						// Goes from arrived to completed...
						if (stop.Status == RoutingStatus.COMPLETE)
						{
							mirrorStop.Status = stop.Status;
						}
						else if (stop.Status == (RoutingStatus)RouteStatus.UndeliveredWithPieceRecords && mirrorStop.Status == RoutingStatus.EXCEPTION)
						{
							// Goes from exception to undelivered - NOT to depart...
							mirrorStop.Status = stop.Status;
						}
						// if any other stop is 'arrived' or 'departed', this stop goes back to pending...
						else if (stop.ParentTrip.Stops.Any(s => s.IsStarted && s.Id != stop.Id))
						{
							mirrorStop.Status = RoutingStatus.PENDING;
						}
					}
					else
					{
						mirrorStop.Status = stop.Status;
					}
				}

				// The old name is kept only when the new stop arrives without one.
				if (!String.IsNullOrWhiteSpace(stop.StopName) && String.IsNullOrWhiteSpace(mirrorStop.StopName))
				{
					mirrorStop.StopName = stop.StopName;
				}

				// layer in arrived/depart/time on stop...
				mirrorStop.ArrivedTime = stop.ArrivedTime;
				mirrorStop.TimeOnStop = stop.TimeOnStop;

				// could have been removed from unload group
				mirrorStop.IsUnloadCartMember = stop.IsUnloadCartMember;
				mirrorStop.IsLoadCartMember = stop.IsLoadCartMember;
				mirrorStop.UnloadCartGroupId = stop.UnloadCartGroupId;

				UpdateJobs(stop, mirrorStop);

				// if the stop moves to 'arrived' in some way, shape or form, we can't change the decision on ETA...
				if ((mirrorStop.Status == RoutingStatus.ARRIVE || Config.GlympseEnableNotificationOnRouteReceive) &&
					Config.GlympseETA == GlympseETAType.Recalculate && !stop.EqualsETA(mirrorStop) && Config.GlympseEnabled)
				{
					Glympse.UpdateTicketEta(mirrorStop);
				}
			}
			else
			{
				// The stop is being removed from route - cancel Glympse ticket if there is one.
				if (Config.GlympseEnabled)
				{
					Glympse.CancelTicket(stop, null);
				}

				// Stop is not going away because there are jobs that have been completed but have not been
				// completed at the server level, or the customer wants to see the finished jobs...
				if (stop.HasJobs)
				{
					var haveCompletedJobs = stop.Jobs.Any(j => j.HasFinalStatus || (j.HasItems && j.Items.Any(i => i.Status.NotPending())));

					if (haveCompletedJobs)
					{
						PutStopBackIntoRoute(newRoute, stop);
					}
				}
			}
		}

		#endregion /Private Methods/
	}
}
