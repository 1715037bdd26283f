/*
 * Wraps the Google Play fused location client as a callback: Start builds a request and registers
 * this object for updates, each delivered batch is re-raised through LocationChange, and Stop
 * unregisters it. Start must run before Stop, because the client field is assigned only in Start.
 */
using Android.App;
using Android.Locations;
using Android.Gms.Location;
using System;
using static Android.Locations.LocationManager;

namespace GARVEVEX.Foundation.Geolocation.Droid.Helpers
{
    class FusedLocationProvider : LocationCallback
    {
        FusedLocationProviderClient fusedLocationProviderClient;
        LocationRequest locationRequest;
        public event EventHandler<LocationResult> LocationChange;
        public FusedLocationProvider() : base()
        {
        }

        public void Start(int priority, long interval, long fastestInterval, float minDistance)
        {
            fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(Application.Context);

            // The interval and fastest interval are in milliseconds and minDistance is in meters.
            locationRequest = new LocationRequest()
                            .SetPriority(priority)
                            .SetInterval(interval)
                            .SetFastestInterval(fastestInterval)
                            .SetSmallestDisplacement(minDistance);

            fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest,  this, null);
        }

        public override void OnLocationResult(LocationResult result)
        {
            // The whole result is passed on, and the subscriber picks which fix to use.
            LocationChange?.Invoke(this, result);
        }

        public void Stop()
        {
            fusedLocationProviderClient.RemoveLocationUpdatesAsync(this);
        }
    }
}
