/*
 * A binder handed to bound clients, giving in-process access to the GpsLocationService instance
 * along with a bound flag that LocationServiceConnection maintains.
 */
using Android.Locations;
using Android.OS;

namespace GARVEVEX.Foundation.Geolocation.Droid.Helpers
{
    public class LocationServiceBinder : Binder
    {
        protected GpsLocationService service;

        public GpsLocationService Service
        {
            get { return service; }
        }

        public bool IsBound { get; set; }

        public LocationServiceBinder(GpsLocationService service)
        {
            this.service = service;
        }
    }
}
