using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Routing.Events;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.UiControls;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.Ui.UiElements;

using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

using Unity;
using GARVEVEX.Foundation.Ui.Controls;
using MobileLink.Core.Ui.Enums;
using Ralbebex.Mobile.Core.Extensions;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Views
{
  /// <inheritdoc/>
  public class StopListPage:ListPageBase
  {
    #region Members

    private bool initialized = false;
    private bool stopIsChangingStatus = false;
    #endregion

    #region Properties

    /// <inheritdoc/>
    public StopListViewModel ViewModel => XViewModel as StopListViewModel;

    /// <inheritdoc/>
    public virtual bool ShowTimer => Config.DisplayTimeAtStop;

    /// <summary>
    ///   Route helper
    /// </summary>
    protected RouteUtil RouteUtil { get; } = new RouteUtil(Resolver.Resolve<IUnityContainer>());
    
    /// <summary>
    ///   Stop helper
    /// </summary>
    protected StopUtil StopUtil { get; } = Resolver.Resolve<StopUtil>();
    #endregion

    /// <inheritdoc/>
    public StopListPage(StopListViewModel viewModel) : base(viewModel)
    {
      BindingContext=ViewModel;
      Title=Localization.GetString("StopPage_Heading");
      NavigationPage.SetHasNavigationBar(this,true);
      IsScannablePage=true;
      ScanningEnabled=true;
    }

    #region Layout/Events

    /// <inheritdoc/>
    public override TierLayoutBase BuildListTierLayout()
    {
      return new StopListTierLayout(OnTierClick, (tierId) => DrillDown(tierId), ViewModel.OnTierSelected);
    }

    /// <inheritdoc/>
    public override void ItemNotFound(string barcode,bool isScanned)
    {
      Alert(Localization.Format("Common_WasNotFoundInTheList",barcode));
    }

    /// <inheritdoc/>
    public override void OnItemScanned(SwipeTierModelBase item,string barcode)
    {
      // not used
    }

    /// <inheritdoc/>
    protected override void MiddleColumnDoubleClick(object sender,ClickEventArgs e)
    {
      DrillDown(e.Id);
    }

    /// <inheritdoc/>
    public override void OnSwipeToActionItem(object sender,ClickEventArgs e)
    {
      ViewModel.SwipeToActionItem(e.Id,e.Direction,e.Callback);
    }
    #endregion

    #region Layout

    /// <inheritdoc/>
    protected override PageInfoBar BuildInfoBar()

    {
      PageInfoBar infoBar=new PageInfoBar();
      infoBar.SetBinding(0,"InfoLabelLeft","InfoLabelsVisible");
      infoBar.SetBinding(1,"InfoLabelRight","InfoLabelsVisible");
      infoBar.AddProgressBar("ProgressBarText","Progress","ProgressIsVisible",()=> { return ViewModel.Progress; });
      infoBar.SetBinding(PageInfoBar.PaddingProperty, "InfoPadding");
      infoBar.SetBinding(PageInfoBar.BackgroundColorProperty, "InfoBackColor");
      infoBar.IsClippedToBounds=true;
      return infoBar;
    }

    protected void BuildPage()
    {
      // Items are reset before bindings are updated so filters and sequence changes show in the
      // rebuilt list.
      ViewModel.ResetItems(true);
      try
      {
        ViewModel.UpdateBindings();
        ViewModel.StartTimers();
      }
      catch
      {
        // A failure while updating bindings or starting timers forces a full list rebuild below
        // instead of reusing the existing one.
        Logger.Warning("StopListPage has to be recreated");

        IsCreated=false;
      }
      if(ExtDevice.iOS)
      {
        // rebuild the entire page so we get a better respose to swipe-up gestures
        IsCreated=false;
      }
      else if(SwipeListView!=null)
      {
        // A 750 ms debounce keeps a quick double tap from firing two row actions.
        SwipeListView.ButtonDebouncer.DebounceTimeMSecs=750;
      }

      // BuildListPage ends with LayoutChildren(), which seems to clear some property bindings that might need to
      // be updated and we don't always rebuild the list page
      if(!IsCreated)
      {
        BuildListPage();
      }

      // without this, the delete animation can get totally bungled
      ViewModel.TierModelCollectionManager.ReapplyFilter();
      BuildToolBar();
    }

    private void BuildToolBar()
    {
      if (!ViewModel.IsResequenceMode)
      {
        // Upgrade the Route button to a toolbar ops list
        CreateToolbar(() =>
        {
          PopupListDialog dlg = ViewModel.CreateToolBarDialog(this);
          // When the menu from the view model has no options, route abandon is off and forced end
          // trip is hidden, the filter dialog opens directly instead of a one-entry menu.
          if (!Config.CanAbandonRoute && !ViewModel.ForcedEndTripVisible && dlg.ChildCount == 0)
          {
            // if the only menu option is 'Filter Stops', show the stop filter menu directly
            dlg = new StopMenuFilterDialog(ViewModel.CurrentStopFilter, ViewModel.Route, ApplyStopFilter);
          }
          else
          {
            dlg.AddOption("RouteDetail_FilterStops", FilterStops);
          }
          dlg.Show();
        });

        // The map button is added only when at least one stop has a location to show.
        if (ViewModel.AnyStopGeocoded())
        {
          // Add the map button
          ToolbarItem mapButton = new ToolbarItem
          {
            IconImageSource = new FileImageSource { File = "map_icon.png" },
            Text = Localization.GetString("MapPage_Title"),
            Command = new Command(() =>
            {
              OnMapClicked();
            })
          };
          ToolbarItems.Insert(0, mapButton);
        }
      }
      else
      {
        // In resequence mode the toolbar is emptied so only move and Done controls remain.
        ToolbarItems.Clear();
      }
    }

    private void OnMapClicked()
    {
      Resolver.Resolve<IAppCenterReporterService>().TrackFeature(AppFeatures.FT_VISUALIZE_ROUTE);
      Navigation.LaunchPageOnMainThread<MapWebViewPage>();
    }

    /// <inheritdoc/>
    protected override RoutingStatusLabel BuildRoutingStatusLabel()
    {
      return new RoutingStatusLabel("RouteIsDelayed");
    }
    #endregion

    /// <inheritdoc/>
    protected override void OnTierClick(string tierId)
    {
      // IsItemClicked blocks repeat taps until ShowCorrectList finishes and clears it.
      if(IsItemClicked)
        return;
      IsItemClicked=true;
      base.OnTierClick(tierId);
      Device.BeginInvokeOnMainThread(async () =>
      {
        ViewModel.SetBusy(true);
        // The short delay lets the busy indicator render before the list switch starts.
        await Task.Delay(10);
        await ViewModel.ShowCorrectList(tierId);
        IsItemClicked=false;
      });
    }

    /// <inheritdoc/>
    public void FilterStops()
    {
      new StopMenuFilterDialog(ViewModel.CurrentStopFilter, ViewModel.Route, ApplyStopFilter).Show();
    }

    /// <inheritdoc/>
    public void ApplyStopFilter(StopMenuFilter filter)
    {
      ViewModel.CurrentStopFilter = filter;
      BuildPage();
    }

    #region Navigation

    /// <inheritdoc/>
    protected override PageButtonBar BuildButtonBar()
    {
      PageButtonBar pageButtonBar=base.BuildButtonBar();
      pageButtonBar.AddButton("PageButtonBar_AddStop", "AddStop_Title", "Stop_add.png", ViewModel.AddStop, "AddStopVisible");
      pageButtonBar.AddButton("Common_SelectAll", "ic_action_select_all.png", ViewModel.SelectAllCustomerGeoStops, "SelectAllCustomerGeoStopsVisible");
      pageButtonBar.AddButton("StopListToolbar_StartTrip", "Truck.png", ViewModel.StartTrip, "StartTripVisible", null, null, true);
      pageButtonBar.AddButton("StopListToolbar_GroupStops", "ic_action_select_all.png", ViewModel.GroupMultipleStops, "GroupStopsVisible");
      pageButtonBar.AddButton("Common_Find", "action_search.png", ToggleFindLayout, "IsFindButtonVisible");
      pageButtonBar.AddButton("Common_Action", "ic_action_event.png", ViewModel.ChangeStatus, "StatusIconIsVisible");
      pageButtonBar.AddButton("Common_Details", "List.png", DrillDown, "DrillDownVisible");
      pageButtonBar.AddButton("LoadCart_OpenList", "Cart_load.png", async() => {  await OpenLoadCartList(); }, "LoadCartVisible");
      pageButtonBar.AddButton("RouteDetail_EndTrip", "ic_action_cancel.png", ViewModel.EndTrip, "EndTripVisible");

      pageButtonBar.AddButton("PageButtonBar_MoveUp", "ButtonActionType_MOVE_UP", "Stop_Moved_Up.png", ViewModel.MoveUp, "IsResequenceMode", "MoveUpButtonEnabled", "MoveUpButtonOpacity", false);
      pageButtonBar.AddButton("PageButtonBar_MoveDown", "ButtonActionType_MOVE_DOWN", "Stop_Moved_Down.png", ViewModel.MoveDown, "IsResequenceMode", "MoveDownButtonEnabled", "MoveDownButtonOpacity", false);
      pageButtonBar.AddDoneButton(CommitStopSequence, "IsResequenceMode", null, null);
      return pageButtonBar;
    }

    /// <inheritdoc/>
    private async Task OpenLoadCartList()
    {
      await ViewModel.OpenLoadCartList();
    }

    #endregion

    #region Scanning Support

    /// <inheritdoc/>
    protected override void ProcessBarcode(string scannedValue,bool isScanned)
    {
      ViewModel.ProcessItemsMatchingBarcode(scannedValue);
    }
    /// <inheritdoc/>
    protected override async void DrillDown(string tierId)
    {
      // An empty tier id, such as when nothing is selected, opens no details page.
      if(string.IsNullOrEmpty(tierId))
      {
        return;
      }
      Page currentPage=Navigation.GetCurrentPage();
      ViewModel.SetBusy(true,Localization.GetString("FD_Loading"));
      StopDetailViewModel viewModel=Container.BuildUp(new StopDetailViewModel(ViewModel,tierId));
      StopDetailPage page=Container.BuildUp(new StopDetailPage(viewModel));
      await Navigation.PushAsync(page);
    }

    /// <inheritdoc/>
    [SimpleEventBroker.SubscribesTo("StopStatusBegin", typeof(EventHandler<StopStatusChangeEventArgs>))]
    public void OnStopStatusBegin(object sender,StopStatusChangeEventArgs e)
    {
      stopIsChangingStatus=true;
      string message="";
      // Only a completion has its own busy message; any other status passes an empty key to the
      // busy display.
      if(e.Status==RoutingStatus.COMPLETE)
      {
        message="StopDetail_CompletingStop";
      }
      ViewModel.SetBusy(true,Localization.GetString(message));
    }

    /// <inheritdoc/>
    [SimpleEventBroker.SubscribesTo("StopStatusComplete")]
    public void OnStopStatusComplete(object sender,EventArgs e)
    {
      // Clear the 'Action in progress ...' dialog if we are NOT back on the Dashboard.
      // This case can happen because a successful response of the BUILD TRIP REQUEST may result in receiving
      // a new route before receiving the response to the TRIP BEGIN REPORT.
      // This means the new route cancels the 'Action in progress ...' dialog before the TRIP BEGIN RESPONSE arrives.
      // We don't want to clear the dialog if we are back on the Dashboard as this indicates the other results of being logged on.
      // This case can happen when we are waiting for a BUILD TRIP RESPONSE and the connection is lost.
      stopIsChangingStatus=false;
      // Busy is kept when the Dashboard is current, a trip is ending, or a receipt is shown, since
      // those flows own the busy state.
      if(!Navigation.IsCurrentPage<DashboardView>()
        && !ViewModel.EndingTrip
        && !(Navigation.GetCurrentPage() is ReceiptWebView))
      {
        ViewModel.SetBusy(false);
      }
    }

    #endregion

    /// <inheritdoc/>
    protected override void OnAppearing()
    {
      base.OnAppearing();

      // InitManager runs on the first appearance only, not in the constructor.
      if(!initialized)
      {
        initialized=true;

        // InitManager could not be called in constructor, because it was using pages that were not yet available
        // For example pressing [LogOut] page causes Page.OnAppearing to be called for some page that we already left
        ViewModel.InitManager();
      }
      Title=(ViewModel.IsResequenceMode) ? Localization.GetString("RouteDetail_ResequenceStops") : Localization.GetString("StopPage_Heading");
      BuildPage();
      // A pending one-shot action runs instead of the busy check and route update dialog, and is
      // cleared so it runs once.
      if(ViewModel.OnAppearingAction!=null)
      {
        ViewModel.OnAppearingAction();
        ViewModel.OnAppearingAction=null;
      }
      else
      {
        // A busy state left from elsewhere is cleared, except while a stop status change is still
        // under way.
        if(ViewModel.IsBusy && !stopIsChangingStatus)
        {
          // Busy messages are no longer reported through the EventBroker. We will follow the MVVM model and use code
          // to try to determine the current busy state.  If we are busy, check to see if there are other conditions
          // that make it reasonable to be back in a busy state. If there is no good reason for us to be busy, then
          // clear the busy state.
          ViewModel.SetBusy(false);
        }
        ViewModel.ShowRouteUpdateDialog();
      }
      if(ViewModel.TripNotStarted)
      {
        OnPropertyChanged("StatusIconIsVisible");
      }
    }

    /// <inheritdoc/>
    protected override void OnDisappearing()
    {
      ViewModel.StopTimers();
      base.OnDisappearing();
    }

    #region Sequencing Ops

    /// <inheritdoc/>
    protected override bool OnNavigationBack()
    {
      // Back navigation in resequence mode is consumed here, ending or confirming revert instead
      // of leaving the page.
      return RevertStopSequence();
    }

    /// <inheritdoc/>
    public void BeginResequenceMode()
    {
      Device.BeginInvokeOnMainThread(() =>
      {
        // Clear the remembered sequence numbers
        foreach(StopTierModel model in ViewModel.Items)
        {
          // OldSequence of -1 marks a stop as unmoved; commit and revert test for it to find
          // changed stops.
          model.Stop.OldSequence=-1;
        }

        // Changing the value of IsResequenceMode will cause the new row height to be applied
        ViewModel.IsResequenceMode=true;

        // Disable the swipe gesture while resequencing
        ViewModel.DisableSwipeGesture=true;

        // Rebuild the list since the row height has changed
        Refresh();
      });
    }

    /// <inheritdoc/>
    public void EndResequenceMode()
    {
      Device.BeginInvokeOnMainThread(() =>
      {
        foreach(StopTierModel model in ViewModel.Items)
        {
          model.Stop.OldSequence=-1;
        }
        ViewModel.IsResequenceMode=false;
        // Enable the swipe gesture 
        ViewModel.DisableSwipeGesture=false;
        Refresh();
      });
    }

    /// <inheritdoc/>
    public void CommitStopSequence()
    {
      // The commit dialog appears only when at least one stop was moved; otherwise resequence mode
      // simply ends.
      if(ViewModel.Items.Any(model => ((StopTierModel)model).Stop.OldSequence!=-1))
      {
        YesNoDialog dlg = new YesNoDialog();
        dlg.Title="RouteDetail_ResequenceStops";
        dlg.Message="StopList_CommitStopSequenceConfirm";
        dlg.OnOk=() => ViewModel.CommitStopSequence();
        dlg.Show();
      }
      else
      {
        // User made no changes while in resequence mode,
        // We want to exit resequence mode, just the same
        EndResequenceMode();
      }
    }

    /// <inheritdoc/>
    public bool RevertStopSequence()
    {
      bool didRevert=false;
      if(ViewModel.IsResequenceMode)
      {
        if(ViewModel.Items.Any(model => ((StopTierModel)model).Stop.OldSequence!=-1))
        {
          Confirm("Common_RevertOperationConfirm", (ok) =>
            {
              if(ok)
              {
                // User wants to quit, and lose their sequencing work
                foreach(StopTierModel model in ViewModel.Items)
                {
                  // Only moved stops get their remembered sequence back; unmoved stops keep
                  // theirs.
                  if(model.Stop.OldSequence!=-1)
                  {
                    model.Stop.Sequence=model.Stop.OldSequence;
                  }
                }
                EndResequenceMode();
              }
            },
            "RouteDetail_ResequenceStops");
        }
        else
        {
          // User made no changes while in resequence mode, 
          // So we are fine with EndResequenceMode passing them back where they came from
          EndResequenceMode();
        }
        //event is handled. do not bubble further
        didRevert=true;
      }
      return didRevert;
    }

    [SimpleEventBroker.SubscribesTo("StopSequenceCommit", typeof(EventHandler<StopSequenceCommitEventArgs>))]
    public void OnStopSequenceCommit(object sender,StopSequenceCommitEventArgs e)
    {
      // A commit response that arrives after resequence mode has ended is ignored.
      if(ViewModel.IsResequenceMode)
      {
        Device.BeginInvokeOnMainThread(() =>
        {
          AlertDialog dlg;
          if(e.ResponseCode==WirelessResponseCodes.Ok)
          {
            dlg = new AlertDialog
            {
              Title="RouteDetail_ResequenceStops",
              Message="Common_RouteUpdated",
              OnOk = () => { }
            };            
            // Store the stop sequence changes the Route 
            ViewModel.Routing.UpdateStopSequence(ViewModel.Items.Select(item => ((StopTierModel)item).Stop));
            EndResequenceMode();
          }
          else
          {
            dlg = new AlertDialog
            {
              Title="RouteDetail_ResequenceStops",
              Message="StopList_CommitStopSequenceFailure",
              OnOk = () => { }
            };
          }
          ViewModel.SetBusy(false);
          dlg.Show();
        });
      }
    }

    #endregion

    /// <inheritdoc/>
    public override void Refresh()
    {
      // Rebuilds the tier list to respond to screen changes and theme changes
      base.Refresh();

      // Title follows the mode, since Refresh runs when entering and leaving resequence mode.
      Title=(ViewModel.IsResequenceMode) ? Localization.GetString("RouteDetail_ResequenceStops") : Localization.GetString("StopPage_Heading");
      ViewModel.ResetItems(true);
      ViewModel.UpdateBindings();

      BuildToolBar();
    }

    #region EventBroker event handlers
    /// This event is only used to enable and disable the ItemView Swipe and Click gesture recognition.
    [SimpleEventBroker.SubscribesTo("StopNavActionDialog", typeof(EventHandler<StopNavActionDialogEventArgs>))]
    protected void OnStopNavActionDialogEvent(object sender,StopNavActionDialogEventArgs e)
    {
      if(e.BlockClicks)
      {
        // Row clicks are blocked while the navigation action dialog is open and unblocked with the
        // event's debounce time.
        SwipeListView?.ButtonDebouncer.BlockClicks();
      }
      else
      {
        SwipeListView?.ButtonDebouncer.UnblockClicks(e.DebounceMsecs);
      }
    }

    [SimpleEventBroker.SubscribesTo("AutoArriveEnd", typeof(EventHandler<AutoStatusEndEventArgs>))]
    public void OnAutoStatusEnd(object sender,AutoStatusEndEventArgs e)
    {
      Device.BeginInvokeOnMainThread(()=>{this.Refresh();});
    }

    #endregion
  }
}
