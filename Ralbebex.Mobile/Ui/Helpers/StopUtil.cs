/*
 * Gathers stop helpers used around arriving at and completing a stop. It decides whether a stop
 * may be completed while jobs or items are unfinished, computes alert windows, and builds status
 * warnings, trip count text and address text. It also moves from a selected stop to the right
 * page, and swaps a stop back to its saved restore point. Static helpers take the configuration as
 * a parameter or resolve it. Instance methods use the inherited Config, Routing, Navigation and
 * Logger. The navigation methods write SelectedStop, SelectedJob and SelectedItem on the route
 * before pushing a page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Models;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Views;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
	public partial class StopUtil : ServiceUtil
	{
		private bool loggedReceiptArchiveWarning;

		/// <summary>
		/// These events go to the event broker under the topic string in each attribute, so
		/// subscribers bind to that string, not to the event member name.
		/// </summary>
		[GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.Publishes("StartGpsListening", typeof(EventHandler<StartGpsEventArgs>))]
		public event EventHandler<StartGpsEventArgs> StartGpsListenerEvent;

		[GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.Publishes("PostAutoArriveUpdate", typeof(EventHandler<AutoStatusEndEventArgs>))]
		public event EventHandler<AutoStatusEndEventArgs> PostUpdateUIUpdateEvent;

		[GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.Publishes("StopGpsListening")]
		public event EventHandler StopGpsEvent;

		/// <summary>
		/// May be null; CheckArriveOperation invokes it only after the OnlyDrops path has completed
		/// jobs.
		/// </summary>
		public Action UpdateItemsAction { get; set; }

		/// <summary>
		/// True when the stop completes by job or by stop, or the scan key is not item-level, but
		/// never for a load-cart member. For example, UsingItem with an item-level scan key gives
		/// false, and navigation goes to the item list instead.
		/// </summary>
		public bool CheckShowJobList(Stop stop)
		{
			CompleteOperation completeOperation = stop.CompleteOperation;
			if ((completeOperation == CompleteOperation.UsingJob || completeOperation == CompleteOperation.UsingStop || !Config.ScanKey.IsItemLevel) && !stop.IsLoadCartMember)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Needs delivery mode with job service time captured at the destination; reconcile stops
		/// qualify only when they have dependent stops.
		/// </summary>
		public static bool BeginRequired(Stop stop)
		{
			IConfiguration iConfiguration = Resolver.Resolve<IConfiguration>();
			if (iConfiguration.IsDeliveryMode && iConfiguration.JobServiceTime == CaptureJobServiceTime.AtDestination && (!stop.IsReconcileStop || stop.HasDependentStops))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null, not an empty list, when geo stops are disabled, so callers must check for
		/// null.
		/// </summary>
		public List<Stop> GetCustomerStopsInGeoStop(Stop stop)
		{
			List<Stop> geoStops = null;
			if (Config.EnableGeoStops)
			{
				geoStops = stop.GeoStops.Where((Stop s) => s.CustomerNumber == stop.CustomerNumber).ToList();
			}
			return geoStops;
		}

		/// <summary>
		/// Each stop is compared with the stop before it in the input, not with the last stop kept.
		/// Sequences 1,2,4,5 give 1,2,5, because 5 follows 4 even though 4 was dropped. Null input
		/// gives null and an empty list gives an empty list.
		/// </summary>
		public List<Stop> StopsInSequentialOrder(List<Stop> stops)
		{
			if (stops == null)
			{
				return null;
			}
			List<Stop> list = new List<Stop>();
			Stop[] array = stops.ToArray();
			for (int i = 0; i < array.Count(); i++)
			{
				Stop stop = array[i];
				int sequence = stop.Sequence;
				if (i == 0 || array[i - 1].Sequence == sequence - 1)
				{
					list.Add(stop);
				}
			}
			return list;
		}

		/// <summary>
		/// False when the route's trip has not started or the stop already has a final status.
		/// GetStatusChangeWarningMsg tests the same two conditions in the same order.
		/// </summary>
		public static bool GetStatusChangeWarning(Stop stop)
		{
			bool result = true;
			if (!stop.ParentTrip.ParentRoute.IsTripStarted)
			{
				result = false;
			}
			else if (stop.HasFinalStatus)
			{
				result = false;
			}
			return result;
		}

		public static string GetStatusChangeWarningMsg(Stop stop, ILocalizationService localization)
		{
			// This key is used only when the trip has started and the stop is not final.
			string value = "StopStatusWarning_ChangeBlocked";
			if (!stop.ParentTrip.ParentRoute.IsTripStarted)
			{
				value = "StopStatusWarning_TripNotStarted";
			}
			else if (stop.HasFinalStatus)
			{
				value = "StopStatusWarning_StopComplete";
			}
			return localization.GetString(value);
		}

		/// <summary>
		/// Never shown for breaks or in Themeless mode. FpTime and PpTime always show it; other
		/// modes need an open or close string, or a valid earliest or latest time.
		/// </summary>
		public static bool GetConfAlertVisibility(Stop stop, IConfiguration config)
		{
			if (!stop.IsBreak && config.ApplicationInfo.ApplicationMode != ApplicationMode.Themeless)
			{
				if (config.TimeBasedAlert == TimeBaseAlert.FpTime || config.TimeBasedAlert == TimeBaseAlert.PpTime)
				{
					return true;
				}
				if (!string.IsNullOrEmpty(stop.Open) || !string.IsNullOrEmpty(stop.Close) || stop.EarliestTime.IsValidDateTime() || stop.LatestTime.IsValidDateTime())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Skips when the stop is missed, the mode is None, PlannedTime has no valid planned time,
		/// or the projected time is invalid.
		/// </summary>
		public static bool SkipTimeBasedAlert(Stop stop, TimeBaseAlert mode, DateTime planned, DateTime projected)
		{
			if (!stop.HasMissedStatus && mode != TimeBaseAlert.None && (mode != TimeBaseAlert.PlannedTime || planned.IsValidDateTime()))
			{
				return !projected.IsValidDateTime();
			}
			return true;
		}

		/// <summary>
		/// Gives an empty string when the route or its serviced trip is null.
		/// </summary>
		public static string GetTripCountInfo(IRoute route, ILocalizationService localization)
		{
			if (route?.ServicedTrip != null)
			{
				return GetTripCountInfo(route.ServicedTrip, localization);
			}
			return "";
		}

		/// <summary>
		/// The key follows the mix of skipped and missed stops. The arguments are the final-status
		/// count and the total stops, then the skipped and/or missed counts in that order.
		/// </summary>
		public static string GetTripCountInfo(Trip trip, ILocalizationService localization)
		{
			if (trip.HasSkippedStops && !trip.HasMissedStops)
			{
				return localization.Format("Dashboard_StopCountSkipped", trip.FinalStatusedStopCount, trip.Stops.Count, trip.SkipStatusedStopCount);
			}
			if (!trip.HasSkippedStops && trip.HasMissedStops)
			{
				return localization.Format("Dashboard_StopCountAndMissed", trip.FinalStatusedStopCount, trip.Stops.Count, trip.MissedStatusedStopCount);
			}
			if (trip.HasSkippedStops && trip.HasMissedStops)
			{
				return localization.Format("Dashboard_StopCountSkippedAndMissed", trip.FinalStatusedStopCount, trip.Stops.Count, trip.SkipStatusedStopCount, trip.MissedStatusedStopCount);
			}
			return localization.Format("Dashboard_StopCount", trip.FinalStatusedStopCount, trip.Stops.Count);
		}

		/// <summary>
		/// Also shows a toast when blocked, so call it only where feedback to the user is wanted.
		/// </summary>
		public static bool CanCompleteUnfinishedStop(Stop stop, IConfiguration config)
		{
			if (ManualCompleteRequired(stop, config))
			{
				new Toast("Common_ManualCompleteDisabled").Show();
				return false;
			}
			return true;
		}

		public static bool GetAllowCompleteUnfinishedStop(Stop stop, IConfiguration config)
		{
			// When scanning is required, item-completed stops are never allowed to complete
			// unfinished.
			if (config.AllowCompleteUnfinishedStop && (!config.ScanRequired || stop.CompleteOperation != CompleteOperation.UsingItem))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True means the stop may not be completed by hand yet. 2020 mode, disabled scanning and
		/// an empty scan key all allow completion. Customer and drop stops with automatic arrive
		/// never block.
		/// </summary>
		public static bool ManualCompleteRequired(Stop stop, IConfiguration config)
		{
			if (config.Is2020Mode)
			{
				return false;
			}
			if (!config.ScanEnabled || config.ScanKey.Key == string.Empty)
			{
				return false;
			}
			switch (stop.StopType)
			{
			case StopTypes.DELIVERY:
			case StopTypes.LoadCartMemberDelivery:
				if (config.CustomerStopArriveOperation == ArriveOperation.Auto)
				{
					return false;
				}
				return BlockCompleteUnfinishedDeliveryStop(stop, config);
			case StopTypes.PICKUP:
			case StopTypes.LoadCartMemberPickup:
				if (config.CustomerStopArriveOperation == ArriveOperation.Auto)
				{
					return false;
				}
				return BlockCompleteUnfinishedPickupStop(stop, config);
			case StopTypes.STARTDEPOT:
				if (config.Is2020Mode)
				{
					return false;
				}
				if (config.StartDepoArriveOperation == ArriveOperation.Auto)
				{
					return false;
				}
				// Start depots are judged by how they complete. UsingStop never blocks, and
				// UsingJob blocks only while jobs exist and some are incomplete. Any other
				// operation falls through to the allow-setting check.
				switch (stop.CompleteOperation)
				{
				case CompleteOperation.UsingStop:
					return false;
				case CompleteOperation.UsingJob:
					if (!stop.HasJobs || stop.AllJobsCompleted)
					{
						return false;
					}
					break;
				case CompleteOperation.UsingItem:
					// Jobs without items count as done; the check goes on only when some job with
					// items still has incomplete items.
					if (stop.HasJobs && !stop.Jobs.All((Job j) => !j.HasItems || j.HasAllItemsCompleted))
					{
						break;
					}
					return false;
				}
				return !GetAllowCompleteUnfinishedStop(stop, config);
			case StopTypes.BREAK:
				return false;
			case StopTypes.MultiCourierDrop:
				if (config.CustomerStopArriveOperation == ArriveOperation.Auto)
				{
					return false;
				}
				// Multi-courier drops carry both kinds of job, so either the pickup or the
				// delivery check blocks them.
				if (BlockCompleteUnfinishedPickupStop(stop, config))
				{
					return true;
				}
				if (BlockCompleteUnfinishedDeliveryStop(stop, config))
				{
					return true;
				}
				return false;
			default:
				return false;
			}
		}

		/// <summary>
		/// Blocks when completing unfinished stops is not allowed and any pickup job lacks a final
		/// status.
		/// </summary>
		public static bool BlockCompleteUnfinishedPickupStop(Stop stop, IConfiguration config)
		{
			if (!GetAllowCompleteUnfinishedStop(stop, config) && stop.Jobs.Where((Job j) => j.JobType.IsPickup()).Any((Job j) => !j.HasFinalStatus))
			{
				return true;
			}
			return false;
		}

		public static bool BlockCompleteUnfinishedDeliveryStop(Stop stop, IConfiguration config)
		{
			if (!GetAllowCompleteUnfinishedStop(stop, config))
			{
				IEnumerable<Job> jobs = stop.Jobs.Where((Job j) => j.JobType.IsDelivery());
				// With item-level scanning, any pending item in a delivery job blocks; otherwise
				// any delivery job without a final status blocks.
				if (config.ScanKey.IsItemLevel)
				{
					if (jobs.SelectMany((Job j) => j.Items).Any((Item i) => i.Status.IsPending()))
					{
						return true;
					}
				}
				else if (jobs.Any((Job j) => !j.HasFinalStatus))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Leaves the times alone only when both are already valid; if just one is valid, both are
		/// recomputed. Open and Close are read as HHmm on today's date.
		/// </summary>
		public static void SetAlertTimers(Stop stop, double timeTolPer)
		{
			if (stop.GreenTime.IsValidDateTime() && stop.YellowTime.IsValidDateTime())
			{
				return;
			}
			if (string.IsNullOrEmpty(stop.Open) || string.IsNullOrEmpty(stop.Close))
			{
				stop.GreenTime = default(DateTime);
				stop.YellowTime = default(DateTime);
				return;
			}
			DateTime dateTime = DateTimeFromAlertTimeStr(stop.Open);
			DateTime dateTime2 = DateTimeFromAlertTimeStr(stop.Close);
			// A close at or before the open means the window runs past midnight. For example, 2200
			// to 0200 becomes a 240-minute window that ends the next day.
			if (dateTime >= dateTime2)
			{
				dateTime2 = dateTime2.AddDays(1.0);
			}
			if (timeTolPer == 0.0)
			{
				stop.GreenTime = dateTime;
				stop.YellowTime = dateTime2;
			}
			else
			{
				// GreenTime moves into the window by timeTolPer percent. For example, 0800 to 1000
				// with 25 gives 120 minutes × 0.25 = 30, so green is 08:30 and yellow is 10:00.
				stop.GreenTime = dateTime.AddMinutes((dateTime2 - dateTime).TotalMinutes / 100.0 * timeTolPer);
				stop.YellowTime = dateTime2;
			}
		}

		private static DateTime DateTimeFromAlertTimeStr(string alertTimeStr)
		{
			// Reads characters 0–1 as hour and 2–3 as minute, with seconds zero. Shorter or
			// non-numeric strings throw from Substring or int.Parse.
			return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, int.Parse(alertTimeStr.Substring(0, 2)), int.Parse(alertTimeStr.Substring(2, 2)), 0);
		}

		/// <summary>
		/// Searches only the first trip and returns null when there is no match or the route has no
		/// trips or stops.
		/// </summary>
		public static Stop GetStopById(IRoute route, string stopId)
		{
			if (route != null && route.Trip != null && route.Trip.Count > 0 && route.Trip[0].HasStops)
			{
				foreach (Stop stop in route.Trip[0].Stops)
				{
					if (stop.Id == stopId)
					{
						return stop;
					}
				}
			}
			return null;
		}

		public static bool SetSelectedStopById(IRoute route, string stopId)
		{
			if (route != null)
			{
				// SelectedJob is cleared even on a miss, and SelectedStop then becomes null.
				route.SelectedStop = GetStopById(route, stopId);
				route.SelectedJob = null;
			}
			return route?.SelectedStop != null;
		}

		private void PrepareStopForArrive(Stop stop)
		{
			// Reconcile stops are handed only to the reconcile service and get none of the
			// preparation below.
			if (stop.IsReconcileStop)
			{
				Resolver.Resolve<IReconcileService>().CheckStop(stop);
				return;
			}
			if (!Config.Is2020Mode && (stop.IsCustomerStop || stop.StopType == StopTypes.LoadCartStop))
			{
				bool saveModifications = false;
				// Jobs whose non-geo dependency pickups are unfinished are marked Dependency,
				// together with their items.
				stop.Jobs?.Where((Job j) => !j.AreDependencyNonGeoPickupsFinished).ForEach((Job j) => {
					j.Status = RoutingStatus.Dependency;
					j.Items?.ForEach(delegate(Item i)
					{
						i.Status = RoutingStatus.Dependency;
					});
					// The flag lets the stop be saved once after the loop, and only if a job
					// changed.
					if (!saveModifications)
					{
						saveModifications = true;
					}
				});
				if (saveModifications)
				{
					Routing.SaveStop(stop);
				}
			}
			if (Config.Is2020Mode)
			{
				// BuildUp has the container inject dependencies into the new helper before empty
				// jobs each get an empty item.
				T2020EmptyJobUtil t2020EmptyJobUtil = Container.BuildUp(new T2020EmptyJobUtil());
				if (stop.HasJobs)
				{
					stop.Jobs.Where((Job j) => j.IsEmpty).ForEach(delegate(Job j)
					{
						t2020EmptyJobUtil.AddEmptyItem(j);
					});
				}
			}
		}

		public async Task NavigateToPage(IRoute route, string stopid, Action stayHomeAction = null)
		{
			// A failed lookup logs a warning and runs stayHomeAction instead of navigating.
			if (SetSelectedStopById(route, stopid))
			{
				if (Config.Is2020Mode)
				{
					// An ad hoc depot opens its dashboard only once complete; otherwise an alert
					// shows and its OK runs stayHomeAction.
					if (route.SelectedStop.IsAdHocDepot)
					{
						if (route.SelectedStop.Status == RoutingStatus.COMPLETE)
						{
							await Navigation.PushAsync<AdHocDepotDashboardView>();
						}
						else
						{
							new AlertDialog
							{
								Title = "AdHocDepotDashboard_Title",
								Message = "AdHocDepotDashboard_NotArrived",
								OnOk = stayHomeAction
							}.Show();
						}
						return;
					}
					// A completed start depot goes to load confirmation while that feature is
					// enabled and no load time is recorded yet.
					if (route.SelectedStop.StopType == StopTypes.STARTDEPOT && !route.ConfirmLoadTime.IsValidDateTime() && Config.ConfirmLoad.IsEnabled() && route.SelectedStop.Status == RoutingStatus.COMPLETE)
					{
						await Navigation.PushAsync<ConfirmLoadPage>();
						return;
					}
					route.SelectedJob = null;
					// Receiver-only drivers fill the On_Arrive field data first. Passing null
					// afterwards makes OkToShowAuthSignersPage false, so the item list opens
					// directly.
					if (Resolver.Resolve<IDriverOptionsService>().GetDriverOptions().UserIsReceiverOnly && !FieldDataService.StopFDCollected("On_Arrive", route.SelectedStop))
					{
						await FDUtil.ShowStopFD(route.SelectedStop, "On_Arrive", async delegate
						{
							await BeginItemLevelStop(null);
						});
					}
					else
					{
						await BeginItemLevelStop(route.SelectedStop);
					}
				}
				else if (CheckShowJobList(route.SelectedStop))
				{
					await Navigation.PushAsync<JobListPage>();
				}
				else
				{
					await Navigation.PushAsync<ItemListPage>();
				}
			}
			else
			{
				Logger.Warning("Unable to set SelectedStop for stopid " + stopid);
				stayHomeAction?.Invoke();
			}
		}

		public async Task NavigateToItemListPage(IRoute route, Item item)
		{
			route.SelectedStop = item.ParentStop;
			route.SelectedJob = item.ParentJob;
			route.SelectedItem = item;
			// JobListPage is pushed first when it applies, so ItemListPage sits above it and going
			// back reaches the job list.
			if (CheckShowJobList(route.SelectedStop))
			{
				await Navigation.PushAsync<JobListPage>();
			}
			await Navigation.PushAsync<ItemListPage>();
		}

		public async Task BeginItemLevelStop(Stop stop)
		{
			// The auth signers page is pushed through BeginInvokeOnMainThread, so this task
			// finishes before that push runs.
			if (OkToShowAuthSignersPage(stop))
			{
				AuthSignersPage page = AuthSignersPage.Resolve(Container);
				Device.BeginInvokeOnMainThread(async delegate
				{
					await Navigation.PushAsync(page);
				});
			}
			else
			{
				await StartItemListPage();
			}
		}

		private bool OkToShowAuthSignersPage(Stop stop)
		{
			// Needs a non-null, complete stop that requires an auth signer.
			if (stop != null && stop.AuthSignerRequired && stop.Status == RoutingStatus.COMPLETE)
			{
				return true;
			}
			return false;
		}

		public async Task StartItemListPage()
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			await Navigation.PushAsync<ItemListPage>();
			stopwatch.Stop();
			// Logs how long pushing the item list took.
			Logger.Debug($"===== ITEM PAGE LOADING : {stopwatch.Elapsed} =====");
		}

		public void StartItemListPageForAuthSigner(Stop stop, Contact signee)
		{
			// The signee is built from the chosen contact and saved before the item list opens.
			// The item list push is not awaited, so this method returns before navigation ends.
			stop.Signee = new Signee(signee);
			Routing.SaveSignee(stop);
			StartItemListPage();
		}

		public bool HasPendingJobs(Stop stop)
		{
			// A job counts as pending when it lacks a final status.
			return stop.Jobs.FirstOrDefault((Job j) => !j.HasFinalStatus) != null;
		}

		public bool HasPendingItems(Stop stop)
		{
			foreach (Job job in stop.Jobs)
			{
				// Only items with ENROUTE status count here, which is narrower than the IsPending
				// test used by the delivery block check.
				if (job.Items.FirstOrDefault((Item i) => i.Status == RoutingStatus.ENROUTE) != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Auto completes the whole stop with a callback that calls TryEndTrip, and returns true.
		/// OnlyDrops completes each unfinished job and returns false; any other operation does
		/// nothing.
		/// </summary>
		public bool CheckArriveOperation(Stop stop, ArriveOperation confOp)
		{
			if (confOp == ArriveOperation.Auto)
			{
				SetComplete(stop, delegate
				{
					TryEndTrip(stop);
				}, null);
				return true;
			}
			if (confOp == ArriveOperation.OnlyDrops && stop.HasJobs)
			{
				stop.Jobs.Where((Job j) => !j.HasFinalStatus).ForEach(delegate(Job j)
				{
					Routing.SetCompleteForJob(j);
				});
				UpdateItemsAction?.Invoke();
			}
			return false;
		}

		public bool ScanEnabledForStop(Stop stop)
		{
			return Routing.ScanEnabled(stop);
		}

		public void RestoreStop(Stop changedStop, Action<Stop> onStopRestored)
		{
			RestorePointDictionary restorePointDictionary = Resolver.Resolve<RestorePointDictionary>();
			Stop restorePoint = restorePointDictionary.GetRestorePoint(changedStop.Id);
			// Nothing happens when no restore point is stored for this stop id.
			if (restorePoint != null)
			{
				IDatabaseService iDatabaseService = Resolver.Resolve<IDatabaseService>();
				restorePoint.IsRestorePointStop = false;
				int index = changedStop.ParentTrip.Stops.IndexOf(changedStop);
				changedStop.IsRestorePointStop = true;
				// Inserting at the index pushes the changed stop one place down, and removing it
				// by reference leaves the restore point in its old position.
				changedStop.ParentTrip.Stops.Insert(index, restorePoint);
				changedStop.ParentTrip.Stops.Remove(changedStop);
				// The entry is removed by id and both stops are re-added with their flags swapped,
				// after both are written to the database.
				restorePointDictionary.RemovePoint(changedStop.Id);
				iDatabaseService.Update(restorePoint);
				iDatabaseService.Update(changedStop);
				restorePointDictionary.Add(changedStop);
				restorePointDictionary.Add(restorePoint);
				// Geo stops are recomputed for the route and the route is registered again before
				// the callback receives the restored stop.
				Routing.SetGeoStops(restorePoint.ParentTrip.ParentRoute);
				Resolver.RegisterInstance<IRoute>(restorePoint.ParentTrip.ParentRoute);
				onStopRestored?.Invoke(restorePoint);
			}
		}

		public Color GetDependentStopTextColor(Stop s)
		{
			// Highlights an unfinished pickup, start depot or multi-courier drop while the
			// selected stop is a load-cart-member pickup or a multi-courier drop with pickup jobs.
			if (!s.HasFinalStatus && (s.StopType.IsPickup() || s.IsStartDepot || s.StopType == StopTypes.MultiCourierDrop))
			{
				Route parentRoute = s.ParentTrip.ParentRoute;
				if (parentRoute.SelectedStop.StopType == StopTypes.LoadCartMemberPickup || (parentRoute.SelectedStop.StopType == StopTypes.MultiCourierDrop && parentRoute.SelectedStop.Jobs.Any((Job j) => j.JobType.IsPickup())))
				{
					return Formatter.GetColor("StopDetail_Highlight_Stop_TextColor");
				}
			}
			return Formatter.GetColor("StopDetail_Normal_Stop_TextColor");
		}

		public static string BuildCommaSeperatedList(params string[] args)
		{
			// Drops only nulls, so empty strings stay: ("A", null, "", "B") gives "A, , B".
			return string.Join(", ", args.ToList().Where((string w) => w != null).ToArray());
		}

		public static string BuildStopAddressStreet(Stop stop, ILocalizationService localization)
		{
			return BuildStopAddressStreet(stop.Address, stop.Address2, localization);
		}

		public static string BuildStopAddressStreet(string address, string address2, ILocalizationService localization)
		{
			// Both parts missing gives an empty string and one missing gives the other; only when
			// both are present is the localized pattern used.
			string text = TrimOrNull(address);
			string text2 = TrimOrNull(address2);
			if (text == null && text2 == null)
			{
				return string.Empty;
			}
			if (text2 == null)
			{
				return text;
			}
			if (text == null)
			{
				return text2;
			}
			return localization.Format("StopDetail_AddressStreet", text, text2);
		}
	}
}
