/*
 * Lets the user pick route templates from a scannable list and hands the chosen ones to the view
 * model. On its first appearance the page loads the view model's data, sets up the list and adds a
 * toolbar. The toolbar is added only when the view model supplies a popup list dialog. List items
 * are built from RouteSelections on the first read of SelectListItems and then reused. Accepting
 * passes the template of each selected RouteSelectListItem to the view model. If nothing is
 * selected, an alert is shown instead.
 */
namespace Ralbebex.Mobile.Ui.Views
{
  using System.Collections.Generic;
  using GARVEVEX.Foundation.Ui.Dialogs;
  using Mobile.Core.Messages;
  using Mobile.Ui.ViewModels;
  using UiElements;

  /// <summary>
  /// Page to choose routes
  /// </summary>
  public class RouteSelectPage : SelectListPageBase
  {
    /// <summary>
    /// The cast relies on the constructor having passed a RouteSelectViewModel to the base.
    /// </summary>
    public RouteSelectViewModel ViewModel => (RouteSelectViewModel) XViewModel;

    public bool IsAddingRoute
    {
      get => ViewModel.IsAddingRoute;
      set => ViewModel.IsAddingRoute = value;
    }

    public override int MaxSelectionCount => ViewModel.MaxSelectionCount;

    private List<SelectListItem> _selectListItems;

    public override List<SelectListItem> SelectListItems
    {
      get
      {
        // The list is built on the first read and then reused; nothing in this class resets the
        // cached list.
        if(this._selectListItems == null)
        {
          this._selectListItems = this.BuildList();
        }
        
        return this._selectListItems;
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public RouteSelectPage(RouteSelectViewModel viewModel) : base(viewModel)
    {
      this.IsScannablePage = true;
      this.Title = this.Localization.GetString("RouteSelect_Heading");
    }

    public override void AlertItemNotFound(string barcode)
    {
      Alert(Localization.Format("RouteSelect_BarcodeNotFound", barcode),
            Title,
            "OK",
            null,
            true,
            true);
    }

    public override void AlertMaxItemsSelected()
    {
      Alert(Localization.Format("RouteSelect_MaxItemsSelected",
            this.MaxSelectionCount),
            Title,
            null,
            null,
            true, false);
    }
    
    protected List<SelectListItem> BuildList()
    {
      // Each route selection becomes one RouteSelectListItem, in the same order as
      // RouteSelections.
      var items = this.ViewModel.RouteSelections;
      var listItems = new List<SelectListItem>();

      items.ForEach(routeSelection => listItems.Add(new RouteSelectListItem(routeSelection)));
      return listItems;
    }

    protected override void AcceptSelections()
    {
      var selections = this.GetSelections();

      // With an empty selection the view model is never called; an alert is shown instead.
      if(selections.Count > 0)
      {
        var routeList = new List<SyncResponseRouteTemplate>();

        foreach(SelectListItem item in selections)
        {
          // Selected items that are not RouteSelectListItem are skipped, so routeList can be
          // shorter than selections.
          if(item is RouteSelectListItem li)
          {
            routeList.Add(li.RouteTemplate);
          }
        }

        ViewModel.AcceptSelections(routeList);
      }
      else
      {
        // The key is localized by the dialog; the title is the page's, like the other alerts on
        // this page.
        Alert("RouteSelect_NoRoutesSelected", Title, null, null, true, false);
      }
    }

    /// <summary>
    /// On appearing
    /// </summary>
    protected override void OnAppearing()
    {
      base.OnAppearing();

      // The flag makes loading, list setup and toolbar creation run only on the first appearance;
      // later appearances just run the base handler.
      if(!this.pageInitialized)
      {
        this.pageInitialized = true;
        // Data is loaded before the list is initialized.
        ViewModel.LoadData();

        this.InitializeList();
          
        // The toolbar is created only when the view model returns a PopupListDialog; a null or any
        // other result leaves the page without one.
        if (ViewModel.CreateToolbarDialog() is PopupListDialog dialog)
        {
          this.CreateToolbar(() => dialog.Show(), true);
        }
      }
    }

    private bool pageInitialized;
  }

  public class RouteSelectListItem : SelectListItem
  {
    public override string Icon => "Revisit.png";
    /// <summary>
    /// The row label is the template's Key.
    /// </summary>
    public override string Label => RouteTemplate.Key;

    /// <summary>
    /// TemplateRoute that we are selecting
    /// </summary>
    public SyncResponseRouteTemplate RouteTemplate;

    /// <summary>
    /// Constructor
    /// </summary>
    public RouteSelectListItem(SyncResponseRouteTemplate routeTemplate)
    {
      this.RouteTemplate = routeTemplate;
    }
  }
}
