/*
 * A settings list for demo mode. Each DemoConfigOption becomes a list item: on/off items for bool
 * options and popup items for the rest. Done and the Geofence button both write the items back to
 * their options. The geofence action checks settings and the current en route or arrived stop. If
 * all checks pass, it offers fake enter or leave location events for that stop's geofence.
 */
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Ui.Dialogs;
using System.Collections.Generic;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
	public class DemoConfigPage : SelectListPageBase
	{
		/// <summary>
		/// Built on the first read of SelectListItems and then kept, so later reads return the same
		/// items with their selection state.
		/// </summary>
		List<SelectListItem> _selectListItems;

		public DemoConfigViewModel ViewModel
		{
			get { return (DemoConfigViewModel)XViewModel; }
		}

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

		protected string StopTitle { get; set; }

		public DemoConfigPage(DemoConfigViewModel viewModel) : base(viewModel)
		{
			FindEnabled = false;
			SortList = false;

			// The data is loaded before the list is initialized, because the items are built from
			// ViewModel.DemoConfigOptions.
			ViewModel.LoadData();
			Title = Localization.GetString("Dashboard_DemoModeConfig");
			InitializeList();
		}

		public override int MaxSelectionCount
		{
			get
			{
				// Set to the number of options, so every option can be selected at once.
				return ViewModel.DemoConfigOptions.Count;
			}
		}

		protected override PageButtonBar BuildButtonBar()
		{
			var buttonBar = base.BuildButtonBar();
			buttonBar.AddButton("PageButtonBar_Geofence", "DemoConfigPage_GeofenceButton", "Transfer.png", OnGeofence);
			return buttonBar;
		}

		protected void OnGeofence()
		{
			// The current item states are written back before the geofence checks run.
			SaveDemoOptions();

			ShowDemoModeGeofenceOptions();
		}

		protected override void UpdateDoneButtonVisibility()
		{
			// Done stays visible whatever is selected, so the options can always be saved.
			DoneButton.IsVisible = true;
		}

		protected override View CreateTopBlock()
		{
			var stack = new VerticalStackLayout
			{
				VerticalOptions = LayoutOptions.Start,
				Children =
				{
					GetInfoView(),
					GetListSeparator()
				}
			};

			return stack;
		}

		protected View GetInfoView()
		{
			var label = CreateLabel("DemoConfig_Info", Localization.GetString("DemoConfigPage_Info"), NamedSize.Small);
			label.VerticalTextAlignment = TextAlignment.Center;
			var view = new HorizontalStackLayout
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Padding = new Thickness(5, 10),
				Children =
				{
					label
				}
			};
			return view;
		}

		protected List<SelectListItem> BuildList()
		{
			List<DemoConfigOption> demoConfigOptions = ViewModel.DemoConfigOptions;

			var result = new List<SelectListItem>();
			foreach(DemoConfigOption option in demoConfigOptions)
			{
				if (option.IsBoolProp)
				{
					result.Add(new DemoConfigBoolListItem(Container, option));
				}
				else
				{
					result.Add(new DemoConfigEnumListItem(Container, option));
				}
			}

			return result;
		}

		/// <summary>
		/// Tapping a selected enum item opens its value popup instead of deselecting it. All other
		/// items deselect normally.
		/// </summary>
		protected override void UnselectItem(SelectListItem item)
		{
			if (item is DemoConfigEnumListItem) {
				((DemoConfigEnumListItem)item).ShowPopupDialog();
			}
			else
			{
				base.UnselectItem(item);
			}
		}


		protected override void AcceptSelections()
		{
			SaveDemoOptions();

			// If OnDone returns false, the page stays open.
			if (ViewModel.OnDone())
			{
				//Everything alright, go back
				Navigation.PopAsyncOnMainThread();
			}
		}

		protected void SaveDemoOptions()
		{
			foreach(var item in SelectListItems)
			{
				(item as DemoConfigListItem).Update();
			}

            // The warning only informs the user. The conflicting options are still saved.
            if (Config.ParsePurposeOrCustomerEnabled && Config.ParseLineNumbers)
			{
				var alertDialog = new AlertDialog();
				alertDialog.Message = "DemoConfigPage_InvalidParseOptions";
				alertDialog.Show();
			}
		}

		protected override Thickness BuildRowPadding()
		{
			return new Thickness(5, 0, 5, 0);
		}

		protected void ShowDemoModeGeofenceOptions()
		{

			Stop enrouteStop = null;
			string errorMessageId = null;
			// The checks run in order, and the first failure sets the message. For example, with
			// auto features on and GPS enabled, the GPS warning is shown and no stop is looked up,
			// so MessageData is null.
			if (!Config.AutoEnrouteOrArriveOrCompleteEnabled)
			{
				errorMessageId = "DemoGeofenceOptions_NoAutoFeaturesWarning";
			}
			else if (ViewModel.IsGpsEnabled)
			{
				errorMessageId = "DemoGeofenceOptions_DisableGpsWarning";
			}
			else
			{
				enrouteStop = ViewModel.GetEnrouteOrArrivedStop();
				if (enrouteStop != null)
				{
					// A geofence value of zero or less means there is no geofence. Latitude and
					// longitude both 0 are treated as no location.
					if (enrouteStop.Geofence <= 0)
					{
						errorMessageId = "DemoGeofenceOptions_StopHasNoGeofence";
					}
					else if(enrouteStop.Latitude == 0 && enrouteStop.Longitude == 0)
					{
						errorMessageId = "DemoGeofenceOptions_StopHasNoLocation";
					}
				}
				else
				{
					errorMessageId = "DemoGeofenceOptions_NoEnrouteStopWarning";
				}
			}

			if (errorMessageId != null)
			{
				var dialog = new WarningDialog();
				dialog.Title = "DemoGeofenceOptions_Title";
				dialog.Message = errorMessageId;
				dialog.MessageData = enrouteStop?.Sequence;
				dialog.Show();
			}
			else {
				var popupDialog = new PopupListDialog { Title = "DemoGeofenceOptions_Title" };
				// Entering the geofence is offered only for an en route stop; leaving it is always
				// offered.
				if (enrouteStop.Status == Mobile.Routing.Model.Enums.RoutingStatus.ENROUTE)
				{
					AddMenuOption(popupDialog, enrouteStop, true, "DemoGeofenceOptions_EnterStopGeofence");
				}
				AddMenuOption(popupDialog, enrouteStop, false, "DemoGeofenceOptions_LeaveStopGeofence");
				popupDialog.Show();
			}
		}

		protected void AddMenuOption(PopupListDialog dialog, Stop stop, bool enterGeostop, string rscId)
		{
			// The label is formatted with the stop's sequence. Choosing the option publishes a
			// fake location change for that stop (entering or leaving), then navigates back.
			var label = Localization.Format(rscId, stop.Sequence);
			dialog.AddRawOption(label, ()=>{
				ViewModel.PublishFakeLocationChangeEvent(stop, enterGeostop);
				Navigation.PopAsyncOnMainThread();
			}, false);
		}

	}

	/// <summary>
	/// The base for demo items. Each shows a gear icon and must copy its list state back into its
	/// option in Update.
	/// </summary>
	public abstract class DemoConfigListItem : SelectListItem
	{
		public override string Icon
		{
			get { return "Gear.png"; }
		}
		public abstract void Update();
	}

	public class DemoConfigBoolListItem : DemoConfigListItem
	{
		public DemoConfigOption Option { get; set; }

		public DemoConfigBoolListItem(IUnityContainer container, DemoConfigOption option)
		{
			Option = option;
			// The item starts selected exactly when the option's bool value is true. Update copies
			// the selection back.
			IsSelected = Option.BoolPropValue;
		}

		public override string Label
		{
			get { return Option.Label; }
		}

		public override void Update()
		{
			Option.BoolPropValue = IsSelected;
		}
	}
}
