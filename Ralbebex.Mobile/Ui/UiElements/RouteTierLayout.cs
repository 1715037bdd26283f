/*
 * Route rows keep the base tier layout except for the second info label.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class RouteTierLayout: TierLayoutBase
    {
        public RouteTierLayout(System.Action<string> disclose = null, System.Action<string> drillDown = null, System.Action<string, bool> select = null)
            :base(disclose, drillDown, select)
        { }

        protected override View BuildInfoText2Label()
        {
            // Built from scratch rather than from the base label: one line with tail truncation,
            // small font, bound to InfoText2.
            Label label = CreateLabel("Tier_InfoText2", "InfoText2", LineBreakMode.TailTruncation, NamedSize.Small);
            label.SetDynamicResource(Label.TextColorProperty, "WarningTextColor");  // color the MIA text red
            return label;
        }
    }
}
