/*
 * Shows the ad-hoc depot dashboard. On first appearance it adds a toolbar and a bottom info bar
 * bound to the view model's left and right info labels. Each appearance then either starts a route
 * sync when routes were added, or reloads the data.
 */
using GARVEVEX.Foundation.Ui.Core.Utils;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using System;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// View for the ad-hoc depot dashboard.
    /// </summary>
    public partial class AdHocDepotDashboardView : XamlViewBase
    {
        /// <summary>
        /// Guards the one-time toolbar and info bar setup, because OnAppearing runs on every return
        /// to the page and would otherwise add duplicate children.
        /// </summary>
        private bool pageInitialized = false;

        public AdHocDepotDashboardView(AdHocDepotDashboardViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            Title = Localization.GetString(ViewModel.TitleRscId);

        }

        public AdHocDepotDashboardViewModel ViewModel => (AdHocDepotDashboardViewModel) XViewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!pageInitialized)
            {
                CreateToolbar(() => ViewModel.CreateToolbarDialog().Show(), true);
                BottomInfoBar.Children.Add(BuildInfoBar());
                pageInitialized = true;
            }

            if (ViewModel.HasAddedRoutes())
            {
                Timer.OneShot(250, () =>
                {
                    // Actual sync will be triggered at time to ensure view is created and available.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await ViewModel.StartRouteSync();
                    });
                });
            }
            else
            {
                ViewModel.LoadData();
            }
        }

        protected View BuildInfoBar()
        {
            var pageInfoBar = new PageInfoBar();
            // The labels are given as property names via nameof, so renaming the view model
            // properties keeps these paths in step.
            pageInfoBar.LeftLabelPath = nameof(ViewModel.InfoLabelLeft);
            pageInfoBar.RightLabelPath = nameof(ViewModel.InfoLabelRight);
            return pageInfoBar;
        }
    }
}
