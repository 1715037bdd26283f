/*
 * Hosts a confirmation view model in a Xamarin.Forms page. The static Resolve factory configures
 * the model for a page type and an optional success callback, then builds the page through Unity
 * with that model injected. On each appearance the page has the model generate a code and start a
 * countdown, and back navigation is handed to the model.
 */
using Unity;
using Unity.Resolution;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.Enums;
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Core.UnityExt;
namespace Ralbebex.Mobile.Ui.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafeConfirmationPage : XamlViewBase
    {
        public SafeConfirmationViewModel ViewModel => (SafeConfirmationViewModel)XViewModel;
        public SafeConfirmationPage(SafeConfirmationViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, not only the first, and the code is generated before
            // the countdown begins.
            ViewModel.GenerateCode();
            ViewModel.StartCountdown();
        }
        protected override bool OnNavigationBack()
        {
            // The model's answer is passed back to the base class unchanged.
            return ViewModel.OnNavigationBack();
        }
        /// <summary>
        /// Resolves the safe confirmation page.
        /// </summary>
        /// <returns>The resolve.</returns>
        /// <param name="container">Container.</param>
        /// <param name="type">Type.</param>
        public static SafeConfirmationPage Resolve(IUnityContainer container, SafeConfirmationPageType type, Func<Task> success = null)
        {
            var model = Resolver.Resolve<SafeConfirmationViewModel>();
            model.UpdateFor(type, success);
            // The override matches the constructor parameter by its name "viewModel", so renaming
            // that parameter breaks the injection.
            return container.Resolve<SafeConfirmationPage>(new ParameterOverride("viewModel", model));
        }
    }
}
