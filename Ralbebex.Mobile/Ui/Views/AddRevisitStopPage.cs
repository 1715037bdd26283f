/*
 * Shows a list of stops and lets the user pick one to revisit. Each row renders a StopMenuItem
 * with sequence, title, type and status labels, and the type and status backgrounds come from
 * bindings. Selecting a row passes the item's Tag to the view model, and a submit button at the
 * bottom runs the view model's submit command. The list is bound to the view model's Items, which
 * the page refreshes every time it appears, so rows reflect current data rather than what existed
 * at construction.
 */
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.XamlControls;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Extensions;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views
{
	public class AddRevisitStopPage : MlxViewBase
	{
		public AddRevisitStopViewModel ViewModel => (AddRevisitStopViewModel)XViewModel;

		public AddRevisitStopPage(AddRevisitStopViewModel viewModel) : base(viewModel)
		{
			Title = Localization.GetString("AddStop_RevisitStop");
			var pageLayout = new StackLayout() { Orientation = StackOrientation.Vertical };
            pageLayout.Children.Add(CreateFieldLabel("AddRevisitedStop_FinishedStops_Label", "AddStop_FinishedStops"));
            pageLayout.Children.Add(CreateStopsListView());
            pageLayout.Children.Add(CreateAddButton());

            Content = pageLayout;
		}

		ListView CreateStopsListView()
		{
			var listView = new ListView
			{
				ItemTemplate = new DataTemplate(() =>
				{
					var lblSequenceNumber = CreateDataLabel("AddRevisitedStop_FinishedStops_Tier_SequenceNumber", "Sequence", NamedSize.Small, FontAttributes.Bold);
					var lblTitle = CreateDataLabel("AddRevisitedStop_FinishedStops_Tier_Title", "Title", NamedSize.Small, FontAttributes.Bold)
										.WithLayoutOptions(LayoutOptions.StartAndExpand, LayoutOptions.StartAndExpand);

					var lblStopType = CreateDataLabel("AddRevisitedStop_FinishedStops_Tier_StopType", "Type", NamedSize.Default, FontAttributes.None)
											.WithLayoutOptions(default(LayoutOptions), LayoutOptions.FillAndExpand);

					// Only the background colour is bound per item; the text colour is a fixed
					// value looked up from the formatter when each cell is created.
					lblStopType.SetBinding(BackgroundColorProperty, $"{nameof(StopMenuItem.StopTypeColor)}");
					lblStopType.TextColor = Formatter.GetColor("RouteDetail_StopType_TextColor");

					var lblStopStatus = CreateDataLabel("AddRevisitedStop_FinishedStops_Tier_StopStatus", "Status", NamedSize.Default, FontAttributes.None)
											.WithLayoutOptions(default(LayoutOptions), LayoutOptions.Center);
					lblStopStatus.SetBinding(BackgroundColorProperty, $"{nameof(StopMenuItem.StatusColor)}");
					lblStopStatus.TextColor = Formatter.GetColor("RouteDetail_StopStatus_TextColor");

					var cell = new ViewCell();
					cell.View = new StackLayout
					{
						AutomationId = "AddRevisitedStop_Tier",
						Orientation = StackOrientation.Vertical,
						Children =
						{
							new StackLayout
							{
								Orientation = StackOrientation.Vertical,
								HorizontalOptions = LayoutOptions.FillAndExpand,
								VerticalOptions = LayoutOptions.FillAndExpand,
								Children =
								{
									new StackLayout
									{
										Orientation = StackOrientation.Horizontal,
										Children =
										{
											lblSequenceNumber,
											new StackLayout
											{
												Orientation = StackOrientation.Vertical,
												Children =
												{
													lblTitle,
													new StackLayout
													{
														Orientation = StackOrientation.Horizontal,
														Children =
														{
															lblStopType,
															lblStopStatus
														}
													}
												}
											}
										}
									}
								}
							},
							new XSeparator(Formatter.GetSize("RevisitStop_Separator_Height"), "CellOutlineColor")
						}
					};

					return cell;
				})
			};

			listView.HasUnevenRows = true;
			listView.RowHeight = 150;

			listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, $"{nameof(ViewModel.Items)}");
			listView.ItemSelected += list_ItemSelected;
			return listView;
		}

		void list_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			var menuItem = e.SelectedItem as StopMenuItem;
			// Items that are not StopMenuItem, or that carry no Tag, are ignored; a deselection
			// raises this event with a null SelectedItem, which the as-cast turns into null, so it
			// is ignored too.
			if (menuItem != null && menuItem.Tag != null)
			{
				ViewModel.SelectedStopChanged(menuItem.Tag);
			}
		}

		Button CreateAddButton()
		{
			var submit = (XSubmitButton)BuildSubmitButton("AddRevisitStop_Submit", "AddStop_RevisitStop", ViewModel.SubmitButtonCommand);
			submit.VerticalOptions = LayoutOptions.End;
			return submit;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Runs after base.OnAppearing on every appearance, including a return from a pushed
			// page, so the list is reloaded each time.
			ViewModel.UpdateItems();
		}
	}
}
