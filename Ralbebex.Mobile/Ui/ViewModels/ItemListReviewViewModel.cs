/*
 * Shows a read-only review of the selected stop's items, or of one pallet's items when Pallet is
 * set. Loaded models have selection and left-to-right swipe disabled and their highlight cleared.
 * A model with EXCEPTION status gets an ADJUST swipe button only when that status allows the
 * action and swipe gestures are not disabled, which InitItems decides from OkToShowPayments.
 * Drilling into a pallet surrogate opens another instance of this view model with Pallet set. A
 * barcode scan highlights at most one matching item at a time.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Unity;
using Unity.Resolution;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Ralbebex.Mobile.Ui.Views.Xaml;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ItemListReviewViewModel : ItemListBaseViewModel
	{
		public override string Title => Localization.GetString("ItemReviewList_Title");

		private bool findBarVisible = false;

		public ObservableCollection<PalletTierModel> Pallets { get; } = new ObservableCollection<PalletTierModel>();
		private PalletSurrogate _pallet;


		#region Properties

		public PalletSurrogate Pallet
		{
			get => _pallet;
			set
			{
				// After every set, Pallets holds exactly one non-selectable model for the new
				// value.
				_pallet = value;
				Pallets.Clear();
				Pallets.Add(new PalletTierModel(_pallet){IsSelectionDisabled = true});
				OnPropertyChanged(nameof(ShowPallet));
			}
		}

		public bool ShowPallet => Pallet != null;

		public override bool IsFindButtonVisible
		{
			get
			{
				// The find button and the find bar are never visible at the same time.
				return !IsFindBarVisible;
			}
		}

		public bool IsFindBarVisible
		{
			get
			{
				return findBarVisible;
			}
			set
			{
				findBarVisible = value;
				OnPropertyChanged(nameof(IsFindBarVisible));
				OnPropertyChanged(nameof(IsFindButtonVisible));
			}
		}

		public string FilterText
		{
			get
			{
				return base.FilterText;
			}
			set
			{
				base.FilterText = value;
				var list = Items;
			}
		}

		public ImageSource FindBarImageSource
		{
			get
			{
				return ImageUtil.GetImageSource($"action_search.png");
			}
		}

		public ImageSource FindBarCancelImageSource
		{
			get
			{
				return ImageUtil.GetImageSource($"ic_action_cancel.png");
			}
		}

		public int ListRowHeight
		{
			get
			{
				return GetListRowHeight();
			}
		}

		public int PalletListHeight
		{
			get
			{
				// Pallets holds zero or one entries, so with a 60-unit row the height is 0 or 60.
				return Pallets.Count * ListRowHeight;
			}
		}

		#endregion

		private ItemTierModel highlightedItm;

		/// <summary>
		/// Action buttons on this page go through ProcessActionButtonClick instead.
		/// </summary>
		public override void ActionButtonClick(string tierId, int actionType)
		{
		}

		internal async Task ShowDetails(string id)
		{
			await ShowItemDetails(id);
		}

		internal void ProcessActionButtonClick(int actionType, string tierId)
		{
			// Only ADJUST is handled, and an unknown tier id does nothing.
			switch ((ButtonActionType)actionType)
			{
				case ButtonActionType.ADJUST:
					var tmb = Items.GetById(tierId);
					if (tmb != null)
					{
						AdjustItem(tmb);
					}
					break;
			}
		}

		/// <summary>
		/// PopAsync is not awaited, so the method returns before navigation completes.
		/// </summary>
		internal void OnDone() { Navigation.PopAsync(); }

		public override IEnumerable<SwipeTierModelBase> LoadItems()
		{
			var list = base.LoadItems().Cast<ItemTierModel>().ForEach(i =>
				{
					i.IsSelectionDisabled = true;
					i.BlockLeftToRightSwipeGesture = true;
					i.Item.Highlighted = false;
					// The builder runs for each model when its buttons are needed; returning null
					// means that row has no swipe buttons.
					i.SwipeButtonListBuilder = (tmb) =>
					{
						var itm = (ItemTierModel)tmb;
						if (!DisableSwipeGesture && itm.Status == RoutingStatus.EXCEPTION)
						{
							var action = ButtonActionType.ADJUST;
							if (GetAvailableStatusesForItem(itm.Item).Contains(action))
							{
								return new ActionButtonCollection(action);
							}
						}
						return null;
					};
				});
			return list;
		}

		#region Find Bar Methods

		/// <summary>
		/// The setter already raises both notifications, and they are raised again here.
		/// </summary>
		internal void ToggleFindBar()
		{
			IsFindBarVisible = !IsFindBarVisible;
			OnPropertyChanged(nameof(IsFindBarVisible));
			OnPropertyChanged(nameof(IsFindButtonVisible));
		}

		#endregion

		internal PopupListDialog CreateToolBarDialog()
		{
			var dlg = new PopupListDialog();
			dlg.AddOption("ItemFilter_Title", () =>
			{
				ShowItemFilter();
			});
			
			return dlg;
		}
		
		internal void DrillDown(string tierId)
		{
			var itm = Items.GetById(tierId) as ItemTierModel;
			if (itm != null)
			{
				var ps = itm.Item as PalletSurrogate;
				// Only pallet surrogates drill down; the container-built view model is passed to
				// the page as its "viewModel" constructor parameter.
				if (ps != null)
				{
					var vm = Container.BuildUp(new ItemListReviewViewModel());
					vm.Pallet = ps;
					var page = Container.Resolve<ItemListReviewPage>(new ParameterOverride("viewModel", vm));
					Navigation.LaunchPageOnMainThread(page);
				}
			}
		}

		internal void InitItems()
		{
			// DisableSwipeGesture is set before the items load; InitManager(false) skips the base
			// load, and the filter is reset to all values so that SetItems shows every item.
			DisableSwipeGesture = OkToShowPayments();
			InitManager(false);
			SetFilterToShowAllItem();
			SetItems(LoadItems());
			OnPropertyChanged("Items");
		}

		public void RefreshItems()
		{
			// The manager is reset before reloading so that rows from the previous load are not
			// kept.
			TierModelCollectionManager.Reset(false);
			SetItems(LoadItems());
		}

		protected override List<Item> BuildItemList()
		{
			if (Pallet != null)
			{
				// Pallet items are returned as they are, without the pallet surrogate handling of
				// the base list.
				return Pallet.Items;
			}
			else
			return base.BuildItemList();
		}

		#region Bar code scan returned an item which needs to be set to an "isHighlighted" status updated on the model

		internal ItemTierModel SetItemHighlightedByBarcode(string barcode)
		{
			// The previous highlight fades out over 750 ms; the fade time goes back to 0, so the
			// new highlight appears instantly.
			if (highlightedItm != null)
			{
				highlightedItm.Item.Highlighted = false;
				highlightedItm.FadeColorChangeTimeMs = 750;
				highlightedItm.OnPropertyChanged("BackgroundColor");
				highlightedItm.FadeColorChangeTimeMs = 0;
				highlightedItm = null;
			}

			// An empty barcode only clears the highlight, and a barcode with no match returns
			// null.
			if (!string.IsNullOrEmpty(barcode))
			{
				highlightedItm = Items.FirstOrDefault(item => item.Match(barcode)) as ItemTierModel;
				if (highlightedItm != null)
				{
					highlightedItm.Item.Highlighted = true;
					highlightedItm.OnPropertyChanged("BackgroundColor");
				}
			}

			return highlightedItm;
		}

		#endregion

		/// <summary>
		/// Tier selection has no effect on this page.
		/// </summary>
		public override void OnTierSelected(string tierId, bool selected)
		{
			
		}
	}
}
