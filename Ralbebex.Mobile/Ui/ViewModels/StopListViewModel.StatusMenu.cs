/*
 * Adds the stop list's status menu, resequencing and barcode scanning to the partial view model.
 * ChangeStatus branches on what is checked. One checked stop opens a status dialog built from
 * GetAvailableStatusesForStop. Several arrived stops that share a geo stop get a departure-only
 * dialog. Any other multi-selection gets a menu for creating an unload-cart or load-cart group. In
 * resequence mode the selected row swaps its Sequence with a neighbour, and CommitStopSequence
 * sends the non-depot stops in their new order. A scanned barcode is matched against the serviced
 * trip's items and leads to a stop page, an item page, a prompt or an error.
 */
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Payments;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using MobileLink.Core.Ui.Enums;
using Ralbebex.Mobile.Ui.Util;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Util;
using Ralbebex.Mobile.UiControls;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Ui.ViewModels
{
	public partial class StopListViewModel : ListViewModelBase
	{
		#region Public Members

		/// <summary>
		/// Gives the model only when exactly one entry is checked. It gives null for zero or
		/// several checked entries, when Items is null, or when the checked entry is not a
		/// StopTierModel.
		/// </summary>
		private StopTierModel GetSingleCheckedStop()
		{
			if (Items != null)
			{
				var checkedStops = Items.CheckedEntries;
				if (checkedStops.Count == 1)
				{
					return checkedStops[0] as StopTierModel;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the checked stops only if geo stops are enabled, more than one is checked and
		/// all share the first one's GeoStop. Their completion operation must also be Departure,
		/// and each must be able to change status and be in ARRIVE. Otherwise the list is empty,
		/// never null. Example: three checked stops with the same GeoStop, one of them still NEW,
		/// give an empty list.
		/// </summary>
		private List<StopTierModel> GetMultipleGeoStopsChecked()
		{
			var checkedGeoStops = new List<StopTierModel>();

			if (Items == null || !Config.EnableGeoStops)
			{
				return checkedGeoStops;
			}
			var checkedStops = Items.CheckedEntries.Cast<StopTierModel>().ToList();
			if (checkedStops.Count > 1 && checkedStops.All(s => s.Stop.GeoStop == checkedStops[0].Stop.GeoStop))
			{
				if (Stop.GetCompletionOperation(checkedStops.Select(model => model.Stop)) == CompleteOperation.Departure)
				{
					if (checkedStops.All(s => s.CanChangeStatus && s.Stop.Status == RoutingStatus.ARRIVE))
					{
						return checkedStops;
					}
				}
			}
			return checkedGeoStops;
		}

		private void SetLastUserActionTimeStamp()
		{
			// Stamps the routing service with the current UTC time as a string; the external forms
			// option does this before triggering its forms.
			Resolver.Resolve<IRoutingService>().LastUserActionTimeStamp = DateTimeUtil.UtcNowString();
		}

		/// <summary>
		/// The group is built first; the filter then switches to UnloadCart and ResetItems rebuilds
		/// the rows under that filter, after which StatusIconIsVisible is re-raised.
		/// </summary>
		private async Task CreateUnloadCartGroup(List<StopTierModel> stms)
		{
			Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_UNLOAD_CART);
			await CreateCartGroup(Resolver.Resolve<UnloadCartUtil>(), stms);
			CurrentStopFilter = StopMenuFilter.UnloadCart;
			ResetItems();
			OnPropertyChanged(nameof(StatusIconIsVisible));
		}

		/// <summary>
		/// LoadCartVisible is raised and loading starts only after the group exists.
		/// </summary>
		private async Task CreateLoadCartGroup(List<StopTierModel> stms)
		{
			Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_LOAD_CART);
			var lcu = Resolver.Resolve<LoadCartUtil>();
			await CreateCartGroup(lcu, stms);
			OnPropertyChanged(nameof(LoadCartVisible));
			await lcu.StartLoadingCart();
		}

		/// <summary>
		/// Shared by both cart kinds: the util gets the underlying Stop objects, then every row's
		/// cart properties are refreshed through ExtDevice.OnPlatform.
		/// </summary>
		private async Task CreateCartGroup(ICartUtil util, List<StopTierModel> stms) 
		{
			util.CreateGroup(stms.Select(stm => stm.Stop).ToList());
			ExtDevice.OnPlatform(() => stms.ForEach(stm => { RefreshStopCartProps(stm); }));		
		}

		/// <summary>
		/// True when every consecutive gap in Sequence is at most one, so the caller must pass
		/// stops ordered by Sequence. Example: 3,4,5 gives true; 3,5 gives false because the delta
		/// is 2. Zero or one stop gives true.
		/// </summary>
		private static bool AreStopsInContinuousSequence(IEnumerable<Stop> stops)
		{
			var areStopsInContigousSequence = true;

			for (int i = 1; i < stops.Count(); i++)
			{
				var prevStop = stops.ElementAt(i - 1);
				var currStop = stops.ElementAt(i);

				var deltaSequence = currStop.Sequence - prevStop.Sequence;
				if(deltaSequence >1)
				{
					areStopsInContigousSequence = false;
					break;
				}
			}
			return areStopsInContigousSequence;
		}

		public void ChangeStatus()
		{
			var stop = GetSingleCheckedStop();
			if (stop != null)
			{					
				var s = stop.Stop;
				// SelectedStop is set before the checks, so it changes even when a warning or
				// toast ends the call.
				Route.SelectedStop = s;
				if (!stop.CanChangeStatus)
				{
					Alert(StopUtil.GetStatusChangeWarningMsg(s, Localization), null, null, null, true);
					return;
				}
				// Unfinished dependency pickups block the status dialog unless the stop allows
				// drop-off only.
				if (!s.AllDependencyPickupsCompleted && !s.AllowDropOffOnly)
				{
					new Toast("Common_PickUpAllDependencies").Show();
					return;
				}					
				ShowStatusDialog(s);
			}
			else
			{			
				var geoStops = GetMultipleGeoStopsChecked();
				if (geoStops.Any())
				{
					// A non-empty list from GetMultipleGeoStopsChecked already meets these
					// conditions.
					if (geoStops.All(s => s.CanChangeStatus && s.Stop.Status == RoutingStatus.ARRIVE))
					{
						var operationAction = Stop.GetCompletionOperation(geoStops.Select(model => model.Stop));
						if (operationAction == CompleteOperation.Departure)
						{
							Route.SelectedStop = geoStops.First().Stop;
							// The dialog is built from the first stop's options, and its Leave
							// action targets only that stop's Id.
							ShowStatusDialogMultiGeo(geoStops.First().Stop);							
							return;						
						}
					}
				}
				else
				{
					// Ordered by Sequence so the contiguity check compares neighbouring stops.
					// With nothing checked this list is empty and no menu appears.
					var stms = Items.CheckedEntries.Cast<StopTierModel>().OrderBy(model => model.Stop.Sequence).ToList();
					var stops = stms.Select(sm => sm.Stop).ToList();
					if (stms.Any() && stops.Any())
					{
						var groupsDialog = new PopupListDialog()
						{
							Title = "StopDetail_StatusMenu"
						};
						
						// Under EnforceStopsOrder, cart groups are offered only for a run of stops
						// with no Sequence gaps. Each cart util then decides on its own whether
						// its option is added.
						if( !Config.EnforceStopsOrder || AreStopsInContinuousSequence(stops))
						{
							if (Resolver.Resolve<UnloadCartUtil>().OkToCreateGroup(stops))
							{
								groupsDialog.AddOption("StopList_UnloadCartCreateGroup", async () =>
								{
									await CreateUnloadCartGroup(stms);
								}, false);
							}
							if (Resolver.Resolve<LoadCartUtil>().OkToCreateGroup(stops))
							{
								groupsDialog.AddOption("StopList_LoadCartCreateGroup", async () =>
								{
									await CreateLoadCartGroup(stms);
								}, false);
							}
						}

						// Shown whether or not either cart option was added.
						groupsDialog.Show();
					}
				}
			}
		}

		/// <summary>
		/// Acts only while the stop list is the current page, and then shows the reconcile busy
		/// indicator.
		/// </summary>
		[SubscribesTo("DepartureReconcileSync")]
		public void OnDepartureReconcileSync(object sender, EventArgs e)
		{
			if (!IsCurrentPage)
			{
				return;
			}
			Logger.Information("OnDepartureReconcileSync");

			if (IsCurrentPage)
			{
				ShowBusyDepartureReconcileSync();
			}
			else
			{
				OnAppearingAction = ShowBusyDepartureReconcileSync;
			}
		}

		/// <summary>
		/// On the current page, any pending OnAppearingAction is cleared and the busy indicator is
		/// hidden on the main thread.
		/// </summary>
		[SubscribesTo("UpdateDoneSync")]
		public void OnUpdateDoneSync(object sender, EventArgs e)
		{
			if (!IsCurrentPage)
			{
				return;
			}
			Logger.Information("Update sync done - StopList");
			if (OnAppearingAction != null)
			{
				OnAppearingAction = null;
			}
			Device.BeginInvokeOnMainThread(() =>
			{
				SetBusy(false);
			});
		}

		public void ShowBusyDepartureReconcileSync()
		{
			// SetBusy runs on the main thread with the localized reconcile message.
			Device.BeginInvokeOnMainThread(() =>
			{
				SetBusy(true, Localization.GetString("Dashboard_DepartureReconcileSyncBusy"));
			});
		}
		
		/// <summary>
		/// Recounted from the serviced trip on every read.
		/// </summary>
		public int NewStopCount => Route.ServicedTrip.Stops.Count(s => s.Status == RoutingStatus.NEW);

		#region MoveUp and MoveDown related methods and properties

		/// <summary>
		/// Both buttons are disabled first and then enabled from the selected row's position.
		/// Example: in five rows, index 0 can only move down and index 4 can only move up. Every
		/// dependent property is raised afterwards, because these setters raise no notification.
		/// </summary>
		private void UpdateResequenceModeBindings()
		{
			MoveUpButtonEnabled = false;
			MoveDownButtonEnabled = false;
			if (IsResequenceMode)
			{
				var stopTierModel = Items.FirstOrDefault(i => i.IsSelected) as StopTierModel;
				if (stopTierModel != null)
				{
					var index = Items.IndexOf(stopTierModel);
					MoveUpButtonEnabled = index > 0;
					MoveDownButtonEnabled = index < Items.Count - 1;
				}
			}

			OnPropertyChanged(nameof(IsResequenceMode));
			OnPropertyChanged(nameof(MoveUpButtonEnabled));
			OnPropertyChanged(nameof(MoveDownButtonEnabled));
			OnPropertyChanged(nameof(MoveUpButtonOpacity));
			OnPropertyChanged(nameof(MoveDownButtonOpacity));
		}

		public bool MoveUpButtonEnabled { get; set; }
		public bool MoveDownButtonEnabled { get; set; }

		/// <summary>
		/// Opacity follows the enabled flag through GetOpacity, so it is only current after
		/// UpdateResequenceModeBindings raises it.
		/// </summary>
		public double MoveUpButtonOpacity => GetOpacity(MoveUpButtonEnabled);
		public double MoveDownButtonOpacity => GetOpacity(MoveDownButtonEnabled);

		/// <summary>
		/// NEW, ARRIVE and Updated stops are the ones this accepts.
		/// </summary>
		private bool IsValidReseqStatus(RoutingStatus status)
		{
			return status == RoutingStatus.NEW || status == RoutingStatus.ARRIVE || status == RoutingStatus.Updated;
		}

		private bool IsValidReseqStop(Stop stop)
		{
			return !stop.IsStartDepot && !stop.IsFinalDepot && IsValidReseqStatus(stop.Status);
		}

		/// <summary>
		/// Swaps the Sequence values of the selected row and its neighbour and moves the row to
		/// match. Example: selected Sequence 7 at index 3 moving up past Sequence 6 at index 2 ends
		/// with the selected stop at 6 and the other at 7.
		/// </summary>
		public void Move(MoveDirection direction)
		{
			if (direction != MoveDirection.None)
			{
				var listVm = Items;
				var selectedStopTierModel = Items.FirstOrDefault(i => i.IsSelected) as StopTierModel;

				if (selectedStopTierModel != null )
				{
					var currentIndex = listVm.IndexOf(selectedStopTierModel);
					var movingIndex = currentIndex + ((direction == MoveDirection.Up) ? -1 : 1);
					if (movingIndex >= 0 && movingIndex <= listVm.Count - 1)
					{
						var otherStopTiereModel = listVm[movingIndex] as StopTierModel;

						int selectedOldSequence = selectedStopTierModel.Stop.Sequence;
						// OldSequence is written only while it is -1, so it keeps each stop's
						// value from before its first move, however many moves follow.
						if (selectedStopTierModel.Stop.OldSequence == -1)
						{
							selectedStopTierModel.Stop.OldSequence = selectedOldSequence;
						}
						selectedStopTierModel.Stop.Sequence = otherStopTiereModel.Stop.Sequence;
						
						if (otherStopTiereModel.Stop.OldSequence == -1)
						{
							// Recorded before the next line overwrites this stop's Sequence.
							otherStopTiereModel.Stop.OldSequence = otherStopTiereModel.Stop.Sequence;
						}
						otherStopTiereModel.Stop.Sequence = selectedOldSequence;

						// The collection row moves to the new index, then the list and button
						// states are refreshed so the buttons follow the row.
						Items.Move(currentIndex, movingIndex);

						ResetList();
						UpdateResequenceModeBindings();
					}
				}
			}
		}

		public void MoveUp()
		{
			Move(MoveDirection.Up);
		}

		public void MoveDown()
		{
			Move(MoveDirection.Down);
		}

		public void CommitStopSequence()
		{
			SetBusyEx(true, "StopList_CommittingSequence");
			// Read from UnfilteredItems so stops hidden by the current filter are still committed;
			// start and final depots are left out.
			IEnumerable<Stop> stops = UnfilteredItems.Select(model => ((StopTierModel) model).Stop).Where(s => !s.IsStartDepot && !s.IsFinalDepot);
			Routing.CommitStopSequence(stops.OrderBy(s=>s.Sequence));
		}
		#endregion

		#region Item scanning

		/// <summary>
		/// Checks are cleared and the list reset first, so an earlier selection does not mix with
		/// the scan result.
		/// </summary>
		public void ProcessItemsMatchingBarcode(string scannedValue)
		{
			Items.ClearCheckedItems();
			ResetList();
			var matches = GetItemsMatchingScan(scannedValue);
			ProcessMatchingItems(matches, scannedValue);
		}

		/// <summary>
		/// A lazy iterator, so every walk over the result runs the matching again and creates fresh
		/// tier models. Depots count only with includeDepots. Both items and pallet surrogates are
		/// searched, null lists count as empty, and COMPLETE items never match.
		/// </summary>
		public IEnumerable<Item> GetItemsMatchingScan(string scanValue, bool includeDepots = false)
		{
			var items = Route.ServicedTrip.Stops.Where(s => !s.IsDepot | includeDepots)
								.SelectMany(s => (s.Items ?? Enumerable.Empty<Item>())
								.Concat(s.PalletSurrogates ?? Enumerable.Empty<PalletSurrogate>()));

			foreach (var item in items)
			{
				var vm = ItemTierModelFactory.Create(item, Container, Config, null);
				if (vm.Status != RoutingStatus.COMPLETE && vm.Match(scanValue))
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// No match shows an error. One match goes to its parent stop, then to a shared stop, then
		/// to the item itself. Several matches go to a stop only if they share one, and otherwise
		/// prompt.
		/// </summary>
		public void ProcessMatchingItems(IEnumerable<Item> matches, string matchValue)
		{
			switch (matches.Count())
			{
				case 0:
					ShowScanError();
					break;
				case 1:
					if (!TryGotoParentAsStop() && !TryGotoParentAsPath())
					{
						GotoItem(matches.First());
					}
					break;
				default:
					if (!TryGotoParentAsPath())
					{
						ShowMatchPrompt();							
					}
					break;
			}

			bool TryGotoParentAsStop()
			{
				if (matches.All(item => IsPickup(item)) )
				{
					// The stop is found by the first match's ParentStop Id and opened. The result
					// is true only when every match has that parent, which always holds for a
					// single match.
					var parentStop = Route.ServicedTrip.Stops.FirstOrDefault(stop=>((EntityBase)stop).Id == matches.First().ParentStop?.Id);
					if (parentStop != null)
					{
						GotoStopEntry(parentStop as Stop);
						return matches.All(i => i.ParentStop?.Id == parentStop.Id);
					}
				}
				return false;
			}

			bool TryGotoParentAsPath()
			{
				if (matches.All(item => IsPickup(item)))
				{
					// Searches by item containment, not by the parent stop. First throws if some
					// match belongs to no stop's Items.
					var parentStops = matches.Select(x => (Route.ServicedTrip.Stops.First(s => s.Items.Contains(x))));
					// Opens the stop only when every match lies in the same stop.
					if (parentStops.All(ps => ps == parentStops.First()))
					{
						GotoStopEntry(parentStops.First());
						return true;
					}
				}
				return false;
			}

			// An item of a pickup job (or of a pickup stop, for items with no job).
			bool IsPickup(Item item) => (item.ParentJob?.JobType ?? item.ParentStop.StopType).IsPickup();

			// The stop is selected and opened as a tap on its row would.
			async void GotoStopEntry(Stop stop)
			{
				await StopUtil.NavigateToPage(Route, stop.Id);
			}

			// The item's stop and job are selected and its item list opened.
			async void GotoItem(Item item)
			{
				await StopUtil.NavigateToItemListPage(Route, item);
			}

			void ShowScanError()
			{
				// The scanned value is quoted in the message; the single OK button runs Ignore.
				Confirm($"{Localization.GetString("StopList_MatchErrorMessage")} \"{matchValue}\"",
						Localization.GetString("StopList_MatchErrorCaption"),
						Localization.GetString("Common_OK"),
						null,
						Ignore);
			}

			void ShowMatchPrompt()
			{
				// Yes checks the stop rows of the matches; No runs nothing here.
				Confirm(GetMultipleItemMatchDisplayText(matches),
						Localization.GetString("StopList_MultipleMatchesCaption"),
						Localization.GetString("Common_Yes"),
						Localization.GetString("Common_No"),
						ExpandItems);
			}

			void ExpandItems()
			{
				// The rows of the stops holding a match are checked.
				ResetList();
				// Rows are matched by reference between each item's ParentStop and the row's Stop.
				Items.OfType<StopTierModel>().Where(t => matches.Any(m => m.ParentStop == t.Stop)).ForEach(t => t.IsSelected = true);
			}
		}

		/// <summary>
		/// A question in texts already localized; onYes runs on its first button. With no second
		/// button it is an alert whose button runs onYes.
		/// </summary>
		private void Confirm(string message, string title, string yesText, string noText, Action onYes)
		{
			// Without a second button text the question becomes a single-button alert.
			if (noText == null)
				new AlertDialog { RawMessage = message, Title = title, OkText = yesText, OnOk = onYes }.Show();
			else
				new YesNoDialog { RawMessage = message, Title = title, OkText = yesText, CancelText = noText, OnYes = onYes }.Show();
		}

		/// <summary>
		/// The dialog is only dismissed.
		/// </summary>
		private void Ignore()
		{
		}

		/// <summary>
		/// The matched items, one a line.
		/// </summary>
		private string GetMultipleItemMatchDisplayText(IEnumerable<Item> matches)
		{
			// An item with no name is listed by its ItemId.
			return string.Join(System.Environment.NewLine, matches.Select(m => m.ItemName ?? m.ItemId));
		}

		#endregion

		#endregion
		#region Route Item Methods

		/// <summary>
		/// False when the trip has no stops.
		/// </summary>
		public bool AnyStopGeocoded()
		{
			return Route.ServicedTrip.Stops.Any(x => x.HasCoordinates);
		}

		private bool CanNavigateSelected(Stop stop)
		{
			// True when at least one available status is not a message.
			return GetAvailableStatusesForStop(stop).Any(s => !s.IsMessage());
		}

		private void MarkStopSelected(Stop stop)
		{
			// The row is found by reference equality of its Stop.
			Items.FirstOrDefault(x => ((StopTierModel)x).Stop == stop).IsSelected = true;
		}
				
		#region Stop Navigation

		/// <summary>
		/// Offers one option per available status, localized from the enum. A tap calls
		/// ActionButtonClick with the stop Id and the action's int value. A customer stop with
		/// external form keys also gets the forms option, but only if it has at least one status.
		/// When every status is a message, those are cleared so the forms option stands alone.
		/// </summary>
		private void ShowStatusDialog(Stop stop)
		{
			var availableOptions = GetAvailableStatusesForStop(stop);
			if (availableOptions.Any())
			{
				var dialog = new PopupListDialog
				{
					Title = "StopDetail_StatusMenu"
				};
				availableOptions.ForEach(ba =>
				{
					var actionButtonText = Localization.GetEnumString(ba);
					dialog.AddOption(actionButtonText, () =>
					{					 
						ActionButtonClick(stop.Id, (int) ba);
					}, false);
				});

				if (Config.ExternalFormsEnabled && stop.IsCustomerStop)
				{
					if (ExternalFormsUtil.GetStopUrlKeys(stop).Any())
					{
						if (availableOptions.All(s => s.IsMessage()))
						{
							dialog.Clear();
						}
						dialog.AddOption(Config.ExternalFormsLabel, async () =>
						{
							SetLastUserActionTimeStamp();

							await ExternalFormsUtil.TriggerForms(stop);
						}, false);
					}
				}
				// The dialog appears only if some option remains.
				if (dialog.Any)
				{
					dialog.Show();
				}
			}
		}

		/// <summary>
		/// Only SDLeave is offered from the first stop's available statuses.
		/// </summary>
		private void ShowStatusDialogMultiGeo(Stop stop)
		{
			var availableOptions = GetAvailableStatusesForStop(stop);
			if (availableOptions.Any())
			{
				PopupListDialog dialog = new PopupListDialog
				{
					Title = "StopDetail_StatusMenu"
				};
				availableOptions.ForEach(ba =>
				{
					if (ba == ButtonActionType.SDLeave)
					{
						string actionButtonText = Localization.GetEnumString(ba);
						dialog.AddOption(actionButtonText, () =>
						{
							ActionButtonClick(stop.Id, (int)ba);
						}, false);
					}
				});
				if (dialog.Any)
				{
					dialog.Show();
				}
			}			
		}

		#endregion

		private void ReturnToDashboard()
		{
			// Navigation pops to the root page on the main thread.
			Device.BeginInvokeOnMainThread(async () =>
			{
				await Navigation.PopToRootAsync();
			});
		}

		private void RouteStatusChanged()
		{
			// Re-raises RouteIsDelayed so bindings read its current value.
			OnPropertyChanged(nameof(RouteIsDelayed));
		}

		#endregion
	}
}
