/*
 * A page where a vehicle ID is scanned, validated and handed to the view model's submit command,
 * while back navigation calls a cancel callback instead. Resolve sets the callbacks on a
 * container-built view model, which the container then injects into the page constructor. Each
 * scan sets VehicleId, then either beeps well and submits, or beeps badly.
 */
using System;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Ui.Controls.XamlForms;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views
{
	public partial class VehicleValidationPage : XamlViewBase
	{
		public VehicleValidationViewModel ViewModel => (VehicleValidationViewModel)XViewModel;

		public static VehicleValidationPage Resolve(IUnityContainer container, Action<string> submit = null, Action cancel = null)
		{
			var viewModel = container.Resolve<VehicleValidationViewModel>();
			viewModel.SubmitAction = submit;
			viewModel.CancelAction = cancel;

			// The override name must match the constructor parameter "viewModel"; otherwise Unity
			// would build a fresh view model without the callbacks.
			return container.Resolve<VehicleValidationPage>(new ParameterOverride("viewModel", viewModel));
		}

		public VehicleValidationPage(VehicleValidationViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();
			Title = Localization.GetString("VehicleValidation_Heading", false);
			IsScannablePage = true;

			// Register the scanning fields.
			RegisterScannableField(VehicleIdEntry, SetLastFocus);

			var buttonBar = BuildButtonBar();
			// InfoStack becomes visible only when the bar has at least one button.
			if (buttonBar.Children.Count > 0)
			{
				InfoStack.Children.Add(buttonBar);
				InfoStack.IsVisible = true;
			}
		}

		protected override void HandleBarcode(BarcodeResult result)
		{
			base.HandleBarcode(result);

			// Errors are cleared only for a successful, non-empty scan while the model is invalid;
			// VehicleId is still set from any scan.
			if (result.Success && !string.IsNullOrEmpty(result.Barcode) && !ViewModel.IsValid) ViewModel.ClearErrors(true);

			ViewModel.VehicleId = result.Barcode;

			if (ViewModel.Validate())
			{
				PlatformSpecificService.GoodBeep();
				ViewModel.SubmitButtonCommand.Execute(this);
				return;
			}
			
			PlatformSpecificService.BadBeep();
		}

		/// <summary>
		/// Leaving the page is left to the cancel callback, if one was given.
		/// </summary>
		protected override bool OnNavigationBack()
		{
			ViewModel.CancelAction?.Invoke();

			// Don't let base class pop
			return false;
		}
	}
}
