/*
 * A Frame that holds border thickness and highlight and default border colours as plain
 * properties, plus a bindable Highlighted flag; the class itself draws nothing.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
    public class CustomFrame : Frame
    {
        public int BorderThickness { get; set; }
        public Color HighlightBorderColor { get; set; }
        public Color DefaultBorderColor { get; set; }

        /// <summary>
        /// Highlighted defaults to true and binds two-way; the other three are plain CLR
        /// properties, so bindings cannot target them.
        /// </summary>
        public static BindableProperty HighlightedProperty =
        BindableProperty.Create("Highlighted", typeof(bool), typeof(CustomFrame), true, BindingMode.TwoWay);
        public bool Highlighted
        {
            get
            {
                return (bool)GetValue(HighlightedProperty);
            }
            set
            {
                SetValue(HighlightedProperty, value);
            }
        }
    }
}
