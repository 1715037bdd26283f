namespace Ralbebex.Mobile.Ui.Views
{
    using System;
    using Unity;
    using Unity.Resolution;

    using Ralbebex.Mobile.Ui.ViewModels;
    using Ralbebex.Mobile.Ui.Core.Views;
    using Ralbebex.Mobile.UiControls.CSharpControls;

    using GARVEVEX.Foundation.Scanning.Models;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    /// <summary>
    /// Page for entering in the VehicleId
    /// </summary>
    public partial class VehicleScanPage : XamlViewBase
    {
        /// <summary>
        /// Used to resolve this view
        /// </summary>
        /// <param name="container">Container to use to resolve</param>
        /// <param name="OnSubmit">Action to call when the submit button is pressed</param>
        public static VehicleScanPage Resolve(IUnityContainer container, Action<string> OnSubmit = null)
        {
            var vm = container.Resolve<VehicleScanViewModel>();
            vm.OnSubmit = OnSubmit;

            // The view model is resolved first so OnSubmit is attached before the page exists; the
            // override name must match the constructor parameter "viewModel" or Unity resolves a
            // second, unconfigured view model.
            return container.Resolve<VehicleScanPage>(new ParameterOverride("viewModel", vm));
        }


        /// <summary>
        /// Normal Constructor for the page
        /// </summary>
        /// <param name="viewModel">Vehicle Scan View Model</param>
        public VehicleScanPage(VehicleScanViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            Title = Localization.GetString("VehicleSelect_Heading", false);

            // Data is loaded before the binding context is set, so the first binding pass reads
            // loaded values.
            ViewModel.LoadData();

            // Set the binding context
            BindingContext = ViewModel;
            IsScannablePage = true;

            // Register for barcode fields in the order they appear on the screen
            RegisterScannableField(VehicleId, SetLastFocus);

            PageButtonBar buttonBar = BuildButtonBar();

            // The info stack starts hidden in XAML and is shown only when the bar has at least one
            // button, so an empty bar takes no space.
            if (buttonBar.Children.Count > 0)
            {
                InfoStack.Children.Add(buttonBar);
                InfoStack.IsVisible = true;
            }
        }

        /// <summary>
        /// Gets the view model for this view
        /// </summary>
        public new VehicleScanViewModel ViewModel
        {
            get => (VehicleScanViewModel)XViewModel;
        }


        /// <summary>
        /// Handle barcode
        /// </summary>
        /// <param name="result">Barcode result passed from scanning.</param>
        protected override void HandleBarcode(BarcodeResult result)
        {
            base.HandleBarcode(result);

            // If we have a valid barcode and the model is currently in an error state, clear the errors to allow resubmit 
            if (result.Success && !string.IsNullOrEmpty(result.Barcode) && !ViewModel.IsValid)
            {
                // Only a successful, non-empty scan clears errors, and only while the view model
                // is invalid, so a failed scan leaves the existing errors visible.
                ViewModel.ClearErrors(true);
            }
        }


        /// <summary>
        /// The constructor assigns BindingContext itself, so the base class must not set it as
        /// well.
        /// </summary>
        protected override bool SetBindingContextManually => true;
    }
}
