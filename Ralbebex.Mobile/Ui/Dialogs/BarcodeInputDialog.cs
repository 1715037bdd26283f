/*
 * Input dialog with one barcode field, whose maximum length is the style service's entry limit for
 * item keys, read once at construction.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.UiControls.Interfaces;


namespace Ralbebex.Mobile.Ui.Dialogs
{
	public class BarcodeInputDialog : InputDialog
	{
        public BarcodeInputDialog() : base()
        {
            var maxLen = Resolver.Resolve<IStyleService>().GetEntryMaxLength("ItemKey");
            Options.Add(new Option("ItemList_Barcode", maxLen));
        }
    }
}
