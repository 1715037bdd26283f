/*
 * Serves as a base page that splits its content into header, body and footer placeholders defined
 * in XAML. It also sets the supplied view model as its binding context unless a subclass opts out.
 * Appearing and disappearing are reported to a page tracking service and mirrored into IsActive,
 * so a bound view model can tell whether the page is on screen. Services are resolved once per
 * page instance, and back-button presses are routed through the overridable OnNavigationBack.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Ui.Core.Views
{
    [ContentProperty("Body")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class XContentPage : ContentPage
    {
        /// <summary>
        /// OneWayToSource means the page pushes the value out to whatever binds to it, and nothing
        /// bound to it is written back into the page.
        /// </summary>
        public static readonly BindableProperty IsActiveProperty =
            BindablePropertyUtil.Create<bool>(
                "IsActive", 
                typeof(XContentPage),
                BindingMode.OneWayToSource);

        public XContentPage(XViewModel viewModel)
        {
            InitializeComponent();

            XViewModel = viewModel;

            // This virtual property is read inside the constructor, so a derived override runs
            // before the derived constructor body and must not rely on fields that body sets.
            if (!SetBindingContextManually)
            {
                BindingContext = XViewModel;
            }
        }

        public XViewModel XViewModel
        {
            get;
        }

        public View Header
        {
            get
            {
                return HeaderPlaceholder.Content;
            }
            set
            {
                HeaderPlaceholder.Content = value;
            }
        }

        /// <summary>
        /// Body is the XAML content property, so elements written directly inside a derived page's
        /// XAML end up in BodyPlaceholder.
        /// </summary>
        public View Body
        {
            get
            {
                return BodyPlaceholder.Content;
            }
            set
            {
                BodyPlaceholder.Content = value;
            }
        }
        
        public View Footer
        {
            get
            {
                return FooterPlaceholder.Content;
            }
            set
            {
                FooterPlaceholder.Content = value;
            }
        }
        
        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            private set
            {
                SetValue(IsActiveProperty, value);
            }
        }

        protected bool IsLeaving
        {
            get;
            private set;
        }
        
        protected virtual bool SetBindingContextManually
        {
            get { return false; }
        }

        /// <summary>
        /// These initializers resolve each service when the page is constructed, before the
        /// constructor body runs.
        /// </summary>
        protected ILoggerService Logger
        {
            get;
        } = Resolver.Resolve<ILoggerService>();

        protected ILocalizationService Localization
        {
            get;
        } = Resolver.Resolve<ILocalizationService>();

        protected IConfiguration Config
        {
            get;
        } = Resolver.Resolve<IConfiguration>();

        /// <summary>
        /// The internal setter lets code in the same assembly replace the resolved navigation after
        /// construction.
        /// </summary>
        protected internal IPageNavigation Navigation
        {
            get;
            internal set;
        } = Resolver.Resolve<IPageNavigation>();

        protected ICurrentPageService PageTracking
        {
            get;
        } = Resolver.Resolve<ICurrentPageService>();

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // IsActive becomes true only after the base handling and the tracking call.
            // OnDisappearing reverses this order, clearing IsActive first.
            PageTracking.IsAppearing(this);
            IsActive = true;
        }

        protected override void OnDisappearing()
        {
            IsActive = false;
            PageTracking.IsDisappearing(this);
            base.OnDisappearing();
        }

        protected sealed override bool OnBackButtonPressed()
        {
            // If OnNavigationBack returns true, IsLeaving is false and the press is consumed by
            // returning true. If it returns false, IsLeaving is true and the base implementation
            // decides.
            IsLeaving = !OnNavigationBack();
            return !IsLeaving ? true : base.OnBackButtonPressed();
        }

        /// <summary>
        /// The default of false lets every back press fall through to the base behaviour.
        /// </summary>
        protected virtual bool OnNavigationBack()
        {
            return false;
        }
    }
}
