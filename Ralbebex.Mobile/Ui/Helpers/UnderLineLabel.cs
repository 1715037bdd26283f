/*
 * Defines a Label subclass that adds nothing beyond the base Xamarin.Forms Label.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class UnderLineLabel : Label
    {
        public UnderLineLabel() { }
    }
}
