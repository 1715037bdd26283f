/*
 * Reuses the text field view but requests a numeric keyboard for decimal input.
 */
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.FieldData.Views
{
	public class FieldDataDecimalView : FieldDataTextView
	{
		protected override View GetControl(FormFieldViewModel field)
		{
			return GetControl(field, Keyboard.Numeric);
		}
	}
}
