using System;
using System.Text;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Controls.XamlForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views
{
	/// <summary>
	/// Provides the necessary UI for the Login screen
	/// </summary>
	public partial class LoginView : XamlViewBase
	{
        /// <summary>
        /// Typed access to the view model bound by this page.
        /// </summary>
        public LoginViewModel ViewModel
        {
            get
            {
				// Casts the base view model; the constructor passes a LoginViewModel to the base,
				// so the cast matches what this page was built with.
				return (LoginViewModel)this.XViewModel;
			}
        }

		/// <summary>
		/// Constructor. Initializes the UI.
		/// </summary>
		public LoginView(LoginViewModel viewModel) : base(viewModel)
		{
			// Set flag to enable barcode scanning.
			this.IsScannablePage = true;
			
			// Initialize the UI
			this.InitializeComponent();

			// Set the page Title
			this.Title = this.Localization.GetString("PageTitle_LoginView");
		}

		/// <summary>
		/// Resets the login form and sets the focus when the page appears
		/// </summary>
		protected override void OnAppearing()
		{
			// Perform base class behavior
			base.OnAppearing();

			// Reset the login form
			this.ViewModel.ResetLoginUi();

			// Set the current focus
			if(this.ViewModel.IsCenterRequired && String.IsNullOrEmpty(this.CenterEntry.FieldText))
				this.CenterEntry.Focus();
			else if(this.ViewModel.IsDriverIdRequired && String.IsNullOrEmpty(this.DriverIdEntry.FieldText))
				this.DriverIdEntry.Focus();
			else if(this.ViewModel.IsPasswordRequired && this.Config.RememberDriverID)
				this.PasswordEntry.Focus();

			// Register the scannable input controls
			if(this.ViewModel.IsCenterRequired)
				this.RegisterScannableField(this.CenterEntry, this.SetLastFocus);
			// The driver ID field is registered for scanning unconditionally, while the center
			// field is registered only when IsCenterRequired is true, since that field is hidden
			// otherwise.
			this.RegisterScannableField(this.DriverIdEntry, this.SetLastFocus);

			// Reset Busy State
			this.ViewModel.SetBusy(false);
		}
	}
}
