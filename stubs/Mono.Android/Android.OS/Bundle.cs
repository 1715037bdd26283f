// Stand-in for the Android runtime (Mono.Android): android.os.Bundle (a map of values), IParcelable and Build (the device's model and API level, set by the host).
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
	public interface IParcelable : IJavaObject
	{
	}

	public sealed class Bundle : Java.Lang.Object, IParcelable
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public Bundle ()
		{
		}

		public Bundle (Bundle b)
		{
			PutAll (b);
		}

		public bool IsEmpty => values.Count == 0;
		public ICollection<string> KeySet () => values.Keys;

		public void PutAll (Bundle b)
		{
			if (b == null)
				return;
			foreach (var pair in b.values)
				values [pair.Key] = pair.Value;
		}

		public void PutString (string key, string value) => values [key] = value;
		public string GetString (string key) => values.TryGetValue (key, out var value) ? value as string : null;
		public object Get (string key) => values.TryGetValue (key, out var value) ? value : null;
		internal void Put (string key, object value) => values [key] = value;
	}

	public enum BuildVersionCodes
	{
		Lollipop = 21,
		M = 23,
		N = 24,
		O = 26,
		P = 28,
		Q = 29,
		R = 30,
	}

	public static class Build
	{
		/// <summary>The device (set by the host).</summary>
		public static string Model { get; set; } = "Host";
		public static string Manufacturer { get; set; } = "Host";

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;
			public static string Release { get; set; } = "10";
		}
	}
}
