/*
 * Points the localization dictionary at the DVIR resource set by its resource identifier.
 */
using GARVEVEX.Foundation.Core.Collections;

namespace Ralbebex.Mobile.Ui.Dvir.Localization
{
	public class DvirDictionary : LocalizationDictionary
	{
		public override string AppResourceId => @"Ralbebex.Mobile.Ui.Dvir.Resx.AppResource";
	}
}
