/*
 * Draws a rounded-rectangle border around a CustomFrame on Android, in either a highlight colour
 * or a default colour. On each element property change, the colours, the highlight flag and the
 * thickness are copied from the CustomFrame, and then the view is invalidated so that OnDraw
 * repaints the border. Focus and unfocus on the element also set the highlight flag that the next
 * draw reads.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;

using Xamarin.Forms.Platform.Android;
using Ralbebex.Mobile.Ui.FieldData.Views;
using Xamarin.Forms;
using Ralbebex.Mobile.Android.Ui.Renderers;
using System.ComponentModel;

[assembly: ExportRenderer(typeof(CustomFrame), typeof(CustomFrameRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
    public class CustomFrameRenderer : FrameRenderer
    {
        bool highlight = false;
        Xamarin.Forms.Color highlightBorderColor;
        Xamarin.Forms.Color defaultBorderColor;
        /// <summary>
        /// Stroke width in pixels; it stays 5 until the first property change copies
        /// BorderThickness.
        /// </summary>
        int strokeWidth = 5;

		public CustomFrameRenderer(Context context) : base(context)
        {
		}

		public CustomFrameRenderer() : base(null)
        {
		}

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // The corner radius of 4 is in device-independent units and is converted to pixels in
            // DrawOutline.
            DrawOutline(canvas, canvas.Width, canvas.Height, 4);
        }

        void DrawOutline(Canvas canvas, int width, int height, float cornerRadius)
        {
            var paint = new Paint
            {
                AntiAlias = true,
            };
            var path = new Path();
            var direction = Path.Direction.Cw;
            var style = Paint.Style.Stroke;

            // The path follows the canvas edge and a stroke is centred on its path, so about half
            // of the stroke falls outside and is clipped; with width 5, about 2.5 pixels show.
            var rect = new RectF(0, 0, width, height);

            // ToPixels scales by display density; for example, a radius of 4 at density 2 gives 8
            // pixels for both rx and ry.
            float rx = Context.ToPixels(cornerRadius);
            float ry = Context.ToPixels(cornerRadius);

            path.AddRoundRect(rect, rx, ry, direction);

            paint.StrokeWidth = strokeWidth;
            paint.SetStyle(style);

            // The colour is chosen at draw time, so the highlight flag takes effect on the next
            // repaint.
            paint.Color = highlight ? highlightBorderColor.ToAndroid() : defaultBorderColor.ToAndroid();
            
            canvas.DrawPath(path, paint);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);

            e.NewElement.Focused += (s, eargs) =>
            {
                highlight = true;
            };
            e.NewElement.Unfocused += (s, eargs) =>
            {
                highlight = false;
            };
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Fields are copied only when the sender is a CustomFrame, but the view is invalidated
            // for every property change.
            var sent = sender as CustomFrame;
            if(sent != null)
            {
                highlight = sent.Highlighted;
                defaultBorderColor = sent.DefaultBorderColor;
                highlightBorderColor = sent.HighlightBorderColor;
                strokeWidth = sent.BorderThickness;
            }
            this.Invalidate();
        }
    }
}
