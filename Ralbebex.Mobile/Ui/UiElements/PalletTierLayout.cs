/*
 * Pallet rows reuse the item row layout unchanged, and the class also provides a cell template for
 * iOS lists.
 */
using Ralbebex.Mobile.Ui.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class PalletTierLayout : ItemTierLayout
    {
        public PalletTierLayout(System.Action<string> disclose = null, System.Action<string> drillDown = null, System.Action<string, bool> select = null)
            : base(disclose, drillDown, select)
        { }

        /// <summary>
        /// Builds a new layout instance for every cell the template creates.
        /// </summary>
        public static DataTemplate BuildIosTemplate()
        {
            // Each cell gets an ItemTierLayout whose background follows the
            // TierContentViewBackgroundColor resource, so theme changes also reach cells that were
            // already built.
            DataTemplate iosStandardTemplate = new DataTemplate(() =>
            {
                ItemTierLayout layout = new ItemTierLayout();
                layout.SetDynamicResource(VisualElement.BackgroundColorProperty, "TierContentViewBackgroundColor");
                return new ViewCell()
                {
                    View = layout
                };
            });
            return iosStandardTemplate;
        }
    }
}
