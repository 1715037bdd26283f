/*
 * Lets the user pick candidate stops to group with a target stop. The target stop is shown in a
 * fixed header above the list, and each candidate becomes a GroupStopsListItem row. Accepting the
 * selection opens a confirmation dialog. After OK, the selected stops are handed to the view
 * model's OnDone and the page is popped.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

using Unity;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Controls;

using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.UiControls.Models;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.Views
{
	public class GroupStopsPage : SelectListPageBase
	{
		public new GroupStopsViewModel ViewModel
		{
			get { return (GroupStopsViewModel)XViewModel; }
		}

		private List<SelectListItem> _selectListItems;

		/// <summary>
		/// The list is built on first read and cached. Later changes to CandidateStops are not
		/// picked up once the cache exists.
		/// </summary>
		public override List<SelectListItem> SelectListItems
		{
			get
			{
				if (_selectListItems == null)
				{
					_selectListItems = BuildList();
				}
				return _selectListItems;
			}
		}

		protected GroupStopsTierLayout AddrLayoutBuilder;

		protected string StopTitle
		{ get; set; }

		/// <summary>
		/// LoadData runs before InitializeList so that CandidateStops, which BuildList and
		/// MaxSelectionCount read, is filled before the list is set up.
		/// </summary>
		public GroupStopsPage(GroupStopsViewModel viewModel) : base(viewModel)
		{
			FindEnabled = false;
			SortList = false;

			ViewModel.LoadData();

			Title = Localization.GetString("GroupStopsPage_Heading");

			InitializeList();
		}

		/// <summary>
		/// The limit equals the number of candidates, so every candidate may be selected at once.
		/// </summary>
		public override int MaxSelectionCount
		{
			get
			{
				return ViewModel.CandidateStops.Count;
			}
		}

		protected override View CreateScrollBlock()
		{
			View view = base.CreateScrollBlock();
			// Rows are made 1.6 times taller, and the cast truncates: a 45 row height becomes 72,
			// and 41 becomes 65 (from 65.6).
			SelectListView.RowHeight = (int)(1.6 * SelectListView.RowHeight);
			return view;
		}

		protected override View CreateTopBlock()
		{
			return
				new VerticalStackLayout()
				{
					VerticalOptions = LayoutOptions.Start,
					Children =
					{
						GetTargetStopView(),
						GetListSeparator()
					}
				};
		}

		protected View GetTargetStopView()
		{
			StopTierModel stopTierModel = new StopTierModel(ViewModel.TargetStop);
			// Records the target stop's main text in StopTitle as a side effect of building the
			// header.
			StopTitle = stopTierModel.MainText;

			return new GroupStopsTierLayout()
			{
				BackgroundColor = XScannableView.App.GetResourceColor("TierContentViewBackgroundColor"),
				BindingContext = stopTierModel
			};
		}

		protected List<SelectListItem> BuildList()
		{
			List<Stop> stops = ViewModel.CandidateStops;
			List<SelectListItem> itemList = new List<SelectListItem>();

			foreach (Stop stop in stops)
			{
				itemList.Add(new GroupStopsListItem(Container, stop));
			}

			return itemList;
		}

		protected override void AcceptSelections()
		{
			int count = GetSelections().Count;

			ConfirmationDialog confirm = new ConfirmationDialog();
			confirm.Title = "GroupStopsPage_Heading";
			// The singular message key is used only for exactly one selection. Both messages get
			// the target stop's sequence and the selection count, and the selections are applied
			// only from the OK callback.
			confirm.Message = (count == 1) ? "GroupStops_Confirm1" : "GroupStops_Confirm2";
			confirm.MessageData = new object[] { ViewModel.TargetStop.Sequence, count };
			confirm.OnOk = OnConfirmedSelections;

			confirm.Show();
		}

		/// <summary>
		/// Each selection is cast to GroupStopsListItem to recover its Stop. The page is popped
		/// only after OnDone has finished.
		/// </summary>
		protected async void OnConfirmedSelections()
		{
			var selections = GetSelections();
			List<Stop> selectedStops = new List<Stop>();

			foreach (SelectListItem selection in selections)
			{
				var item = selection as GroupStopsListItem;
				selectedStops.Add(item.Stop);
			}

			await ViewModel.OnDone(selectedStops);

			Navigation.PopAsyncOnMainThread();
		}

		protected override View BuildRowImageLayout(SelectListItem item)
		{
			IconPlusText ipt = new IconPlusText()
			{
				ImagePath = nameof(GroupStopsListItem.Icon),
				TextPath = nameof(GroupStopsListItem.ImageLabel),
			};

			return new VerticalStackLayout()
			{
				HorizontalOptions = LayoutOptions.Start,
				Children =
				{
					new XSpacer(1),
					ipt,
					new XSpacer(5),
				}
			};
		}

		protected override View BuildRowLabelLayout(SelectListItem item)
		{
			// One layout builder is created lazily and reused for every row. The strings passed
			// are binding paths on GroupStopsListItem.
			if (AddrLayoutBuilder == null)
			{
				AddrLayoutBuilder = new GroupStopsTierLayout();
			}
			return AddrLayoutBuilder.BuildStopAddrLayout(nameof(GroupStopsListItem.Label), nameof(GroupStopsListItem.InfoText1), nameof(GroupStopsListItem.InfoText2), null, null);
		}

		protected override Thickness BuildRowPadding()
		{
			// Five units of horizontal padding, none vertical.
			return new Thickness(5, 0, 5, 0);
		}
	}
}
