/*
 * Gives a CustomScanEntry a distinct look on Android while it has focus. On focus, the native
 * field's background becomes a filled GradientDrawable with a 3-pixel stroke, using two colours
 * read from application resources. On unfocus, the background captured when the element was
 * attached is put back. Keyboard handling is inherited from CustomEntryRenderer.
 */
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

using Ralbebex.Mobile.Ui.FieldData.Views;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Android.Ui.Renderers;

[assembly: ExportRenderer(typeof(CustomScanEntry), typeof(CustomScanEntryRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
	internal class CustomScanEntryRenderer: CustomEntryRenderer
    {
		global::Android.Graphics.Color primaryColor;
        global::Android.Graphics.Color secondaryColor;

		/// <summary>
		/// Both constructors read the colours once, so a later change to the resources does not
		/// affect an existing renderer.
		/// </summary>
		public CustomScanEntryRenderer() {
            Init();
        }

		public CustomScanEntryRenderer(Context context) : base(context)
        {
            Init();
		}

		void Init()
        {

			var app = Application.Current;
			// primaryColor becomes the stroke colour and secondaryColor the fill colour in the
			// Focused handler.
			primaryColor = app.GetResourceColor("FocusedFieldTextColor").ToAndroid();
			secondaryColor = app.GetResourceColor("FocusedFieldColor").ToAndroid();
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
			if (e.NewElement == null)
				return;
		
			// Captured before any focus change so that Unfocused can restore it; a new
			// GradientDrawable is built on every focus.
			var oldBg = Control.Background;

			e.NewElement.Focused += (s, l) =>
			{
				var gd = new GradientDrawable();
				gd.SetColor(secondaryColor);
                gd.SetStroke(3, primaryColor);
				Control.SetBackground(gd);
			};

			e.NewElement.Unfocused += (s, l) =>
			{
				Control.SetBackground(oldBg);
			};
		}

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }
}
