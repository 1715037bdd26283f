/*
 * Offers a dashboard item that opens the Geotab Drive app with a stored Geotab session, read from
 * the key-value store once at construction. Selecting the item tracks the feature, formats a login
 * link and logs the link with the session id masked. It then asks the platform to open the link
 * and shows an alert when it cannot be opened.
 */
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.UiControls.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    class GeotabViewModel
    {
        GeotabSession geotabSession;

        [Dependency]
        public ILocalizationService Localization { get; set; }

        [Dependency]
        public IPlatformService PlatformService { get; set; }

        [Dependency]
        public IConfiguration Config { get; set; }

        ILoggerService Logger => Resolver.Resolve<ILoggerService>();

         /// <summary>
         /// This is true only when the feature is enabled in configuration and a session was found
         /// at construction.
         /// </summary>
         public bool IsGeotabUser => Config.GeotabEnabled && geotabSession != null;

        /// <summary>
        /// The placeholders are filled in order: database, user name, session id and server.
        /// </summary>
        string GeotabDriveUrl => "geotabdrive://login,(credentials:(database:'{0}',userName:'{1}',sessionId:'{2}'),server:'{3}')";

        /// <summary>
        /// A new item is built on each read, with OpenGeotabDrive as its selection handler.
        /// </summary>
        public XListTierModel DashboardItem => new XListTierModel {
            Image = "geotab_grey_small.png", Text = "Dashboard_GeotabDrive", DetailText = "Dashboard_GeotabDriveDesc",
            OnItemSelected = OpenGeotabDrive
        };


        public GeotabViewModel()
        {
            geotabSession = Resolver.Resolve<IKeyValueStoreService>().GetEntity<GeotabSession>();
        }

        async Task OpenGeotabDrive()
        {
            Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_GEOTAB);
            // The session id is kept separately so it can be replaced with asterisks in the log
            // line.
            var pw = geotabSession.SessionId;
            var url = string.Format(GeotabDriveUrl, geotabSession.Database, geotabSession.UserName, pw, geotabSession.Server);
            Logger?.Information("GeotabDrive URL: " + url?.Replace(pw, "****"));

            // When OpenAppByLink returns false, an alert is shown in place of the app.
            var isOpen = PlatformService.OpenAppByLink(url);
            if (!isOpen) {
                var dlg = new AlertDialog();
                dlg.Title = "Dashboard_GeotabDriveNotInstalled";
                dlg.Message = "Dashboard_GeotabDriveNotInstalledMesg";
                await dlg.ShowAsync();
            }
        }
    }
}
