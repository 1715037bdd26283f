/*
 * Supplies the stop list's toolbar: visibility flags the page binds to, and the popup menu built
 * by CreateToolBarDialog along with the handlers its options call. The flags and the menu read the
 * current checked items, Route trip state and Config each time they are evaluated, and nothing is
 * cached. CreateToolBarDialog takes one selection snapshot from GetSelectionInfo and adds options
 * in a fixed order; each option's lambda captures values from that snapshot and calls a private
 * handler such as transfer, payment, cart or optional-form review. After changing cart state or
 * selection, handlers call ResetItems and OnPropertyChanged so the bound flags are read again.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Ui.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Services;
using Model = Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public partial class StopListViewModel : ListViewModelBase
    {
		private bool WasPolling { get; set; }

		/// <summary>
		/// Returns true only when Items exists, the trip has started, any start depot is finished,
		/// any final depot is not finished, no stop is started and nothing is checked. An exception
		/// while reading the route or its trip is logged and counts as false.
		/// </summary>
		protected bool AllowAddOrRevisitStop()
		{
			try
			{
				if (Items == null)
				{
					return false;
				}
				var trip = Route.ServicedTrip;
				// Example: the trip has started, the start depot is final, the final depot is
				// pending, no stop is started and no item is checked, so the result is true.
				// Checking any one item makes the last clause false.
				return Route.IsTripStarted &&
					(trip.StartDepot == null || trip.StartDepot.HasFinalStatus) &&
					(trip.FinalDepot == null || !trip.FinalDepot.HasFinalStatus) &&
					!trip.Stops.Any(s => s.IsStarted) &&
					Items.All(o => !o.IsSelected);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "StopListViewModel error at AllowAddOrRevisitStop");
				return false;
			}
		}

		public override bool DrillDownVisible
		{
			// The drill-down is hidden while stops are being resequenced, and otherwise the base
			// rule applies.
			get { return IsResequenceMode ? false : base.DrillDownVisible; }
		}

		public bool LoadCartVisible
		{
			// The cart utility is resolved on every read. CancelLoadCart raises a change for this
			// property after it dismisses the group.
			get { return Resolver.Resolve<LoadCartUtil>().IsGroupCreated; }
		}

		public override bool StatusIconIsVisible
		{
			// The clauses are evaluated left to right, so ShowCartOption, the costliest, runs only
			// when no navigation or external-form case has already made the icon visible.
			get
			{
				// Unload cart takes priority: if the unload utility accepts the checked stops, the
				// result is true. Otherwise load cart is tried, and with geo stops enabled every
				// geo stop of each checked stop must itself be checked.
				bool ShowCartOption()
				{
					// The nullable comparison is true only when a start depot exists and is not
					// final. With no start depot the comparison yields null, so the check passes.
					if (Resolver.Resolve<IRoute>().ServicedTrip.StartDepot?.HasFinalStatus == false)
					{
						return false;
					}
					if (!Config.UnloadCartEnabled && !Config.LoadCartEnabled)
					{
						return false;
					}
					var stopModelList = Items.CheckedEntries.Cast<Ui.Models.StopTierModel>();
					if (stopModelList == null || !stopModelList.Any())
					{
						return false;
					}
					var stops = (from mtm in stopModelList
								 select mtm.Stop).ToList() ?? new List<Model.Stop>();
					if (!Resolver.Resolve<UnloadCartUtil>().OkToCreateGroup(stops))
					{
						if (Resolver.Resolve<LoadCartUtil>().OkToCreateGroup(stops))
						{
							// Example: stop A is checked, A's GeoStops are {A, B}, and B is
							// unchecked, so All fails and the cart option is hidden. Checking B as
							// well makes it true.
							return Config.EnableGeoStops ? stops.SelectMany(s => s.GeoStops).All(s => stops.Contains(s)) : true;
						}
						return false;
					}
					return true;
				}

				var stopModel = GetSingleCheckedStop();
				var groupStopModels = GetMultipleGeoStopsChecked();

				return !IsResequenceMode &&
					!TripNotStarted &&
					((stopModel != null && CanNavigateSelected(stopModel.Stop)) ||
					(groupStopModels.Any() && groupStopModels.All(g => CanNavigateSelected(g.Stop))) ||
					(stopModel != null && Config.ExternalFormsEnabled && Util.ExternalFormsUtil.GetStopUrlKeys(stopModel.Stop).Any()) ||
					ShowCartOption());
			}
		}

		public override bool IsFindButtonVisible
		{
			get { return IsResequenceMode ? false : base.IsFindButtonVisible; }
		}

		public bool GroupStopsVisible
		{
			get
			{
				// This needs resequence mode off, Is2020Mode, and a GroupStops setting other than
				// None before the checked stop is looked at.
				if (!IsResequenceMode && Config.Is2020Mode && Config.GroupStops != GroupStops.None)
				{
					Ui.Models.StopTierModel stm = GetSingleCheckedStop();
					// When no single stop is checked, s is null and is passed as is to both
					// GroupStopsUtil checks.
					Model.Stop s = (stm != null) ? stm.Stop : null;
					return GroupStopsUtil.IsGroupableStop(s) || GroupStopsUtil.IsSplittableStop(s);
				}
				return false;
			}
		}

		/// <summary>
		/// Offers group and/or ungroup for the single checked stop, depending on what
		/// GroupStopsUtil allows for it. Route.SelectedStop is assigned inside each action, so it
		/// changes only when an option is tapped, not when the popup is built.
		/// </summary>
		public void GroupMultipleStops()
        {
            Ui.Models.StopTierModel stm = GetSingleCheckedStop();
			if (stm != null)
			{
				var popup = new PopupListDialog();
				if (GroupStopsUtil.IsGroupableStop(stm.Stop))
				{
					popup.AddOption("GroupStops_MenuOption",
					   () =>
					   {
						   Route.SelectedStop = stm.Stop;
						   Navigation.InvokeOnMainThread<GroupStopsPage>();
					   });
				}
				if (GroupStopsUtil.IsSplittableStop(stm.Stop))
				{
					popup.AddOption("UngroupStop_MenuOption",
					   () =>
					   {
						   Route.SelectedStop = stm.Stop;
						   Navigation.InvokeOnMainThread<UngroupStopPage>();
					   });
				}
				popup.Show();
			}
		}

		public bool SelectAllCustomerGeoStopsVisible
		{
			get
			{
				if (IsResequenceMode)
				{
					return false;
				}
				if (Items == null)
				{
					return false;
				}
				
				// A single checked stop is required, but the geo-stop lookup below uses
				// Route.SelectedStop, not this checked item.
				Ui.Models.StopTierModel firstStop = GetSingleCheckedStop();
				if (firstStop == null)
				{
					return false;
				}
				Model.Stop stop = Route.SelectedStop;
				if (stop == null)
				{
					return false;
				}
				
				// The option is visible only when the selected stop's geo stop holds more than one
				// customer stop and that stop is in ARRIVE status.
				List<Model.Stop> customerStopsInGeoStop = StopUtil.GetCustomerStopsInGeoStop(stop);
				return customerStopsInGeoStop != null &&
					customerStopsInGeoStop.Count > 1 &&
					stop.Status == RoutingStatus.ARRIVE;
			}
		}

		/// <summary>
		/// Marks every listed item whose stop belongs to the selected stop's geo-stop customer
		/// group as selected. The selection flags are changed first, then the binding refresh, the
		/// Items change notice and the reset are queued to the main thread.
		/// </summary>
		public void SelectAllCustomerGeoStops()
		{
			if (Items == null)
			{
				return;
			}
			var firstStop = GetSingleCheckedStop();
			if (firstStop == null)
			{
				return;
			}
			var stop = Route.SelectedStop;
			List<Model.Stop> customerStopsInGeoStop = StopUtil.GetCustomerStopsInGeoStop(stop);
			customerStopsInGeoStop.ForEach(delegate (Model.Stop stop2)
			{
				Items.FirstOrDefault(x => (x as Ui.Models.StopTierModel).Stop == stop2).IsSelected = true;
			});
			Device.BeginInvokeOnMainThread(delegate
			{
				UpdateBindings();
				OnPropertyChanged("Items");
				ResetItems();
			});
		}

		public bool JobListVisible
		{
			get
			{
				if (Items == null)
				{
					return false;
				}
				// This is true only when exactly one item is selected and that item's stop has
				// jobs. Count and First each walk the list.
				return Items.Count((i) => i.IsSelected) == 1 && ((Ui.Models.StopTierModel)Items.First(i => i.IsSelected)).Stop.HasJobs;
			}
		}

		public bool EndTripVisible
		{
			get
			{
				if (IsResequenceMode || Items == null)
				{
					return false;
				}
				// Every stop must be completed in both cases. For Is2020Mode or merchandiser
				// setups a started trip is enough, while other setups need the trip in progress.
				if (Route.IsTripInProgress && Route.ServicedTrip.HasAllStopsCompleted)
				{
					return true;
				}
				if ((Config.Is2020Mode || Config.IsMerchandiser) && Route.IsTripStarted && Route.ServicedTrip.HasAllStopsCompleted)
				{
					return true;
				}
				return false;
			}
		}

		public bool ForcedEndTripVisible
		{
			// Forced end trip is offered only when the normal end trip is hidden, so the two
			// options never show together.
			get
			{
				if (Items == null || !Route.IsTripStarted)
				{
					return false;
				}
				// Example: a merchandiser trip has started and one stop is still pending, so
				// EndTripVisible is false and this is true. Once every stop completes,
				// EndTripVisible turns true and this turns false.
				return (Config.IsMerchandiser || Config.EnableForceEndOfTrip) && !EndTripVisible;
			}
		}

		public bool HasDependentStop
		{
			// Route.SelectedStop must be set before this property is read.
			get { return Route.SelectedStop.HasDependentStops; }
		}

		/// <summary>
		/// Options are appended in the order of the blocks below, and each block is gated by
		/// config, trip state or the selection snapshot. Receiver-only drivers get only
		/// instructions, abandon or cancel, and forced end trip, because every later block sits
		/// inside that check.
		/// </summary>
		public PopupListDialog CreateToolBarDialog(StopListPage page)
        {
            Toast.Clear();

            // Taken once, so every option reflects the selection at the moment the menu opens.
            // selectedStop is non-null only when exactly one item is checked.
            var (itemCount, stopClickCount, selectedStop) = GetSelectionInfo();

            var dialog = new PopupListDialog { Title = "StopListToolbar_Title" };

            //if no stops are checked, we don't know which stop the location instruction menu is for
            if (selectedStop != null)
            {
                // Instructions are offered for stops not yet in a final status, and also for
                // Visited stops.
                if (!selectedStop.HasFinalStatus || selectedStop.Status == RoutingStatus.Visited)
                {
                    if (IsLocationInstructionExpressionTrue(selectedStop))
                    {
                        dialog.AddOption(
                            "Common_Instructions",
                            () => DisplayLocationInstructionDialog(selectedStop, () => { }, false),
                            false);
                    }
                }
            }

            if (Config.CanAbandonRoute)
			{
				// In Is2020Mode the route can be cancelled only before the trip starts. Outside
				// it, abandon is always offered when the config allows it.
				if (Config.Is2020Mode)
				{
					if (!Route.IsTripStarted)
					{
						dialog.AddOption("RouteDetail_CancelRoute", () => AbandonRoute());
					}
				}
				else
				{
					dialog.AddOption("RouteDetail_AbandonRoute", () => AbandonRoute());
				}
			}

			if (ForcedEndTripVisible)
			{
			    dialog.AddOption("RouteDetail_EndTrip", () => EndTrip());
			}

            if (!Resolver.Resolve<IDriverOptionsService>().GetDriverOptions().UserIsReceiverOnly)
            {
                // Delay toggling needs a started trip, route delay enabled and no stop in
                // progress. The label and action flip on Route.IsDelayed.
                if (Route.IsTripStarted && Config.DelaySetup.RouteDelayEnabled())
                {
                    bool anyStarted = Route.ServicedTrip.Stops.Any(s => s.IsStarted);
                    if (!anyStarted)
                    {
                        if (Route.IsDelayed)
                        {
                            dialog.AddOption("Common_DelayComplete", () => StopRouteDelay());
                        }
                        else
                        {
                            dialog.AddOption("RouteDetail_StartDelay", () => StartRouteDelay());
                        }
                    }
                }

                if (Config.Is2020Mode)
                {
                    DriverActivityDialog.AddActivityOption(dialog);

                    if (Config.TransferStops)
                    {
                        dialog.AddOption("TransferStops_ReceiveStopsMenuItem", () => OnReceiveStops());
                        // Receiving is always offered here, but sending only when every checked
                        // stop passes SelectedStopsEligibleForTransfer.
                        if (SelectedStopsEligibleForTransfer())
                        {
                            dialog.AddOption("TransferStops_TransferStopsMenuItem", () => OnTransferStops());
                        }
                    }

                    if (Config.PaymentEnabled)
                    {
                        dialog.AddOption("ManageRoute_CollectPayment", () => CollectPayment());
                    }

                    if (Config.PollEnabled)
                    {
                        dialog.AddOption(
                            "Common_WirelessRouteUpdate",
                            async () =>
                            {
                                new Toast("Common_WirelessRouteUpdateInProgress").Show();
                                // The update is queued through Task.Factory.StartNew, so the tap
                                // handler shows the toast and does not run the update inline.
                                await Task.Factory.StartNew(() => PerformWirelessRouteUpdate());
                            },
                            false);
                    }
                }

                var configUtil = new ConfigUtil(Container);
                configUtil.AddVehicleChangeOption(dialog, false);
                AddDemoModeOptions(dialog);

                if (XrsHelper.XrsEnabled)
				{
					dialog.AddOption("XRS_MenuTitle", () => XrsHelper.ShowXrsOptionsMenu());
				}

				if (Config.IsDemoMode)
				{
					dialog.AddOption("Dashboard_DemoModeConfig", () => Navigation.LaunchPageOnMainThread<DemoConfigPage>());
				}

                if (Route.IsTripStarted && !Config.Is2020Mode)
                {
                    // Route-level forms are added when nothing is checked and the stop list is the
                    // current page, and stop-level forms when exactly one stop is checked. Two or
                    // more checked stops add neither.
                    if (stopClickCount == 0 && Navigation.GetCurrentPage() is StopListPage)
                    {
                        AddOptionalFormMenus(dialog, (Model.Route)Route);
                    }
                    else if (stopClickCount == 1)
                    {
                        AddOptionalFormMenus(dialog, selectedStop);
                    }
                }

                if (itemCount > 0)
                {
                    // Example: with 5 items and 5 checked, the option reads Deselect All and calls
                    // SelectAllItems(false). With 3 of 5 checked, it reads Select All and passes
                    // true.
                    bool allItemsSelected = stopClickCount == itemCount;
                    dialog.AddOption(
                        Localization.GetString(
                            key:
                            allItemsSelected ? "Common_DeselectAll" : "Common_SelectAll",
                            logMissing:
                            false),
                        () => SelectAllItems(!allItemsSelected));

                    if (Device.RuntimePlatform == Device.Android && // only show this option on android
                        Config.BroadcastCompleteMessageEnabled &&
                        selectedStop != null &&                     // exactly 1 customer, depot or fuel stop must be checked
                        selectedStop.IsCustomerStop &&				// only customers have visit/non-visit messages
                        selectedStop.Status == RoutingStatus.COMPLETE) // only for completed stops
                    {
                        // A configured prompt is used as given, and only a null or empty one falls
                        // back to the localized default. AddRawOption takes the text without
                        // another lookup.
                        var messagePrompt = Config.BroadcastCompleteMessagePrompt;
                        if (String.IsNullOrEmpty(messagePrompt))
                        {
                            messagePrompt = Localization.GetString("RouteDetail_BroadcastCompleteMessagePrompt", false);
                        }
                        dialog.AddRawOption(
                            messagePrompt,
                            () => Resolver.Resolve<IStatusMessageBroadcastService>().BroadcastStopMessages(selectedStop));
                    }
                }

                if (itemCount > 0 && Config.ResequenceStops)
                {
                    dialog.AddOption("RouteDetail_ResequenceStops", () => page.BeginResequenceMode());
                }

                if (RouteUtil.CanShowSafetyCheckOption(Route))
                {
                    dialog.AddOption("Common_VehicleSafetyCheck", async () => await RouteUtil.StartSafetyCheck(Route));
                }

                if (Config.IsDeliveryMode && Route.IsTripStarted && FDUtil.RouteFDExist(Route, "On_StartOfTrip"))
                {
                    dialog.AddOption("StopList_ReviewStartTripForms", async () => await ReviewStartTripForms());
                }

                UnloadCartUtil ucUtil = Resolver.Resolve<UnloadCartUtil>();
                if (Config.UnloadCartEnabled && ucUtil.IsGroupCreated)
                {
                    // The label reads Finish once unloading has started and Cancel otherwise. The
                    // action cancels whenever no stop is completed, including for a started cart.
                    dialog.AddOption(ucUtil.IsStarted ? "StopList_UnloadCartFinish" : "StopList_UnloadCartCancel", async () => await CompleteUnloadCart(!ucUtil.GetCompletedStops().Any()));
                }
                LoadCartUtil lcUtil = Resolver.Resolve<LoadCartUtil>();
                if (Config.LoadCartEnabled && lcUtil.IsGroupCreated)
                {
                    dialog.AddOption("StopList_LoadCartCancel", () => CancelLoadCart());
                }

                if (Config.ADR)
                {
                    dialog.AddOption("PageTitle_RouteSummary", async () => await ShowRouteSummary());
                }
            }

            return dialog;
        }

		/// <summary>
		/// With cancel set, the unload group is dismissed. Otherwise the unload-cart form flow runs
		/// for the first completed stop. If there is none, nothing happens.
		/// </summary>
		private async Task CompleteUnloadCart(bool cancel)
		{
			UnloadCartUtil ucUtil = Resolver.Resolve<UnloadCartUtil>();
			if (cancel)
			{
				ucUtil.DismissGroup();
			}
			else
			{
				Model.Stop stop = ucUtil.GetCompletedStops().FirstOrDefault();
				if (stop != null)
				{
					await StopUtil.TriggerUnloadCartFD(stop, null, null, true);
					return;
				}
			}
		}

		private void CancelLoadCart()
		{
			LoadCartUtil lcUtil = Resolver.Resolve<LoadCartUtil>();
			// Dismissing is refused with a warning while any stop on the trip is arrived or
			// paused.
			if (Resolver.Resolve<IRoute>().ServicedTrip.Stops.Any(s => s.Status == RoutingStatus.ARRIVE || s.Status == RoutingStatus.PAUSED))
			{
				new WarningDialog { Message = "LoadCart_ArrivedOrPausedStopWarn" }.Show();
			}
			else
			{
				new YesNoDialog
				{
					Message = "LoadCart_DismissGroupPrompt", OnYes = delegate ()
					{
						lcUtil.DismissGroup();
						// After the group is gone, the list is rebuilt and both cart-dependent
						// flags are raised, so bound toolbar items reread them.
						ResetItems();
						OnPropertyChanged("LoadCartVisible");
						OnPropertyChanged("StatusIconIsVisible");
					}
				}.Show();
			}
		}

		private async Task ShowRouteSummary()
		{
			await this.Navigation.PushAsync<RouteSummaryView>();
		}

		private async Task ReviewStartTripForms()
		{
            await FDUtil.ShowRouteFD(
                Route,
                "On_StartOfTrip",
                null,
                null,
                null,
                true);
		}

		/// <summary>
		/// Counts all items and checked items and keeps the first checked stop, then drops that
		/// stop unless exactly one item is checked. Example: 4 items with 2 checked gives (4, 2,
		/// null), and 1 checked gives (4, 1, that stop). A null or empty Items gives (0, 0, null).
		/// </summary>
		private ValueTuple<int, int, Model.Stop> GetSelectionInfo()
		{
			int itemCount = 0;
			int stopClickCount = 0;
			Model.Stop selectedStop = null;

			if (Items?.Any() == true)
            {
                itemCount = this.Items.Count;
                Items.ForEach(
                    (i) =>
                    {
						if (i.IsSelected)
						{
							stopClickCount++;
							if (selectedStop == null)
							{
								selectedStop = (i as Ui.Models.StopTierModel).Stop;
							}
						}
                    });

				if (stopClickCount != 1)
                {
                    selectedStop = null;
                }
            }

			return new ValueTuple<int, int, Model.Stop>(itemCount, stopClickCount, selectedStop);
		}

		/// <summary>
		/// Returns true only when at least one entry is checked and every checked stop is PENDING,
		/// Visited, NotVisited or PAUSED and is not a depot. The loop stops at the first stop that
		/// fails.
		/// </summary>
		private bool SelectedStopsEligibleForTransfer()
		{
			bool transferAllowed = true;

			if ((Items.CheckedEntries != null) && (Items.CheckedEntries.Count > 0))
			{
				foreach (var item in Items.CheckedEntries)
				{
					var stpModel = item as Ui.Models.StopTierModel;
					var status = stpModel.Stop.Status;

					if (!(
						(status == RoutingStatus.PENDING) ||
						(status == RoutingStatus.Visited) ||
						(status == RoutingStatus.NotVisited) ||
						(status == RoutingStatus.PAUSED)))
					{
						transferAllowed = false;
					}

					if (transferAllowed)
					{
						transferAllowed = !stpModel.Stop.IsDepot;
					}

					if (!transferAllowed)
					{
						break;
					}
				}
			}
			else
			{
				transferAllowed = false;
			}
			return transferAllowed;
		}

		/// <summary>
		/// Applies the same status filter as the eligibility check but without the depot test.
		/// Stops in other statuses are left out rather than rejecting the selection, and checked
		/// order is kept.
		/// </summary>
		private List<Model.Stop> GetSelectedStopsForTransfer()
		{
			var stops = new List<Model.Stop>();
			var tierItems = Items.CheckedEntries;

			if (tierItems.Count > 0)
			{
				foreach (var item in tierItems)
				{
					var stpModel = item as Ui.Models.StopTierModel;
					var status = stpModel.Stop.Status;

					if ((status == RoutingStatus.PENDING) ||
						(status == RoutingStatus.Visited) ||
						(status == RoutingStatus.NotVisited) ||
						(status == RoutingStatus.PAUSED))
					{
						stops.Add(stpModel.Stop);
					}
				}
			}
			return stops;
		}

		/// <summary>
		/// Nothing happens when no checked stop qualifies. The resolved page's view model is set to
		/// Send mode with the stops and the info bar copied, and the page is pushed only if the
		/// view model reports it is ready. The push is not awaited.
		/// </summary>
		private void OnTransferStops()
        {
            var stopsToTransfer = GetSelectedStopsForTransfer();
            if (stopsToTransfer.Count == 0) { return; }

			var page = Resolver.Resolve<TransferStopsPage>();
            var viewModel = page.ViewModel;
            viewModel.TransferStopsMode = TransferStopsMode.Send;
            viewModel.StopsToTransfer = stopsToTransfer;

            CopyInfoBarProperties(viewModel);
            if (viewModel.IsReadyForStopTransfer())
            {
                Navigation.PushAsync(page);
            }
        }

        /// <summary>
        /// Same setup as sending, but in Receive mode with no stop list assigned.
        /// </summary>
        private void OnReceiveStops()
        {
            var page = Resolver.Resolve<TransferStopsPage>();
            var viewModel = page.ViewModel;
            viewModel.TransferStopsMode = TransferStopsMode.Receive;
            CopyInfoBarProperties(viewModel);

            if (viewModel.IsReadyForStopTransfer())
            {
                Navigation.PushAsync(page);
            }
        }

        /// <summary>
        /// Copies seven info-bar values as they are at this moment, so the transfer page opens with
        /// the same header. Later changes here are not carried over.
        /// </summary>
        private void CopyInfoBarProperties(TransferStopsViewModel viewModel)
        {
            viewModel.InfoLabelLeft = this.InfoLabelLeft;
            viewModel.InfoLabelRight = this.InfoLabelRight;
            viewModel.ProgressBarText = this.ProgressBarText;
            viewModel.ProgressIsVisible = this.ProgressIsVisible;
            viewModel.Progress = this.Progress;
            viewModel.InfoPadding = this.InfoPadding;
            viewModel.InfoBackColor = this.InfoBackColor;
        }

        private void CollectPayment()
        {
			// The payments view model gets its dependencies from the container through BuildUp
			// before the page is resolved with it. The push is not awaited.
			var page = Views.Payments.AddPaymentPage.Resolve(Container, Container.BuildUp(new Payments.PaymentsViewModel()), null, true);
			Navigation.PushAsync(page);
		}

		/// <summary>
		/// Entries are added only when the route or stop has optional form names, and other entity
		/// types add nothing. In delivery mode a finished-forms entry comes first when finished
		/// forms exist. The main entry always follows, with a tagged key when drafts exist.
		/// </summary>
		private void AddOptionalFormMenus(PopupListDialog dialog, EntityBase entityObj)
		{
			Model.Route routeObj = entityObj as Model.Route;
			if (((routeObj != null) && FDUtil.RouteOptionalFormNames(routeObj).Any()) ||
				(entityObj is Model.Stop stopObj && FDUtil.StopOptionalFormNames(stopObj).Any()))
			{
				if (Config.IsDeliveryMode && entityObj.HasFinishedForms(FDFormInstanceType.Optional))
				{
					var key = (entityObj is Model.Route) ? "Common_OptionForms_Finished" : "Common_OptionStopForms_Finished";
					AddOptionalFormOption(key, true, false);
				}
				bool hasDrafts = Config.IsDeliveryMode && entityObj.HasDrafts(FDFormInstanceType.Optional);
				// Example: a stop with drafts in delivery mode gets Common_OptionStopForms_Tagged,
				// which is inserted at index 0 by the local helper.
				string key2 = (entityObj is Model.Route) ?
					(hasDrafts ? "Common_OptionForms_Tagged" : "Common_OptionForms") :
					(hasDrafts ? "Common_OptionStopForms_Tagged" : "Common_OptionStopForms");
				AddOptionalFormOption(key2, false, hasDrafts);
			}

			// Like the job list's review forms entry: a tagged drafts entry goes to the top.
			void AddOptionalFormOption(string optionText, bool finishedOnly, bool setOnTop)
			{
				// Opens the review dialog for the captured entity and optional form type, passing
				// finishedOnly through.
				async void clickedAction()
				{
					await new ReviewFormsDialog(entityObj, FDFormInstanceType.Optional, finishedOnly).ShowAsyncOnUI();
				}
				if (setOnTop)
				{
					dialog.InsertOption(0, optionText, clickedAction);
				}
				else
				{
					dialog.AddOption(optionText, clickedAction);
				}
			}
		}
    }
}
