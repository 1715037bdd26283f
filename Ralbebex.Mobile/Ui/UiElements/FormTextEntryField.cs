using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    /// <summary>
    /// Text entry field for the forms class.
    /// </summary>
    public class FormTextEntryField : FormDataElement
    {
        /// <summary>
        /// The field displayed on the form.
        /// </summary>
        private RestrictedEntry Field { get; }

        /// <summary>
        /// Label displayed next to the field.
        /// </summary>
        public override string PromptText
        {
            get { return base.PromptText; }
            set
            {
                base.PromptText = Localization.GetString(value);
                // The placeholder key is built from the raw value, not the localized one. For
                // example, "Name" looks up "NamePlaceholder".
                var placeholderString = $"{value}Placeholder";
                var placeholder = Localization.GetString(placeholderString);
                // If a placeholder value exists then use it.
                if (placeholderString != placeholder)
                {
                    // The Placeholder setter localizes again, so the already localized text passes
                    // through GetString a second time.
                    Placeholder = placeholder;
                }
            }
        }

        /// <summary>
        /// Text present in the field before user entry.
        /// </summary>
        public string FieldText
        {
            // This never returns null; an unset field reads as an empty string.
            get { return Field.Text ?? string.Empty; }
            set { Field.Text = value; }
        }

        /// <summary>
        /// Property path for data binding to field text
        /// </summary>
        public string FieldTextPath
        {
            set { Field.SetBinding(Entry.TextProperty, value); }
        }

        /// <summary>
        /// Text displayed to the user when the entry field is empty.
        /// </summary>
        public string Placeholder
        {
            get { return Field.Placeholder; }
            set { Field.Placeholder = Localization.GetString(value); }
        }

        /// <summary>
        /// Obscure the field's text with the typical "dotted" display.
        /// </summary>
        public bool IsPassword
        {
            get { return Field.IsPassword; }
            set { Field.IsPassword = value; }
        }

        /// <summary>
        /// Maximum character length of field text.
        /// </summary>
        public int MaxLength
        {
            get { return Field.MaxLength; }
            set { Field.MaxLength = value; }
        }

        /// <summary>
        /// Resource key used to obtain the max length of field text.
        /// </summary>
        public string MaxLengthKey
        {
            set { Field.MaxLengthKey = value; }
        }

        /// <summary>
        /// Field only accepts integer input.
        /// </summary>
        public bool IntegerOnly
        {
            set { Field.IntegerOnly = value; }
        }

        /// <summary>
        /// Field only accepts decimal input.
        /// </summary>
        public bool DecimalOnly
        {
            set { Field.DecimalOnly = value; }
        }

        /// <summary>
        /// Validation pattern for field
        /// </summary>
        public Regex Pattern
        {
            get
            {
                return Field.RegexFilter;
            }

            set
            {
                Field.RegexFilter = value;
            }
        }

        /// <summary>
        /// If the field has focus currently.
        /// </summary>
        public bool IsFocused => Field.IsFocused;
        
        /// <summary>
        /// Focus event to listen on.
        /// WARNING!!! Setting OnFieldFocused to null will remove all event handlers.
        /// </summary>
        public System.EventHandler<FocusEventArgs> OnFieldFocused
        {
            // Each assignment adds one more handler with +=, and nothing is removed here.
            // Assigning null adds nothing. The two event setters below behave the same way.
            set { Field.Focused += value; }
        }

        /// <summary>
        /// Text changed event to listen on.
        /// WARNING!!! Setting OnFieldTextChanged to null will remove all event handlers.
        /// </summary>
        public System.EventHandler<TextChangedEventArgs> OnFieldTextChanged
        {
            set { Field.TextChanged += value; }
        }

        /// <summary>
        /// Text completed event to listen on.
        /// WARNING!!! Setting OnFieldTextCompleted to null will remove all event handlers.
        /// </summary>
        public System.EventHandler OnFieldTextCompleted
        {
            set { Field.Completed += value; }
        }

        /// <summary>
        /// The keyboard opened for this entry field.
        /// </summary>
        public Keyboard Keyboard
        {
            get { return Field.Keyboard; }
            set { Field.Keyboard = value; }
        }

        /// <summary>
        /// Constructs a text entry field.
        /// </summary>
        /// <param name="id">Form field identifier</param>
        /// <exception cref="System.ArgumentException">Thrown if the id is null</exception>
        public FormTextEntryField(string id) : base(id)
        {
            // Create UI elements for the field
            Field = new RestrictedEntry
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                AutomationId = id
            };

            // Install the UI into the field
            SetField(Field);
        }

        /// <summary>
        /// Focus on the entry.
        /// </summary>
        public void Focus()
        {
            Field.Focus();
        }

        public void Unfocus()
        {
            Field.Unfocus();
        }

        /// <summary>
        /// The keyboard flags .
        /// </summary>
        public KeyboardFlags KeyboardFlags
        {
            // This builds a new Keyboard, which replaces any Keyboard assigned earlier. Assigning
            // Keyboard afterwards discards these flags.
            set { Keyboard = Keyboard.Create(value); }
        }
    }
}
