/*
 * Xamarin.Forms application whose generic parameter is the start page, which is resolved and
 * handed to XNavigation on start. Logger, Navigation and Config are looked up from Resolver on
 * every access rather than held in fields. OnResume and OnSleep tie the scanner to the foreground
 * state, but only when configuration disables scanning in the background. OnAppStarted is raised
 * after start-up, including AppCenter setup, finishes, and DoBack reports whether back navigation
 * has somewhere to go.
 */
namespace Ralbebex.Mobile.Ui.App.Container
{
    using System;
    using GARVEVEX.Foundation.Core.Interfaces;
    using GARVEVEX.Foundation.Core.UnityExt;
    using GARVEVEX.Foundation.Ui.Core.Interfaces;
    using GARVEVEX.Foundation.Scanning.Interfaces;
    using Ui.Core;
    using Ui.Core.Views;
    using Mobile.Core.Interfaces;
    using UiControls.Models;
    using Ui.Views;
    using Xamarin.Forms;

    public class XamarinApplication<T> : Application
        where T : XContentPage
    {
        /// <summary>
        /// Gets the logger service.
        /// </summary>
        /// <value>The logger<see cref="ILoggerService"/>.</value>
        public ILoggerService Logger { get { return Resolver.Resolve<ILoggerService>(); } }

        /// <summary>
        /// Gets the page navigation service.
        /// </summary>
        /// <value>The page navigation<see cref="IPageNavigation"/>.</value>
        public IPageNavigation Navigation { get { return Resolver.Resolve<IPageNavigation>(); } }

        public IConfiguration Config { get { return Resolver.Resolve<IConfiguration>(); } }

        public event EventHandler OnAppStarted;

        #region OnResume
        protected override void OnResume()
        {
            Logger.Information("OnResume");

            base.OnResume();

            // The scanner is re-enabled after the base resume, mirroring OnSleep, which disables
            // it before the base sleep.
            EnableScanner("OnResume", true);
        }
        #endregion

        #region OnSleep
        protected override void OnSleep()
        {
            EnableScanner("OnSleep", false);

            Logger.Information("OnSleep");

            base.OnSleep();
        }
        #endregion

        #region EnableScanner
        protected void EnableScanner(string logInfo, bool enable)
        {
            // A null Config gives null, which ?? turns into false, so with no configuration or
            // with the setting off the method does nothing and the scanner stays as it is across
            // sleep and resume.
            if (Config?.ScanDisabledInBackground ?? false)
            {
                var service = Resolver.Resolve<IScanningService>();
                // A physical scanner is initialised on resume and disconnected on sleep; a device
                // without one falls through to the embedded-view branch below.
                if (service != null && service.HasPhysicalScanner())
                {
                    var mode = (enable) ? "enable" : "disable";
                    Logger.Information($"{logInfo} -- {mode} scanning service");

                    if (enable)
                    {
                        // Initialising alone does not start scanning; the scanner is enabled only
                        // if the page now on top is an XScannableView that allows scanning.
                        service.InitializeScanner();

                        var currentPage = Navigation.GetCurrentPage() as XScannableView;
                        if (currentPage != null && currentPage.PageAllowsScanning)
                        {
                            service.EnableScanner();
                        }
                    }
                    else
                    {
                        service.EnableScanner(false);

                        service.DisconnectScanner();
                    }
                }
                else if (service != null && service.SupportsEmbeddedView)
                {
                    var currentPage = Navigation.GetCurrentPage() as MlxViewBase;
                    // An embedded scanner is toggled only when the current page is an MlxViewBase
                    // whose view model uses the embedded scan layout; any other page leaves it
                    // untouched.
                    if (currentPage != null && currentPage.MlxViewModel.UseEmbededScanLayout)
                    {
                        service.EnableScanner(enable);
                    }
                }
            }
        }
        #endregion

        #region OnStart

        protected override async void OnStart()
        {
            Logger.Information("OnStart");

            // This very first UI activity... --- much be called before the very first call to the Ui subsystem to work.
            XNavigation.Setup(Resolver.Resolve<T>());

            base.OnStart();

            // Awaited so that OnAppStarted handlers run only after AppCenter start-up has
            // completed.
            await AppCenterSetup.Start();

            OnAppStarted?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region DoBack
        public bool DoBack
        {
            get
            {
                Xamarin.Forms.NavigationPage page = MainPage as Xamarin.Forms.NavigationPage;

                if (page != null)
                {
                    // Any modal page, or more than one entry on the navigation stack, means there is
                    // a page to go back to; the root page alone gives false.
                    if (page.Navigation.ModalStack.Count > 0)
                    {
                        return true;
                    }

                    return page.Navigation.NavigationStack.Count > 1;
                }

                // A MainPage that is not a NavigationPage, or is null, also reports true.
                return true;
            }
        }
        #endregion
    }
}
