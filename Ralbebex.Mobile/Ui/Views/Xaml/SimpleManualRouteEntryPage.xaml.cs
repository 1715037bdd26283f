/*
 * Xamarin.Forms page for entering a route name by hand: on first appearance it adds a bottom
 * button bar with a Done button, on every appearance it focuses the route name field, and Done is
 * passed to the view model.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleManualRouteEntryPage : XamlViewBase
    {
        public SimpleManualRouteEntryViewModel ViewModel => (SimpleManualRouteEntryViewModel)XViewModel;

        /// <summary>
        /// Set once the button bar is added, so later appearances of the page do not add it again.
        /// </summary>
        private bool _bottomBlockSet;

        public SimpleManualRouteEntryPage(SimpleManualRouteEntryViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!_bottomBlockSet)
            {
                SetBottomBlock();
                _bottomBlockSet = true;
            }

            // Runs on every appearance, not only the first.
            RouteNameEntry.Focus();
        }

        protected void SetBottomBlock()
        {
            var buttonBar = BuildButtonBar();

            buttonBar.AddDoneButton(OnDone, "IsDoneVisible");

            BottomBlock.Children.Add(buttonBar);
        }

        protected void OnDone()
        {
            ViewModel.Done();
        }
    }
}
