using System;
using Android.App;
using Android.Content;

namespace GARVEVEX.Foundation.Geolocation.Droid.Utils
{
    public static class GeolocationUtils
    {
        /// <summary>
        /// Set by the app: builds the notification the location service shows when it goes to the
        /// foreground. While null, the service stays in the background.
        /// </summary>
        public static Func<Context, Notification> CreateOnStartNotification { get; set; }
    }
}
