/*
 * Renders UnderlinedLabel with the native underline paint flag set, so all of its text is drawn
 * underlined.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Graphics;
using Ralbebex.Mobile.Ui.FieldData.Views;
using Ralbebex.Mobile.Android.Ui.Renderers;

[assembly: ExportRenderer (typeof(UnderlinedLabel), typeof(UnderlineLabelRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
    public class UnderlineLabelRenderer : LabelRenderer
    {
		public UnderlineLabelRenderer(Context context) : base(context) {
		}

		public UnderlineLabelRenderer () : base(null)
        {
        }

        protected override void OnElementChanged (ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged (e);
            // OR-ing adds the underline flag and keeps any paint flags already set on the control.
            Control.PaintFlags |= PaintFlags.UnderlineText;
        }
    }
}
