/*
 * Android renderer for CustomEntry that registers itself on the element as its
 * VirtualKeyboardHandler, so shared code can ask it to show or hide the soft keyboard.
 * SetKeyboardVisibility chooses ShowKeyboard or HideKeyboard from the element's KeyboardMode. Both
 * methods get the InputMethodManager through the native control's context and move focus to the
 * control first. Both also swallow ObjectDisposedException, so a call that arrives after the
 * native view is gone does nothing.
 */
using System;
using System.ComponentModel;

using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Ralbebex.Mobile.Ui.FieldData.Views;
using Ralbebex.Mobile.Android.Ui.Renderers;

[assembly: ExportRenderer(typeof(CustomEntry), typeof(CustomEntryRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
    internal class CustomEntryRenderer : EntryRenderer, IVirtualKeyboard
    {
        public CustomEntryRenderer(Context context)
            : base(context)
        {
        }

        public CustomEntryRenderer()
            : base(null)
        {
        }

        // ANDROID DATA FIELD ENTRY RENDERER
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // Registers only on the first attachment (no old element) and only once the native
            // control exists, so a later element swap does not register the handler again.
            if (e.OldElement == null && Control != null)
            {
				if(Element is CustomEntry ce)
                {
                    ce.VirtualKeyboardHandler = this;
                }
           
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == VisualElement.IsFocusedProperty.PropertyName)
            {
                SetKeyboardVisibility((CustomEntry)sender);
            }
        }

        public void SetKeyboardVisibility(CustomEntry ce)
        {
            // Any KeyboardMode other than Hide shows the keyboard.
            if (ce.KeyboardMode == KeyboardMode.Hide)
                HideKeyboard();
            else
                ShowKeyboard();
        }

        /// <summary>
        /// Show the virtual keyboard
        /// </summary>
        public void ShowKeyboard()
        {
			try {
                if (Control?.Context?.GetSystemService (Context.InputMethodService) is InputMethodManager imm) {
                    // Focus is requested before the show call, so the keyboard is attached to this
                    // field rather than to the view that held focus before.
                    Control.RequestFocus ();
                    imm.ShowSoftInput (Control, ShowFlags.Forced);
                    imm.ToggleSoftInput (ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
                }
            } catch (ObjectDisposedException) {
            }
		}

        /// <summary>
        /// Hide the virtual keyboard
        /// </summary>
        public void HideKeyboard()
        {
			try {
                if (Control?.Context?.GetSystemService (Context.InputMethodService) is InputMethodManager imm) {
					Control.RequestFocus ();
                    // Hides the keyboard through the window token of the focused view of the
                    // activity found from the control's context; after RequestFocus this is
                    // expected to be this control. If nothing holds focus, no hide is attempted.
                    global::Android.Views.View view = Control.Context.GetActivity ().CurrentFocus;
                    if (view != null) {
                        imm.HideSoftInputFromWindow (view.WindowToken, HideSoftInputFlags.None);
                    }
				}
			} catch(ObjectDisposedException) {
			}
		}
	}
}
