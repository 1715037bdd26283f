using System;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.XamlControls;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.XamlControls;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    /// <summary>
    /// Servira a capturar el kilometraje para los activos con opción de capturarlo
    /// (dependiendo de la configuracion de DVIR del cliente)
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyCheckOptionalStartView : DvscViewBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewModel"></param>
        public SafetyCheckOptionalStartView(SafetyCheckOptionalStartViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            // Overrides the Title binding in the XAML only until a bound Title value arrives.
            Title = Localization.GetString("PageTitle_SafetyCheckOptionalStartView");
        }

        /// <summary>
        /// Obtiene el view model
        /// </summary>
        public SafetyCheckOptionalStartViewModel ViewModel => (SafetyCheckOptionalStartViewModel)XViewModel;

        protected override async void OnAppearing()
        {

            // The base call comes first so its appearing logic finishes before the load starts.
            base.OnAppearing();

            // Runs on every appearance, so the asset list reloads each time the screen is shown,
            // including on return from a pushed page. The async void override lets exceptions from
            // the load escape unobserved by any caller.
            await ViewModel.LoadAssetList();
        }

    }
}
