/*
 * Full-size vertical stack with one centered label showing the given text; it starts hidden, so
 * its owner has to make it visible to show the message.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class EmptySearchView : StackLayout
  {
    public EmptySearchView(string labelText)
    {
      Label label = new Label
      {
        Text = labelText,
        VerticalOptions = LayoutOptions.CenterAndExpand,
        HorizontalOptions = LayoutOptions.CenterAndExpand,
      };

      Padding = 5;
      Spacing = 5;
      Orientation = StackOrientation.Vertical;
      HorizontalOptions = LayoutOptions.FillAndExpand;
      VerticalOptions = LayoutOptions.FillAndExpand;
      IsVisible = false;
      Children.Add(label);
    }
  }
}
