using System;
using Android.Locations;

namespace GARVEVEX.Foundation.Geolocation.Droid.Helpers
{
    public partial class GpsLocationService
    {
        /// <summary>
        /// The fix time, which the location carries in milliseconds since the Unix epoch (UTC).
        /// </summary>
        private static DateTimeOffset GetTimestamp(Location location)
        {
            return new DateTimeOffset(Epoch.AddMilliseconds(location.Time));
        }
    }
}
