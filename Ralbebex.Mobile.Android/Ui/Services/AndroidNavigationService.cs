/*
 * Builds map-navigation URIs and opens them on Android by handing them to whichever installed app
 * answers a view intent. The overrides give the base navigation service three things: a default
 * template taken from configuration, two formatters (one for an address, one for coordinates plus
 * a label), and a launcher that reports whether an activity was actually started.
 */
using Unity;

using Android.App;
using Android.Content;
using Android.Net;

using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Services;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    public class AndroidNavigationService: NavigationService
    {
        public const string BaseURL = "http://maps.google.com/maps";

        #region NavigationService implementation

        /// <inheritdoc/>
        protected override string DefaultNavigationTemplateUri => Container.Resolve<IConfiguration>().NavigationDefaultAndroidUrl;

        /// <inheritdoc/>
        public AndroidNavigationService(IUnityContainer container) : base(container)
        {
        }

        /// <inheritdoc/>
        protected override bool LaunchNavigationUri(string uri)
        {
            // Stays false unless StartActivity is reached, so both the no-handler path and the
            // exception path report failure.
            var isNavigationUriLaunched = false;
            try
            {
                var context = Container.Resolve<Context>();
                // http://stackoverflow.com/questions/2662531/launching-google-maps-directions-via-an-intent-on-android
                var intent = new Intent(Intent.ActionView, Uri.Parse(uri));
                // Android requires the new-task flag when an activity is started from a context
                // that is not an activity, and setting it keeps the launch valid whichever Context
                // the container returns.
                intent.AddFlags(ActivityFlags.NewTask);

                // ResolveActivity yields null when no installed app handles the URI; checking
                // first avoids the ActivityNotFoundException that StartActivity would throw.
                if (intent.ResolveActivity(context.PackageManager) is object)
                {
                    Logger.Information($"An activity found for the specified navigation tool. URI: {uri}.");
                    context.StartActivity(intent);
                    isNavigationUriLaunched = true;
                }
                else
                {
                    Logger.Information($"Activity doesn't exist for the specified navigation tool. URI: {uri}.");
                }
            }
            catch (System.Exception error)
            {
                Logger.Error(error, $"Error occured while launching the activity for the navigation tool. URI: {uri}");
            }

            return isNavigationUriLaunched;
        }

        /// <inheritdoc/>
        protected override string PrepareDefaultNavigationUri(string address)
        {
            // https://developers.google.com/maps/documentation/android/urlscheme?hl=fr#directions
            // Zoom could be an option, 16 is the best.
            return $"{BaseURL}?q={Uri.Encode(address)}&z={16}";
        }

        /// <inheritdoc/>
        protected override string PrepareDefaultNavigationUri(string label, decimal latitude, decimal longitude)
        {
            // https://developers.google.com/maps/documentation/android/urlscheme?hl=fr#directions
            // Zoom could be an option, 16 is the best.
            return $"{BaseURL}?q={latitude.ToString(System.Globalization.CultureInfo.InvariantCulture)},{longitude.ToString(System.Globalization.CultureInfo.InvariantCulture)}({Uri.Encode(label)})&z={16}";
        }

        #endregion
    }
}
