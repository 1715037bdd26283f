namespace Ralbebex.Mobile.Ui.Views
{
  using System;
  using UiElements;

  /// <summary>
  /// Tier layout for the ScanRoutePage
  /// </summary>
  public class ScanRouteJobTierLayout : TierLayoutBase
  {
    /// <summary>
    /// Only the select callback is passed to the base layout; the other two base arguments stay
    /// null.
    /// </summary>
    public ScanRouteJobTierLayout(Action<string,bool> select) : base(null, null, select)
    {
    }
  }
}
