/*
 * Shows a route update's details on a compiled XAML page. The constructor loads the XAML and then
 * adds an info bar, whose first child's text is bound to InfoBarSummaryText, and a button bar
 * whose Done button calls the view model. On appearing, the page marks the view model busy and
 * loads the stop snapshots. The view model's route update events decide whether back navigation
 * goes ahead.
 */
namespace Ralbebex.Mobile.Ui.Views.Xaml
{
	using System;
	using Xamarin.Forms;
	using Helpers;
	using UiElements;
	using Core.Extensions;
	using ViewModels;
    using UiControls.XamlControls;
    using Xamarin.Forms.Xaml;
    using UiControls.CSharpControls;
    using GARVEVEX.Foundation.Ui.Controls.CSharpControls;


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RouteUpdateDetailsView : XamlViewBase 
	{
        /// <summary>
        /// The cast throws if XViewModel holds a different view model type.
        /// </summary>
        public new RouteUpdateDetailsViewModel ViewModel => (RouteUpdateDetailsViewModel)XViewModel;

        public RouteUpdateDetailsView(RouteUpdateDetailsViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            // This must run after InitializeComponent, which creates InfoBarStack from the XAML.
            // The info bar is added ahead of the button bar.
            InfoBarStack.Children.Add(BuildInfoBar());
            InfoBarStack.Children.Add(BuildButtonBar());

            Title = Localization.GetString("PageTitle_RouteUpdateDetailView");
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            this.ViewModel.SetBusyEx(true, "RouteUpdateDetailPage_PreparingUpdateProgressMessage");

            // Awaiting the load makes the count logged next reflect the loaded snapshots.
            await this.ViewModel.LoadStopSnapshots();
            Logger.Information($"Customer Count: {ViewModel.UpdatedStopSnapshots.Count}");
        }

        protected override bool OnNavigationBack()
        {
            return ViewModel.PerformRouteUpdateEvents();
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var buttonBar = new PageButtonBar();

            buttonBar.AddDoneButton(this.ViewModel.OnDoneClicked);

            return buttonBar;
        }

        PageInfoBar BuildInfoBar()
        {
            PageInfoBar infoBar = new PageInfoBar();

            // The info bar must already have at least one child, and that first child is bound as
            // a Label.
            infoBar.GetChildAt(0).SetBinding(Label.TextProperty, new Binding("InfoBarSummaryText"));

            return infoBar;
        }
    }
}
