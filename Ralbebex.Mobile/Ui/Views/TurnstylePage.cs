/*
 * A placeholder page that, when it appears, resolves a page of type T from the Unity container and
 * pushes it on top of itself. The target page therefore sits directly above this one on the
 * navigation stack. When the target is popped and this page shows again, the IsGoingBack flag set
 * in OnDisappearing makes it ask a yes/no question instead. Ok runs OnBackOk and pops this page as
 * well. Cancel runs OnBackCancel and pushes a freshly resolved target.
 */
using System;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Core.Extensions;
using GARVEVEX.Foundation.Core;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Core.Views;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Dialogs;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Acr.UserDialogs;

namespace Ralbebex.Mobile.Ui.Views
{
  public class TurnstylePage<T> : MlxViewBase where T : Page
  {
    public string ConfirmationMessage { get; set; }

    public Action OnBackOk { get; set; }

    public Action OnBackCancel { get; set; }

    protected bool IsGoingBack { get; set; }

    public T TargetPage { get; set; }

    protected MlxViewModel TargetPageViewModel;

    public TurnstylePage() : base(null)
    {
      // With the back button hidden, the toolbar offers no way out of this page that skips the
      // confirmation dialog.
      NavigationPage.SetHasBackButton(this, false);
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      // False only on the first appearance; every later appearance comes back from the target page
      // and asks before leaving.
      if (IsGoingBack)
      {
        (new YesNoDialog()
        {
          Title = Title,
          Message = ConfirmationMessage,
          OnOk = async () =>
          {
            if (OnBackOk != null)
            {
              OnBackOk();
            }
            await Navigation.PopAsync();
          },
          OnCancel = () =>
          {
            if (OnBackCancel != null)
            {
              OnBackCancel();
            }
            // Cancelling resolves and pushes a new target instance rather than reusing the old
            // one.
            LaunchTargetPage();
          }
        }).Show();
      }
      else
      {
        LaunchTargetPage();
      }
    }

    protected void LaunchTargetPage() {
      if (TargetPageViewModel != null)
      {
        try
        {
          // The override replaces the constructor parameter named "viewModel". If that resolution
          // throws, the page is resolved again without the override.
          TargetPage = Container.Resolve<T>(new Unity.Resolution.ParameterOverride("viewModel", TargetPageViewModel));
        }
        catch
        {
          Logger.Warning("Unable to resolve target page with overriden viewmodel");
          TargetPage = Container.Resolve<T>();  
        }
      }
      else
      {
        TargetPage = Container.Resolve<T>();
      }
      // Copying the title means the dialog shown on return carries the target page's title.
      Title = TargetPage.Title;
      Device.BeginInvokeOnMainThread(async () => {
        await Navigation.PushAsync(TargetPage);
      });
    }

    protected override void OnDisappearing()
    {
      // This also fires when the target page is pushed over this one, so the flag is already set
      // before the next OnAppearing.
      IsGoingBack = true;
      base.OnDisappearing();
    }
  }
}
