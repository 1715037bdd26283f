/*
 * Stacks a label above a view, with 10 units of top padding and a caller-chosen gap between them
 * that defaults to 0.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class LabelViewLayout : VerticalStackLayout
    {
        public LabelViewLayout(Label label, View view, double spacing = 0)
        {
            Spacing = spacing;
            Padding = new Thickness(0, 10, 0, 0);
            Children.Add(label);
            Children.Add(view);
        }
    }
}
