using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    /// <summary>
    /// Prior to Xamarin 3.0, applications had to do work to cause text in *Entry to be selected when the 
    /// control received the focus, for example:
    /// 
    /// myEntryControl.Control.RequestFocus ();
    /// myEntryControl.CursorPosition = 0;
    /// myEntryControl.SelectionLength = myEntryControl.Text.Length;
    /// 
    /// In version 3.0, a new SelectAllTextOnFocus bindable property has been added.  For projects built
    /// using prior versions of Xamarin, this control is intended to close the gap.  This control can
    /// be used like an Entry control, but if the SelectAllOnFocus property is set to True, selection
    /// will occur as the text field receives the focus.
    /// </summary>
    public class SelectAllOnFocusEntry : Entry
    {
        /// <summary>
        /// When set to True and the control receives the focus, the text field will have its content
        /// selected.  When not set, or set to False, selection does not occur but the control still
        /// behaves as a regular Entry.
        /// </summary>
        public bool SelectAllOnFocus {
            get { return (bool)this.GetValue(SelectAllOnFocusProperty); }
            set { this.SetValue(SelectAllOnFocusProperty, value); }
        }
        /// <summary>
        /// Defaults to false and binds two way. No change handler is registered, so any select-all
        /// behaviour has to react to the property value itself.
        /// </summary>
        public static BindableProperty SelectAllOnFocusProperty =
                                        BindablePropertyUtil.Create<bool>(nameof(SelectAllOnFocus),
                                                                          typeof(SelectAllOnFocusEntry),
                                                                          mode: BindingMode.TwoWay,
                                                                          propertyChanged: null,
                                                                          defaultValue: false);
    }
}
