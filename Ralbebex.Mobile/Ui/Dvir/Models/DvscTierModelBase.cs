/*
 * Abstract base for the DVIR tier models. Each instance gets the inspection and database services
 * resolved from the container at construction, plus its own AssetStateUtil and AlertDialog.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;

using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Dvir.Helpers;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public abstract class DvscTierModelBase : TierModelBase
    {
        protected DvscTierModelBase()
        {
        }

        #region Services

        /// <summary>
        /// These initializers run whenever a derived model is created, so the container must
        /// already hold both registrations at that point.
        /// </summary>
        public IInspectionService InspectionService { get; } = Resolver.Resolve<IInspectionService>();
        public IDvirDatabaseService DatabaseService { get; } = Resolver.Resolve<IDvirDatabaseService>();
        protected AssetStateUtil AssetStateUtil { get; } = new AssetStateUtil();
        public AlertDialog AlertDialog { get; } = new AlertDialog();

        #endregion
    }
}
