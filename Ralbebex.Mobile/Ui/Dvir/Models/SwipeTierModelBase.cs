/*
 * Gives every swipe tier model an inspection service and its own AssetStateUtil.
 */
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public abstract class SwipeTierModelBase : SwipeListTierBase
    {
       /// <summary>
       /// Resolved once, when each instance is constructed.
       /// </summary>
       public IInspectionService InspectionService { get; } = Resolver.Resolve<IInspectionService>();

        /// <summary>
        /// Each instance gets a separate helper, which resolves its own services lazily.
        /// </summary>
        protected AssetStateUtil AssetStateUtil { get; } = new AssetStateUtil();
    }
}
