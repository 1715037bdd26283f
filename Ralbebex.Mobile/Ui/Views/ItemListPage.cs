/*
 * Shows the items of the current route stop as a scannable, swipeable list. On each appearance it
 * reloads the items and refreshes bound state. Taps, double-taps, scans and toolbar and button-bar
 * actions go to ItemListViewModel. IsItemClicked keeps tap and drill-down handling from running
 * re-entrantly. The view model can also ask the page to scroll to an item by raising
 * ScrollTargetChanged.
 */
using System;

using Xamarin.Forms;

using GARVEVEX.Foundation.Ui.Core;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Scanning.Models;

using Unity;
using Unity.Resolution;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using System.Collections.Generic;
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.Dvir;
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Ui.Views
{
	public class ItemListPage : ListPageBase, IItemView, IBusyTransitionPage
	{
		public new ItemListViewModel ViewModel
		{
			get { return (ItemListViewModel)XViewModel; }
		}

		public ItemListPage(ItemListViewModel viewModel) : base(viewModel)
		{
			IsScannablePage = true;

			// When the scanning service can embed its view in the page, the
			// ScanningEnabledProperty binding is removed, so that property no longer follows the
			// view model.
			bool useEmbeddedView = GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IScanningService>().SupportsEmbeddedView;

			viewModel.UseEmbededScanLayout = useEmbeddedView;
			if(useEmbeddedView)
			{
				RemoveBinding(XScannableView.ScanningEnabledProperty);
			}

			bool enableDipSound = Config.EnableAggressiveTones;
			PlatformSpecificService.InitializeItemSounds(enableDipSound);

			Title = ViewModel.Title;

			// Lets the view model request scrolling to an item by id.
			ViewModel.ScrollTargetChanged += ScrollTargetChangeEventHandler;
		}

		public override TierLayoutBase BuildListTierLayout()
		{
			return new ItemTierLayout(OnTierClick, DrillDown, ViewModel.OnTierSelected);
		}

		public override void ItemNotFound(string barcode, bool isScanned)
		{
			ViewModel.ItemScanNotFound(barcode, isScanned);
		}

		/// <summary>
		/// Runs on every appearance, not just the first. The busy indicator stays on from the start
		/// until the items are reloaded and any delayed item operation has been processed.
		/// </summary>
		protected override async void OnAppearing()
		{
			base.OnAppearing();
			ViewModel.SetBusy(true);

			ViewModel.Items.ClearCheckedItems();
			ViewModel.DoneIsEnabled = true;

			// One-time setup: the manager is initialized and the page content is built only on the
			// first appearance.
			if (!initialized)
			{
				initialized = true;
				ViewModel.InitManager(false);
				var newPage = await InitializePage();

				if (BindingContext != ViewModel)
					BindingContext = ViewModel;

				// A null result means the page was already created, so the existing Content is
				// kept.
				if (newPage != null)
					Content = newPage;
			}


			// Items are loaded on a thread-pool thread, then applied to the view model after the
			// await.
			IEnumerable<SwipeTierModelBase> rows = await Task.Run(() => ViewModel.LoadItems());
			ViewModel.SetItems(rows);
			ViewModel.ResetItems();

			// Add-item visibility is refreshed only when nothing is selected.
			if (ViewModel.SelectedItem == null)
			{
				ViewModel.OnPropertyChanged(nameof(ItemListViewModel.AddItemVisible));
			}
			ViewModel.OnPropertyChanged(nameof(ItemListViewModel.FindVisible));
			ViewModel.OnPropertyChanged(nameof(ItemListViewModel.RightInfo));
			ViewModel.OnPropertyChanged(nameof(ItemListViewModel.ItemFilterSummaryLabel));
			ViewModel.OnPropertyChanged(nameof(ItemListViewModel.DoneIsVisible));
			await ViewModel.ProcessDelayedItemOperation();

			// KeepBusy lets the view model keep the indicator on after this method returns.
			if(!ViewModel.KeepBusy)
			{
				ViewModel.SetBusy(false);
			}
		}

		protected async Task<View> InitializePage()
		{
			// On iOS, IsCreated is reset here, so the grid is rebuilt every time this runs.
			ExtDevice.OnPlatform(iOS:() => IsCreated = false);

			Action onToolBarTap = () =>
			{
				PopupListDialog toolBarDialog = ViewModel.CreateToolBarDialog();

				// The toolbar dialog opens only if the view model gave it at least one option.
				if (toolBarDialog.ChildCount > 0)
				{
					toolBarDialog.Show();
				}
			};

			// The toolbar is created on every call, including when the method then returns early.
			// The last argument produces the time spent at the selected stop, if any.
			CreateToolbar(onToolBarTap, true, () => TimeSpentAtStopUtil.FormatStopTime(ViewModel.Route?.SelectedStop));

			if (IsCreated) return null;

			// iOS builds the grid on the calling thread. Other platforms build it on a background
			// thread.
			if (ExtDevice.iOS)
				return await Task.FromResult<View>(BuildListPageGrid());

			return await Task.Run(() => BuildListPageGrid());
		}

		// Item Double-Clicked
		protected override void MiddleColumnDoubleClick(object sender, ClickEventArgs e)
		{
			DrillDown(e.Id);
		}

		public override void OnSwipeToActionItem(object sender, ClickEventArgs e)
		{
			ViewModel.SwipeToActionItem(e.Id, e.Direction, e.Callback);
		}

		// Item Tapped & Item Selected
		protected override void OnTierClick(string tierId)
		{
			base.OnTierClick(tierId);

			// base.OnTierClick always runs, but the item handling below is skipped while another
			// tap or drill-down is in progress. The finally block clears the flag even if
			// selection throws.
			if(IsItemClicked)
			{
				return;
			}

			IsItemClicked = true;
			try
			{
				ItemTierModel selectedItem = OnItemSelected(tierId);

				// A pallet surrogate opens its own contents page; ordinary items only get
				// selected.
				PalletSurrogate palletSurrogate = selectedItem?.Item as PalletSurrogate;
				if (palletSurrogate != null)
				{
					ShowPalletContents(palletSurrogate);
				}
			}
			finally
			{
				IsItemClicked = false;
			}
		}

		public override void OnItemScanned(SwipeTierModelBase row, string barcode)
		{
			ViewModel.OnItemScanned(row.TierId, barcode, false, false);
		}

		protected override PageButtonBar BuildButtonBar()
		{
			PageButtonBar buttonBar = base.BuildButtonBar();

			// The add-item button appears only when service items are allowed and items can be
			// added.
			if (ViewModel.AllowServiceItems && ViewModel.CanAddItems)
			{
				buttonBar.AddButton("PageButtonBar_AddItem", "AddItem_Title", "FD_Add.png", AddItem);
			}

			buttonBar.AddFindButton(ToggleFindLayout);
			buttonBar.AddActionButton(ShowStatusMenu);
			buttonBar.AddDetailsButton(DrillDown);
			// The count button's visibility is bound to ItemCountVisible.
			buttonBar.AddCountButton(() => Navigation.PushAsync(
											Container.BuildUp(new ItemCountView(ViewModel)))
									, nameof(ItemListViewModel.ItemCountVisible));
			buttonBar.AddDoneButton(OnDoneClicked);

			return buttonBar;
		}


		protected virtual void OnDoneClicked()
		{
			ViewModel.OnDoneClicked();
		}

		protected void ShowStatusMenu()
		{
			var statusMenu = new ItemStatusDialog();
			statusMenu.ShowMenu(ViewModel);
		}

		protected override  PageInfoBar BuildInfoBar()
		{
			var ifBar = new PageInfoBar();

			var stop = ViewModel.Route?.SelectedStop;

			// Bound left and right info appears only when the selected stop has arrived or the
			// list is a load cart. Otherwise a fixed "not at this stop" alert is shown. This is
			// decided once, when the bar is built.
			if (ViewModel.Route?.SelectedStop?.Status == RoutingStatus.ARRIVE || ViewModel.IsLoadCart)
			{
				ifBar.LeftLabelPath = nameof(ItemListViewModel.LeftInfo);
				ifBar.RightLabelPath = nameof(ItemListViewModel.RightInfo);
			}
			else
			{
				ifBar.LeftLabelText = Localization.GetString("Common_NotAtThisStop");
				ifBar.BackgroundColor = XScannableView.App.GetResourceColor("StatusAlertBackgroundColor");
			}

			return ifBar;
		}

		/// <summary>
		/// Shares the IsItemClicked guard with OnTierClick. Details open only when selection
		/// returns a model.
		/// </summary>
		protected override void DrillDown(string tierId)
		{
			if (IsItemClicked)
				return;

			IsItemClicked = true;
			try 
			{
				ItemTierModel? selectedItem = OnItemSelected(tierId);
				if (selectedItem != null)
				{
					ShowItemDetails(tierId);
				}
			}
			finally 
			{
				IsItemClicked = false;
			}
		}

		protected ItemTierModel? OnItemSelected(string tierId)
		{
			return ViewModel.OnItemSelected(tierId, false);
		}

		protected async void ShowItemDetails(string tierId)
		{
			await ViewModel.ShowItemDetails(tierId);
		}

		protected void ShowPalletContents(PalletSurrogate palletSurrogate)
		{
			var childViewModel = Container.BuildUp(new PalletContentViewModel(palletSurrogate));
			childViewModel.IsLoadCart = this.ViewModel.IsLoadCart;

			var view = Container.Resolve<PalletContentPage>(new ParameterOverride("viewModel", childViewModel));

			Navigation.LaunchPageOnMainThread(view);
		}


		/// <summary>
		/// Scrolls to the index of the item to be scrolled to.
		/// </summary>
		public override void ScrollToItem()
		{
			// The pending target is cleared after use, so each request scrolls only once.
			if (ViewModel.ItemToScroll != null)
			{
				ScrollToAndSelectItem(ViewModel.ItemToScroll, true);
				ViewModel.ItemToScroll = null;
			}
		}

		protected override void HandleBarcode(BarcodeResult result)
		{
			// Barcodes are ignored unless this page is on top of the navigation stack.
			if (Navigation.GetCurrentPage() != this)
				return;

			if (Config.Is2020Mode)
			{
				// The async lambda is started without being awaited, so HandleBarcode returns
				// before the view model finishes.
				var action = new Action(async () => 
				await ViewModel.Handle2020BarcodeShared(result, this));

				action();
			}
			else
				base.HandleBarcode(result);
		}

		public void ShowPalletInList(ItemTierModel itModel, bool palletIsVisible)
		{
			ViewModel.IsEmbeddedScanLayoutVisible = false;

			// A visible pallet is scrolled to and selected; otherwise the user gets a yes/no
			// dialog.
			if (palletIsVisible)
			{
				ScrollToAndSelectItem(itModel, true);
			}
			else
			{
				new YesNoDialog
				{
					Message = "PalletItem_PalletNotVisible",
					OnOk = () => { new WarningDialog { RawMessage = "Not implemented" }.Show(); },
				}.Show();
			}
		}

		/// <summary>
		/// Scrolls to and selects and item in the list
		/// </summary>
		/// <param name="tierId"></param>
		/// <param name="warnIfNotFound"></param>
		public void ScrollToAndSelectItem(string tierId, bool warnIfNotFound)
		{
			// Only a row that is an ItemTierModel is selected. A missing id shows a warning only
			// when warnIfNotFound is set.
			if(ViewModel.Items.GetById(tierId) is ItemTierModel itModel)
			{
				ScrollToAndSelectItem(itModel, true);
				return;
			}

			if (warnIfNotFound)
			{
				new WarningDialog { Message = "ItemList_SelectedItemNotFound" }.Show();
			}
		}

		public void ScrollToAndSelectItem(ItemTierModel itModel, bool select = true)
		{
			// The work runs on the main thread. Checked items are cleared and the list reset
			// before the target is selected, so at most this row stays selected.
			Device.BeginInvokeOnMainThread(()=>
			{
				//	Clear existing selection
				ViewModel.Items.ClearCheckedItems();

				ViewModel.ResetList();

				if (select)
				{
					itModel.IsSelected = true;
					SwipeListView.ScrollToAndSelectItem(itModel);
				}
				else
				{
					SwipeListView.ScrollToItem(itModel);
				}
			});
		}

		public void AddItem()
		{
			ViewModel.AddItem();
		}

		protected override View? BuildSubheader()
		{
			var text = new ButtonEx
			{
				OnClick = ViewModel.ShowItemFilter,
				BorderWidth = 1.0,
				BorderColor = Formatter.GetColor("Filter_ButtonBorderColor"),
				BackgroundColor = Formatter.GetColor("Filter_ButtonColor"),
				CornerRadius = 10,
				Margin = new Thickness( 5, 5, 5, 1 ), 
				AutomationId = "FilterButton"
			};
			text.FontSize = Device.GetNamedSize(NamedSize.Medium, text);
			// The filter button's caption follows the filter summary, and tapping it opens the
			// item filter.
			text.SetBinding(Button.TextProperty, nameof(ItemListViewModel.ItemFilterSummaryLabel));
			return text;
		}
        
		protected void ScrollTargetChangeEventHandler(object sender, 
													  Ralbebex.Mobile.UiControls.Events.ClickEventArgs args)
		{
			// A null argument or an empty id is ignored.
			if (args != null && !string.IsNullOrEmpty(args.Id))
			{
				ScrollToAndSelectItem(args.Id, true);
			}
		}

		protected override bool OnNavigationBack()
		{
			// The view model's return value decides how back navigation is handled.
			return ViewModel.OnLeavingPage();
		}

		public bool WaitForItemCompletion()
		{
			// Always false.
			return false;
		}
		
		public void SetBusy()
		{
			// Does nothing if no view model is attached.
			ViewModel?.SetBusy(true);
		}

		/// <summary>
		/// Set on the first appearance so the one-time setup in OnAppearing is not repeated.
		/// </summary>
		private bool initialized;
	}
}
