/*
 * Shows a score card in a full-page web view and reports completion through the callback given at
 * construction. The URL comes from the view model. When the URL is null or empty, the callback
 * fires at once from the constructor and no content is set. Otherwise the page's "closeBrowser"
 * callback leads to the same OnDone path. Resolve builds the page through the Unity container and
 * supplies the view model and callback as constructor parameter overrides.
 */
namespace Ralbebex.Mobile.Ui.Views
{
  using System;
  using UiElements;
  using Unity;
  using Unity.Resolution;
  using Xamarin.Forms;
  using ApplicationColorExtensions = Core.Extensions.ApplicationColorExtensions;

  /// <summary>
  /// Display the Score Card
  /// </summary>
  public class ScoreCardPage : MlxViewBase
  {
    public ViewModels.ScoreCardViewModel ViewModel => (ViewModels.ScoreCardViewModel) XViewModel;
    
    private Action Callback { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public ScoreCardPage(ViewModels.ScoreCardViewModel viewModel, Action callback) : base(viewModel)
    {
      this.Callback = callback;

      this.Title = this.Localization.GetString("ScoreCard_Title");

      string url = this.ViewModel.GetUrl();

      if (string.IsNullOrEmpty(url))
      {
        // The callback runs while the page is still being constructed, before any caller has the
        // page.
        this.OnDone();
      }
      else
      {
        var webView = new HybridWebView
        {
          Source = url,
          HorizontalOptions = LayoutOptions.FillAndExpand,
          VerticalOptions = LayoutOptions.FillAndExpand,
          BackgroundColor = ApplicationColorExtensions.GetDefaultBackgroundColor(App),
        };

        webView.RegisterCallback("closeBrowser", _ => this.OnDone());
        this.Content = webView;
      }
    }

    /// <summary>
    /// Done
    /// </summary>
    public void OnDone()
    {
      // With a null callback, finishing does nothing.
      this.Callback?.Invoke();
    }

    /// <summary>
    /// Create one of these
    /// </summary>
    public static ScoreCardPage Resolve(IUnityContainer container, Action callback)
    {
      var viewModel = container.Resolve<ViewModels.ScoreCardViewModel>();

      // The override names must match the constructor's parameter names "viewModel" and
      // "callback", or the container will not apply them.
      return container.Resolve<ScoreCardPage>(
        new ParameterOverride("viewModel", viewModel),
        new ParameterOverride("callback", callback));
    }
  }
}
