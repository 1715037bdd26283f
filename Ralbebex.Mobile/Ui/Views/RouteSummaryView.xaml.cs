/*
 * Builds the route summary page. When Config.ADR is set, it fills ADRLayout from the resolved
 * route and, if that yields a view, appends a button bar whose buttons flip the view model's
 * ADRIsVisible flag through ToggleLayout.
 */
using System;
using System.Linq;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.SummaryForms;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RouteSummaryView : XamlViewBase
    {
        public RouteSummaryViewModel ViewModel
        {
            // The cast throws if the base was given a view model of another type.
            get { return (RouteSummaryViewModel) XViewModel; }
        }

        /// <summary>
        /// Constructor to build Route Summary from a RouteSummaryViewModel
        /// </summary>
        /// <param name="viewModel"></param>
        public RouteSummaryView(RouteSummaryViewModel viewModel) : base(viewModel)
        {
            // Must run first, because ADRLayout and InfoStack are assigned by InitializeComponent.
            InitializeComponent();
            
            if (Config.ADR)
            {
                ADRLayout.Content = ADRUtil.BuildADRView(Resolver.Resolve<IRoute>());
                //Button invisible, when null
                if (ADRLayout.Content != null)
                {
                    // When this is skipped, the base bar's buttons are left out along with the ADR
                    // ones.
                    InfoStack.Children.Add(BuildButtonBar());
                }
            }
        }
        
        protected override PageButtonBar BuildButtonBar()
        {
            PageButtonBar bar = base.BuildButtonBar();

            // Shown while ADRIsVisible is false, through the inverse converter.
            bar.AddButton("Common_ADR", "exception.png", new Action(ToggleLayout))
                .SetBinding(VisualElement.IsVisibleProperty, new Binding("ADRIsVisible",
                    converter: new Mobile.Ui.Converters.InverseBoolConverter()));

            // Shown while ADRIsVisible is true.
            bar.AddButton("Common_Details", "MainMenu_About.png", new Action(ToggleLayout))
                .SetBinding(VisualElement.IsVisibleProperty, new Binding("ADRIsVisible"));

            return bar;
        }

        private void ToggleLayout()
        {
            // Each press flips the flag, so the other button's binding shows it instead.
            this.ViewModel.ADRIsVisible = !this.ViewModel.ADRIsVisible;
        }
    }
}
