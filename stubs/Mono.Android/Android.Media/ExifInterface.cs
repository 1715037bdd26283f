// Stand-in for the Android runtime (Mono.Android): android.media.ExifInterface, the orientation a camera wrote into a JPEG (read by Skia).

using SkiaSharp;

namespace Android.Media
{
	public class ExifInterface : Java.Lang.Object
	{
		public const string TagOrientation = "Orientation";

		readonly int orientation;

		public ExifInterface (string filename) : this (System.IO.File.Exists (filename) ? System.IO.File.OpenRead (filename) : null)
		{
		}

		public ExifInterface (System.IO.Stream inputStream)
		{
			if (inputStream == null)
				return;
			using (inputStream)
			using (var codec = SKCodec.Create (inputStream))
				orientation = codec == null ? 0 : (int) codec.EncodedOrigin;
		}

		/// <summary>The orientation tag (1 normal, 3 turned half, 6 turned right, 8 turned left).</summary>
		public int GetAttributeInt (string tag, int defaultValue) => tag == TagOrientation && orientation > 0 ? orientation : defaultValue;
	}
}
