/*
 * Shows the pieces of one item as a single-choice list, with a summary of the whole item and a
 * prompt above it. Selecting a row shows only the action buttons that the row's CanAdjust,
 * CanRestore, CanSelect and CanService flags allow. Each button handler passes the current
 * selection to the matching view-model handler. The constructor calls LoadData before
 * InitializeList, so the view data exists before the list is set up. The static Resolve sets the
 * route's selected item, then builds and configures the view model before passing it to the page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.UiElements;

using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Enums;

using GARVEVEX.Foundation.Ui.Controls;

using Unity;
using Unity.Resolution;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Ui.Views
{
  /// <inheritdoc/>
  public class SplitItemPage:SelectListPageBase
  {
    //--------------------------------------------------------------------------------------------
    //     P R O P E R T I E S                                                         Properties
    //--------------------------------------------------------------------------------------------

    #region Properties

    /// <inheritdoc/>
    public SplitItemViewModel ViewModel => XViewModel as SplitItemViewModel;

    /// <inheritdoc/>
    protected PartialItemViewData CurrentViewData { get; set; }

    /// <inheritdoc/>
    protected View AdjustButton { get; set; }

    /// <inheritdoc/>
    protected View RestoreButton { get; set; }

    /// <inheritdoc/>
    protected View SelectButton { get; set; }

    /// <inheritdoc/>
    protected View ServiceButton { get; set; }

    /// <inheritdoc/>
    protected PageButtonBar ButtonBar { get; set; }

    /// <inheritdoc/>
    protected bool PlayedWarning { get; set; }

    /// <summary>
    /// Holds the rows built on the first read of SelectListItems. Only this class can set the
    /// field, and it never clears it, so later changes to PartialItemViewDatas do not show up in
    /// the list.
    /// </summary>
    private List<SelectListItem> _selectListItems;

    /// <inheritdoc/>
    public override List<SelectListItem> SelectListItems
    {
      get
      {
        if (_selectListItems == null)
        {
          _selectListItems=BuildList();
        }
        return _selectListItems;
      }
    }
    #endregion

    /// <inheritdoc/>
    public SplitItemPage(SplitItemViewModel viewModel)
      : base(viewModel)
    {
      FindEnabled=false;
      // ViewModel loads data here
      viewModel.LoadData();
      Title=Localization.GetString("SplitItemPage_Heading");
      // Runs after LoadData, so BuildList reads view data that is already loaded.
      InitializeList();
    }

    /// <inheritdoc/>
    public override int MaxSelectionCount => 1;

    #region Layout

    /// <inheritdoc/>
    protected override View CreateScrollBlock()
    {
      View scrollBlock=base.CreateScrollBlock();
      // The base call above creates SelectListView, so it must run before the row height is
      // scaled. For example, a height of 40 becomes 52 after the int cast.
      SelectListView.RowHeight=(int)(1.3*SelectListView.RowHeight);
      return scrollBlock;
    }

    /// <inheritdoc/>
    protected override View CreateTopBlock()
    {
      VerticalStackLayout topBlock=new VerticalStackLayout
      {
        Padding=new Thickness(5,5,5,15),
        VerticalOptions=LayoutOptions.Start,
        Children={
          GetRollupItemView(),
          GetPromptView()
        }
      };
      return topBlock;
    }

    /// <inheritdoc/>
    protected View GetRollupItemView()
    {
      // The summary tier is bound to RollupModel, not to any single row.
      ItemTierLayout tierLayout=new ItemTierLayout(null,null,null)
      {
        BindingContext=ViewModel.RollupModel
      };
      return tierLayout;
    }

    /// <inheritdoc/>
    protected View GetPromptView()
    {
      Label label=CreateLabel("SplitItem_Propmpt",ViewModel.Prompt,NamedSize.Medium,FontAttributes.None);
      label.Margin=new Thickness(10,25);
      return label;
    }

    /// <inheritdoc/>
    protected List<SelectListItem> BuildList()
    {
      List<PartialItemViewData> partialItemViewDatas=ViewModel.PartialItemViewDatas;
      List<SelectListItem> itemList=new List<SelectListItem>();
      // One row per view data entry, in the view model's order. If the source list is empty, the
      // page shows no rows.
      foreach(PartialItemViewData piViewData in partialItemViewDatas)
      {
        itemList.Add(new PartialItemListItem(piViewData));
      }
      return itemList;
    }

    /// <inheritdoc/>
    protected override void AcceptSelections()
    {
      // this doesn't completely make sense for our model, so we are taking it over and using the PartialItem
      // selections to drive some specific control states
    }

    /// <inheritdoc/>
    protected PartialItemViewData GetCurrentSelection()
    {
      // Returns the view data of the first PartialItemListItem among the selections, or null when
      // nothing is selected. With MaxSelectionCount of 1 there is normally at most one selection.
      List<SelectListItem> selections=GetSelections();
      if(selections.Count>0)
      {
        foreach(SelectListItem item in selections)
        {
          if(item is PartialItemListItem listItem)
          {
            return listItem.ViewData;
          }
        }
      }
      return null;
    }

    /// <inheritdoc/>
    protected override void UnselectItem(SelectListItem item)
    {
      base.UnselectItem(item);
      // Unselecting hides all four buttons whatever the row's flags, so no action can run without
      // a selection.
      AdjustButton.IsVisible=false;
      RestoreButton.IsVisible=false;
      SelectButton.IsVisible=false;
      ServiceButton.IsVisible=false;
    }

    /// <inheritdoc/>
    protected override void SelectItem(SelectListItem listItem)
    {
      base.SelectItem(listItem);
      if(listItem is PartialItemListItem piListItem)
      {
        // Stored for reference only; the button handlers read the selection again through
        // GetCurrentSelection.
        CurrentViewData=piListItem.ViewData;
        AdjustButton.IsVisible=CurrentViewData.CanAdjust;
        RestoreButton.IsVisible=CurrentViewData.CanRestore;
        SelectButton.IsVisible=CurrentViewData.CanSelect;
        ServiceButton.IsVisible=CurrentViewData.CanService;
      }
    }

    /// <inheritdoc/>
    protected override PageButtonBar BuildButtonBar()
    {
      // ButtonBar must be assigned before the CreateButton calls below, because CreateButton adds
      // each button to it.
      ButtonBar=base.BuildButtonBar();
      AdjustButton=CreateButton("SplitItemPage_Adjust","adjust_item.png",OnAdjust);
      RestoreButton=CreateButton("SplitItemPage_Restore","ic_action_undo.png",OnRestore);
      SelectButton=CreateButton("SplitItemPage_Select","action_search.png",OnSelect);
      ServiceButton=CreateButton("SplitItemPage_Service","ic_action_accept.png",OnService);
      return ButtonBar;
    }

    /// <inheritdoc/>
    protected override void UpdateDoneButtonVisibility()
    {
      // Done is always hidden; work on this page is done through the four action buttons, and
      // AcceptSelections does nothing.
      DoneButton.IsVisible=false;
    }

    /// <inheritdoc/>
    protected View CreateButton(string labelId,string imageName,Action onTap)
    {
      View button=ButtonBar.AddButton(labelId,imageName,onTap);
      // Each button starts hidden until SelectItem shows it according to the selected row's flags.
      button.IsVisible=false;
      return button;
    }
    #endregion

    #region ButtonOps
    /// <inheritdoc/>
    protected void OnAdjust()
    {
      PartialItemViewData viewData=GetCurrentSelection();
      // If nothing is selected, viewData is null and is passed on unchanged; the same holds for
      // the other three handlers.
      ViewModel.OnAdjust(viewData);
    }

    /// <inheritdoc/>
    protected void OnRestore()
    {
      PartialItemViewData viewData=GetCurrentSelection();
      ViewModel.OnRestore(viewData);
    }

    /// <inheritdoc/>
    protected void OnSelect()
    {
      PartialItemViewData viewData=GetCurrentSelection();
      ViewModel.OnSelect(viewData);
    }

    /// <inheritdoc/>
    protected void OnService()
    {
      PartialItemViewData viewData=GetCurrentSelection();
      ViewModel.OnService(viewData);
    }
    #endregion

    /// <inheritdoc/>
    protected override void OnAppearing()
    {
      base.OnAppearing();
      // The warning beep plays only on the first appearance of this page instance; returning to
      // the page later does not play it again.
      if(!PlayedWarning)
      {
        PlatformSpecificService.BadBeep(false);
        PlayedWarning=true;
      }
    }

    /// <inheritdoc/>
    protected override StackLayout BuildRowLayout(SelectListItem item)
    {
      StackLayout rowLayout=base.BuildRowLayout(item);
      // Rows are changed only when the first child of the base layout is a StackLayout; otherwise
      // the base row is returned as it is.
      if(rowLayout.Children[0] is StackLayout txtLayout) 
      {
        // insert our right block before the last view (the spacer)
        View rightBlock=GetRightBlock(item as PartialItemListItem);
        // Inserting at Count-1 places the block before the last child. For example, with three
        // children it goes in at index 2.
        txtLayout.Children.Insert(txtLayout.Children.Count-1,rightBlock);
      }
      return rowLayout;
    }

    /// <inheritdoc/>
    public View GetRightBlock(PartialItemListItem piListItem)
    {
      // Stacks, top to bottom, a spacer, a status label, another spacer and the quantity view, all
      // aligned to the row's end.
      VerticalStackLayout rightBlock=new VerticalStackLayout
      {
        HorizontalOptions=LayoutOptions.End,
        Padding=new Thickness(0,0,5,0),
        Children={
          new XSpacer(5),
          new RoutingStatusLabel("StatusText","Status"),
          new XSpacer(5),
          CreateQtyView(piListItem)
        }
      };
      return rightBlock;
    }

    /// <inheritdoc/>
    protected View CreateQtyView(PartialItemListItem piListItem)
    {
      Label label=new Label
      {
        AutomationId="SplitItem_Tier_Quantity"
      };
      // The text binds by name to QtyLabel on the label's binding context; PartialItemListItem
      // exposes a property of that name.
      label.SetBinding(Label.TextProperty,"QtyLabel");
      label.FontSize=Device.GetNamedSize(NamedSize.Micro,label);
      label.HorizontalTextAlignment=TextAlignment.End;
      VerticalStackLayout layout=new VerticalStackLayout
      {
        HorizontalOptions=LayoutOptions.End,
        Children={
          label
        }
      };
      return layout;
    }

    #region Instantiation

    /// <inheritdoc/>
    public static SplitItemPage Resolve(IUnityContainer container,Item item,bool allowSelect,IDelayedItemOpProcessor delayedItemOpProcessor)
    {
      // since the SplitItemPage can be called from Routing or LoadCart route models
      // we need to manage that here
      container.Resolve<Ralbebex.Mobile.Routing.Model.Interfaces.IRoute>().SelectedItem=item;
      // The route's SelectedItem is set before the view model is resolved.
      SplitItemViewModel viewModel=container.Resolve<SplitItemViewModel>();
      viewModel.DelayedItemOpProcessor=delayedItemOpProcessor;
      viewModel.AllowSelect=allowSelect;
      // The ParameterOverride name must match the page constructor's parameter name "viewModel",
      // or the container will not use this configured instance.
      SplitItemPage page=container.Resolve<SplitItemPage>(new ParameterOverride("viewModel",viewModel));
      return page;
    }
    #endregion
  }
  #region SelectListItem implementation

  /// <inheritdoc/>
  public class PartialItemListItem:SelectListItem
  {
    /// <summary>
    /// Every property below reads through this field, so it must be set (the constructor does this)
    /// before any property is read.
    /// </summary>
    public PartialItemViewData ViewData;

    /// <inheritdoc/>
    public override string Icon
    {
      get
      {
        // Icon choice: an empty PalletId means a loose box; otherwise the pallet shows as broken
        // or whole depending on PalletIsBroken. For example, PalletId "P1" with PalletIsBroken
        // true gives Pallet_broken.png.
        if(string.IsNullOrEmpty(ViewData.PalletId))
        {
          return "Box.png";
        }
        else if(ViewData.PalletIsBroken)
        {
          return "Pallet_broken.png";
        }
        else
        {
          return "Pallet.png";
        }
      }
    }

    /// <inheritdoc/>
    public override string Label => ViewData.PalletLabel;

    /// <inheritdoc/>
    public string StatusText => ViewData.StatusText;

    /// <inheritdoc/>
    public RoutingStatus Status => ViewData.Status;

    /// <inheritdoc/>
    public string QtyLabel => ViewData.QtyLabel;

    /// <inheritdoc/>
    public PartialItemListItem(PartialItemViewData viewData)
    {
      ViewData=viewData;
    }
  }
  #endregion
}
