/*
 * An Entry that rejects text which is too long or holds characters outside an allowed set, by
 * beeping and restoring the previous text. The beep service is resolved from the Unity container
 * kept by the constructor. KeyboardMode decides whether focusing shows the virtual keyboard
 * through VirtualKeyboardHandler or keeps it hidden, also on focus and on every text change.
 * Setting CustomEntryIsFocused from false to true schedules a Focus call. Showing or hiding the
 * keyboard sets it back to false, so the next true set triggers focusing again.
 */
using System;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.FieldData.Utils;
using Ralbebex.Mobile.Ui.FieldData.Views;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class CustomEntry : Entry, IVirtualKeyboard
    {
        private IUnityContainer container;

        /// <summary>
        /// Null, zero or negative means no length limit; the check in OnTextChanged needs a value
        /// above zero.
        /// </summary>
        public int? MaxSize { get; set; } = null;

        /// <summary>
        /// Null or empty means any character is accepted; otherwise each character of the new text
        /// is looked up in this string with IndexOf.
        /// </summary>
        public string ValidChars { get; set; } = null;

        public KeyboardMode KeyboardMode { get; set; } = KeyboardMode.Visible;

        /// <summary>
        /// Optional; when null, ShowKeyboard and HideKeyboard only reset CustomEntryIsFocused.
        /// </summary>
        public IVirtualKeyboard VirtualKeyboardHandler { get; set; }

        /// <summary>
        /// With OneWayToSource, values set on the control flow to the bound source, and the change
        /// callback below reacts to them.
        /// </summary>
        public static readonly BindableProperty CustomEntryIsFocusedProperty =
            BindableProperty.Create(propertyName: "CustomEntryIsFocused",
                                    returnType: typeof(bool),
                                    declaringType: typeof(CustomEntry),
                                    defaultValue: false,
                                    defaultBindingMode: BindingMode.OneWayToSource,
                                    propertyChanged: CustomEntryIsFocusedPropertyChanged);

        public bool CustomEntryIsFocused
        {
            get
            {
                return (bool)GetValue(CustomEntryIsFocusedProperty);
            }
            set
            {
                SetValue(CustomEntryIsFocusedProperty, value);
            }
        }

        /// <summary>
        /// Acts only on a false-to-true transition, so repeated true sets do nothing until
        /// ShowKeyboard or HideKeyboard resets the flag to false.
        /// </summary>
        protected static void CustomEntryIsFocusedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CustomEntry;
            bool isFocused = (bool)newValue;
            bool oldValueIsFocused = (bool)oldValue;
            if (isFocused && !oldValueIsFocused && control != null)
            {
                // The Focus call is handed to FdFocusUtil.DelayedAction with an argument of 50
                // instead of running at once.
                FdFocusUtil.DelayedAction(() => control.Focus(), 50);
            }
        }

        /// <summary>
        /// This method hides the base Focus rather than overriding it, so it runs only through a
        /// CustomEntry-typed reference, as in the callback above. It picks the keyboard action from
        /// KeyboardMode before the platform focus.
        /// </summary>
        public bool Focus()
        {
            if (KeyboardMode == KeyboardMode.Suppressed)
            {
                HideKeyboard();
            }
            else
            {
                ShowKeyboard();
            }

            return base.Focus();
        }

        public CustomEntry(IUnityContainer container)
        {
            this.container = container;
            this.Focused += OnFocused;
            TextChanged += OnTextChanged;
        }

        /// <summary>
        /// Chains to the first constructor so the focus and text handlers are wired, then copies
        /// the limits and row height from the field.
        /// </summary>
        public CustomEntry(IUnityContainer container, FormFieldViewModel field)
            : this(container)
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            IsVisible = true;
            IsEnabled = true;
            MaxSize = field.MaxSize;
            ValidChars = field.ValidChars;
            HeightRequest = field.RowHeight;
        }

        /// <summary>
        /// A null new text counts as length 0. Example with MaxSize 4: "12345" has length 5 &gt; 4,
        /// so it is rejected and the old text comes back.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            int textLength = 0;
            if (e.NewTextValue != null)
            {
                textLength = e.NewTextValue.Length;
            }

            // A text that is too long is rejected whatever its characters, so the valid-character
            // check below runs only when the length is within the limit. The value the binding
            // first fills an empty entry with is not checked; typing or scanning into it is.
            if (MaxSize.HasValue && MaxSize > 0 && textLength > MaxSize)
            {
                RejectTextChange(e);
            }
            else if (!String.IsNullOrEmpty(ValidChars) && (e.OldTextValue != null || IsFocused) && textLength > (e.OldTextValue?.Length ?? 0))
            {
                foreach (char newChar in e.NewTextValue)
                {
                    // Line breaks are accepted even when ValidChars does not list them, and the
                    // whole new text is scanned, not only the added characters.
                    if (newChar != '\r' && newChar != '\n' && ValidChars.IndexOf(newChar) == -1)
                    {
                        RejectTextChange(e);
                        break;
                    }
                }
            }

            // In Suppressed mode the keyboard is hidden again after every change, matching what
            // OnFocused does on focus.
            if (KeyboardMode == KeyboardMode.Suppressed)
            {
                HideKeyboard();
            }
        }

        private void OnFocused(object sender, FocusEventArgs e)
        {
            if (e.IsFocused && KeyboardMode == KeyboardMode.Suppressed)
            {
                HideKeyboard();
            }
        }

        /// <summary>
        /// Restoring Text raises TextChanged again. After a character rejection, the restored text
        /// is strictly shorter than the rejected one, so the growth condition skips the character
        /// check on that second event.
        /// </summary>
        private void RejectTextChange(TextChangedEventArgs e)
        {
            container.Resolve<IPlatformSpecificService>().BadBeep(false);
            //otherwise the text field shows the new char, even if update of view model doesn't take place
            Text = e.OldTextValue;
        }

        /// <summary>
        /// Both keyboard methods reset CustomEntryIsFocused to false, which re-arms the
        /// false-to-true focus trigger.
        /// </summary>
        public void ShowKeyboard()
        {
            VirtualKeyboardHandler?.ShowKeyboard();
            CustomEntryIsFocused = false;
        }

        public void HideKeyboard()
        {
            VirtualKeyboardHandler?.HideKeyboard();
            CustomEntryIsFocused = false;
        }
    }
}
