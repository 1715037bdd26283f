/*
 * Shows the jobs for the route's selected stop as a swipeable tier list, with nearly all state
 * kept in JobListViewModel and reached through the page's ViewModel property. The base list page
 * calls back into the overrides here to build the tier layout, info bar and button bar, and to
 * report scans, clicks and swipes. Item taps push ItemListPage, and drill-downs push a
 * JobDetailPage built through the Unity container. Each OnAppearing resets the view model's items,
 * rebuilds the page, re-raises bound properties and reapplies the filter. View model
 * initialisation happens only on the first appearance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.UiControls;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.Models;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
  public class JobListPage : ListPageBase
  {
    /// <summary>
    /// Latch so that ViewModel.InitManager runs on the first OnAppearing only; it is set before the
    /// call, so a re-entrant appearance would not run it twice.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// The cast holds because the constructor hands the same JobListViewModel to the base class.
    /// </summary>
    public JobListViewModel ViewModel => (JobListViewModel) this.XViewModel;

    /// <summary>
    /// The binding context is the view model, so the info bar's LeftInfo and RightInfo paths and
    /// the button bar's visibility names resolve against it.
    /// </summary>
    public JobListPage(JobListViewModel viewModel)
      : base((ListViewModelBase) viewModel)
    {
      ((BindableObject) this).BindingContext = (object) this.ViewModel;
      this.Title = this.Localization.GetString("StopDetail_Jobs");
      NavigationPage.SetHasNavigationBar((BindableObject) this, true);
    }

    public string InfoLabelLeft => this.ViewModel.LeftInfo;

    public string InfoLabelRight => this.ViewModel.RightInfo;

    public override TierLayoutBase BuildListTierLayout()
    {
      // The layout gets three callbacks: a tap goes to OnTierClick, a drill gesture to DrillDown,
      // and a selection change with its checked flag to the view model.
      return (TierLayoutBase) new JobTierLayout(new Action<string>(this.OnTierClick), new Action<string>(this.DrillDown), new Action<string, bool>(this.ViewModel.OnTierSelected));
    }

    public override void ItemNotFound(string barcode, bool isScanned)
    {
      // With scan warnings enabled the user sees an alert naming the barcode; otherwise the only
      // feedback is the platform's error beep.
      if (this.Config.EnableScanWarnings)
        this.Alert(this.Localization.Format("JobSelect_BarcodeNotFound", (object) barcode));
      else
        this.Container.Resolve<IPlatformSpecificService>(new ResolverOverride[0]).BadBeep(false);
    }

    public override void OnItemScanned(SwipeTierModelBase item, string barcode)
    {
      this.ViewModel.OnItemScanned(item.TierId, barcode);
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      // The order matters: items are reset before the page is built, and the filter is reapplied
      // only after that reset, so it applies to the fresh items. Raising RightInfo and
      // BeginVisible makes bound labels and buttons re-read values that may have changed while
      // another page was shown.
      if (!this.initialized)
      {
        this.initialized = true;
        this.ViewModel.InitManager();
      }
      this.ViewModel.ResetItems(true);
      this.BuildPage();
      this.ViewModel.HideDoneButton = false;
      this.ViewModel.OnPropertyChanged("RightInfo");
      this.ViewModel.OnPropertyChanged("BeginVisible");
      this.ViewModel.TierModelCollectionManager.ReapplyFilter();
      // Clears a busy state left from navigating away, such as the one DrillDown sets before
      // pushing the detail page.
      if (!this.ViewModel.IsBusy)
        return;
      this.ViewModel.SetBusy(false, (string) null);
    }

    public override void Refresh()
    {
      // Resets items and buttons like OnAppearing does, but without rebuilding the page or
      // reapplying the filter.
      this.ViewModel.ResetItems(true);
      this.ViewModel.ResetButtonBar();
      if (!this.ViewModel.IsBusy)
        return;
      this.ViewModel.SetBusy(false, (string) null);
    }

    protected void BuildPage()
    {
      // On the platform selected by OnPlatform's first action, IsCreated is cleared so the list is
      // rebuilt on every appearance. The toolbar is recreated on every call, and its time function
      // tolerates a null view model or route by passing a null stop.
      ExtDevice.OnPlatform((Action) (() => this.IsCreated = false), (Action) null, (Action) null);
      this.CreateToolbar((Action) (() => this.ViewModel.CreateToolBarDialog().Show()), true, (Func<string>) (() => TimeSpentAtStopUtil.FormatStopTime(this.ViewModel?.Route?.SelectedStop)));
      if (this.IsCreated)
        return;
      this.BuildListPage();
    }

    protected override void MiddleColumnSingleClick(object sender, ClickEventArgs e)
    {
      this.ViewItems(e.Id.ToString());
    }

    protected override void MiddleColumnDoubleClick(object sender, ClickEventArgs e)
    {
      this.DrillDown(e.Id);
    }

    public override void OnSwipeToActionItem(object sender, ClickEventArgs e)
    {
      this.ViewModel.SwipeToActionItem(e.Id, e.Direction, e.Callback);
    }

    private void ViewItems(string tierId)
    {
      // Guards against repeated taps: the flag is cleared only after PushAsync completes, so taps
      // made during navigation are ignored.
      if (this.IsItemClicked)
        return;
      this.IsItemClicked = true;
      this.ViewModel.Route.SelectedJob = (this.ViewModel.Items.GetById(tierId) as JobTierModel).Job;
      Device.BeginInvokeOnMainThread((Action) (async () =>
      {
        await this.Navigation.PushAsync((Page) this.Container.Resolve<ItemListPage>(new ResolverOverride[0]));
        this.IsItemClicked = false;
      }));
    }

    protected void ListItemDeleted(object sender, ClickEventArgs e)
    {
      this.ViewModel.RemoveListItem(e.Id.ToString());
    }

    protected void ActionButtonClick(object sender, ClickEventArgs e)
    {
      this.ViewModel.ActionButtonClick(e.Id, e.ActionType);
    }

    protected override PageInfoBar BuildInfoBar()
    {
      PageInfoBar pageInfoBar = new PageInfoBar();
      // Off this stop, the bar shows fixed alert text on the alert background; otherwise both
      // labels bind by path to the view model.
      if (!this.ViewModel.CanJobStatus)
      {
        pageInfoBar.LeftLabelText = this.Localization.GetString("Common_NotAtThisStop");
        pageInfoBar.SetDynamicResource(BackgroundColorProperty, "StatusAlertBackgroundColor");
      }
      else
      {
        pageInfoBar.LeftLabelPath = "LeftInfo";
        pageInfoBar.RightLabelPath = "RightInfo";
      }
      return pageInfoBar;
    }

    protected override async void OnTierClick(string tierId)
    {
      if (this.IsItemClicked)
        return;
      base.OnTierClick(tierId);
      // ViewItems assigns SelectedJob again from the tier's own Job, so that later value is the
      // one left in place.
      this.ViewModel.Route.SelectedJob = JobUtil.GetJobById(this.ViewModel.Route.SelectedStop, tierId);
      this.ViewItems(tierId);
    }

    protected override PageButtonBar BuildButtonBar()
    {
      // Each button takes a localization key, an icon, a handler and the name of a view-model
      // property it is bound to; the Done button is added last.
      PageButtonBar pageButtonBar = base.BuildButtonBar();
      pageButtonBar.AddButton("Common_Begin", "stop_arrived.png", new Action(((JobListPage) this).OnBegin), "BeginVisible", (string) null, (string) null, false);
      pageButtonBar.AddButton("Common_Find", "action_search.png", new Action(((JobListPage) this).ToggleFindLayout), "IsFindButtonVisible", (string) null, (string) null, false);
      pageButtonBar.AddButton("Common_Action", "ic_action_event.png", new Action(((JobListPage) this).JobStatusDialog), "StatusIconIsVisible", (string) null, (string) null, false);
      pageButtonBar.AddButton("JobListPage_Dependencies", "Link.png", new Action(((JobListPage) this).ViewJobDependencies), "ViewJobDependenciesVisible", (string) null, (string) null, false);
      pageButtonBar.AddButton("Common_Details", "List.png", new Action(((JobListPage) this).DrillDown), "DrillDownVisible", (string) null, (string) null, false);
      pageButtonBar.AddDoneButton(new Action(((JobListPage) this).OnDone), "DoneIsVisible", (string) null, (string) null);
      return pageButtonBar;
    }

    protected void ViewJobDependencies()
    {
      // Only the first checked entry is used, and nothing happens when none is checked.
      if (!this.ViewModel.Items.CheckedEntries.Any<SwipeTierModelBase>())
        return;
      this.ViewModel.ShowDependentFieldData(((JobTierModel) this.ViewModel.Items.CheckedEntries.First<SwipeTierModelBase>()).Job);
    }


    public void AddJob()
    {
      // A new job is created for the selected stop and opened on an AddItemsPage, with the push
      // done on the main thread.
      Job jobToAdd = JobUtil.CreateJobToAdd(this.ViewModel.Route, this.ViewModel.Route.SelectedStop, this.Localization);
      AddItemsPage addItemPage = AddItemsPage.Resolve(this.Container, this.ViewModel.Route.SelectedStop, jobToAdd, false, (string) null, false, false, false, (Action) null);
      Device.BeginInvokeOnMainThread((Action) (async () => await this.Navigation.PushAsync((Page) addItemPage)));
    }

    public void OnBegin()
    {
      Device.BeginInvokeOnMainThread((Action) (async () => await this.ViewModel.OnBeginClicked()));
    }

    public void OnDone() => this.ViewModel.OnDoneClicked();

    protected override async void DrillDown(string tierId)
    {
      try
      {
        // Returns silently for an empty id, an unknown tier or a tier without a job. The page is
        // marked busy before the push, and OnAppearing clears that state when this page shows
        // again.
        if (string.IsNullOrEmpty(tierId))
          return;
        JobTierModel jobTierModel = this.ViewModel.Items?.GetById(tierId) as JobTierModel;
        if (jobTierModel == null || jobTierModel.Job == null)
          return;
        Page currentPage = this.Navigation.GetCurrentPage();
        this.ViewModel.SetBusy(true, this.Localization.GetString("FD_Loading"), false, (Action) null);
        this.ViewModel.Route.SelectedJob = jobTierModel.Job;
        // BuildUp injects container dependencies into instances built here by hand; the detail
        // view model also receives the current item count.
        JobDetailViewModel jobDetailViewModel = this.Container.BuildUp<JobDetailViewModel>(new JobDetailViewModel(jobTierModel, this.ViewModel.Route, ((ICollection<SwipeTierModelBase>) this.ViewModel.Items).Count));
        JobDetailPage view = this.Container.BuildUp<JobDetailPage>(new JobDetailPage(jobDetailViewModel));
        await this.Navigation.PushAsync((Page) view);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Handler for the Action button, which opens the view model's option dialog.
    /// </summary>
    private void JobStatusDialog() => this.ViewModel.ShowOptionButtonDialog();

    protected override void OnDisappearing()
    {
      base.OnDisappearing();
    }
  }
}
