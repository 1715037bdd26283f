/*
 * Vertical page body whose content sits in a vertical scroll view; AddChild puts views into an
 * inner stack inside the scroller rather than into this layout's own children.
 */
using Ralbebex.Mobile.Ui.Core.Views;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
  public class DetailLayout : VerticalStackLayout
  {
    private VerticalStackLayout ScrollArea { get; set; }
    public DetailLayout() : base()
    {
      HorizontalOptions = LayoutOptions.StartAndExpand;
      VerticalOptions = LayoutOptions.StartAndExpand;
      ScrollArea = new VerticalStackLayout();

      ScrollView scroll = new ScrollView()
      {
        Orientation = ScrollOrientation.Vertical,
        VerticalOptions = LayoutOptions.FillAndExpand,
        HorizontalOptions = LayoutOptions.StartAndExpand,
        IsClippedToBounds = true,
        Content = new VerticalStackLayout()
        {
          VerticalOptions = LayoutOptions.FillAndExpand,
          HorizontalOptions = LayoutOptions.StartAndExpand,
          Children =
          {
            ScrollArea
          }
        }
      };
      Children.Add(scroll);
    }

    public void AddChild(View view)
    {
      // Null or hidden views are skipped; each added view is preceded by a spacer, so even the
      // first has space above it.
      if (view != null && view.IsVisible)
      {
        ScrollArea.Children.Add(GetVerticalSpacer());
        ScrollArea.Children.Add(view);
      }
    }

    protected BoxView GetVerticalSpacer()
    {
      return new XSpacer(500, 10);
    }
  }
}
