using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.XamlForms.Interfaces
{
    /// <summary>
    /// Limits access so that an object can set label color and field color.
    /// </summary>
    interface XFormLabelOwner
    {
        /// <summary>
        /// Exposes only the label colour, so a holder of this interface can change nothing else.
        /// </summary>
        Color LabelColor { get; set; }
    }

    interface XFormFieldOwner
    {
        Color FieldColor { get; set; }
    }
}
