/*
 * Sets up a filtered entry for odometer readings: at most nine characters, integer-only, with a
 * non-digit filter pattern.
 */
using System.Text.RegularExpressions;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.CSharpControls
{
    public class OdometerEntry : FilteredEntry
    {
        public OdometerEntry() : base()
        {
			MaxLength = 9;

			IntegerOnly = true;
			RegexFilter = new Regex("[^0-9]");
		}
    }
}
