// Stand-in for the Android runtime (Mono.Android): android.graphics values; a canvas records nothing.
using System;

namespace Android.Graphics
{
	public struct Color
	{
		public Color (int argb)
		{
			ToArgb = argb;
		}

		public Color (byte r, byte g, byte b, byte a) : this ((a << 24) | (r << 16) | (g << 8) | b)
		{
		}

		public int ToArgb { get; }
		public byte A => (byte) (ToArgb >> 24);
		public byte R => (byte) (ToArgb >> 16);
		public byte G => (byte) (ToArgb >> 8);
		public byte B => (byte) ToArgb;

		public static Color Transparent => new Color (0);
		public static Color Black => new Color (unchecked ((int) 0xff000000));
		public static Color White => new Color (-1);

		public static implicit operator int (Color color) => color.ToArgb;

		/// <summary>"#RRGGBB" or "#AARRGGBB".</summary>
		public static Color ParseColor (string colorString)
		{
			var hex = colorString.TrimStart ('#');
			var argb = System.Convert.ToUInt32 (hex, 16);
			return new Color (unchecked ((int) (hex.Length <= 6 ? argb | 0xff000000 : argb)));
		}
	}

	public class Typeface : Java.Lang.Object
	{
		Typeface (TypefaceStyle style)
		{
			Style = style;
		}

		public TypefaceStyle Style { get; }

		public static Typeface Default { get; } = new Typeface (TypefaceStyle.Normal);
		public static Typeface DefaultBold { get; } = new Typeface (TypefaceStyle.Bold);

		public static Typeface Create (Typeface family, TypefaceStyle style) => new Typeface (style);
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3,
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		UnderlineText = 8,
		StrikeThruText = 16,
	}

	public class Paint : Java.Lang.Object
	{
		public bool AntiAlias { get; set; }
		public float StrokeWidth { get; set; }
		public Color Color { get; set; }
		public Style PaintStyle { get; private set; }
		public float TextSize { get; set; } = 12;

		public void SetStyle (Style style) => PaintStyle = style;

		public void Set (Paint src)
		{
			AntiAlias = src.AntiAlias;
			StrokeWidth = src.StrokeWidth;
			Color = src.Color;
			PaintStyle = src.PaintStyle;
		}

		public enum Style
		{
			Fill = 0,
			Stroke = 1,
			FillAndStroke = 2,
		}
	}

	public class Path : Java.Lang.Object
	{
		public void AddRoundRect (RectF rect, float rx, float ry, Direction dir)
		{
		}

		public enum Direction
		{
			Cw = 0,
			Ccw = 1,
		}
	}

	public class RectF : Java.Lang.Object
	{
		public RectF (float left, float top, float right, float bottom)
		{
			Left = left; Top = top; Right = right; Bottom = bottom;
		}

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
	}

	public partial class Canvas : Java.Lang.Object
	{
		public Canvas (int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }
		public int Height { get; }

		public void DrawPath (Path path, Paint paint)
		{
		}
	}
}
