/*
 * A service connection that picks up the location service's binder and raises ServiceConnected
 * before starting location updates, so subscribers attach to the service before it sends
 * positions.
 */
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Util;
using Java.Lang;
using GARVEVEX.Foundation.Core.Droid.Events;

namespace GARVEVEX.Foundation.Geolocation.Droid.Helpers
{
    public class LocationServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public event System.EventHandler<ServiceConnectionEventArgs> ServiceConnected;
        public event System.EventHandler<ServiceConnectionEventArgs> ServiceDisconnected;

        public LocationServiceBinder Binder { get; protected set; }

        public LocationServiceConnection(LocationServiceBinder binder)
        {
            // With a null binder, Binder stays unset until the system connects.
            if (binder != null)
            {
                Binder = binder;
            }
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // Only a LocationServiceBinder, the type the service returns from OnBind within the
            // same process, is handled; any other binder is ignored.
            if (service is LocationServiceBinder binder)
            {
                Binder = binder;
                Binder.IsBound = true;
                Log.Debug("ServiceConnection", "OnServiceConnected Called");

                ServiceConnected?.Invoke(this, new ServiceConnectionEventArgs { Binder = service });

                // start your service logic
                binder.Service.StartLocationUpdates();
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            Binder.IsBound = false;
            // Passes the stored binder, because the system supplies none on disconnect.
            ServiceDisconnected?.Invoke(this, new ServiceConnectionEventArgs { Binder = Binder });

            Log.Debug("ServiceConnection", "Service unbound");
        }
    }
}
