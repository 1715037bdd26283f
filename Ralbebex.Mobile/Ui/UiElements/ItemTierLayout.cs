/*
 * Item rows in a tier list. The three text labels from the base layout are cut off with an
 * ellipsis at the end instead of wrapping, and the lower-right block shows two measure lines whose
 * captions come from the configuration.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class ItemTierLayout: TierLayoutBase
    {
        public ItemTierLayout(System.Action<string> disclose = null, System.Action<string> drillDown = null, System.Action<string, bool> select = null)
            :base(disclose, drillDown, select)
        { }

        protected override View BuildMainTextLabel()
        {
            // The base view is used as a Label so its line-break mode can be set before it is
            // returned; the two info labels below follow the same pattern.
            Label label = base.BuildMainTextLabel() as Label;
            label.LineBreakMode = LineBreakMode.TailTruncation;
            return label;
        }

        protected override View BuildInfoText1Label()
        {
            Label label = base.BuildInfoText1Label() as Label;
            label.LineBreakMode = LineBreakMode.TailTruncation;
            return label;
        }

        protected override View BuildInfoText2Label()
        {
            Label label = base.BuildInfoText2Label() as Label;
            label.LineBreakMode = LineBreakMode.TailTruncation;
            return label;
        }

        protected override View BuildLowerRightBlock()
        {
            IConfiguration configuration = Resolver.Resolve<IConfiguration>();

            // With 80 as the block height, the top part is 48 and the bottom part 32, and each
            // measure line gets these two heights.
            int blockHeight = 80;
            double topHeight = blockHeight * 0.6;
            double bottomHeight = blockHeight - topHeight;

            Grid grid = BuildLowerRightBlockGrid(2, blockHeight);
            BuildMeasureLineBlock("Tier_Measure1", configuration.ItemCellMeasure1Label, grid, "Measure1Label", "QuantityInfo", topHeight, bottomHeight, 0);
            BuildMeasureLineBlock("Tier_Measure2", configuration.ItemCellMeasure2Label, grid, "Measure2Label", "Purpose", topHeight, bottomHeight, 1);

            return grid;
        }
    }
}
