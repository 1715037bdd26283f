/*
 * Opens an external navigation app for a stop, leaving the launch itself and the default URI
 * formats to a platform-specific subclass. NavigateStop walks a fixed list of candidate URI
 * templates, fills each with values from the stop, and stops at the first one the subclass manages
 * to launch.
 */
using System.Linq;
using System.Net;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Unity;

namespace Ralbebex.Mobile.Ui.Services
{
    public abstract class NavigationService
    {
        public const int NavigateByAddress = 1;

        public const int DefaultZoomLevel = 16;

        protected Unity.IUnityContainer Container { get; set; }

        protected IConfiguration Configuration => Container.Resolve<IConfiguration>();

        protected ILoggerService Logger => Container.Resolve<ILoggerService>();

        protected abstract bool LaunchNavigationUri(string uri);

        protected abstract string DefaultNavigationTemplateUri { get; }

        protected abstract string PrepareDefaultNavigationUri(string address);

        protected abstract string PrepareDefaultNavigationUri(string label, decimal latitude, decimal longitude);

        public NavigationService(Unity.IUnityContainer container)
        {
            Container = container;
        }

        protected string PrepareDefaultNavigationUri(Stop stop, bool useAddress)
        {
            if (!useAddress)
            {
                // A missing stop name becomes empty text, so the label argument is never null.
                return PrepareDefaultNavigationUri(stop.StopName ?? string.Empty, stop.Latitude, stop.Longitude);
            }
            return PrepareDefaultNavigationUri(stop.AddressText);
        }

        protected string PrepareCustomNavigationUri(Stop stop, string template)
        {
            PropertyExtractor extractor = Container.Resolve<PropertyExtractor>();
            // Each {key} in the template is replaced by the stop's value for that key, URL-encoded
            // so spaces and symbols stay valid in the URI.
            return template.Resolve('{', '}', key => WebUtility.UrlEncode(extractor.GetValue(stop, key)));
        }

        public bool NavigateStop(Stop stop)
        {
            IConfiguration config = Container.Resolve<IConfiguration>();
            // Coordinates are skipped when the stop has none or when configuration asks for
            // navigation by address (NavType 1).
            var addressOnly = !stop.HasCoordinates || config.NavType == NavigateByAddress;

            // Tried in this order: custom open URL, custom URL, the platform's default template,
            // then a URI built from the stop. That last entry is built before the loop, even when
            // an earlier one launches.
            var uris = new[] { config.NavigationCustomOpenUrl, config.NavigationCustomUrl, DefaultNavigationTemplateUri, PrepareDefaultNavigationUri(stop, addressOnly) };

            foreach (var uri in uris)
            {
                if (string.IsNullOrWhiteSpace(uri))
                {
                    continue;
                }

                string[] templates = uri.Tokenize('[', ']');

                if (!templates.Any())
                {
                    continue;
                }

                // When a candidate holds several templates, the last one is used for address-only
                // navigation and the first otherwise; with a single template both choices are the
                // same.
                string navigationUri = PrepareCustomNavigationUri(stop, addressOnly ? templates.Last() : templates.First());

                if (LaunchNavigationUri(navigationUri))
                {
                    Logger.Information("Navigation tool launched. URI: " + navigationUri);
                    return true;
                }

                // A failed launch is logged and the next candidate is tried; false is returned
                // only after every candidate has been skipped or has failed.
                Logger.Warning("Unable to launch the navigation tool. URI: " + navigationUri);
            }

            return false;
        }
    }
}
