/*
 * Lets the user enter an asset key by typing or by scanning a barcode. The key entry gets focus
 * whenever the page appears, a successful scan writes the barcode into that entry, and a failed
 * scan sounds an error beep through the platform-specific service.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GARVEVEX.Foundation.Scanning.Models;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddAssetView : DvscViewBase
	{
	    public new AddAssetViewModel ViewModel { get { return (AddAssetViewModel) XViewModel; } }

		public AddAssetView(AddAssetViewModel viewModel)
		    :base(viewModel)
		{
			InitializeComponent ();

		    IsScannablePage = true;
            ScanningEnabled = true;
            Title = Localization.GetString("PageTitle_AssetCaptureView");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            AssetKeyEntry.Focus();
        }

        protected override void HandleBarcode(BarcodeResult result)
        {
            // A successful scan replaces any typed text and returns early, so the error beep
            // sounds only for failed results.
            if (result.Success)
            {
                AssetKeyEntry.Text = result.Barcode;
                return;
            }

            var service = Resolver.Resolve<IPlatformSpecificService>();
            service.BadBeep();
        }

        private void ScanAssetIdImage_Tapped(object sender, EventArgs e)
	    {
	        ScanBarcode();
	    }
	}
}
