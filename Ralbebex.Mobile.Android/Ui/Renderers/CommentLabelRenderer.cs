/*
 * Android renderer that shows Xamarin.Forms labels in italics by setting the native text view's
 * typeface once the element is attached.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Ralbebex.Mobile.Android.Ui.Renderers
{
    public class CommentLabelRenderer : LabelRenderer
    {
        public CommentLabelRenderer(Context context) : base(context)
        {
        }

        public CommentLabelRenderer() : base(null)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // A null typeface keeps the default family and applies only the italic style.
            Control.SetTypeface(null, TypefaceStyle.Italic);
        }
    }
}
