using GARVEVEX.Foundation.Core.Extensions;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Filters;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Ui.Helpers
{
	/// <summary>
	/// Utility class for adjusting an item, task, or stop that allows the process to the shared.
	/// </summary>
	public class ItemAdjustUtil
	{
		[Dependency] public IUnityContainer Container { get; set; }

		[Dependency] public IRoutingService Routing { get; set; }

		[Dependency] public IDatabaseService DbService { get; set; }

		[Dependency] public IConfiguration Config { get; set; }

		[Dependency]
		public ICustomerSignatureService CustomerSignatureService { get; set; }
		
		public SyncResponseReason Reason { get; set; }

		public string ReasonNote { get; set; }

		public string DispositionId { get; set; }

		public ItemAdjustUtil(SyncResponseReason reason, string reasonNote, SyncResponseDisposition disp)
		{
			Reason = reason;
			ReasonNote = reasonNote;
			// A null disposition leaves DispositionId null on every adjustment this instance
			// records.
			DispositionId = disp?.DispositionId;
		}

		/// <summary>
		/// Sets the status on the stop, jobs, and items to voided.
		/// </summary>
		/// <param name="stop">The stop to be voided.</param>
		/// <param name="restoreUtil">The restore util object for use during the flow.</param>
		public void VoidStop(Stop stop, RestoreUtil restoreUtil)
		{
			// Make sure stops are InComplete and not savedByDriver
			stop.Status = RoutingStatus.InComplete;
			stop.Signee = null;
			stop.IsCompleteIntentSent = false;
			stop.ReasonType = ReasonType.Void;
			stop.ReasonId = Reason.ReasonId;
			stop.ReasonNote = ReasonNote;

			stop.PalletSurrogates?.ForEach(p => p.Status = RoutingStatus.InComplete);

			// Only jobs that are Complete or ExceptionInComplete are reset and restored; jobs in
			// other states keep their status and items.
			stop.Jobs.Where(j => j.Status == RoutingStatus.COMPLETE || j.Status == RoutingStatus.ExceptionInComplete)
				.ForEach(j =>
				{
					j.Status = RoutingStatus.InComplete;

					// Void all items
					restoreUtil.RestoreJob(j);

					if (j.HasItems)
					{
						j.Items.ForEach(i =>
						{
							// Items saved by the driver keep that status here so RestoreItems can
							// handle them.
							if (i.Status != RoutingStatus.ExceptionSavedByDriver)
							{
								i.Status = RoutingStatus.InComplete;
							}

							// Items are restored one at a time, each after its own status change.
							restoreUtil.RestoreItems(new System.Collections.Generic.List<Item>(){i});
						});
					}
				});

			// This feature will have a PartiallyComplete status initially since all the items are voided.
			// Since you are forcing a void on an entire stop, we will set the job statuses to InComplete.
			// Also, status of items set to ExceptionSavedByDriver to be set to InComplete.
			// See method restoreUtil.RestoreItems.
			//
			// Job's SavedByDriver status handled in restoreUtil.RestoreJob call.

			// Remove customer signature, if applicable
			CustomerSignatureService.ClearCustomerSignature(stop.Id);

			// Remove any entered field data and images
			IFieldDataSqlService f = Container.Resolve<IFieldDataSqlService>();
			f.DeleteFieldDataValues(stop.Id);
			f.DeleteFieldDataImages(stop.Id);

			Routing.SetVoidForStop(stop);

			ItemFilterManager.ResetFilter(stop);
		}

		/// <summary>
		/// Drills down to set the statuses for incomplete stops.
		/// </summary>
		/// <param name="stop">The stop to change the status of the contents for.</param>
		public void CloseStop(Stop stop)
		{
			stop.ReasonType = ReasonType.Exception;
			stop.ReasonId = Reason.ReasonId;
			stop.ReasonNote = ReasonNote;

			// A stop the driver saved as rejected is closed as a reject and skips all item and job
			// handling.
			if (stop.Status == RoutingStatus.RejectSavedByDriver)
			{
				Routing.SetRejectForStop(stop, Config.Is2020Mode);
				return;
			}

			if (stop.HasJobs)
			{
				// Stays true only if every CloseItems call reports that all its items ended as
				// exceptions.
				bool closedAllItems = true;
				stop.Jobs.ForEach(job =>
				{
					if (job.HasItems)
					{
						if (!CloseItems(job.Items))
						{
							closedAllItems = false;
						}
					}

					// Set complete for jobs that don't have a finished status
					if (!job.HasFinishedStatus)
					{
						Routing.SetCompleteForJob(job);
					}
				});

				if (!stop.HasFinalStatus)
				{
					// Set stop status to either miss or MWA
					if (closedAllItems)
					{
						// A stop saved by the driver, or any stop when MWA is disabled, is marked
						// missed instead of MWA.
						if (stop.Status == RoutingStatus.SavedByDriver ||
							!Config.EnableMWA)
						{
							Routing.SetMissForStop(stop);
						}
						else
						{
							Routing.SetMWAForStop(stop);
						}
					}
					else
					{
						// At least one item was delivered or left open, so the stop is completed
						// rather than missed.
						Routing.SetCompleteForStop(stop);
					}
				}
			}
			else
			{
				// A stop without jobs has nothing to deliver and is always marked missed.
				Routing.SetMissForStop(stop);
			}
		}

		/// <summary>
		/// Closes each item of the list by adjusting its remaining pieces and setting its status.
		/// </summary>
		/// <param name="items">The list of items.</param>
		/// <param name="servicedOnPallet">Whether the items were serviced on a pallet.</param>
		/// <returns>True if every item was closed with an exception status, otherwise false.</returns>
		public bool CloseItems(System.Collections.Generic.List<Item> items, bool servicedOnPallet = false)
		{
			bool closedAll = true;

			// Sets collect parents once, so each job or pallet surrogate is rechecked only once
			// after the loop.
			var jobsAffected = new System.Collections.Generic.HashSet<Job>();
			var palletSurrogatesAffected = new System.Collections.Generic.HashSet<PalletSurrogate>();

			items.ForEach(i =>
			{
				i.IsScanned = false;
				i.ActualScannedValue = null;

				if (i is PalletSurrogate palletSurrogate)
				{
					// PalletSurrogate should be an exception by default
					Routing.SetExceptionForItem(palletSurrogate);

					// A PalletSurrogate is a "group" of items.
					if (!CloseItems(palletSurrogate.Items, true))
					{
						// A surrogate's own status is set before its child items are closed; the
						// children carry servicedOnPallet = true.
						closedAll = false;
					}
				}
				// Item is empty
				else if (i.IsEmpty)
				{
					i.ParentJob.ReasonId = Reason.ReasonId;
					Routing.SetExceptionForItem(i);
					Routing.SetExceptionForJob(i.ParentJob);
				}
				else if (i.HasFinalStatus && i.RemainingPcs == 0)
				{
					// A finished item with nothing remaining has its actual pieces reversed, e.g.
					// ActualPcs 5 records an adjustment of -5.
					AdjustItem(i, -i.ActualPcs);
				}
				else if (i.RemainingPcs != 0)
				{
					// If there are actual scanned pcs, completed, otherwise, exception
					// Adjust remaining if not 0
					if (CloseItem(i))
					{
						// Parents are only collected when the item ended as an exception.
						i.ParentStop.PalletSurrogates?.ForEach(p =>
						{
							if (p.Items.Contains(i))
							{
								palletSurrogatesAffected.Add(p);
							}
						});

						if (i.ParentJob != null)
						{
							jobsAffected.Add(i.ParentJob);
						}
					}
					else
					{
						closedAll = false;
					}

					if (i.PalletInfo != null)
					{
						i.PalletInfo.ServicedOnPallet = servicedOnPallet;
					}
				}
				else
				{
					// Reached only when RemainingPcs is 0 and the item has no final status; it
					// counts as not closed.
					closedAll = false;
				}
			});

			// Check PalletSurrogates to see if RoutingStatus needs to be changed
			palletSurrogatesAffected.ForEach(p =>
			{
				if (!p.HasFinishedStatus)
				{
					// The surrogate becomes an exception only after all of its items have a final
					// status.
					if (p.Items.All(i => i.HasFinalStatus))
					{
						Routing.SetExceptionForItem(p);
					}
				}
			});

			// Check Jobs to see if RoutingStatus needs to be changed
			jobsAffected.ForEach(j =>
			{
				if (!j.HasFinishedStatus)
				{
					if (j.Items.All(i => i.HasFinalStatus))
					{
						Routing.SetCompleteForJob(j);
					}
				}
			});

			return closedAll;
		}

		/// <summary>
		/// Sets the status of the item.
		///
		/// If the quantity is less than 0, then the item status is set to full ex or partial ex.
		/// Otherwise, it is set to partial complete.
		/// </summary>
		/// <param name="item">The item to set the status for.</param>
		/// <returns>True if the item has an exception status, or false if complete status.</returns>
		public bool CloseItem(Item item)
		{
			// Zeroes the remaining count, e.g. RemainingPcs 3 records an adjustment of -3.
			AdjustItem(item, -item.RemainingPcs);

			// Complete
			if (item.ActualPcs > 0)
			{
				Routing.SetCompleteForItem(item);
				return false;
			}

			// Exception status
			Routing.SetExceptionForItem(item);
			return true;
		}

		public void AdjustItem(Item item, int adjValue)
		{
			Adjustment a = new Adjustment
			               {
				               ReasonId = Reason.ReasonId,
				               ReasonNote = ReasonNote,
				               DispositionId = DispositionId,
				               Value = adjValue
			               };

			item.AddAdjustment(a);

			// Complete items adjust delivered pieces; others adjust remaining pieces. Reaching
			// zero or below turns either into an exception.
			if (item.Status == RoutingStatus.COMPLETE)
			{
				item.ActualPcs += adjValue;

				if (item.ActualPcs <= 0)
				{
					item.Status = RoutingStatus.ExceptionInComplete;
				}
			}
			else
			{
				item.RemainingPcs += adjValue;

				if (item.RemainingPcs <= 0)
				{
					Routing.SetExceptionForItem(item);
				}
			}

			// Database ids are set only after the adjustment is attached to the item, and it is
			// inserted before the item update.
			a.InitializeDbIds(item.Id);
			DbService.Insert(a);
			DbService.Update(item);
		}
	}
}
