using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Services;
using Ralbebex.Mobile.Ui.Core.Views;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Core
{
    /// <summary>
    /// It defines an extended navigation service
    /// </summary>
    public class XNavigation : PageNavigation
    {
        /// <summary>
        /// It creates a new instance
        /// </summary>
        /// <param name="navigation">the navigation service of Xamarin.Forms</param>
        private XNavigation(INavigation navigation) : base(navigation)
        {
        }
        /// <summary>
        /// It setups the navigation service for the application
        /// </summary>
        /// <param name="root">the root page</param>
        public static void Setup(XContentPage root)
        {
            // Application.Current must already exist, so this has to run after the app object is
            // created.
            var app = Application.Current;
            var navigation = new NavigationPage(root);
            var nav = new XNavigation(navigation.Navigation);
            // The same instance is registered for both interfaces, so code that asks for either
            // one gets the same navigation stack.
            Resolver.RegisterInstance<INavigation>(nav);
            Resolver.RegisterInstance<IPageNavigation>(nav);
            // The first view model is created before this setup runs, so it is given the new
            // instance directly; view models created later take it from Resolver.
            root.Navigation = root.XViewModel.Navigation = nav;
            // The main page is swapped in last, only after the services are registered and the
            // root page is wired up.
            app.MainPage = navigation;
        }
    }
}
