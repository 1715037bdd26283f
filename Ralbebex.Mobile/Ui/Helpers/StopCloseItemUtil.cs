/*
 * Decides what happens to a stop's unfinished items when the user tries to close the stop. A
 * caller builds the helper with the items, either given directly or as the pending items from a
 * tier manager. It then calls CloseUnfinishedItems, CloseAuthSignerStop or CloseKeepOpenItems,
 * each of which first stores the stop in the Stop property that every later step reads. Depending
 * on the configured mode and the stop's flags, control goes to a dialog. The dialog's choices
 * either close the items through an adjust-reason page, keep them open on a replicated stop, or,
 * in delivery mode, complete the items, jobs and stop through nested continuation lambdas from
 * field-data, odometer and unload steps.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Interfaces;

using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Enums;

using Xamarin.Forms;

using Ralbebex.Mobile.Ui.Views;

using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Models;

using Ralbebex.Mobile.UiControls;

using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;

using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.FieldData.Services;

using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Ui.Helpers
{
	public class StopCloseItemUtil : ServiceUtil
	{
		#region Properties
		/// <summary>
		/// A null list makes the lifted comparison false, so a helper built with a null tier
		/// manager reports no items.
		/// </summary>
		public bool HasItemsToClose { get => ItemsToClose?.Count > 0;}
		protected Stop Stop { get; set; }
		protected List<Item> ItemsToClose { get; set; }
		public FieldDataUtil FdUtil { get => Resolver.Resolve<FieldDataUtil>(); }
		/// <summary>
		/// Auto-submit is allowed for any non-reconcile stop, and for a reconcile stop only when it
		/// is an ad hoc depot.
		/// </summary>
		private bool OkToAutoSubmit { get => !Stop.IsReconcileStop || Stop.IsAdHocDepot; }
		#endregion
		
		#region Constructors
		public StopCloseItemUtil(Unity.IUnityContainer container, List<Item> items) : base(container) 
		{
			ItemsToClose = items;
		}
		
		/// <summary>
		/// With a null tmbMgr, ItemsToClose stays null, so CloseUnfinishedItems returns right after
		/// resetting the keep-open flag and CloseItems does nothing.
		/// </summary>
		public StopCloseItemUtil(Unity.IUnityContainer container, TierModelCollectionManager tmbMgr ) : base(container)
		{
			if( tmbMgr != null )
			{
				// Selecting from the unfiltered items means pending items hidden by the current
				// view filter are still included.
				ItemsToClose = tmbMgr.SelectUnfilteredItems(i => i.Status.IsPending());
			}
		}
		#endregion
		
		#region Methods
		public void CloseUnfinishedItems(Stop stop, Action keepOpenCallback, Action stopCloseCallback = null)
		{
			// Stored before anything else because the dialog callbacks, OkToAutoSubmit and the
			// completion chain all read Stop later.
			Stop = stop;
			//Reset keep open always since we don't relaunch the screen.
			stop.HasKeepOpenItems = false;
			
			if (ItemsToClose == null)
				return;

			// Outside delivery mode and 2020 mode, nothing past the flag reset happens.
			if(Config.IsDeliveryMode)
			{
				// ItemsToClose are all unfinished items, so it is not possible
				// to have a different shape example: items to close(reconcile = yes) (reconcileable = yes) items Not to close(reconcile = no) (reconcileable = no)

				// filter for reconcile items that have FD associated to them
				var util = Resolver.Resolve<ItemStatusUtil>();

				// When the completion field data exists for any item, that field-data flow takes
				// over and no dialog is shown. CloseRemainingDeliveryMode repeats this check with
				// false as the last argument after the user confirms.
				if (util.CheckedItemsContainsFD(ItemsToClose, i => FdUtil.ItemFDExist(i, util.IdentifyCompleteFd(i)), true))
				{
					//nothing to do because the complete all FD will open up
					return;
				}
				else
				{
					DisplayDeliveryDialog(keepOpenCallback, stopCloseCallback);
				}
			}
			else if( Config.Is2020Mode )
			{
				// Auth-signer stops skip the dialog and are kept open straight away.
				if(stop.AuthSignerRequired)
				{
					KeepOpenStop(keepOpenCallback);
				}
				else
				{
					//the user is already on Stop Detail so always show the pop to let the User decide to keep items or close them
					CheckCloseStopOptions(keepOpenCallback, stopCloseCallback, !stop.IsAdHocDepot);
				}
			}
		}

		/// <summary>
		/// The same callback serves as both the keep-open and the close callback, and completeStop
		/// is forced true.
		/// </summary>
		public void CloseAuthSignerStop(Stop stop, Action stopCompleteCallback)
		{
			Stop = stop;
			CheckCloseStopOptions(stopCompleteCallback, stopCompleteCallback, true);
		}

		/// <summary>
		/// Depot stops always get the plain close dialog whatever ItemCompleteOption says. With
		/// AlwaysServiceAll, non-depot stops get only an alert, so neither callback runs.
		/// </summary>
		private void CheckCloseStopOptions(Action keepOpenCallback, Action stopCloseCallback=null, bool completeStop = false)
		{
			if( (Config.ItemCompleteOption == ItemCompleteOption.AlwaysServiceAll) && !Stop.IsDepot )
			{
				DisplayServiceAllAlert();
			}
            else if (Config.ItemCompleteOption == ItemCompleteOption.OptionalServiceAll && !Stop.IsDepot )
			{
				DisplayCloseOrKeepOpenDialog(keepOpenCallback, stopCloseCallback, completeStop);
			}
			else
			{
				DisplayCloseDialog(stopCloseCallback, completeStop);
			}
		}

		public void DisplayServiceAllAlert()
		{
			AlertDialog closeDialog = new AlertDialog();
			closeDialog.Message = Localization.Images.ServiceItems_ItemsMustBeCompletedMessage;
			closeDialog.Title = Localization.Images.ServiceItems_StopNotComplete;
			closeDialog.Show();
		}

		/// <summary>
		/// Only the Yes answer starts completion; declining just dismisses the dialog without
		/// calling onDone or stopCompleteCallback.
		/// </summary>
		public void DisplayDeliveryDialog(Action onDone, Action stopCompleteCallback)
		{
			var closeDialog = new YesNoDialog();
			closeDialog.Message = Localization.Images.ServiceItems_CompleteAll;
			closeDialog.Title = Localization.Images.ServiceItems_StopNotComplete;
			closeDialog.OnOk = () =>
			{
				CloseRemainingDeliveryMode(onDone, stopCompleteCallback);
			};
			closeDialog.Show();
		}
#region CloseItemDeliveryMode

		public IFieldDataSqlService SqlService { get; set; }

		/// <summary>
		/// Being async void, this returns to the dialog's OnOk at its first await while the
		/// completion work carries on.
		/// </summary>
		protected async void CloseRemainingDeliveryMode(Action onDone, Action stopCompleteCallback)
		{
			var itemUtil = Resolver.Resolve<ItemStatusUtil>();

			// filter for reconcile items that have FD associated to them
			var containsReconcileFD = itemUtil.CheckedItemsContainsFD(ItemsToClose, i => FdUtil.ItemFDExist(i, itemUtil.IdentifyCompleteFd(i)), false);
			if (containsReconcileFD)
			{
				//nothing to do because the complete all FD will open up
				return;
			}
			
			// The first item's parent job is the one sent CompleteJob here, and again at the end
			// of CompleteReconcileStop.
			var jobToSend = ItemsToClose.First()?.ParentJob;

			await Routing.SendJobRequest(jobToSend, new MessageConfig(Commands.CompleteJob));

			// The reconcile path is taken under stop-level completion or when exactly one job
			// lacks a final status. For example, jobs A (final) and B (not final) give a count of
			// 1.
			if (Stop.IsReconcileStop && (Config.RouteCompleteOperation == CompleteOperation.StopLevel || Stop.Jobs.Where(j => !j.HasFinalStatus)?.Count() == 1))
			{
				var pI = Resolver.Resolve<IProgressIndicator>();

				Stop.DepartTime = DateTime.Now;

				// With one item, CompleteReconcileStop is passed as SetItemStatus's continuation.
				// With several, the items are completed one after another on a background task
				// under a busy indicator, and CompleteReconcileStop is then awaited directly.
				if (ItemsToClose.Count == 1)
				{
					await itemUtil.SetItemStatus(ItemsToClose.FirstOrDefault(), RoutingStatus.COMPLETE, ItemStatusUtil.CompleteOption.ALLITEMS, async () => { await CompleteReconcileStop(pI, jobToSend); }, null);
				}
				else
				{
					pI.SetBusy(true, Localization.Images.StopDetail_CompletingStop, false, null);
					await Task.Run(async () =>
					{
						foreach (var item in ItemsToClose)
						{
							await itemUtil.SetItemStatus(item, RoutingStatus.COMPLETE, ItemStatusUtil.CompleteOption.ALLITEMS, null, null);
						}
					});
					await CompleteReconcileStop(pI, jobToSend);
				}
			}
			else
			{
				// A set, so a job shared by several items is completed and shown its forms only
				// once.
				var parentJobs = new HashSet<Job>();
				ItemsToClose.ForEach(i =>
				{
					Routing.SetCompleteForItem(i);
					// Only parent jobs in DEPART or DepartedDeferred status are queued for
					// completion here.
					if (i.ParentJob != null && (i.ParentJob.Status == RoutingStatus.DEPART || i.ParentJob.Status == RoutingStatus.DepartedDeferred))
					{
						parentJobs.Add(i.ParentJob);
					}
				});

				// Jobs with no items are also queued, since no item completion would otherwise
				// reach them.
				foreach (var j in Stop.Jobs)
				{
					if (!j.HasItems)
						parentJobs.Add(j);
				}

				if (parentJobs.Any())
				{
					// Captured so that resetStop can undo the depart time and status if the user
					// backs out of a job form.
					var previousStatus = Stop.Status;

					Action resetStop = () =>
					{
						Stop.DepartTime = default(DateTime);
						Stop.Status = previousStatus;
					};
					
					// The odometer check runs first. Its continuation walks the queued jobs and
					// shows each job's On_Complete forms. Each form's continuation marks the job
					// complete, sends CompleteJob, then closes the stop or navigates.
					OdometerService.CheckOdometer(OdometerUtil.CheckOnCompleteStop(Stop, Config), Formatter.GetStopOdometerLabel(Stop.ParentTrip.ParentRoute, (string)Localization.Images.Odometer_End), async () =>
					  {
					  	await Task.Run(async () =>
					  	{
					  		foreach (var job in parentJobs)
					  		{
					  			await FieldDataService.ShowFieldDataForms("On_Complete", RouteLevel.Job, job.JobType, job, job.Id, async () =>
					  			{
					  				await Task.Factory.StartNew(() => { Routing.SetCompleteForJob(job); });
					  				await Routing.SendJobRequest(job, new MessageConfig(Commands.CompleteJob));

					  				// Once every job is complete the stop is closed. Otherwise the
					  				// user returns to the item list under stop-level completion,
					  				// or to the job list under job-level completion or when the
					  				// first job has all its items done.
					  				if (Stop.AllJobsCompleted)
					  				{
					  					await Task.Factory.StartNew(() => CloseStop(resetStop, previousStatus, stopCompleteCallback));
					  				}
					  				else if (Config.RouteCompleteOperation == CompleteOperation.StopLevel)
					  				{
					  					Navigation.ReturnToPage<ItemListPage>();
					  				}
					  				else if (Config.RouteCompleteOperation == CompleteOperation.JobLevel || jobToSend.HasAllItemsCompleted)
					  				{
					  					Navigation.ReturnToPage<JobListPage>();
					  				}
					  			}, resetStop, job.JobName, false, false, false, false, null);
					  		}
					  	});
					  }, null);
				}
			}
		}

		/// <summary>
		/// Runs this chain of continuations in order: pre-trip safety check, stop On_Complete
		/// forms, unload-cart forms, stop completion, optional reconciliation, CompleteJob, then
		/// the stop list. Backing out of either form clears DepartTime.
		/// </summary>
		private async Task CompleteReconcileStop(IProgressIndicator pI, Job jobToSend)
		{
			var stopUtil = Resolver.Resolve<StopUtil>();

			new RouteUtil(Container).CheckForPreTripSafetyCheck(Stop.ParentTrip.ParentRoute, async () =>
			{
				await FdUtil.ShowStopFD(Stop, "On_Complete", async () =>
				{
					await stopUtil.TriggerUnloadCartFD(Stop, async () =>
					{
						await Routing.SetCompleteForStop(Stop, OdometerUtil.CheckOnCompleteStop(Stop, Config));

						// Reconciliation runs only for reconcile stops of the default stop type
						// outside 2020 mode, on a background task with a busy indicator.
						if (Stop.IsReconcileStop && Stop.StopType == default(StopTypes) && !Config.Is2020Mode)
						{
							var reconcileUtil = Resolver.Resolve<IReconcileService>();
							pI.SetBusy(true, Localization.Images.StopDetail_CompletingStop, false, null);
							await Task.Run(() =>
							{
								reconcileUtil.DoStopReconciliation(Stop);
								reconcileUtil.DepartReconcilePostProcessing();
							});
						}

						await Routing.SendJobRequest(jobToSend, new MessageConfig(Commands.CompleteJob));
						Navigation.ReturnToPage<StopListPage>();
					}, () => { Stop.DepartTime = default(DateTime); });
				}, () => { Stop.DepartTime = default(DateTime); });
			}, null);
		}

		/// <summary>
		/// Proceeds only if every job has a final status; otherwise it logs an error and leaves the
		/// stop as is. Status and depart time are set before the forms, and onBack is passed to the
		/// forms as their back action.
		/// </summary>
		protected async Task CloseStop(Action onBack, RoutingStatus previousStatus, Action afterStopCompleteUIAction = null)
		{
			if (Stop.Jobs.All(j => j.HasFinalStatus))
			{
				Stop.Status = RoutingStatus.COMPLETE;
				Stop.DepartTime = DateTime.Now;

				await FdUtil.ShowStopFD(Stop, "On_Complete", async () =>
				{
					// Geo completion applies to customer stops when geo stops are enabled and
					// every other geo stop is final or Deferred. Its forms cover the eligible geo
					// stops plus this one.
					if (Stop.IsCustomerStop && Config.EnableGeoStops && Stop.GeoStops.Where(s => s.Id != Stop.Id).All(s => s.HasFinalStatus || s.Status == RoutingStatus.Deferred))
					{
						Stop.GeostopFutureStatus = RoutingStatus.COMPLETE;
						var geoStops = Stop.GeoStops.Where(s => s.OkToSendGeoStopStatus || s.Id == Stop.Id).ToList();
						await FieldDataService.ShowFieldDataForms("On_GeoComplete", RouteLevel.Stop, geoStops, async () => { await CompleteStop(previousStatus, afterStopCompleteUIAction); }, onBack, false);
					}
					else
					{
						await CompleteStop(previousStatus, afterStopCompleteUIAction);
					}
				}, onBack);
			}
			else
			{
				Logger.Error("Stop could not be closed. Not all jobs are completed");
			}
		}

		/// <summary>
		/// Runs after CloseStop has set the status to COMPLETE, and puts back the earlier status
		/// before calling Routing.SetCompleteForStop.
		/// </summary>
		private async Task CompleteStop(RoutingStatus previousStatus, Action afterStopCompleteUIAction)
		{
			var stopUtil = Resolver.Resolve<StopUtil>();

			await stopUtil.TriggerUnloadCartFD(Stop, async () =>
			{
				Stop.Status = previousStatus;
				await Routing.SetCompleteForStop(Stop, OdometerUtil.CheckOnCompleteStop(Stop, Config));

				// When the whole trip is done and the app is not in merchandiser mode, the trip is
				// ended and the dashboard shown; otherwise the after-stop action runs with the UI
				// callback.
				if (Stop.ParentTrip.HasAllStopsCompleted && !Config.IsMerchandiser)
				{
					var rU = new RouteUtil(Container);
					await rU.EndTrip(Stop.ParentTrip.ParentRoute, null, () => Navigation.ReturnToPage<DashboardView>()); // this is "completing" the route on field data handling.
				}
				else
				{
					await stopUtil.AfterStopCompleteAction(Stop, afterStopCompleteUIAction);
				}
			}, null);
		}

		#endregion
		#region Close Dialog Support

		private void DisplayCloseDialog(Action callback = null, bool completeStop = false)
		{
			var dialog = new YesNoDialog();
			dialog.Title = Localization.Images.ServiceItems_StopNotComplete;
			dialog.Message = Localization.Images.ServiceItems_CloseMessage;
			dialog.OnOk = () => 
			{
				// completeStop and OkToAutoSubmit are passed through to the adjust-reason page.
				CloseItems(callback, completeStop, OkToAutoSubmit);
			};
			dialog.Show();
		}

		private void DisplayCloseOrKeepOpenDialog(Action keepOpenCallback, Action callback, bool completeStop)
		{
			var dialog = new OptionDialog
			{
				Title = Localization.Images.ServiceItems_StopNotComplete,
				Message = Localization.Images.ServiceItems_CloseOrKeepOpenMessage,
				Button1Text = Localization.Images.ServiceItems_Close,
				Button2Text = Localization.Images.ServiceItems_Keep,
				OnButton1 = () =>
				{
					CloseItems(callback, completeStop, OkToAutoSubmit);
				},
				OnButton2 = () =>
				{
					OnUserSelectedKeepOpen(keepOpenCallback);
				}
			};

			dialog.Show();
		}

		/// <summary>
		/// For auth-signer stops the stop departs and stays open through StopUtil, and
		/// keepOpenCallback is not invoked.
		/// </summary>
		private void OnUserSelectedKeepOpen(Action keepOpenCallback)
		{
			if(Stop.AuthSignerRequired)
			{
				var stopUtil = Resolver.Resolve<StopUtil>();
				stopUtil.DepartAndKeepOpenAuthStop(Stop);
			}
			else
			{
				KeepOpenStop(keepOpenCallback);
			}
		}

		/// <summary>
		/// The flag is set before the optional callback, so the callback already sees the stop
		/// marked as having kept-open items.
		/// </summary>
		private void KeepOpenStop(Action keepOpenCallback)
		{
			Stop.HasKeepOpenItems = true;

			if(keepOpenCallback != null)
			{
				keepOpenCallback();
			}
		}
		#endregion Close Dialog Support
		#region Keep Open


		public void CloseKeepOpenItems(Stop stop, bool alwaysCreateStop = false)
		{
			Stop = stop;
			KeepOpen(alwaysCreateStop);
		}

		/// <summary>
		/// Any exception, including one from a null ItemsToClose, is logged and swallowed, and the
		/// flag reset is then skipped.
		/// </summary>
		protected void KeepOpen(bool alwaysCreateStop = false)
		{
			try
			{
				//For merchandiser OUC make sure new stop is always created during the completing stop, even when there are no new items.
				if (alwaysCreateStop || ItemsToClose.Any())
				{
					var replicator = new StopReplicator();
					// Keep-open items are split before the new stop is created, so the new stop
					// gets the remaining pieces.
					var newStop = replicator.CreateNewStop(Stop, GetKeepOpenItems(ItemsToClose), false);
					newStop.KeepOpenSourceStopDbId = Stop.Id; //This is to save the keep open source id in the keep opent step that will then map back to Onsite (in 2020)
					ItemsToClose.ForEach((item) =>
					{
						// After splitting, an item is COMPLETE only if its Pcs equals its
						// ActualPcs. For example, Pcs 10, ActualPcs 4, RemainingPcs 6 leaves the
						// original at 6 pieces with 0 actual, so it becomes KEPT_OPEN.
						item.Status = (item.ActualPcs == item.Pcs) ? RoutingStatus.COMPLETE : RoutingStatus.KEPT_OPEN; //set status of original items
					});
				}

				Stop.HasKeepOpenItems = false;
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Keep open error -- " + ex.Message);
			}
		}

		/// <summary>
		/// Every item goes into the returned list. An item with pieces already done is split: a
		/// copy carrying ActualPcs stays on the job as done work, and the original is removed from
		/// the job's Items and keeps only RemainingPcs.
		/// </summary>
		protected List<Item> GetKeepOpenItems(List<Item> itemsToClose)
		{
			var keepOpenItems = new List<Item>();

			foreach (Item item in itemsToClose)
			{
				keepOpenItems.Add(item);
				if (item.ActualPcs > 0)
				{
					var newItem = new Item();
					newItem.CopyItem(item, item.ParentJob, false, false, true);
					newItem.Pcs = item.ActualPcs;
					newItem.ActualPcs = item.ActualPcs;
					newItem.RemainingPcs = 0;
					item.ParentJob.AddItem(newItem);
					item.Pcs = item.RemainingPcs;
					item.ActualPcs = 0;
					item.ParentJob.Items.Remove(item);
				}
			}

			return keepOpenItems;
		}
#endregion

		/// <summary>
		/// Does nothing for a null or empty list. Otherwise it pushes the adjust-reason page for
		/// all items, and the callback runs only when that page submits.
		/// </summary>
		public async Task CloseItems(Action callback = null, bool completeStop = false, bool autoSubmit=true)
		{
			if (ItemsToClose == null || ItemsToClose.Count == 0)
				return;

			var closeItemsView = AdjustItemReasonPage.Resolve(Container, ItemsToClose, true);
			closeItemsView.ViewModel.CompleteStop = completeStop;
			closeItemsView.OnSubmit = () =>
			{
				callback?.Invoke();
			};
			closeItemsView.AutoSubmit = autoSubmit;
			if (closeItemsView != null)
				await Navigation.PushAsync(closeItemsView);
		}
#endregion
	}
}
