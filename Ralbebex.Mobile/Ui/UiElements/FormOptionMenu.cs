using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    /// <summary>
    /// Option menu field for the forms class.
    /// </summary>
    public class FormOptionMenu : FormDataElement
    {
        /// <summary>
        /// The field displayed on the form.
        /// </summary>
        private Core.Views.XButton Field { get; }

        /// <summary>
        /// The menu popup.
        /// </summary>
        private PopupListDialog Dialog { get; } = new PopupListDialog
        {
            Sort = false
        };

        /// <summary>
        /// Text displayed on the form field.
        /// </summary>
        public string FieldText
        {
            get { return Field.Text; }
            // The setter localizes the value, so the getter returns the displayed text, which can
            // differ from the key that was assigned.
            set { Field.Text = Localization.GetString(value); }
        }
        
        /// <summary>
        /// Property path for data binding to field text
        /// </summary>
        public string FieldTextPath
        {
            set { Field.SetBinding(Button.TextProperty, value); }
        }

        /// <summary>
        /// If possible a menu option about the field. Example: "remove selected value"
        /// </summary>
        public MenuOption ExplicitOption { get; set; }

        /// <summary>
        /// A function to populate the options on the menu popup.
        /// </summary>
        public Func<IEnumerable<MenuOption>> PopulateMenuOptions { get; set; }

        /// <summary>
        /// Sort the options for the menu popup.
        /// </summary>
        public bool SortMenuOptions { get; set; } = true;

        /// <summary>
        /// Constructs an option menu field.
        /// </summary>
        /// <param name="id">Form field identifier</param>
        /// <exception cref="ArgumentException">Thrown if the id is null</exception>
        public FormOptionMenu(string id) : base(id)
        {
            // create UI elements for the field
            Field = new Core.Views.XButton
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 40,
                AutomationId = id,
                Command = new Command(() =>
                {
                    // add menu options for each item in the enumeration
                    Dialog.Title = PromptText;
                    // Entries are rebuilt on every tap so the menu reflects the current
                    // PopulateMenuOptions result; without Clear, entries from earlier opens would
                    // pile up.
                    Dialog.Entries.Clear();
                    // add the specified explicit option
                    if (ExplicitOption != null)
                    {
                        // The explicit option goes in before the populated options and is kept out
                        // of the OrderBy below, so it stays first.
                        Dialog.Entries.Add(ExplicitOption);
                    }
                    // add options based on specified functor
                    var options = PopulateMenuOptions?.Invoke();
                    // With no functor, or a functor that returns null, only the explicit option is
                    // offered, and the dialog is still shown.
                    if (options != null)
                    {
                        if (SortMenuOptions)
                        {
                            // OrderBy is stable and uses the default culture-sensitive string
                            // comparer, so options with equal text keep their populated order.
                            options = options.OrderBy(o => o.Text);
                        }
                        Dialog.Entries.AddRange(options); 
                    }
                    Dialog.Show();
                })
            };

            // install the UI into the field
            SetField(Field);
        }

        /// <summary>
        /// Specifies the options to be provided for the menu. The specified formatter will be applied to 
        /// each item in the enumeration to obtain the corresponding menu option text.
        /// <para>
        /// Optional select action will be invoked when an item is selected from the menu.
        /// </para>
        /// </summary>
        /// <param name="formatter">Gets the text displayed on the menu for the given item.</param>
        /// <param name="select">Executed with the selected item whenever the user selects an item from the menu.
        /// </param>
        public FormOptionMenu WithOptions<T>(IEnumerable<T> enumeration, Func<T, string> formatter, Action<T> select = null)
        {
            // The enumeration is kept by reference and enumerated again each time the menu opens,
            // so later changes to a live collection appear. Each option's action keeps its own
            // item and text.
            PopulateMenuOptions = () =>
                enumeration.Select(e =>
                {
                    var displayText = formatter(e);
                    Action action = () =>
                    {
                        // The formatter output goes through FieldText, so it is localized again
                        // before it is displayed.
                        FieldText = displayText;
                        select?.Invoke(e);
                    };
                    return new MenuOption(displayText, action);
                });

            return this;
        }
 
        /// <summary>
        /// Specifies the options provide for the input select field by constructing the available entries
        /// using a given enumeration of strings.
        /// </summary>
        /// <param name="enumeration">A list of enumerable items</param>
        /// <param name="select">Executed with the selected item whenever the user selects an item from the menu</param>
        public FormOptionMenu WithOptions(IEnumerable<string> enumeration, Action<string> select = null)
        {
            // An identity formatter shows each string as given.
            return WithOptions(enumeration, e => e, select);
        }

        /// <summary>
        /// Options for the items, each shown by its name.
        /// </summary>
        public FormOptionMenu WithOptions<T>(IEnumerable<T> enumeration, Action<T> select)
        {
            return WithOptions(enumeration, e => e.ToString(), select);
        }
    }
}
