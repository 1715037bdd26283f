/*
 * Localization dictionary that points its base class at the AppResources resource set.
 */
using GARVEVEX.Foundation.Core.Collections;
using Unity;

namespace Ralbebex.Mobile.Ui.Localization
{
    public class MLDictionary : LocalizationDictionary
    {
        public override string AppResourceId => "Ralbebex.Mobile.Ui.Resx.AppResources";
    }
}
