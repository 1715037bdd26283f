namespace Ralbebex.Mobile.Ui.Views
{
    using System;
    using System.Text.RegularExpressions;
    using Ralbebex.Mobile.Ui.ViewModels;
    using GARVEVEX.Foundation.Ui.Controls.XamlForms;
    using GARVEVEX.Foundation.Scanning.Models;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

	public partial class ActivationView : XamlViewBase
	{
		public ActivationViewModel ViewModel
		{
			get { return ( ActivationViewModel ) XViewModel; }
		}

		#region SetBindingContextManually Propperty

		protected override bool SetBindingContextManually
		{
			get { return true; }
		}

		#endregion

		// ===============================================================================
		#region Constructor

		public ActivationView(ActivationViewModel viewModel) : base(viewModel)
		{
            try {
                this.InitializeComponent();

                // Setup Page Title
                Title = Localization.GetString("PageTitle_ActivationView");

                // Setup Scanning.
                IsScannablePage = true;

                // Scanning into either field records it via SetLastFocus, which HandleBarcode uses
                // as the target.
                RegisterScannableField(ActivationKeyEntry, SetLastFocus);
                RegisterScannableField(OrganisationIdEntry, SetLastFocus);

                // Setup ButtonBar
                if (BuildButtonBar().HasButtons()) {
                    // BuildButtonBar runs twice, once for the check and once for the instance that
                    // gets added.
                    InfoStack.Children.Add(BuildButtonBar());
                }

                // Load Initial View.
                ViewModel.LoadData();

                // The binding context is set only after LoadData, because
                // SetBindingContextManually returns true, so the bindings read the loaded values.
                BindingContext = ViewModel;
            } catch( Exception ex ) {
                Logger.Error(ex, "ActivationView setup failed");

            }

        }

        #endregion

        // ===============================================================================
        #region Methods

        protected override void HandleBarcode(BarcodeResult result)
        {
            if (result.Success)
            {
                var scanResults = ParseScan(result.Barcode);

                // Both fields are filled only when exactly one id-key pair is found. A code with
                // zero or several pairs falls through to raw-text entry below.
                if (result.Success && scanResults.Count == 1)
                {
                    OrganisationIdEntry.FieldText = scanResults[0].Groups[1].Value;
                    ActivationKeyEntry.FieldText = scanResults[0].Groups[2].Value;
                }
                else
                {
                    // With no known focus, an empty organisation id gets the raw text first.
                    // Otherwise the activation key takes it and any text there is replaced.
                    if (LastFocus == null)
                    {
                        // Try to insert the text into whichever one is focused or whichever of them is empty first,
                        // in case the barcode passed to us is a partial code, i.e. only part of it has been scanned 
                        if (string.IsNullOrEmpty(OrganisationIdEntry.FieldText))
                        {
                            OrganisationIdEntry.FieldText = result.Barcode;
                        }
                        else
                        {
                            ActivationKeyEntry.FieldText = result.Barcode; // Default if no focused field known
                        }
                    }
                    else
                    {
                        LastFocus.FieldText = result.Barcode; // If we have a known focus, just use it
                    }
                }
            }
        }


        /// <summary>
        /// Interpret barcode as { number-wordcharacters }. In this case
        /// the first part is organizationid, while the second part is activation key.
        /// </summary>
        private MatchCollection ParseScan(string s)
        {
            // Matches a nine-digit organisation id, a hyphen, then one or more word characters as
            // the key. Not anchored, so "x123456789-AbC9y" also matches. Group 1 is the id, group
            // 2 the key.
            var regex = new Regex(@"(\d{9})-(\w+)");

            return regex.Matches(s);
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Clears any busy state left when this page shows again.
            ViewModel.SetBusy(false);
        }
    }
}
