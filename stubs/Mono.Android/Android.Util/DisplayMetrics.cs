// Stand-in for the Android runtime (Mono.Android): android.util display metrics, units, and and the log (which nobody reads here).
using System;

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 2f;
		public int WidthPixels { get; set; } = 720;
		public int HeightPixels { get; set; } = 1280;
		public float ScaledDensity { get; set; } = 2f;
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
	}

	public static class TypedValue
	{
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch {
			ComplexUnitType.Dip => value * metrics.Density,
			ComplexUnitType.Sp => value * metrics.ScaledDensity,
			_ => value,
		};
	}

	public static class Log
	{
		public static int Debug (string tag, string msg) => 0;
		public static int Info (string tag, string msg) => 0;
		public static int Warn (string tag, string msg) => 0;
		public static int Error (string tag, string msg) => 0;
	}
}
