/*
 * Wraps the Google Play fused location client. Start builds a location request from the given
 * priority, intervals and minimum displacement and subscribes this object as its callback. Each
 * result is re-raised through LocationChange, and Stop unsubscribes.
 */
using System;

using Android.Gms.Location;
using Android.App;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    class FusedLocationProvider : LocationCallback
    {
        FusedLocationProviderClient fusedLocationProviderClient = null;
        LocationRequest locationRequest = null;

        public event EventHandler<LocationResult> LocationChange;

        public FusedLocationProvider()
        {

        }

        public void Start(int priority, long interval, long fastestInterval, float minDistance)
        {
            fusedLocationProviderClient = LocationServices.GetFusedLocationProviderClient(Application.Context);

            locationRequest = new LocationRequest().SetPriority(priority).SetInterval(interval).SetFastestInterval(fastestInterval).SetSmallestDisplacement(minDistance);

            fusedLocationProviderClient.RequestLocationUpdatesAsync(locationRequest, this, null);
        }

        public override void OnLocationResult(LocationResult result)
        {
            LocationChange?.Invoke(this, result);
        }

        /// <summary>
        /// Must follow Start, since the client is only created there.
        /// </summary>
        public void Stop()
        {
            fusedLocationProviderClient.RemoveLocationUpdatesAsync(this);
        }
    }
}
