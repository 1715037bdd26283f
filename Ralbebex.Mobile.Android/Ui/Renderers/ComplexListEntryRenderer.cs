/*
 * Gives the Android field behind a ComplexListEntry a Go action on its soft keyboard, and calls
 * the element's AddToListAction when Go is pressed. It builds on CustomEntryRenderer, so that
 * renderer's keyboard show and hide handling still applies.
 */
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Views.InputMethods;
using Android.Widget;
using Ralbebex.Mobile.Ui.FieldData.Views;
using Ralbebex.Mobile.Android.Ui.Renderers;

[assembly:Xamarin.Forms.ExportRenderer (typeof(ComplexListEntry), typeof(ComplexListEntryRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
	internal class ComplexListEntryRenderer: CustomEntryRenderer
	{
		/// <summary>
		/// Makes sure HandleEditorAction is subscribed only once if OnElementChanged runs again;
		/// each extra subscription would call AddToListAction once more per Go press.
		/// </summary>
		bool alreadyAdded;
		
		public ComplexListEntryRenderer (Context context) : base(context)
		{ }
		
		public ComplexListEntryRenderer () : base (null)
		{ }

		protected override void OnElementChanged (ElementChangedEventArgs<Xamarin.Forms.Entry> e)
		{
			base.OnElementChanged (e);
			if(!alreadyAdded && Control != null)
			{
				if(Control.ImeOptions != ImeAction.Go)
				{
					Control.ImeOptions = ImeAction.Go;
				}
				Control.EditorAction += HandleEditorAction;
                alreadyAdded = true;
            }
        }

		void HandleEditorAction (object sender, TextView.EditorActionEventArgs e)
		{
			// Starts as unhandled, so other actions, or Go on an element that is not a
			// ComplexListEntry, fall through to the platform's default handling.
			e.Handled = false;
			if (e.ActionId == ImeAction.Go) {
				var listEntry = this.Element as ComplexListEntry;
				if (listEntry != null)
				{
					listEntry.AddToListAction();
					e.Handled = true;
				}
			}
		}
	}
}
