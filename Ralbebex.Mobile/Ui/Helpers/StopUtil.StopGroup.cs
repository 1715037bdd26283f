/*
 * Completes, departs and reverts stop groups, check-in groups and whole trips. Each completion
 * first marks the stop COMPLETE with a depart time. It then walks the user through odometer,
 * geo-stop, per-stop and unload-cart field data forms. Every cancel callback along the way
 * restores the saved status and clears DepartTime. The reconciliation methods re-enter themselves
 * on the main thread when called from elsewhere, so form display always happens there.
 * UnloadCartUtil instances are created per operation; CompleteGroup and CancelGroup on them mirror
 * each stop group's routing status.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Ui.Controls;
using Ralbebex.Mobile.Routing.Model.Enums;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.Helpers
{
	public partial class StopUtil : ServiceUtil
	{
		/// <summary>
		/// Departs a stop group behind an odometer check. The group reconciliation runs only on
		/// confirm, while a cancelled odometer prompt reverts the stop.
		/// </summary>
		public async Task DepartStopGroup(Stop stop)
		{
			// Read before the status changes below, because CheckOnCompleteStop receives the stop
			// while it still holds its old status.
			var checkOdC = OdometerUtil.CheckOnCompleteStop(stop,Config);
			// Saved so that every cancel path further down can put the stop back exactly as it
			// was.
			var previousStatus = stop.Status;

			stop.DepartTime = DateTime.Now;
			stop.Status = RoutingStatus.COMPLETE;

			// The odometer prompt is requested only when checkOdC is true and the stop is not a
			// break; the confirm callback runs the group reconciliation and the cancel callback
			// rolls the stop back.
			OdometerService.CheckOdometer(checkOdC && !stop.IsBreak, Formatter.GetStopOdometerLabel(stop.ParentTrip.ParentRoute, "Odometer_End"),
				async () =>
				{
					var group = stop.StopGroup;

					if( group != null )
					{
						var ucUtil = new UnloadCartUtil(Container);
						// The group is reconciled as a regular (not missed) stop with
						// isAutoComplete set to true. The group is completed in the unload-cart
						// util again after the reconciliation returns.
						await DepartStopReconciliationOnMainThread(group,previousStatus, checkOdC, false, true, ucUtil);
						ucUtil.CompleteGroup(group);

						group.DepartTime = DateTime.Now;
					}
				},
				() =>
				{
					stop.DepartTime = default(DateTime);
					stop.Status = previousStatus;
				});
		}

		/// <summary>
		/// Same optimistic-complete and odometer flow as DepartStopGroup, but the confirm path runs
		/// OnStopGroupCompleteOnMainThread. A cancel also calls onCancel so the caller can undo its
		/// own state.
		/// </summary>
		public async Task CloseStopGroupOnMainThread(Stop stop, Action onCancel, bool isAutoComplete = false, bool manualComplete=false)
		{
			var checkOdC = OdometerUtil.CheckOnCompleteStop(stop,Config);
			var previousStatus = stop.Status;

			stop.DepartTime = DateTime.Now;
			stop.Status = RoutingStatus.COMPLETE;

			OdometerService.CheckOdometer(checkOdC && !stop.IsBreak, Formatter.GetStopOdometerLabel(stop.ParentTrip.ParentRoute, "Odometer_End"),
				async () => 
				{ await OnStopGroupCompleteOnMainThread(stop,previousStatus,checkOdC,onCancel,isAutoComplete,manualComplete); },

				() => 
				{ 
					stop.DepartTime = default(DateTime); 
					stop.Status = previousStatus; 

					onCancel?.Invoke();
				});
		}

		/// <summary>
		/// Departs the stop.
		/// This routine assumes its running on the created thread, does not assume main thread
		/// also this method call is blocking, this method does not return until all post stop are accomplished.
		/// </summary>
		/// <param name="stop">Stop.</param>
		/// <param name="checkOdC">If set to <c>true</c> check odometer.</param>
		/// <param name="isAutoComplete">If set to <c>true</c> is auto complete.</param>
		async Task DepartStopReconciliationOnMainThread(Stop stop, RoutingStatus previousStatus, bool checkOdC, bool isMissedStop, bool isAutoComplete,UnloadCartUtil ucUtil, bool manualComplete = false)
		{
			Stop currentStop = null;
			// Off the main thread the method calls itself through RunOnMainThread and awaits it,
			// so all forms below are shown on the UI thread.
			if(!DeviceUtil.OnMainThread)
			{ 
				await AsyncUtil.RunOnMainThread(async () => 
					{ 
						await DepartStopReconciliationOnMainThread(stop, previousStatus, checkOdC,isMissedStop,isAutoComplete,ucUtil,manualComplete);
						currentStop = isMissedStop ? PhaseDispatcher.GetMissedStop() : Routing.CurrentStop;
					}
				); 
			}
			else
			{
				// Example: a stop that is not current in the route, with isMissedStop true. If the
				// route is not complete, IsMissedStopComplete is true and uiAction becomes null,
				// so no phase change is queued. If the route is complete, IsMissedStopCurrent is
				// true instead.
				var IsMissedStopComplete = !stop.IsCurrentInRoute && isMissedStop && !IsRouteComplete;
				var IsMissedStopCurrent = !stop.IsCurrentInRoute && isMissedStop && IsRouteComplete;
				currentStop = isMissedStop ? PhaseDispatcher.GetMissedStop() : Routing.CurrentStop;
				var uiAction = IsMissedStopComplete ? null : new Action(() => { PhaseDispatcher.MainActivity.HandleChangePhase();});

				// When a missed stop is being handled on a completed route, the current stop's
				// pre/post-stop forms are skipped entirely.
				if (!IsMissedStopCurrent)
				{
					// A current stop that is not a check-in gets its pre-stop field data
					// completion awaited. A check-in stop gets the post-stop completion instead.
					if (currentStop != null && !currentStop.IsCheckIn)
					{
						var helper = new StopDetailHelper(currentStop, Services);
						await helper.HandleAllPreStopFDOnMainThreadCompletionAsync();
					}
					else if (currentStop != null)
					{
						var helper = new StopDetailHelper(currentStop, Services);
						helper.HandleAllPostStopFDOnMainThreadCompletion();
					}
				}

				// Then handle the completion of the 'stop' itself
				if (stop.IsCustomerStop && Config.EnableGeoStops)
				{
					// True when every other geo-stop sharing this location is final or UNKNOWN.
					// Example: this stop A plus B COMPLETE and C UNKNOWN gives true; if B were
					// PENDING it gives false.
					var geoStops =
						stop.GeoStops.Where(s => s.Id != stop.Id)
							.All(s => s.HasFinalStatus || s.Status == RoutingStatus.UNKNOWN);

					if (geoStops)
					{
						// Records that the whole geo-stop set is about to finish before the
						// OnGeoCompleted forms are shown for it.
						stop.GeostopFutureStatus = RoutingStatus.COMPLETE;

						// The forms cover the stops allowed to send geo-stop status, plus this
						// stop even when that flag is off for it.
						var geostops =
							stop.GeoStops.Where(s => s.OkToSendGeoStopStatus || s.Id == stop.Id).ToList();

						await FieldDataService.ShowFieldDataForms(TripPlanConstants.ON_GEO_COMPLETE_CAPTION,
							RouteLevel.OnGeoCompleted, geostops,
							() =>
							{
								OnDepartStopComplete(stop, previousStatus, checkOdC, uiAction, isAutoComplete);
							},
							() =>
							{
								stop.DepartTime = default(DateTime);
								stop.Status = previousStatus;
							},
							false);
					}
					else
					{
						//We need to remove the last item here
						await FDUtil.ShowStopFD(currentStop, TripPlanConstants.O_COMPLETE_KEY, 
							async () => { 
								await TriggerUnloadCartFD(stop, async () => {
									// The group is completed before SetCompleteSuccess runs. With
									// manualComplete set, the unload-cart field data for the group
									// is sent in between.
									ucUtil.CompleteGroup(stop.StopGroup);
									if(manualComplete)
										Routing.SendUnloadCartFieldDataForStopGroup(stop.UnloadCartGroupId);
									await SetCompleteSuccess(stop, previousStatus, checkOdC, uiAction, isAutoComplete);},
									() => 
									{ 
										stop.DepartTime = default(DateTime); 
										stop.Status = previousStatus; 
									});
							}, 
							() => 
							{ 
								stop.DepartTime = default(DateTime); 
								stop.Status = previousStatus; 
							});
					}
				}
				else
				{
					//We do not need to remove the last item here
					await FDUtil.ShowStopFD(currentStop, TripPlanConstants.O_COMPLETE_KEY,
						async () => 
						{ 
							// The unload cart forms are awaited here, as in the branch above.
							await TriggerUnloadCartFD(stop, async () =>
							{ 
								ucUtil.CompleteGroup(stop.StopGroup);
								await SetCompleteSuccess(stop, previousStatus, checkOdC, uiAction, isAutoComplete);}, 
							() => 
							{ 
								stop.DepartTime = default(DateTime); 
								stop.Status = previousStatus; 
							}, 
							removeLastItem: false);
						}, 
						() => 
						{ 
							stop.DepartTime = default(DateTime); 
							stop.Status = previousStatus; 
						});

					// Runs after the O_COMPLETE forms have been awaited. Confirming the driver
					// count sends the set-complete message, records the carrier count and queues
					// uiAction when one exists.
					if (stop.NeedsDriverCount)
					{
						await ShowDriverCountPage(stop, 
							() => 
							{
								Routing.SendSetCompleteForStopMsg(stop, checkOdC, isAutoComplete, false, false, null);
								PhaseDispatcher.AddCarrierCount(stop);

								if (uiAction != null)
								{
									Device.BeginInvokeOnMainThread(uiAction);

								}
							}, 
							() => 
							{ 
								stop.DepartTime = default(DateTime); 
								stop.Status = previousStatus; 
							});
					}
				}
			}
		}

		/// <summary>
		/// Shared tail of the close flows. It completes the stop group in the unload-cart util when
		/// there is one, sends its unload-cart field data for manual completion, then calls
		/// SetCompleteSuccess without a UI action.
		/// </summary>
		async Task CloseStopGroupOnMainThreadAsName(Stop stop, RoutingStatus previousStatus, bool checkOdC, Action onCancel, bool isAutoComplete,bool manualComplete)
		{
			if(stop.StopGroup!=null)
			{
				var cpUtil = new UnloadCartUtil(Container);
				cpUtil.CompleteGroup(stop.StopGroup);
				if(manualComplete)
					Routing.SendUnloadCartFieldDataForStopGroup(stop.UnloadCartGroupId);
			}

			await SetCompleteSuccess(stop, previousStatus, checkOdC, null, isAutoComplete);
		}

		/// <summary>
		/// Stops the group complete.
		/// </summary>
		/// <returns>The complete.</returns>
		/// <param name="stop">Stop.</param>
		/// <param name="previousStatus">Previous status.</param>
		/// <param name="checkOdC">If set to <c>true</c> check od c.</param>
		/// <param name="onCancel">On cancel.</param>
		/// <param name="isAutoComplete">If set to <c>true</c> is auto complete.</param>
		async Task OnStopGroupCompleteOnMainThread(Stop stop, RoutingStatus previousStatus, bool checkOdC, Action onCancel, bool isAutoComplete,bool manualComplete)
		{
			Stop currentStop = null;
			if(!DeviceUtil.OnMainThread)
			{ 
				await AsyncUtil.RunOnMainThread(async () => {
					await OnStopGroupCompleteOnMainThread(stop, previousStatus, checkOdC, onCancel, isAutoComplete, manualComplete);
					// In this branch the missed stop is preferred; the main-thread branch below
					// prefers Routing.CurrentStop and falls back to the missed stop.
					currentStop = PhaseDispatcher.GetMissedStop() ?? (Stop)Routing.CurrentStop;
				}); 
			}
			else
			{
				currentStop = (Stop)Routing.CurrentStop ?? PhaseDispatcher.GetMissedStop();

				// Then handle the completion of the 'stop' itself
				if (stop.IsCustomerStop && Config.EnableGeoStops)
				{
					var geoStops =
						stop.GeoStops.Where(s => s.Id != stop.Id)
							.All(s => s.HasFinalStatus || s.Status == RoutingStatus.UNKNOWN);

					if (geoStops)
					{
						stop.GeostopFutureStatus = RoutingStatus.COMPLETE;

						var geostops =
							stop.GeoStops.Where(s => s.OkToSendGeoStopStatus || s.Id == stop.Id).ToList();

						await FieldDataService.ShowFieldDataForms(TripPlanConstants.ON_GEO_COMPLETE_CAPTION, 
							RouteLevel.OnGeoCompleted, geostops,
							() => 
							{ 
								CloseStopGroupOnMainThreadAsName(stop, previousStatus, checkOdC, onCancel, isAutoComplete,manualComplete); 
							},
							() => 
							{ 
								stop.DepartTime = default(DateTime); 
								stop.Status = previousStatus; 
							},
							false);
					}
					else
					{
						// With FormsAtManualFlag at O_COMPLETE, the forms gate the close: it
						// happens only in their success callback. Otherwise the group is closed
						// first.
						if (Routing.Config.FormsAtManualFlag == FieldDataPostTime.O_COMPLETE)
						{	
							//We need to remove the last item here
							await FDUtil.ShowStopFD(currentStop, TripPlanConstants.O_COMPLETE_KEY, 
								async () => { 
									await CloseStopGroupOnMainThreadAsName(stop, previousStatus, checkOdC, onCancel, isAutoComplete,manualComplete);}, 
								() => 
								{ 
									stop.DepartTime = default(DateTime); 
									stop.Status = previousStatus; 
								});
						}
						else
						{
							await CloseStopGroupOnMainThreadAsName(stop, previousStatus, checkOdC, onCancel, isAutoComplete, manualComplete);
							// Only a manual completion shows the O_COMPLETE forms after the close,
							// followed by the unload-cart forms with an empty success callback.
							if(manualComplete)
							{
								//We do not need to remove the last item here
								await FDUtil.ShowStopFD(currentStop, TripPlanConstants.O_COMPLETE_KEY,
	                        		() => 
	                        		{ 
	                        			TriggerUnloadCartFD(stop, async () => { }, 
	                        				() => 
	                        				{ 
	                        					stop.DepartTime = default(DateTime); 
	                        					stop.Status = previousStatus; 
	                        				},removeLastItem: false);
	                        		}, 
	                        		() => 
	                        		{ 
	                        			stop.DepartTime = default(DateTime); 
	                        			stop.Status = previousStatus; 
	                        		});
							}
						}
					}
				}
				else
				{
					// Non-geo path with the same ordering rule: forms before the close when
					// FormsAtManualFlag is O_COMPLETE, otherwise close first.
					if (Routing.Config.FormsAtManualFlag == FieldDataPostTime.O_COMPLETE)
					{	
						await FDUtil.ShowStopFD(currentStop, TripPlanConstants.O_COMPLETE_KEY, 
							async () => { 
								await CloseStopGroupOnMainThreadAsName(stop, previousStatus, checkOdC, onCancel, isAutoComplete, manualComplete); }, 
							() => 
							{ 
								stop.DepartTime = default(DateTime); 
								stop.Status = previousStatus; 
							});
					}
					else
					{
						await CloseStopGroupOnMainThreadAsName(stop, previousStatus, checkOdC, onCancel, isAutoComplete, manualComplete);
						if(manualComplete)
						{
							//We do not need to remove the last item here
							await FDUtil.ShowStopFD(currentStop, TripPlanConstants.O_COMPLETE_KEY,
								() => 
								{ 
									TriggerUnloadCartFD(stop, async () => { }, 
										() => 
										{ 
											stop.DepartTime = default(DateTime); 
											stop.Status = previousStatus; 
										},removeLastItem: false);
								}, 
								() => 
								{ 
									stop.DepartTime = default(DateTime); 
									stop.Status = previousStatus; 
								});
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks the given stop complete, then reconciles its StopGroup with PENDING as the status
		/// to restore. A cancel inside reconciliation therefore leaves the group PENDING.
		/// Afterwards it updates unload status and sends COMPLETE for the group.
		/// </summary>
		public async Task DepartStopGroupContainCheckIn(Stop stop, bool checkOdC, bool isAutoComplete, bool isUnload)
		{
			stop.DepartTime = DateTime.Now;
			stop.Status = RoutingStatus.COMPLETE;

			var ucUtil = new UnloadCartUtil(Container);
			await DepartStopReconciliationOnMainThread(stop.StopGroup,RoutingStatus.PENDING, checkOdC, false, isAutoComplete, ucUtil);
			SetUnloadStatusIfNeeded(stop.StopGroup, isUnload);
			Routing.SendSetStatusForStop(stop.StopGroup, RoutingStatus.COMPLETE, false);
		}

		/// <summary>
		/// SetUnloadStatus runs for every stop. Only dispatch stops also take the isUnload flag and
		/// have their trip's unload status recomputed and sent.
		/// </summary>
		void SetUnloadStatusIfNeeded(Stop stop, bool isUnload)
		{
			SetUnloadStatus(stop);
			if (stop.IsDispatch)
			{
				stop.IsUnloadComplete = isUnload;
				Routing.SetUnloadStatusForTrip((Trip)stop.ParentTrip);
				Routing.SendSetUnloadStatusForTrip((Trip)stop.ParentTrip, false);
			}
		}

		/// <summary>
		/// Close-flow counterpart of DepartStopGroupContainCheckIn. With manualComplete,
		/// unload-cart field data is sent for this stop's UnloadCartGroupId after the group's own
		/// send inside CloseStopGroupOnMainThreadAsName.
		/// </summary>
		public async Task CloseStopGroupContainCheckIn(Stop stop, bool checkOdC, bool isAutoComplete, bool isUnload,bool manualComplete)
		{
			stop.DepartTime = DateTime.Now;
			stop.Status = RoutingStatus.COMPLETE;

			await CloseStopGroupOnMainThreadAsName(stop.StopGroup,RoutingStatus.PENDING, checkOdC, null, isAutoComplete,manualComplete);
			SetUnloadStatusIfNeeded(stop.StopGroup, isUnload);
			if(manualComplete)
				Routing.SendUnloadCartFieldDataForStopGroup(stop.UnloadCartGroupId);
			Routing.SendSetStatusForStop(stop.StopGroup, RoutingStatus.COMPLETE, false);
		}

		public async Task DepartAllStop(Stop stop, bool checkOdC, bool isAutoComplete)
		{
			// Every departable item of the parent trip is marked COMPLETE up front. If ParentTrip
			// is not a Trip, normalStops stays empty and no trip forms are shown at the end.
			var tripPlanViewModel = Services.App.GetActivity().ViewModel;
			var normalStops = new List<Stop>();
			(stop.ParentTrip as Trip)?.GetAllDepartableItems().ForEach(s =>
			 { 
					s.DepartTime = DateTime.Now;
					s.Status = RoutingStatus.COMPLETE;
					normalStops.Add(s);
			 });

			var floatStops = new List<Stop>();
			// The list copy means ForEach runs over a snapshot of the associated float groups.
			new List<StopGroup>(Trip.GetAllAssociatedFloatStops(tripPlanViewModel.Routes)).ForEach(f =>
				{
					// Only float groups that are not final yet are departed. The final ones are left
					// as they are.
					if (!f.HasFinalStatus)
					{
						f.DepartTime = DateTime.Now;
						f.Status = RoutingStatus.COMPLETE;
						floatStops.Add(f);
					}
				});

			using (Services.BusyIndicator.Busy("DepartAllStop"))
			{ 
				// Runs off the UI thread under a busy indicator. Each float group is reconciled
				// one at a time by blocking on Wait, while the reconciliation itself hops to the
				// main thread for its forms.
				await Task.Factory.StartNew(() => {
					normalStops.ForEach(normalStop => Routing.SetCompleteForStop(normalStop, checkOdC, isAutoComplete, false, null));
					var ucUtil = new UnloadCartUtil(Container);
					floatStops.ForEach(floatStop => DepartStopReconciliationOnMainThread(floatStop, RoutingStatus.PENDING, checkOdC, false, isAutoComplete,ucUtil).Wait());
				});
			}

			tripPlanViewModel.Refresh();
			PhaseDispatcher.MainActivity.HandleChangePhase();

			// The two branches make the same call, so trip-complete forms appear when any departed
			// stop is a dispatch or a pickup.
			if (normalStops.FirstOrDefault(s => s.IsDispatch) != null)
			{
				FieldDataService.ShowTripCompleteFieldDataForms(TripPlanConstants.O_COMPLETE_KEY, RouteLevel.OnTripComplete, normalStops, null, null, true, checkOdC, isAutoComplete, OnTripCloseHandler);
			}
			else if (normalStops.FirstOrDefault(s => s.IsPickup) != null)
			{
				FieldDataService.ShowTripCompleteFieldDataForms(TripPlanConstants.O_COMPLETE_KEY, RouteLevel.OnTripComplete, normalStops, null, null, true, checkOdC, isAutoComplete, OnTripCloseHandler);
			}
		}

		/// <summary>
		/// Cancel Complete The stop.
		/// this method is called on background thread.
		/// </summary>
		/// <param name="stop">Stop.</param>
		/// <param name="onSuccess">On success.</param>
		public async Task CancelCompleteStopGroup(Stop stop, Func<Task> onSuccess)
		{
			if(!DeviceUtil.OnMainThread)
			{ 
				await AsyncUtil.RunOnMainThread(async () => await CancelCompleteStopGroup(stop, onSuccess)); 
			}
			else
			{
				// Reverts the stop to PENDING and clears its depart time before cancelling the
				// unload-cart group, then awaits the caller's continuation.
				stop.Status = RoutingStatus.PENDING;
				stop.DepartTime = default(DateTime);

				var ucUtil = new UnloadCartUtil(Container);
				ucUtil.CancelGroup(stop.StopGroup);

				await onSuccess();
			}
		}

		/// <summary>
		/// Cancel Complete The stop.
		/// this method is called on background thread.
		/// Do not have UnloadCart,just as cancel complete a stop.
		/// </summary>
		/// <param name="stop">Stop.</param>
		/// <param name="onSuccess">On success.</param>
		public async Task CancelCompleteStopContainCheckIn(Stop stop, Func<Task> onSuccess)
		{
			if(!DeviceUtil.OnMainThread)
			{ 
				await AsyncUtil.RunOnMainThread(async () => await CancelCompleteStopContainCheckIn(stop, onSuccess)); 
			}
			else
			{
				// Same reversal as CancelCompleteStopGroup, without touching any unload-cart
				// group.
				stop.Status = RoutingStatus.PENDING;
				stop.DepartTime = default(DateTime);

				await onSuccess();
			}
		}

		/// <summary>
		/// Cancel Complete The whole trip.
		/// this method is called on background thread.
		/// </summary>
		public async Task CancelCompleteTrip(Stop stop, Func<Task> onSuccess)
		{
			if(!DeviceUtil.OnMainThread)
			{ 
				await AsyncUtil.RunOnMainThread(async () => await CancelCompleteTrip(stop, onSuccess)); 
			}
			else
			{
				var tripPlanViewModel = Services.App.GetActivity().ViewModel;

				var normalStops = new List<Stop>();
				(stop.ParentTrip as Trip)?.GetAllDepartableItems().ForEach(s =>
 				{ 
						// Unlike DepartAllStop, which skipped final float groups, every departable
						// item and every associated float group is set to PENDING here.
						s.Status = RoutingStatus.PENDING;
						normalStops.Add(s);
				});

				var floatStops = new List<Stop>();
				new List<StopGroup>(Trip.GetAllAssociatedFloatStops(tripPlanViewModel.Routes)).ForEach(f =>
					{
						f.Status = RoutingStatus.PENDING;
						floatStops.Add(f);
					});

				// Local status changes are sent to routing first. Then the unload-cart groups of
				// the float stops are cancelled and the trip plan is refreshed before onSuccess.
				normalStops.ForEach(normalStop => Routing.SendSetStatusForStop(normalStop, RoutingStatus.PENDING));
				floatStops.ForEach(floatStop => Routing.SendSetStatusForStop(floatStop, RoutingStatus.PENDING));

				var ucUtil = new UnloadCartUtil(Container);
				floatStops.ForEach(fStop=>{ucUtil.CancelGroup(fStop);});
				tripPlanViewModel.Refresh();
				await onSuccess();
			}
		}

		/// <summary>
		/// Sends the unload cart field data for stop.
		/// this method needs to run on main thread.
		/// </summary>
		/// <returns>The unload cart field data for stop.</returns>
		/// <param name="stop">Stop.</param>
		Task TriggerUnloadCartFD(Stop stop, Func<Task> onSuccess, Action onCancel, bool alwaysShow = false,bool removeLastItem = true)
		{
			// Thin wrapper over ShowFormsForUnloadCart. By default alwaysShow is false and
			// removeLastItem is true; callers pass removeLastItem: false where the last item must
			// stay.
			return FieldDataService.ShowFormsForUnloadCart(stop, onSuccess, onCancel, alwaysShow,removeLastItem);
		}

		public async Task OnStopGroupComplete(List<Stop> stops, bool checkOdC, bool isAutoComplete, Action uiAction)
		{
			// SetCompleteForStop runs for each stop on a background task. uiAction is then queued
			// on the main thread, and only when one was given.
			await Task.Factory.StartNew(()=>{stops.ForEach(s=>Routing.SetCompleteForStop(s, checkOdC, isAutoComplete, false, null));});

			if (uiAction != null)
				Device.BeginInvokeOnMainThread(uiAction);
		}
	}
}
