using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
  /// <summary>
  /// The yes/no field's check box: Checked is the box's IsChecked, Visibility its IsVisible.
  /// </summary>
  public class CheckBox : Xamarin.Forms.CheckBox
  {
    public static readonly BindableProperty CheckedProperty = IsCheckedProperty;

    public bool Visibility
    {
      get => IsVisible;
      set => IsVisible = value;
    }
  }
}
