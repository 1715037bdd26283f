// Stand-in for the Android runtime (Mono.Android): android.location; the GPS provider is on, its fixes come through Google Play location (the host), none through this manager.
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";

		public IList<string> GetProviders (Criteria criteria, bool enabledOnly) => new List<string> ();

		public bool IsProviderEnabled (string provider) => provider == GpsProvider;

		public void RequestLocationUpdates (string provider, long minTime, float minDistance, ILocationListener listener)
		{
		}

		public void RemoveUpdates (ILocationListener listener)
		{
		}

		public bool AddGpsStatusListener (GpsStatus.IListener listener) => true;
		public void RemoveGpsStatusListener (GpsStatus.IListener listener)
		{
		}

		public GpsStatus GetGpsStatus (GpsStatus status) => status ?? new GpsStatus ();
	}

	public interface ILocationListener : IJavaObject
	{
		void OnLocationChanged (Location location);
		void OnProviderDisabled (string provider);
		void OnProviderEnabled (string provider);
		void OnStatusChanged (string provider, Availability status, Bundle extras);
	}

	public sealed class GpsStatus : Java.Lang.Object
	{
		public Java.Util.ArrayList Satellites { get; } = new Java.Util.ArrayList ();

		public interface IListener : IJavaObject
		{
			void OnGpsStatusChanged (GpsEvent e);
		}
	}

	public sealed class GpsSatellite : Java.Lang.Object
	{
		public bool UsedInFix () => false;
	}

	public class Location : Java.Lang.Object
	{
		public Location (string provider)
		{
			Provider = provider;
		}

		public string Provider { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Altitude { get; set; }
		public float Accuracy { get; set; }
		public float Bearing { get; set; }
		public float Speed { get; set; }
		public long Time { get; set; }
		public bool HasAccuracy => Accuracy > 0;
		public bool HasAltitude => Altitude != 0;
		public bool HasBearing => Bearing != 0;
		public bool HasSpeed => Speed != 0;
	}

	public sealed class Criteria : Java.Lang.Object
	{
		public Accuracy Accuracy { get; set; }
		public Power PowerRequirement { get; set; }
	}

	public enum Accuracy
	{
		NoRequirement = 0,
		Fine = 1,
		Coarse = 2,
	}

	public enum Power
	{
		NoRequirement = 0,
		Low = 1,
		Medium = 2,
		High = 3,
	}

	public enum Availability
	{
		OutOfService = 0,
		TemporarilyUnavailable = 1,
		Available = 2,
	}

	public enum GpsEvent
	{
		Started = 1,
		Stopped = 2,
		FirstFix = 3,
		SatelliteStatus = 4,
	}
}
