// Stand-in for the Android runtime (Mono.Android): android.graphics Bitmap, BitmapFactory and Matrix, with the pixels decoded, drawn and encoded by Skia.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
	public sealed class Bitmap : Java.Lang.Object
	{
		internal Bitmap (SKBitmap pixels)
		{
			Pixels = pixels;
		}

		internal SKBitmap Pixels { get; }
		public int Width => Pixels.Width;
		public int Height => Pixels.Height;

		public static Bitmap CreateBitmap (int width, int height, Config config) => new Bitmap (new SKBitmap (width, height, SKColorType.Rgba8888, SKAlphaType.Premul));

		public static Bitmap CreateScaledBitmap (Bitmap src, int dstWidth, int dstHeight, bool filter) =>
			new Bitmap (src.Pixels.Resize (new SKImageInfo (dstWidth, dstHeight, src.Pixels.ColorType, src.Pixels.AlphaType), filter ? new SKSamplingOptions (SKFilterMode.Linear) : new SKSamplingOptions (SKFilterMode.Nearest)));

		/// <summary>The whole source turned by the matrix's rotation (a multiple of 90 degrees).</summary>
		public static Bitmap CreateBitmap (Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			var turns = ((int) System.Math.Round (m.Rotation / 90f) % 4 + 4) % 4;
			var sideways = turns % 2 == 1;
			var result = new SKBitmap (sideways ? height : width, sideways ? width : height, source.Pixels.ColorType, source.Pixels.AlphaType);
			using (var canvas = new SKCanvas (result)) {
				canvas.Translate (result.Width / 2f, result.Height / 2f);
				canvas.RotateDegrees (turns * 90);
				canvas.Translate (-width / 2f, -height / 2f);
				canvas.DrawBitmap (source.Pixels, new SKRect (x, y, x + width, y + height), new SKRect (0, 0, width, height));
			}
			return new Bitmap (result);
		}

		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			using (var image = SKImage.FromBitmap (Pixels))
			using (var data = image.Encode (format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality)) {
				if (data == null)
					return false;
				data.SaveTo (stream);
				return true;
			}
		}

		public void Recycle () => Pixels.Dispose ();

		public sealed class Config : Java.Lang.Object
		{
			Config ()
			{
			}

			public static Config Argb8888 { get; } = new Config ();
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			CompressFormat ()
			{
			}

			public static CompressFormat Jpeg { get; } = new CompressFormat ();
			public static CompressFormat Png { get; } = new CompressFormat ();
		}
	}

	public static class BitmapFactory
	{
		/// <summary>Null when the file holds no image it can read.</summary>
		public static Bitmap DecodeFile (string pathName) => Wrap (File.Exists (pathName) ? SKBitmap.Decode (pathName) : null);

		public static Bitmap DecodeByteArray (byte [] data, int offset, int length) => Wrap (data == null ? null : SKBitmap.Decode (new System.ReadOnlySpan<byte> (data, offset, length)));

		static Bitmap Wrap (SKBitmap pixels) => pixels == null ? null : new Bitmap (pixels);
	}

	public class Matrix : Java.Lang.Object
	{
		internal float Rotation { get; private set; }

		public bool PostRotate (float degrees)
		{
			Rotation += degrees;
			return true;
		}
	}

	public partial class Canvas
	{
		readonly SKCanvas canvas;

		public Canvas (Bitmap bitmap) : this (bitmap.Width, bitmap.Height)
		{
			canvas = new SKCanvas (bitmap.Pixels);
		}

		public void DrawColor (Color color) => canvas?.Clear (new SKColor ((uint) color.ToArgb));

		public void DrawText (string text, float x, float y, Paint paint)
		{
			if (canvas == null)
				return;
			using (var font = new SKFont (SKTypeface.Default, paint.TextSize))
			using (var skPaint = new SKPaint { Color = new SKColor ((uint) paint.Color.ToArgb), IsAntialias = paint.AntiAlias })
				canvas.DrawText (text, x, y, font, skPaint);
			canvas.Flush ();
		}
	}
}
