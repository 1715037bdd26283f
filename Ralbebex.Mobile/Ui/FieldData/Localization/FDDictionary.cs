namespace Ralbebex.Mobile.Ui.FieldData.Localization
{
    #region Usings
    using GARVEVEX.Foundation.Core.Collections;
    using System.Collections.Generic;
    #endregion Usings
    /// <summary>
    /// Localization Dictionary for FieldData Module
    /// </summary>
    public class FDDictionary : LocalizationDictionary
    {
        /// <summary>
        /// Gets the localization resource id.
        /// </summary>
        /// <value>
        /// The localization resource id.
        /// </value>
        public override string AppResourceId
        {
            get
            {
                // Must match the namespace-qualified name of the module's resx resources; a rename
                // or move of the Resx folder breaks lookup of every localized string.
                return "Ralbebex.Mobile.Ui.FieldData.Resx.AppResources";
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="FDDictionary"/> class.
        /// </summary>
        public FDDictionary()
        {
        }
    }
}
