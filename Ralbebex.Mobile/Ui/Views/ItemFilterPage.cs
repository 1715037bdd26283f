using System;
using System.Linq;

using Xamarin.Forms;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Core.Interfaces;

using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Filters;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.Helpers;
using Unity.Resolution;
using Unity;

namespace Ralbebex.Mobile.Ui.Views
{
	/// <summary>
	/// Filter page for a stop's items; the filter can be reverted to the values captured in Resolve
	/// when leaving with changes.
	/// </summary>
	public class ItemFilterPage : FilterPageBase
	{
		//	Public Methods and Properites
		public new ItemFilterViewModel ViewModel
		{
			get { return (ItemFilterViewModel)XViewModel; }
		}

		//	Constructor
		public ItemFilterPage(ItemFilterViewModel viewModel) : base(viewModel)
		{
			Title = Localization.GetString("ItemFilter_Title");
		}

		/// <summary>
		/// Data, buttons and content are rebuilt each time the page appears, so counts reflect the
		/// current items.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			ViewModel.LoadData();
			AddButtons();
			Content = InitializePage();
		}

		//	Overrides
		protected override StackLayout InitializePage()
		{
			return new VerticalStackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					base.InitializePage(),
					BuildButtonBar()
				}
			};
		}

		//	Page Button Overrides
		protected override PageButtonBar BuildButtonBar()
		{
			var buttonBar = base.BuildButtonBar();
			buttonBar.AddDoneButton(OnDoneButtonTap,
									nameof(ItemFilterViewModel.DoneButtonIsVisible));
			return buttonBar;
		}

		//	Command Handlers
		protected void OnDoneButtonTap()
		{
			Navigation.PopAsync();
		}

		#region Filter Buttons and Methods
		/// <summary>
		/// Adds the menu buttons.
		/// </summary>
		protected void AddButtons()
		{
			AddStatusButton();
			// The item option row appears only when the view model allows it.
			if (ViewModel.ItemOptionVisible)
				AddItemOptionButton();
			AddPurposeButton();
		}

		/// <summary>
		/// Adds the status filter button.
		/// </summary>
		protected void AddStatusButton()
		{
			var button = new FilterMenuRow
			{
				Prompt="Common_Status",
				TextPath = nameof(ItemFilterViewModel.StatusLabel),
				CountPath = nameof(ItemFilterViewModel.StatusCount),
				Action = OnStatusButtonTap,
				AutomationId = "StatusFilterButton"
			};
			Buttons.Add(button);
		}

		//	Command Handlers
		/// <summary>
		/// Called when the status filter button is tapped.
		/// </summary>
		public void OnStatusButtonTap()
		{
			new ItemStatusPopupDialog
			{
				Provider = this.ViewModel,
				CurrentStatus = ViewModel.Status,
				OnStatusOption = OnStatusOption
			}.Show();
		}

		/// <summary>
		/// Called when a status filter is selected.
		/// </summary>
		/// <param name="status">The status selected from the menu.</param>
		public void OnStatusOption(RoutingStatus status)
		{
			// Status change alone does not go through a change handler, so property notifications
			// are raised here by hand.
			ViewModel.Status = status;
			ViewModel.OnPropertiesChanged();
		}


		/// <summary>
		/// Adds the filter item option button.
		/// </summary>
		protected void AddItemOptionButton()
		{
			var button = new FilterMenuRow
			{
				Prompt = "ItemFilter_ItemOptionHeader",
				TextPath = nameof(ItemFilterViewModel.ItemOptionLabel),
				CountPath = nameof(ItemFilterViewModel.ItemOptionCount),
				Action = OnItemOptionButtonTap,
				AutomationId = "OptionFilterButton"
			};
			Buttons.Add(button);
		}

		//	Command Handlers
		/// <summary>
		/// Called when the item option filter button is tapped.
		/// </summary>
		public void OnItemOptionButtonTap()
		{
			// Real options are added in view-model order, then 'All Items' is inserted at index 0
			// so it always heads the list and is never listed twice.
			var dialog = new PopupListDialog { Title = "ItemFilter_ItemOptionHeader" };

			//	Process item options
			foreach (var io in ViewModel.ItemOptions)
			{
				if (io != ItemFilter.ALL_ITEMS)
					AddItemOption(dialog, io);
			}

			//	Add 'All Items' at the top
			AddItemOption(dialog, ItemFilter.ALL_ITEMS, 0);

			dialog.Show();
		}


		/// <summary>
		/// Adds an item option to the filter list.
		/// </summary>
		/// <param name="dialog">A reference to the item filter dialog.</param>
		/// <param name="itemOption">The item option.</param>
		/// <param name="index">A zero base index indicating the position in the menu list.
		/// Passing a negative value (default value), automatically adds the item to the end.</param>
		private void AddItemOption(PopupListDialog dialog, string itemOption, int index = -1)
		{
			var label = ViewModel.GetItemOptionLabel(itemOption);
			var optionText = Localization.Format("ItemFilter_OptionFormat",
										label, ViewModel.GetItemOptionCount(itemOption));

			//	Selects the item if its value is selected in the filter.
			dialog.InsertRawOption(index, optionText, 
									() => OnItemOption(itemOption),
									itemOption == ViewModel.ItemOption);
		}

		/// <summary>
		/// Called when an item option filter buttons is selected.
		/// </summary>
		/// <param name="itemOption"></param>
		public void OnItemOption(string itemOption)
		{
			// The change flag is taken before assignment, because afterward the two values would
			// always match.
			bool wasChanged = ViewModel.ItemOption != itemOption;
			ViewModel.ItemOption = itemOption;
			ViewModel.OnItemOptionChanged(wasChanged);
		}


		/// <summary>
		/// Adds the purpose filter button.
		/// </summary>
		protected void AddPurposeButton()
		{
			var button = new FilterMenuRow
			{
				Prompt = PurposeHeader,
				TextPath = nameof(ItemFilterViewModel.PurposeLabel),
				CountPath = nameof(ItemFilterViewModel.PurposeCount),
				Action = OnPurposeButtonTap,
				AutomationId = "PurposeFilterButton"
			};
			Buttons.Add(button);
		}

		/// <summary>
		/// Returns the header string to use for purpose sorting.
		/// </summary>
		protected string PurposeHeader
		{
			// Heading key depends on whether purposes are grouped by category in the config.
			get
			{
				if (Config.PurposeFilterByCategory) return "ItemFilter_PurposeCategoryOptionHeader";
				return "ItemFilter_PurposeOptionHeader";
			}
		}

		//	Command Handlers
		/// <summary>
		/// Called when the purpose filter button is tapped.
		/// </summary>
		public void OnPurposeButtonTap()
		{
			var dialog = new PopupListDialog
			{
				Title = PurposeHeader,
				Sort = ViewModel.SortPurposes
			};

			foreach (var pi in ViewModel.PurposeInfos)
			{
				//	The ID might be null - allow it.
				string? purposeId = pi.PurposeId ?? ItemFilter.NO_PURPOSE_ID;

				var count = ViewModel.GetPurposeOptionCount(purposeId!);
				var label = pi.Label!;
				var optionText = Localization.Format("ItemFilter_OptionFormat", label, count);

				//	Selects the purposes if its value is selected in the filter.
				dialog.AddRawOption(optionText, 
									()=> OnPurposeOption(purposeId!), 
									purposeId == ViewModel.PurposeId);
			}

			dialog.Show();
		}

		/// <summary>
		/// Called when a purpose filter button is selected.
		/// </summary>
		/// <param name="purposeId"></param>
		public void OnPurposeOption(string purposeId)
		{
			ViewModel.PurposeId = purposeId;
			ViewModel.OnPurposeChanged();
		}
		#endregion

		#region Resolve & Revert
		/// <summary>
		/// Returns a new instance of an item filter page.
		/// </summary>
		/// <param name="container"></param>
		/// <param name="itemFilter"></param>
		/// <param name="unfilteredItems"></param>
		/// <param name="status">The status the page opens preset to, if any.</param>
		/// <returns>The item filter view page.</returns>
		public static ItemFilterPage Resolve(IUnityContainer container, ItemFilter itemFilter,
											TierModelBaseCollection unfilteredItems, RoutingStatus? status = null)
		{
			// Original option, purpose and status are saved before the page exists so
			// RevertItemFilter can restore them later.
			var viewModel = container.BuildUp(new ItemFilterViewModel());
			viewModel.ItemFilter = itemFilter;
			viewModel.OriginalItemOption = itemFilter.ItemOption;
			viewModel.OriginalPurposeId = itemFilter.PurposeId;
			viewModel.OriginalStatus = itemFilter.Status;
			viewModel.UnfilteredItems = unfilteredItems;
			viewModel.ItemFilterHelper = new ItemFilterHelper(itemFilter);
			if (status.HasValue)
				viewModel.Status = status.Value;
			// Unity injects this built view model as the constructor's viewModel parameter.
			return container.Resolve<ItemFilterPage>(new ParameterOverride("viewModel", viewModel));
		}

		/// <summary>
		/// Handles the back navigation for the filter page.
		/// </summary>
		/// <returns>Returns false if there are no changes to filters to revert. True if user is
		/// prompted to revert changes to filters.</returns>
		protected override bool OnNavigationBack()
		{
			return OnBackTapped();
		}

		/// <summary>
		/// Reverts all of the filters to their state at the time of entering the filter page.
		/// Restores the original filter state.
		/// </summary>
		public bool OnBackTapped()
		{
			var isChanged = false;

			if (ViewModel.IsFilterChanged)
			{
				Confirm("Common_RevertOperationConfirm",
								(bool ok) =>
								{
									if (ok)
									{
										ViewModel.RevertItemFilter();
										Navigation.PopAsync(true);
									}
								},
								"ItemFilter_Title");
				isChanged = true;
			}

			return isChanged;
		}
		#endregion
	}
}
