using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.XamlControls;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    /// <summary>
    /// Authorized signer login form page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthSignerDetailsPage : XamlViewBase
    {
        /// <summary>
        /// Convenience property to return the type cast Bindinging context for this page.
        /// </summary>
        public AuthSignerDetailsViewModel ViewModel
        {
            // The constructor passes an AuthSignerDetailsViewModel to the base, so this cast holds
            // for pages built through it.
            get { return (AuthSignerDetailsViewModel)XViewModel; }
        }

        private bool _isLayoutBuilt;

        /// <summary>
        /// Constructor for the signer details page.
        /// </summary>
        public AuthSignerDetailsPage(AuthSignerDetailsViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }

        /// <summary>
        /// OnAppearing override to setup layout and set focus when appearing
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!_isLayoutBuilt)
            {
                SetTopBlock();
                SetBottomBlock();
                _isLayoutBuilt = true;
            }
            // The entry is only visible on the enter-password variant, which is bound to
            // IsEnterPasswordPage, so focus is requested only when there is a password to type.
            if (PasswordEntry.IsVisible)
            {
                PasswordEntry.Focus();
            }
        }

        /// <summary>
        /// Function to set the display of the Stop summary subheader and list seperator
        /// </summary>
        protected void SetTopBlock()
        {
            TopBlock.Children.Add(new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Children = { GetStopSubheader(), GetListSeparator() }
            });
        }

        /// <summary>
        /// Function to set the bottom block of the page
        /// containing the button bar
        /// </summary>
        protected void SetBottomBlock()
        {
            var buttonBar = BuildButtonBar();
            // "IsStartVisible" is a binding path on the view model and controls whether the Start
            // button shows.
            buttonBar.AddButton("AuthSigners_Start", "Field_Indicator.png", Start,
                "IsStartVisible");

            BottomBlock.Children.Add(new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.End,
                Children = { buttonBar }
            });
        }

        /// <summary>
        /// Function for building the stop tier display block
        /// </summary>
        protected View GetStopSubheader()
        {
            return new AuthorizedSignersStopLayout(new Models.StopTierModel(ViewModel.Stop));
        }

        /// <summary>
        /// Function for building the list seperator.
        /// </summary>
        protected BoxView GetListSeparator()
        {
            return new XSeparator(10, "SectionOutlineColor");
        }

        /// <summary>
        /// Event handler for the 'Start' button
        /// </summary>
        protected void Start()
        {
            // A false result keeps the driver on this page; the early return stops navigation so
            // the item list opens only after a correct password.
            if(!ViewModel.Start(PasswordEntry.FieldText))
            {
                new AlertDialog
                {
                    Message = "AuthSigner_InvalidPassword",
                    OnOk = () => ClearPassword()
                }.Show();    
                return;
            }

            // This page is taken off the navigation stack before the item list opens, so going
            // back from the list does not return to the password entry.
            Navigation.RemoveCurrentPage<AuthSignerDetailsPage>();
            Resolver.Resolve<StopUtil>().StartItemListPageForAuthSigner(ViewModel.Stop, ViewModel.Signer.Contact);
        }

        /// <summary>
        /// Function to reset the signer password to default empty on invalid request
        /// </summary>
        protected void ClearPassword()
        {
            // The clear is posted to the main thread because it changes a UI control, and the
            // alert's OK callback gives no thread guarantee.
            Device.BeginInvokeOnMainThread(() => PasswordEntry.FieldText = "");
        }

        /// <summary>
        /// Static convenience method for resolving the Authorized signers form page
        /// </summary>
        public static AuthSignerDetailsPage Resolve(IUnityContainer container, AuthSignersListItem signer, bool isEnterPasswordPage)
        {
            // The override names must match the view model's constructor parameter names exactly;
            // renaming a parameter breaks this resolution.
            var viewModel = container.Resolve<AuthSignerDetailsViewModel>(new ParameterOverride("signer", signer),
                new ParameterOverride("isEnterPasswordPage", isEnterPasswordPage));
            // "viewModel" must match this page's constructor parameter name.
            return container.Resolve<AuthSignerDetailsPage>(new ParameterOverride("viewModel", viewModel));
        }
    }
}
