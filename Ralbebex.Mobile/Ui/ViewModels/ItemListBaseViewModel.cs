/*
 * Builds the item list for the selected stop or job, wraps each item in a tier model and hands the
 * models to the collection manager, which filters them through a lazily loaded ItemFilter.
 * LoadItems calls BuildItemList, which picks the jobs to use; BuildItemList(jobs) adds pallet
 * surrogates first, then the items of those jobs. The models are then created and sorted, and
 * SetItems installs the manager filter before adding them. Filter changes from the filter page or
 * the status popup go through Filter, which resets and redraws the list. Reading ItemFilter for
 * the first time also sets the selected stop's AuthorizedToAddItems flag.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Payments.Processor;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
	public abstract class ItemListBaseViewModel : ListViewModelBase
	{
		public abstract string Title { get; }
		/// <summary>
		/// Resolved on every read rather than cached, so it always reflects the currently
		/// registered route.
		/// </summary>
		public IRoute Route => Resolver.Resolve<IRoute>();
		
		/// <summary>
		/// Resolved once, when the instance is constructed.
		/// </summary>
		public IRoutingService Routing { get; } = Resolver.Resolve<IRoutingService>();

		private ItemFilter itemFilter;
		protected ItemFilter ItemFilter
		{
			get
			{
				// Loaded once on first read and kept; that first read needs Route.SelectedStop to
				// be non-null, because LoadItemFilter dereferences it.
				if (itemFilter == null)
				{
					itemFilter = LoadItemFilter();
				}

				return itemFilter;
			}
		}

		public bool IsLoadCart { get; internal set; } = false;

		protected virtual ItemFilter LoadItemFilter()
		{
			var stop = Route.SelectedStop;
			var filter = ItemFilterManager.GetFilter(stop);
			// With an authorizing signer required, adding items needs filter permission and at
			// least one empty job; a stop whose two jobs both hold items gets false.
			if(stop.AuthSignerRequired)
			{
				stop.AuthorizedToAddItems = filter.AuthorizedToAddItems() && stop.HasJobs && stop.Jobs.Any(j => j.IsEmpty);
			} else
			{
				stop.AuthorizedToAddItems = true;
			}
			return filter;
		}

		/// <summary>
		/// Falls back to an empty string when the filter or its label is null.
		/// </summary>
		public string ItemFilterSummaryLabel => ItemFilter?.GetSummaryLabel(Container) ?? string.Empty;

		/// <summary>
		/// Set when the filter page is opened, and cleared by ShowItemFilter and
		/// CheckForPurposeFilterChange.
		/// </summary>
		protected bool wentToFilterView;

		/// <summary>
		/// Only changes the criteria; the list is not refiltered until SetItems or Filter runs.
		/// </summary>
		protected void SetFilterToShowAllItem()
		{
			ItemFilter.Status = ItemFilter.ALL_STATUSES;
			ItemFilter.ItemOption = ItemFilter.ALL_ITEMS;
			ItemFilter.PurposeId = ItemFilter.ALL_PURPOSES;
		}

		/// <summary>
		/// The manager argument is not used; items come from LoadItems and go into the view model's
		/// own manager.
		/// </summary>
		public override void LoadItems(TierModelCollectionManager tmcMgr)
		{
			SetItems(LoadItems());
		}

		public virtual void InitManager(bool loadItems=true)
		{
			InitializeItemManager(loadItems);
		}

		protected bool ItemListFilter(SwipeTierModelBase tmb)
		{
			// Any model that is not an ItemTierModel is excluded, and item models pass or fail
			// according to ItemFilter.
			if(!(tmb is ItemTierModel itm))
			{
				return false;
			}

			return ItemFilter.Filter(itm.Item);
		}

		/// <summary>
		/// Keep track of the last applied filter
		/// </summary>
		string FilterDetail { get; set; }

		/// <summary>
		/// Apply Filter
		/// </summary>
		/// <param name="filterDetail">Text appended to filter results as a detail... not used but kept for info sake</param>
		protected void Filter(string filterDetail="")
		{
			// Any exception thrown while resetting or redrawing is caught here and not rethrown to
			// the caller.
			try
			{
				FilterDetail = filterDetail;
				ResetItems();
				OnFilteredListUpdate();
			}
			catch (Exception ex)
			{
				var msg = ex.Message;
			}
		}

		public override void OnFilteredListUpdate()
		{
			// The base update runs first, then ResetList redraws the displayed rows.
			base.OnFilteredListUpdate();
			ResetList();
		}
		
		/// <summary>
		/// Creates a model for the given item.
		/// </summary>
		protected virtual ItemTierModel CreateItemTierModel(Item item)
		{
			// The cast requires the factory to return an ItemTierModel for every item; any other
			// type throws InvalidCastException.
			return (ItemTierModel)ItemTierModelFactory.Create(item, Container, Config);
		}
		
		public void SetItems(IEnumerable<SwipeTierModelBase> items)
		{
			
			var mgr = TierModelCollectionManager;
			// The manager's filter is set before AddRange so that added models are filtered as
			// they go in; they take the place of the rows of an earlier appearance.
			mgr.OwnerInfo = GetType().Name;
			mgr.Filter = ItemListFilter;

			ItemFilterChangedDialog filterChangedDialog = null;
			
			// With no items, neither the purpose check nor AddRange runs, but the visibility
			// notifications below are still raised.
			if (items.Any())
			{
				filterChangedDialog = CheckForPurposeFilterChange(items, false);
				mgr.AddRange(items, true);
			}

			Items.ClearOneCheckedEntry();

			OnPropertyChanged(nameof(IsFindButtonVisible));
			OnPropertyChanged(nameof(ScanIsVisible));
			OnPropertyChanged(nameof(IsEmbeddedScanLayoutVisible));
			OnPropertyChanged(nameof(StatusIconIsVisible));

			//Show after items already got filtered and shown to prevent concurrency issue (CoreCollectionChangedEvent)
			if(filterChangedDialog != null && items.All(i => i.Status.IsPending()))
			{
				filterChangedDialog.Show();
			}
		}

		protected virtual ItemFilterChangedDialog CheckForPurposeFilterChange(IEnumerable<SwipeTierModelBase> items, bool triggeredByReset)
		{
			// The base version clears the flag and returns no dialog; derived classes supply one.
			wentToFilterView = false;
			return null;
		}

		public virtual IEnumerable<SwipeTierModelBase> LoadItems()
		{
			var itmList = new List<ItemTierModel>();
			// Without a route or a selected stop, an empty list is returned.
			if (Route != null && Route.SelectedStop != null)
			{
				BuildItemList().ForEach(item =>
				{
					var tmb = CreateItemTierModel(item);
					itmList.Add(tmb);
				});
				
				// Ordering comes from ItemTierModel.CompareTo.
				itmList.Sort((a, b) =>
				{
					return a.CompareTo(b);
				});
			}

			return itmList;
		}

		protected virtual void SetActionButtonCollection(ItemTierModel itm)
		{
		}

		protected virtual List<Item> BuildItemList()
		{
			List<Item> itmList = null;

			// A selected job restricts the list to that job; otherwise load cart mode takes the
			// jobs of every stop in the load cart group, and normal mode takes the selected stop's
			// jobs.
			if (Route.SelectedJob == null)
			{
				if (IsLoadCart) {
					List<Job> joblist = Container.Resolve<LoadCartUtil>().LoadCartGroup.SelectMany(s => s.Jobs).ToList();
					itmList = BuildItemList(joblist);
				} else {
					itmList = BuildItemList(Route.SelectedStop.Jobs);
				}
			}
			else
			{
				var jobs = new List<Job>
				{
					Route.SelectedJob
				};
				itmList = BuildItemList(jobs);
			}

			return itmList;
		}

		public async Task ShowItemDetails(string tierId)
		{
			// The position passed on is one-based; if the model is not found, IndexOf gives -1 and
			// the position becomes 0.
			var itm = (Items.GetById(tierId) as ItemTierModel);
			var itmVmDet = Container.BuildUp(new ItemDetailViewModel(itm, Route, this, IsLoadCart, Items.IndexOf(itm) + 1));
			var itemDetailsView = Container.BuildUp(new ItemDetailPage(itmVmDet));
			await Navigation.PushAsync(itemDetailsView);
		}
		
		

		protected List<Item> BuildItemList(List<Job> jobs)
		{
			List<Item> itmList = new List<Item>();

			if (jobs != null)
			{
				var psListHelper = Container.BuildUp(new PalletSurrogateListHelper());

				// Pallet surrogates are added before any item: from every load cart stop, or from
				// the selected stop only.
				if (IsLoadCart) {
					Resolver.Resolve<LoadCartUtil>().LoadCartGroup.ForEach(s => psListHelper.AddPalletSurrogates(s, itmList));
				} else {
					psListHelper.AddPalletSurrogates(Route.SelectedStop, itmList);
				}
				
				jobs.ForEach(job => job.ForEachItem(item => 
				{
					// Empty items are skipped only in load cart mode, while items on an unbroken
					// pallet are skipped in both modes.
					if (IsLoadCart) {
						if (item.IsEmpty) {
							return;
						}
					}
					if (psListHelper.IsOnUnbrokenPallet(item)) {
						return;
					}
					itmList.Add(item);
				}));
			}

			return itmList;
		}

		/// <summary>
		/// Returns true if payments to be collected are present on the stop
		/// </summary>
		public bool OkToShowPayments()
		{
			// Returns true only when payment is enabled, the stop has finished items, every job
			// has ExpectedPayment and at least one job requires payment.
			var showPayments = false;
			Stop stop = Route.SelectedStop;
			if (Config.PaymentEnabled && stop.HasFinishedItems)
			{
				var paymentDataMissing = false;
				// is payment required for any jobs?
				stop.ForEachJob(job =>
				{
					if (job.ExpectedPayment != null)
					{
						if (job.ExpectedPayment.PaymentRequired)
						{
							showPayments = true;
						}
						// no payment required
					} else
					{
						paymentDataMissing = true;
					}
				});
				// One job without payment data forces false, even if another job requires payment;
				// with three jobs where one requires payment and none lacks data, the result is
				// true.
				if(paymentDataMissing)
				{
					Logger.Error($"Payments -- StopId '{stop.StopId}' has jobs without payment data");
					showPayments = false;
				} else if (!showPayments)
				{
					// When no job requires payment, the processor fills its jobs list and the
					// result stays false.
					PaymentProcessor.Create(Container).FillJobsList();
				}
			}
			return showPayments;
		}

		public virtual AvailableStatusesForItem GetAvailableStatusesForItem(Item selectedItem)
		{
			return GetAvailableStatusesForItems(new List<Item>() { selectedItem });
		}

		public virtual AvailableStatusesForItem GetAvailableStatusesForItems(List<Item> selectedItems)
		{
			return new AvailableStatusesForItem(Container, selectedItems, Config, IsSwipeUndoEnabled, IsLoadCart);
		}
		
		/// <summary>
		/// Always false, so AvailableStatusesForItem is built with swipe undo disabled.
		/// </summary>
		protected bool IsSwipeUndoEnabled { get { return false; } }

		/// <summary>
		/// Adjust Item Page -- enables one to take action on the item.
		/// </summary>
		public void AdjustItem(SwipeTierModelBase tmb)
		{
			var itm = tmb as ItemTierModel;

			// Items with partial credit get an alert instead of the adjust page, and non-item
			// models are ignored.
			if(itm != null && itm.Item.HasPartialCredit)
			{
				DialogBase dlg = new AlertDialog()
				{
					Message = "Item_PartialCredit"
				};
				dlg.Show();
			} else if (itm != null)
			{
				var page = AdjustItemPage.Resolve(Container, itm);
				Navigation.LaunchPageOnMainThread(page);
			}
		}

		public void ShowItemFilter()
		{
			wentToFilterView = false;
			if (Config.Is2020Mode)
			{
				ItemFilterPage page;
				// Both branches open the filter page and set wentToFilterView; the second branch
				// also passes ENROUTE to the page.
				if (Config.ShowPurpose || Config.IncludeItemOption)
				{
					page = ItemFilterPage.Resolve(Container, ItemFilter, UnfilteredItems);
					Navigation.LaunchPageOnMainThread(page);
					wentToFilterView = true;
				}
				else
				{
					page = ItemFilterPage.Resolve(Container, ItemFilter, UnfilteredItems, RoutingStatus.ENROUTE);
					Navigation.LaunchPageOnMainThread(page);
					wentToFilterView = true;
				}
			}
			else
			{
				var provider = new ItemFilterHelper();
				provider.LoadData(UnfilteredItems);
				var dlg = new ItemStatusPopupDialog()
				{
					Provider = provider,
					CurrentStatus = ItemFilter.Status,
					OnStatusOption = (status) =>
					{
						// The list is refiltered and the summary label refreshed only when a
						// different status is picked.
						if (status != ItemFilter.Status)
						{
							ItemFilter.Status = status;
							Filter();
							OnPropertyChanged(nameof(ItemFilterSummaryLabel));
						}
					}
				};
				dlg.Show();
			}
		}
	}
}
