/*
 * Shows a stop tier bound to the given StopTierModel, with the tier content background and no
 * space between labels.
 */
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Models;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class AuthorizedSignersStopLayout : StopListTierLayout
  {

    public AuthorizedSignersStopLayout(StopTierModel stm) : base(null, null,null)
    {
      BackgroundColor = App.GetResourceColor("TierContentViewBackgroundColor");
      BindingContext = stm;
    }

    protected override double SpaceBetweenLabels => 0;
    protected override Xamarin.Forms.StackLayout BuildRightBlock()
    {
      // The right block is an empty vertical stack.
      return new VerticalStackLayout();
    }
  }
}
