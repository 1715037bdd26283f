/*
 * A Xamarin.Forms page over a CommStatusViewModel that refreshes the view model each time it
 * appears and keeps the view model's timers running only between OnAppearing and OnDisappearing.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.ViewModels;

namespace Ralbebex.Mobile.Ui.Views
{      
    /// <summary>
    /// Represents a Communication Status View.
    /// </summary>
    public partial class CommStatusView : XamlViewBase
    {
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if XViewModel holds another type.
        /// </summary>
        public CommStatusViewModel ViewModel => (CommStatusViewModel)XViewModel;

        #region Constructors
        public CommStatusView(CommStatusViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            Title = Localization.GetString("Communication_Title", false);
        }
        #endregion
        #region Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, not only at construction, so returning to the page
            // refreshes it again.
            ViewModel.Refresh();
            ViewModel.StartTimers();
        }

        protected override void OnDisappearing()
        {
            // This pairs with StartTimers in OnAppearing, so the timers do not keep running while
            // the page is hidden.
            ViewModel.StopTimers();
            base.OnDisappearing();
        }

        #endregion
    }
}
