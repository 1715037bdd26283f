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
        /// Builds a single layout instance and reuses it in every cell the template creates, so all
        /// cells share that one view.
        /// </summary>
        public static DataTemplate BuildIosTemplate()
        {
            // The template builds an ItemTierLayout, not a PalletTierLayout, so pallets render
            // like items here.
            ItemTierLayout layout = new ItemTierLayout();
            layout.SetDynamicResource(VisualElement.BackgroundColorProperty, "TierContentViewBackgroundColor");
            DataTemplate iosStandardTemplate = new DataTemplate(() =>
            {
                return new ViewCell()
                {
                    View = layout
                };
            });
            return iosStandardTemplate;
        }
    }
}
