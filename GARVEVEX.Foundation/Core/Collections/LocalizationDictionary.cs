using GARVEVEX.Foundation.Core.Interfaces;

namespace GARVEVEX.Foundation.Core.Collections
{
    /// <summary>
    /// A string table of the app: AppResourceId is the manifest name of its .resx, e.g.
    /// "Ralbebex.Mobile.Ui.Resx.AppResources", embedded in the subclass's assembly.
    /// </summary>
    public abstract class LocalizationDictionary : ILocalizationDictionary
    {
        public abstract string AppResourceId { get; }
    }
}
