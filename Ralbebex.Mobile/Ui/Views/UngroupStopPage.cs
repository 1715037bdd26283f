/*
 * Lists the jobs of the view model's target stop so the user can pick which ones to split off it.
 * The top block shows the stop itself, and the list below has one row per job. Accepting the
 * selection first shows a confirmation dialog. On Ok, the chosen jobs are passed to the view
 * model's OnDone and the page pops. The constructor must call LoadData before InitializeList,
 * because the list and the selection limit both read TargetStop.
 */
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Acr.UserDialogs;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Core.Views;

namespace Ralbebex.Mobile.Ui.Views
{
  public class UngroupStopPage : SelectListPageBase
  {
    private List<SelectListItem> _selectListItems;

    protected UngroupJobsTierLayout AddrLayoutBuilder;

    protected UngroupStopViewModel ViewModel { get { return (UngroupStopViewModel)XViewModel; } }

    /// <summary>
    /// The list is built on first read and then cached, so later changes to TargetStop.Jobs don't
    /// reach it.
    /// </summary>
    public override List<SelectListItem> SelectListItems { get {
        if (_selectListItems == null)
        {
          _selectListItems = BuildList();
        }
        return _selectListItems;
      } }

    protected string StopTitle { get; set; }

    public UngroupStopPage(UngroupStopViewModel viewModel) : base(viewModel)
    {
      FindEnabled = false;
      SortList = false;

      ViewModel.LoadData();
      Title = Localization.GetString("UngroupStopPage_Heading");
      InitializeList();
    }

    public override int MaxSelectionCount
    {
      get
      {
        // One fewer than the job count, so at least one job always stays on the stop. For example,
        // a stop with 4 jobs allows up to 3 selections, and a stop with one job allows 0.
        return ViewModel.TargetStop.Jobs.Count - 1;
      }
    }

    protected override View CreateScrollBlock()
    {
      View layout = base.CreateScrollBlock();

      SelectListView.HasUnevenRows = false;

      return layout;
    }

    protected override View CreateTopBlock()
    {
      return new VerticalStackLayout()
      {
        VerticalOptions = LayoutOptions.Start,
        Children =
        {
          GetTargetStopView(),
          GetListSeparator()
        }
      };
    }

    protected View GetTargetStopView()
    {
      StopTierModel rowModel = new StopTierModel(ViewModel.TargetStop);
      // The stop's main text is kept in StopTitle as a side effect of building the header view.
      StopTitle = rowModel.MainText;
      return new UngroupJobsTierLayout()
      {
        BackgroundColor = XScannableView.App.GetResourceColor("TierContentViewBackgroundColor"),
        BindingContext = rowModel
      };
    }

    protected List<SelectListItem> BuildList()
    {
      List<Job> stopJobs = ViewModel.TargetStop.Jobs;

      List<SelectListItem> items = new List<SelectListItem>();

      foreach (Job stopJob in stopJobs)
      {
        // Items keep the stop's job order, since SortList is switched off in the constructor.
        items.Add(new UngroupJobsListItem(stopJob));
      }

      return items;
    }

    protected override void AcceptSelections()
    {
      int selectCount = GetSelections().Count;

      DialogBase confirmationDialog = new ConfirmationDialog();
      confirmationDialog.Title = "UngroupStopPage_Heading";
      // Only an exact count of 1 picks the first message key. Any other count, including zero,
      // picks the second.
      confirmationDialog.Message = selectCount == 1 ? "UngroupStop_Confirm1" : "UngroupStop_Confirm2";
      confirmationDialog.OnOk = OnConfirmedSelections;
      confirmationDialog.Show();
    }

    protected async void OnConfirmedSelections()
    {
      // Selections are read again here, at confirmation time, rather than taken from
      // AcceptSelections.
      List<SelectListItem> selections = GetSelections();

      List<Job> jobsSelected = new List<Job>();

      foreach (SelectListItem selection in selections)
      {
        // Every list item comes from BuildList as an UngroupJobsListItem, so each selection maps
        // back to its job.
        UngroupJobsListItem item = selection as UngroupJobsListItem;
        jobsSelected.Add(item.Job);
      }

      // The page pops only after the view model has finished processing the selected jobs.
      await ViewModel.OnDone(jobsSelected);

      Navigation.PopAsyncOnMainThread();
    }

    protected override View BuildRowImageLayout(SelectListItem item)
    {
      // The paths bind to the row item's Icon and ImageLabel properties.
      IconPlusText rowIconText = new IconPlusText()
      {
        ImagePath = "Icon",
        TextPath = "ImageLabel"
      };

      return new VerticalStackLayout()
      {
        HorizontalOptions = LayoutOptions.Start,
        Children =
        {
          new XSpacer(1),
          rowIconText,
          new XSpacer(5)
        }
      };
    }

    protected override Thickness BuildRowPadding()
    {
      return new Thickness(5, 0, 5, 0);
    }
  }

  public class UngroupJobsTierLayout : JobTierLayout
  {
    /// <summary>
    /// The base is built with nulls; this layout gets its data from the BindingContext set in
    /// GetTargetStopView.
    /// </summary>
    public UngroupJobsTierLayout() : base(null, null, null)
    {
    }

    protected override StackLayout BuildRightBlock()
    {
      // An empty right block leaves that side of the stop header blank.
      return new VerticalStackLayout();
    }
  }

  public class UngroupJobsListItem : SelectListItem
  {
    public Job Job { get; set; }
    public JobTierModel JobTierModel { get; set; }

    public UngroupJobsListItem(Job job)
    {
      Job = job;
      // One tier model per job feeds Label, InfoText1, InfoText2, Icon and ImageLabel.
      JobTierModel = new JobTierModel(job);
    }

    public override string Label
    {
      get
      {
        return JobTierModel.MainText;
      }
    }

    public string InfoText1
    {
      get
      {
        return JobTierModel.InfoText1;
      }
    }

    public string InfoText2
    {
      get
      {
        return JobTierModel.InfoText2;
      }
    }


    public override string Icon { get {
        // The row icon is always the unchecked image name from the tier model.
        return JobTierModel.UncheckedImageName;
      } }

    public string ImageLabel
    {
      get
      {
        return JobTierModel.IconText;
      }
    }
  }
}
