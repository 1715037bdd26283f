/*
 * A SwitchCell with an extra bindable string Key, so each switch cell can carry an identifier that
 * bindings can set and code can read back.
 */
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class SwitchCellExtended : SwitchCell
    {
        public static BindableProperty KeyProperty = BindablePropertyUtil.Create<string>("Key", typeof(SwitchCellExtended));

        public string Key
        {
            get { return (string)GetValue(KeyProperty); }
            set { SetValue(KeyProperty, value); }
        }
    }
}
