/*
 * Shows a route map inside the view model's hybrid web view, with a button bar below it and a stop
 * legend that floats over the middle of the page. The constructor builds everything through
 * Initialize. Once the web view reports that loading finished, InitPage has the view model set up
 * colors, map, paths, content, centering, tile layer and strings, in that order. The legend starts
 * hidden. The help toolbar item shows it, and a "mapTapped" callback from the web page hides it
 * again on the main thread.
 */
using System;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
  public class MapWebViewPage : MlxViewBase
  {
    /// <summary>
    /// Reads the base's view model as the map view model that the constructor handed to the base.
    /// </summary>
    public new MapWebViewModel ViewModel => (MapWebViewModel) XViewModel;
    public MapWebViewPage(MapWebViewModel viewModel) : base(viewModel)
    {
      // The base constructor has already set the generic app title, so this assignment replaces it
      // for the map page.
      Title = Localization.GetString("MapPage_Title");

      Initialize();
    }
    
    public void Initialize()
    {
      
      // Map setup waits until the web view reports that its content has loaded, and it runs again
      // each time this event fires.
      ViewModel.HybridWebView.LoadFinished += (s, e) => InitPage();

      var helpContent = CreateLegendPanel();
      helpContent.IsVisible = false;
      // The callback is not guaranteed to run on the UI thread, so hiding the legend is posted to
      // the main thread.
      ViewModel.HybridWebView.RegisterCallback("mapTapped", s =>
      {
        Device.BeginInvokeOnMainThread(() => { helpContent.IsVisible = false; });
      });

      // The help item only ever shows the legend; hiding it is left to map taps.
      BuildToolbarHelp(() => { helpContent.IsVisible = true; });
      // Each button forwards to a view model action. Exit pops this page from the navigation stack
      // on the main thread.
      var centerButton = new PageButtonBar();
      centerButton.AddButton("MapPage_Center", "fit_route.png", () => { ViewModel.CenterView(); });
      centerButton.AddButton("MapPage_Actual", "Field_Indicator.png", () => { ViewModel.FocusOnActualStop(); });
      centerButton.AddButton("MapPage_MyPosition", "MainMenu_Gps.png", () => { ViewModel.FocusDriverPosition(); });
      centerButton.AddButton("MapPage_Exit", "ic_action_cancel.png", () => { Device.BeginInvokeOnMainThread(() => { Navigation.PopAsync(); }); });

      // There are two layers. The web view and button bar fill the whole page through the
      // proportional rectangle 0,0,1,1. The legend is added after them, so it draws on top,
      // centred at 0.5,0.5 and sized to its own content.
      Content = new AbsoluteLayout()
      {
                Children =
                {
                    { new StackLayout()
                      {
                        Children =
                        {
                            // placeholder for the map web view
                            ViewModel.HybridWebView, 
                            // button bar
                            centerButton
                        }
                      },
                      new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All
                    },
                    { helpContent, new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize), AbsoluteLayoutFlags.PositionProportional}
                }
      };
    }

    void BuildToolbarHelp(Action buttonAction)
    {
      // The item's command is the action passed in, so a tap runs whatever the caller supplied;
      // here that is showing the legend.
      var imagePlus = new ToolbarItem
      {
        IconImageSource = new FileImageSource
        {
          File = "help.png"
        },
        Text = Localization.GetString("MapPage_Title"),
        Command = new Command(buttonAction)
      };
      // Index 0 puts the help item ahead of any toolbar items already present.
      ToolbarItems.Insert(0, imagePlus);

    }

    /// <summary>
    /// The panel holds a bold localized heading, two side-by-side columns of three stop states
    /// each, and a centred column of four items that use the spacer option.
    /// </summary>
    private StackLayout CreateLegendPanel()
    {
      return new UiElements.VerticalStackLayout
      {
        BackgroundColor = StyleService.GetColor("Map_Popup_BackgroundColor", "Black"),
        HorizontalOptions = LayoutOptions.Start,
        VerticalOptions = LayoutOptions.Center,
        Padding = 10,
        Children =
        {
          new Label
          {
            Text = Localization.GetString("MapPage_Legend"),
            FontAttributes = FontAttributes.Bold,
            FontSize = 20
          },
          new UiElements.HorizontalStackLayout()
          {
            Children =
            {
              new VerticalStackLayout()
              {
                Children =
                {
                  CreateLegendItem("Map_Stop_Pending.png", "MapPage_PendingStop"),
                  CreateLegendItem("Map_Stop_Enroute.png", "MapPage_EnroutedStop"),
                  CreateLegendItem("Map_Stop_Arrived.png", "MapPage_ArrivedStop")
                }
              },
              new VerticalStackLayout()
              {
                Children =
                {
                  CreateLegendItem("Map_Stop_Completed.png", "MapPage_CompletedStop"),
                  CreateLegendItem("Map_Stop_Skipped.png", "MapPage_SkippedStop"),
                  CreateLegendItem("Map_Stop_Missed.png", "MapPage_MissedStop")
                }
              }
            }
          },
          new VerticalStackLayout()
          {
            HorizontalOptions = LayoutOptions.Center,
            Children =
            {
              CreateLegendItem("Map_Stop_Multiple.png", "MapPage_MultipleStops", true),
              CreateLegendItem("serviced_path.png", "MapPage_ServicedPath", true),
              CreateLegendItem("pending_path.png", "MapPage_PendingPath", true),
              CreateLegendItem("actual_path.png", "MapPage_ActualPath", true)
            }
          }
        }
      };
    }

    /// <summary>
    /// Builds one legend row: the icon, then an optional blank spacer image when space is true,
    /// then the localized description label. For example, ("pending_path.png",
    /// "MapPage_PendingPath", true) yields three children: path icon, blank image, label.
    /// </summary>
    private StackLayout CreateLegendItem(string imageName, string description, bool space = false)
    {
      var layout = new HorizontalStackLayout()
      {
        HorizontalOptions = LayoutOptions.Start,
        VerticalOptions = LayoutOptions.Center,
        Children =
        {
          new Image
          {
            Source = ImageSource.FromFile(imageName),
          }
        }
      };

      // The spacer lets items that pass true line up differently from the plain stop rows.
      if (space)
      {
        layout.Children.Add(new Image
        {
          Source = ImageSource.FromFile("BlankImage.png"),
        });
      }

      layout.Children.Add(new Label
      {
        Text = Localization.GetString(description),
        VerticalTextAlignment = TextAlignment.Center,
        HorizontalTextAlignment = TextAlignment.Start
      }
      );

      return layout;
    }
    /// <summary>
    /// Called from the load-finished handler. Colors and map/paths are initialised before content
    /// is built, the view is centred after the content exists, and the tile layer and strings come
    /// last.
    /// </summary>
    void InitPage()
    {
      ViewModel.InitColors();
      ViewModel.InitMapAndPaths();
      ViewModel.BuildMapContent();
      ViewModel.CenterView();
      ViewModel.InitTileLayer();
      ViewModel.InitStrings();
    }
  }
}
