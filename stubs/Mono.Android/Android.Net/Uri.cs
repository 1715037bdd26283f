// Stand-in for the Android runtime (Mono.Android): android.net.Uri over System.Uri.
namespace Android.Net
{
	public class Uri : Java.Lang.Object, Android.OS.IParcelable
	{
		readonly string text;

		Uri (string text)
		{
			this.text = text;
		}

		public static Uri Parse (string uriString) => new Uri (uriString);

		public static Uri FromFile (Java.IO.File file) => new Uri ("file://" + file.Path);

		public static string Encode (string s) => global::System.Uri.EscapeDataString (s ?? "");

		public string Scheme => text.Contains (':') ? text.Substring (0, text.IndexOf (':')) : null;
		public string Path => global::System.Uri.TryCreate (text, global::System.UriKind.Absolute, out var u) ? u.AbsolutePath : text;

		public override string ToString () => text;
	}
}
