/*
 * Builds a stop tier row that keeps the base middle column and appends a tail-truncated label
 * bound to TripStarted, between two 5-unit spacers.
 */
using System;
using Ralbebex.Mobile.Ui.Core.Views;
using Xamarin.Forms;


namespace Ralbebex.Mobile.Ui.UiElements
{
    public class StopTierLayout : TierLayoutBase
    {
        public StopTierLayout(Action<string> disclose = null, Action<string> drillDown = null, Action<string, bool> select = null) 
            : base(disclose, drillDown, select)
        {
        }

        protected override StackLayout BuildMiddleBlock()
        {
            var notStartedLabel = CreateLabel("Tier_TripNotStarted", "TripStarted", lineBreakMode: LineBreakMode.TailTruncation);
            // The colour comes from the WarningTextColor dynamic resource, so it updates when that
            // resource changes.
            notStartedLabel.SetDynamicResource(Label.TextColorProperty, "WarningTextColor");

            var layout = base.BuildMiddleBlock();
            layout.Children.Add(new XSpacer(5));
            layout.Children.Add(notStartedLabel);
            layout.Children.Add(new XSpacer(5));
            return layout;
        }
    }
}
