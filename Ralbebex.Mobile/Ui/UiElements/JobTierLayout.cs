/*
 * Job rows in a tier list, laid out like item rows: the three text labels truncate at the tail,
 * and the lower-right block carries one measure line captioned by the job-specific configuration
 * label.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class JobTierLayout : TierLayoutBase
    {
        public JobTierLayout(System.Action<string> disclose = null, System.Action<string>drillDown = null, System.Action<string, bool> select = null)
            : base(disclose, drillDown, select)
        { }

        protected override View BuildMainTextLabel()
        {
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

            // Same 80 split as for items (48 top, 32 bottom), but the grid is requested with one
            // line only, so only row 0 is filled, passing "Measure1" where the item layout passes
            // "QuantityInfo".
            int blockHeight = 80;
            double topHeight = blockHeight * 0.6;
            double bottomHeight = blockHeight - topHeight;

            Grid grid = BuildLowerRightBlockGrid(1, blockHeight);
            BuildMeasureLineBlock("Tier_Measure1", configuration.JobCellMeasure1Label, grid, "Measure1Label", "Measure1", topHeight, bottomHeight, 0);

            return grid;
        }
    }
}
