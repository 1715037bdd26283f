using System;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVEVEX.Foundation.Ui.Controls.XamlForms;
using GARVEVEX.Foundation.Scanning.Models;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class VehicleSafetyCheckView
    {
        private Element ParentElement { get; set; }

        private XFormEntryField ZoneVisitIdEntry { get; set; }

        /// <summary>
        /// Gets the ViewModel associated with this view.
        /// </summary>
        public VehicleSafetyCheckViewModel ViewModel => (VehicleSafetyCheckViewModel) XViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSafetyCheckView"/> class.
        /// </summary>
        public VehicleSafetyCheckView(VehicleSafetyCheckViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            
            IsScannablePage = true;
            Title = Localization.GetString("PageTitle_InspectionZoneView");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Rebuilt on every appearance so toolbar items reflect the current view model state.
            CreateToolbarItems(() => ViewModel.CreateToolBarItems().Show());

            //If lookup failed and the app was reset and segment id remained, we must direct the user the the Entry.
            ViewModel.TierModel?.ValidatePointEntries();
        }
        
        /// <summary>
        /// Runs via the main-thread queue so the view model handles the toggle after the switch's
        /// own change completes.
        /// </summary>
        public void OnNoDefectsSwitchToggled(object sender, ToggledEventArgs e)
        {
            // Add to our queue since XSwitch is not binding correctly.
            Device.BeginInvokeOnMainThread(() => ViewModel.OnNoDefectsSwitchToggled(sender, e));
        }

        private void ScanSegmentIdImage_Tapped(object sender, EventArgs e)
        {
            var view = sender as Image;
            if (view == null) return;

            // Kept so the scan result lands in the row whose scan image was tapped.
            ParentElement = view.Parent;

            // The entry sits inside a DataTemplate, so its x:Name is only resolvable from the
            // tapped image's parent row, not from the page itself.
            ZoneVisitIdEntry = ParentElement.FindByName<XFormEntryField>("ScanZoneVisitIdEntry");

            ScanBarcode();
        }

        protected override void HandleBarcode(BarcodeResult result)
        {
            // ZoneVisitIdEntry is null until a scan image is tapped.
            if (ZoneVisitIdEntry == null) return;
            ZoneVisitIdEntry.FieldText = result.Barcode;
        }
    }
}
