/*
 * Replaces the renderer for every Xamarin.Forms Editor on Android, so the soft keyboard's action
 * button is Done. It also pushes a non-default text colour straight to the native view when the
 * editor is disabled.
 */
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Views.InputMethods;
using Android.Widget;
using Ralbebex.Mobile.Android.Ui.Renderers;

// WORKAROUD TO FIX ANDROID KEYBOARD "NEXT BUTTON" DOES NEW LINE INSTEAD OF NEXT EDIT

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Editor), typeof(XEditorRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
	internal class XEditorRenderer : EditorRenderer
    {
		public XEditorRenderer(Context context) : base(context)
        {
		}

		public XEditorRenderer () : base(null)
        {
        }

		protected void FixDoneButton()
        {
			// Sets Done unless the control is a TextView that already uses Done.
			if(!(Control is TextView tv && tv.ImeOptions.Equals(ImeAction.Done))) {
				Control.ImeOptions = ImeAction.Done;
			}
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
			base.OnElementChanged(e);

			FixDoneButton();

			// Applies only when an element is attached, the editor is disabled and its TextColor
			// is not the default.
			if (e.NewElement != null && !Control.Enabled && !e.NewElement.TextColor.IsDefault)
            {
				((TextView)Control).SetTextColor(e.NewElement.TextColor.ToAndroid());
			}
        }
    }
}
