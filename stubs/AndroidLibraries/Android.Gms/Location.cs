// Stand-in for Google Play services location (Xamarin.GooglePlayServices.Location/Basement): the fused location client; fixes come from the host (SetMockLocationAsync, its `gps` command) and reach every registered callback on the main thread.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Common
{
	public class ConnectionResult : Java.Lang.Object
	{
		public const int Success = 0;
		public const int ServiceMissing = 1;
	}

	public class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability ();

		public int IsGooglePlayServicesAvailable (Context context) => ConnectionResult.Success;
	}
}

namespace Android.Gms.Location
{
	public abstract class LocationCallback : Java.Lang.Object
	{
		public virtual void OnLocationResult (LocationResult result)
		{
		}
	}

	public sealed class LocationResult : Java.Lang.Object
	{
		public LocationResult (IList<Android.Locations.Location> locations)
		{
			Locations = locations;
		}

		public IList<Android.Locations.Location> Locations { get; }
		public Android.Locations.Location LastLocation => Locations.LastOrDefault ();
	}

	public sealed class LocationRequest : Java.Lang.Object
	{
		public const int PriorityHighAccuracy = 100;
		public const int PriorityBalancedPowerAccuracy = 102;

		public int Priority { get; private set; }
		public long Interval { get; private set; }
		public long FastestInterval { get; private set; }
		public float SmallestDisplacement { get; private set; }

		public LocationRequest SetPriority (int priority) { Priority = priority; return this; }
		public LocationRequest SetInterval (long millis) { Interval = millis; return this; }
		public LocationRequest SetFastestInterval (long millis) { FastestInterval = millis; return this; }
		public LocationRequest SetSmallestDisplacement (float meters) { SmallestDisplacement = meters; return this; }
	}

	public static class LocationServices
	{
		static readonly FusedLocationProviderClient client = new FusedLocationProviderClient ();

		public static FusedLocationProviderClient GetFusedLocationProviderClient (Context context) => client;
	}

	public sealed class FusedLocationProviderClient : Java.Lang.Object
	{
		readonly List<LocationCallback> callbacks = new List<LocationCallback> ();

		internal FusedLocationProviderClient ()
		{
		}

		public Task RequestLocationUpdatesAsync (LocationRequest request, LocationCallback callback, Looper looper)
		{
			lock (callbacks)
				if (!callbacks.Contains (callback))
					callbacks.Add (callback);
			return Task.CompletedTask;
		}

		public Task RemoveLocationUpdatesAsync (LocationCallback callback)
		{
			lock (callbacks)
				callbacks.Remove (callback);
			return Task.CompletedTask;
		}

		/// <summary>Hands a fix to every registered callback, on the main thread.</summary>
		public Task SetMockLocationAsync (Android.Locations.Location location)
		{
			List<LocationCallback> current;
			lock (callbacks)
				current = callbacks.ToList ();
			foreach (var callback in current)
				ActivityThread.Post (() => callback.OnLocationResult (new LocationResult (new List<Android.Locations.Location> { location })));
			return Task.CompletedTask;
		}
	}
}
