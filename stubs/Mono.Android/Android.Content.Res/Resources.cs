// Stand-in for the Android runtime (Mono.Android): android.content.res; the screen, locale and night mode come from the host's settings, strings, ids and layouts from the app's resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Util;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		/// <summary>The system's (and the app's) resources.</summary>
		public static Resources System { get; } = new Resources ();

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();
		public Configuration Configuration { get; } = new Configuration ();

		/// <summary>The app's string resources by id (set by the host from the app's resource table).</summary>
		public IDictionary<int, string> Strings { get; } = new Dictionary<int, string> ();
		/// <summary>The app's layout files by resource id, and its view ids by name (set by the host).</summary>
		public IDictionary<int, string> Layouts { get; } = new Dictionary<int, string> ();
		public IDictionary<string, int> Ids { get; } = new Dictionary<string, int> ();

		public string GetString (int id)
		{
			if (Strings.TryGetValue (id, out var text))
				return text;
			throw new NotFoundException ("String resource ID #0x" + id.ToString ("x"));
		}

		public class NotFoundException : Java.Lang.Exception
		{
			public NotFoundException (string message) : base (message)
			{
			}
		}
	}

	public class Configuration : Java.Lang.Object
	{
		public Java.Util.Locale Locale { get; set; } = new Java.Util.Locale ("en", "US");
		public UiMode UiMode { get; set; } = UiMode.TypeNormal | UiMode.NightNo;
		public Orientation Orientation { get; set; } = Orientation.Portrait;
	}

	[Flags]
	public enum UiMode
	{
		TypeNormal = 0x1,
		NightNo = 0x10,
		NightYes = 0x20,
		NightMask = 0x30,
	}

	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2,
	}

	/// <summary>The app's assets (the APK's assets folder): a folder beside the app.</summary>
	public class AssetManager : Java.Lang.Object
	{
		public AssetManager (string root)
		{
			Root = root;
		}

		public string Root { get; }

		/// <summary>The names in an asset folder; empty for a file or a missing path.</summary>
		public string [] List (string path)
		{
			var full = Root == null ? null : Path.Combine (Root, path);
			if (full == null || !Directory.Exists (full))
				return new string [0];
			return Directory.EnumerateFileSystemEntries (full).Select (Path.GetFileName).OrderBy (n => n, StringComparer.Ordinal).ToArray ();
		}

		public Stream Open (string fileName)
		{
			var full = Root == null ? null : Path.Combine (Root, fileName);
			if (full == null || !File.Exists (full))
				throw new Java.IO.FileNotFoundException (fileName);
			return File.OpenRead (full);
		}
	}
}
