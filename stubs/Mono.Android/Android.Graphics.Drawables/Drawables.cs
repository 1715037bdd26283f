// Stand-in for the Android runtime (Mono.Android): android.graphics.drawable values; nothing is drawn.
namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable (Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }
	}

	public class GradientDrawable : Drawable
	{
		public Color Color { get; private set; }

		public void SetColor (int argb) => Color = new Color (argb);
		public void SetStroke (int width, Color color) { }
	}

	public class ShapeDrawable : Drawable
	{
		public Paint Paint { get; } = new Paint ();

		public void SetIntrinsicHeight (int height) { }
	}

	public class TransitionDrawable : Drawable
	{
		public TransitionDrawable (Drawable [] layers)
		{
			Layers = layers;
		}

		public Drawable [] Layers { get; }

		public void StartTransition (int durationMillis) { }
	}
}
