namespace Ralbebex.Mobile.Ui.Views
{
  using Core.Extensions;
  using GARVEVEX.Foundation.Ui.Core.Utils;
  using GARVEVEX.Foundation.Ui.Dialogs;
  using Mobile.Ui.Models;
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;
  using UiControls.CSharpControls;
  using UiControls.Events;
  using UiElements;
  using Xamarin.Forms;
  using Timer = GARVEVEX.Foundation.Ui.Core.Utils.Timer;

  /// <summary>
  /// Page for scanning jobs by Route
  /// </summary>
  public class ScanRoutePage : ListPageBase
  {
    public Mobile.Ui.ViewModels.ScanRouteViewModel ViewModel => (Mobile.Ui.ViewModels.ScanRouteViewModel) this.XViewModel;

    /// <summary>
    /// Constructor
    /// </summary>
    public ScanRoutePage(Mobile.Ui.ViewModels.ScanRouteViewModel viewModel) : base(viewModel)
    {
      BindingContext = ViewModel;
      this.IsScannablePage = true;
      this.Title = this.Localization.GetString("ScanRoute_Title");
      this.BuildPage();
    }

    /// <summary>
    /// Create a new Widget for inside the item list
    /// </summary>
    public override TierLayoutBase BuildListTierLayout()
    {
      return new ScanRouteJobTierLayout(ViewModel.OnTierSelected);
    }

    /// <summary>
    /// Build page
    /// </summary>
    protected void BuildPage()
    {
      // Building twice would add a second collection handler and a second toolbar, so repeat calls
      // return early.
      if(this.IsCreated)
      {
        return;
      }

      // Items are reset before the list page is built so the list binds to the fresh collection.
      this.ViewModel.ResetItems(true);

      this.BuildListPage();
      CreateToolbar(ShowToolBarDialog);

      // Watch for new items so we can scroll to the list end
      lastItemCount = ViewModel.Items.Count;
      this.ViewModel.Items.AddCollectionChangedEventHandler(this.ScrollToLastItem);

      // Unset busy state from C#
      if(ViewModel.IsBusy)
      {
        ViewModel.SetBusy(false);
      }
    }

    /// <summary>
    /// Display the toolbar dialog
    /// </summary>
    protected void ShowToolBarDialog()
    {
      var dlg = new PopupListDialog
      {
        Title = "ScanRoute_ToolBarTitle",
        Sort = false,
      };

      if(ViewModel.Items.Any())
      {
        dlg.AddOption("Common_SelectAll",
                      () => ViewModel.SelectAllItems(true));
      }

      // Deselect All and Request Route never show together; Request Route is offered only while
      // nothing is selected.
      if(ViewModel.Items.Any(i => i.IsSelected))
      {
        dlg.AddOption("Common_DeselectAll",
                      () => ViewModel.SelectAllItems(false));
      }
      else
      {
        dlg.AddOption("Commands_RequestRoute",
                      OnRequestRoute);
      }

      dlg.Show();
    }

    /// <summary>
    /// Handle request route
    /// </summary>
    protected void OnRequestRoute()
    {
      var dlg = new YesNoDialog
      {
        Title = "Commands_RequestRoute",
        Message = "ScanRoute_VerifyRequestRoute",
        OnOk = ViewModel.PublishRequestRoute,
      };

      dlg.Show();
    }

    /// <summary>
    /// Find a swipe item that matches the given string
    /// </summary>
    protected override SwipeTierModelBase FindMatch(string matchStr)
    {
      // Matching searches UnfilteredItems, so a scanned job is found even when a find filter hides
      // it; every row is assumed to be a ScanRouteJobTierModel.
      return ViewModel.UnfilteredItems.FirstOrDefault(row => (row as ScanRouteJobTierModel).Key == matchStr);
    }

    /// <summary>
    /// Override when a barcode is scanned
    /// </summary>
    public override void OnItemScanned(SwipeTierModelBase row, string barcode)
    {
      // Scanning a barcode already in the route removes that job, while an unknown barcode adds a
      // new job through ItemNotFound.
      ViewModel.RemoveJobs(new List<ScanRouteJobTierModel> { row as ScanRouteJobTierModel });
    }

    /// <summary>
    /// Override this to be alerted when an item is not found.
    /// </summary>
    public override void ItemNotFound(string barcode, bool isScanned)
    {
      ViewModel.AddJob(barcode);
    }

    /// <summary>
    /// Watch for items to get added to the end of the list
    /// </summary>
    private void ScrollToLastItem(object sender, NotifyCollectionChangedEventArgs args)
    {
      this.ScrollToLastItem();
    }
    
    private void ScrollToLastItem()
    {
      var itemCount = ViewModel.Items.Count;

      // An empty list leaves lastItemCount unchanged, so after clearing, the first new item
      // scrolls only if the count exceeds the old value.
      if(itemCount > 0)
      {
        // Only growth scrolls to the end; deletions still update lastItemCount so the next
        // addition is measured from the smaller count.
        if(itemCount > this.lastItemCount)
        {
          // The 50 ms delay lets the list view take in the new row before scrolling, and the
          // scroll is marshalled to the main thread because the timer callback may run elsewhere.
          Timer.OneShot(50, () =>
          {
            Device.BeginInvokeOnMainThread(() =>
            {
              SwipeListView.ScrollToItem(ViewModel.Items.LastOrDefault());
            });
          });
        }

        lastItemCount = itemCount;
      }
    }

    /// <summary>
    /// Buttons for toolbar
    /// </summary>
    protected override PageButtonBar BuildButtonBar()
    {
      var bar = base.BuildButtonBar();

      bar.AddButton("ScanRoute_AddJob", // Localization key
                    "FD_Add.png", // Icon
                    AddJobClicked,
                    "AddJobVisible");

      bar.AddButton("PageButtonBar_Delete", // Localization key
                    "ButtonActionType_DELETE",
                    "ic_action_cancel.png", // Icon
                    DeleteJobClicked,
                    "DeleteJobVisible");

      bar.AddButton("Common_Find", // Localization key
                    "action_search.png", // Icon
                    ToggleFindLayout,
                    "IsFindButtonVisible");

      bar.AddButton("PageButtonBar_MoveUp",
                    "ButtonActionType_MOVE_UP",
                    "ic_up.png",
                    MoveJobUp,
                    "MoveUpIsVisible",
                    "MoveUpEnabled",
                    "MoveUpOpacity");
      
      bar.AddButton("PageButtonBar_MoveDown",
                    "ButtonActionType_MOVE_DOWN",
                    "ic_down.png",
                    MoveJobDown,
                    "MoveDownIsVisible",
                    "MoveDownEnabled",
                    "MoveDownOpacity");

      bar.AddButton("ScanRoute_ValidateJobs", // Localization key
                    "List.png", // Icon
                    OnValidateClicked,
                    "ValidateVisible");

      bar.AddDoneButton(OnDoneClicked, "DoneIsVisible");

      return bar;
    }

    private void MoveJobDown()
    {
      // Null means the view model picks the job to move itself.
      this.ViewModel.MoveJobDown(null);
    }

    private void MoveJobUp()
    {
      this.ViewModel.MoveJobUp(null);
    }

    public void OnValidateClicked()
    {
      ViewModel.OnValidateClicked();
    }

    public void OnDoneClicked()
    {
      ViewModel.OnDoneClicked();
    }

    private void DeleteJobClicked()
    {
      this.ViewModel.OnDeleteClicked();
    }

    /// <summary>
    /// Add a Job to the list
    /// </summary>
    protected void AddJobClicked()
    {
      ViewModel.OnAddClicked();
    }

    /// <summary>
    /// Create a new PageInfoBar
    /// </summary>
    protected override PageInfoBar BuildInfoBar()
    {
      var infoBar = new PageInfoBar
      {
        LeftLabelPath = "LeftInfo",
        RightLabelPath = "RightInfo",
      };

      infoBar.SetBinding(BackgroundColorProperty, "InfoBackColor");

      return infoBar;
    }

    /// <summary>
    /// OnAppearing
    /// </summary>
    protected override void OnAppearing()
    {
      base.OnAppearing();
      // The action runs at most once: it is cleared after it is invoked, so later appearances do
      // nothing unless the view model sets it again.
      this.ViewModel.OnAppearingAction?.Invoke();
      this.ViewModel.OnAppearingAction = null;
    }

    /// <summary>
    /// Action on a swipe action. The derived ViewModel should override
    /// </summary>
    public override void OnSwipeToActionItem(object sender, ClickEventArgs e)
    {
      this.ViewModel.SwipeToActionItem(e.Id, e.Direction, e.Callback);
    }

    /// <summary>
    /// The view model decides whether back navigation is handled, through its cancel logic.
    /// </summary>
    protected override bool OnNavigationBack()
    {
      return this.ViewModel.OnCancelClicked();
    }

    private int lastItemCount;
  }
}
