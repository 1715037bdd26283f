/*
 * A scanning page that confirms loaded shipments. Its layout is built lazily on its first
 * appearance, right after the view model loads its data. A successful scan goes to the view model,
 * and a failed scan only plays an error beep. Labels on the page show the successful and
 * unsuccessful scan counts, bound by property name. Leaving with the back button needs the user's
 * confirmation.
 */
using System;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Ui.Controls.Models;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Extensions;

namespace Ralbebex.Mobile.Ui.Views
{
	public class ConfirmLoadPage : MlxViewBase
	{
		/// <summary>
		/// OnAppearing runs every time the page becomes visible again, for example after a pushed
		/// page is closed. This flag makes LoadData and BuildPage run only once, so the counts and
		/// controls are not rebuilt or reset.
		/// </summary>
		private bool pageInitialized;

		public ConfirmLoadViewModel ViewModel
		{
			get { return XViewModel as ConfirmLoadViewModel; }
		}

		public ConfirmLoadPage(ConfirmLoadViewModel viewModel) : base(viewModel)
		{
			IsScannablePage = true;
			// The bindings in BuildDataGrid name properties of ConfirmLoadViewModel, so the
			// binding context must be the view model for them to resolve.
			BindingContext = ViewModel;
		}

		public bool IsAdHocDepot
		{
			get { return ViewModel.IsAdHocDepot; }
			set { ViewModel.IsAdHocDepot = value; }
		}

		private void BuildPage()
		{
			Title = Localization.GetString("ConfirmLoad_Title");

			var shipmentsBarcode = base.CreateLabel("ConfirmLoad_Hint", "ConfirmLoad_Hint", NamedSize.Medium).WithTextAlign(intXAlign: TextAlignment.Center).WithMargin(new Thickness(0, 30));
			Button enterBarcodeButton = new Button
			{
				Text = Localization.GetString("ItemList_EnterBarcode"),
				AutomationId = "ConfirmLoad_EnterBarcode",
				Command = new Command(ViewModel.EnterBarcode)
			};

			StackLayout pageStackLayout = new StackLayout();
			pageStackLayout.Children.Add(
				new VerticalStackLayout()
				{
					Spacing = 20,
					Padding = new Thickness(10, ExtDevice.OnPlatform(20, 10), 10, 10),
					VerticalOptions = LayoutOptions.StartAndExpand,
					Children =
					{
						shipmentsBarcode, BuildDataGrid(), enterBarcodeButton,
					}
				});

			pageStackLayout.Children.Add(
				new VerticalStackLayout()
				{
					VerticalOptions = LayoutOptions.EndAndExpand,
					Children =
					{
						BuildButtonBar()
					}
				});


			Content = pageStackLayout;
		}

		/// <summary>
		/// Builds a header row and two data rows. The second index of GetLabelAt follows the order
		/// the rows were added: 1 is the successful row and 2 the unsuccessful row, with the header
		/// before them. If either label is not found, its binding is skipped without error.
		/// </summary>
		protected View BuildDataGrid()
		{
			var resultGrid = new DetailGrid {TextSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), Margin = 10};

			var headerRow = resultGrid.AddHeaderRow(false, "ConfirmLoad_Count");
			resultGrid.SetAutomationId(headerRow, "ConfirmLoad_Count_Heading");

			var patientNameRow = resultGrid.AddDataRow("ConfirmLoad_Successfully", "");
			resultGrid.SetAutomationId(patientNameRow, "ConfirmLoad_Successful_Count_Label", "ConfirmLoad_Successful_Count");

			var doctorNameRow = resultGrid.AddDataRow("ConfirmLoad_Unsuccessfully", "");
			resultGrid.SetAutomationId(doctorNameRow, "ConfirmLoad_Unsuccessful_Count_Label", "ConfirmLoad_Unsuccessful_Count");

			//Shipment Counter
			var shipmentSuccessfulLabel = resultGrid.GetLabelAt(1, 1);
			shipmentSuccessfulLabel?.SetBinding(Label.TextProperty, nameof(ConfirmLoadViewModel.SuccesfulScanCount));

			var shipmentUnsuccessfulLabel = resultGrid.GetLabelAt(1, 2);
			shipmentUnsuccessfulLabel?.SetBinding(Label.TextProperty, nameof(ConfirmLoadViewModel.UnsuccesfulScanCount));

			// The whole grid, header included, is hidden while IsCountVisible is false.
			resultGrid.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmLoadViewModel.IsCountVisible));

			return new HorizontalStackLayout
			{
				Padding = new Thickness(0, 0, 0, 20),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = {resultGrid}
			};
		}

		protected override PageButtonBar BuildButtonBar()
		{
			var doneBar = base.BuildButtonBar();

			doneBar.AddDoneButton(ViewModel.OnDone);

			return doneBar;
		}

		protected override void HandleBarcode(GARVEVEX.Foundation.Scanning.Models.BarcodeResult result)
		{

			// Any scan not marked successful is never passed to the view model. It only triggers
			// the platform's error beep.
			if (result.Success)
			{
				var suffixed = result.Symbology != Symbology.Code11;
				ProcessBarcode(result.Barcode, suffixed);
			}
			else
			{
				var platformService = Container.Resolve<IPlatformSpecificService>();
				platformService.BadBeep();
			}
		}

		protected void ProcessBarcode(string barcode, bool isScanned)
		{
			ViewModel.HandleBarcode(barcode);
		}

		/// <summary>
		/// Returning true consumes the back press. The page is popped only if the user answers OK
		/// in the dialog; otherwise it stays open.
		/// </summary>
		protected override bool OnNavigationBack()
		{
			var dialog = new YesNoDialog();
			dialog.Message = "ConfirmLoad_CancelWarning";
			dialog.OnOk = async () =>
			{
				await Navigation.PopAsync();
			};
			dialog.Show();

			return true;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (!pageInitialized)
			{
				pageInitialized = true;
				ViewModel.LoadData();
				BuildPage();
			}
		}
	}
}
