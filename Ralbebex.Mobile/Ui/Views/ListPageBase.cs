using System;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Enums;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.XamlControls;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// An abstract page for creating item-list with columns
    /// </summary>
    /// <seealso cref="MlxViewBase" />
    public abstract class ListPageBase : MlxViewBase
    {
        protected bool IsCreated;
        protected SwipeListView SwipeListView;
        protected ScanView ScanView;

        // These are used to keep track of the filter entry field purely so we can access the resulting text
        // and set the viewmodel "filterText" property for use in determining which list items should be
        // visible.  We could eliminate the field here, but then we'd need to arbitraily find the text box
        // within the layout to access the text which is a little kludgy.
        private string _filterText = string.Empty;
       
        /// <summary>
        /// Gets the localized empty list message.
        /// </summary>
        /// <value>
        /// The empty list message.
        /// </value>
        public virtual string EmptyListMessage => Localization.GetString("List_NoSearchResults");

        /// <summary>
        /// Called when the [swipe to action item].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        public abstract void OnSwipeToActionItem(object sender, ClickEventArgs e);

        /// <summary>
        /// Gets the find text box.
        /// </summary>
        /// <value>
        /// The find text box.
        /// </value>
        private Entry FindTextBox { get; set; }

        /// <summary>
        /// Builds the list tier layout.
        /// This will actually return the tier layout configured for the page
        /// </summary>
        /// <returns></returns>
        public abstract TierLayoutBase BuildListTierLayout();

        /// <summary>
        /// Gets the filter text.
        /// </summary>
        /// <value>
        /// The filter text.
        /// </value>
        public string FilterText
        {
            get => _filterText;
            set
            {
                // Each assignment refilters the view model immediately, even when the value has
                // not changed.
                _filterText = value;
                ApplyFilter();
            }
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        private ListViewModelBase ViewModel => (ListViewModelBase)XViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ListPageBase" /> class.
        /// </summary>
        public ListPageBase(ListViewModelBase viewModelBase = null) : base(viewModelBase)
        {
            // We now need to ensure the view model doesn't need to be created in derived classes
            BindingContext = this;
        }

        /// <summary>
        /// Builds the swipe list view.
        /// </summary>
        /// <returns></returns>
        private SwipeListView BuildSwipeListView()
        {
            SwipeListView = new SwipeListView();
            SwipeListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Items");
            SwipeListView.LeftColumnClick += LeftColumnTierItemChecked;
            SwipeListView.MiddleColumnSingleClick += MiddleColumnSingleClick;
            SwipeListView.MiddleColumnDoubleClick += MiddleColumnDoubleClick;
            SwipeListView.DeleteItemEvent += ListItemDeleted;
            SwipeListView.ActionButtonClick += ActionButtonClick;
            // The swipe buttons are read once, when the list is built. Buttons the view model
            // changes later are not picked up until the page is rebuilt.
            SwipeListView.SwipeButtonCollection = ViewModel.GetActionButtons();
            SwipeListView.SwipeToActionItem += OnSwipeToActionItem;
            SwipeListView.SetBinding(SwipeListView.DisableSwipeGestureProperty, "DisableSwipeGesture");
            // The view model keeps a reference to this list so it can drive it. A rebuild replaces
            // both the page field and the view model's reference.
            ViewModel.SwipeListView = SwipeListView;
            SwipeListView.SetBinding(IsVisibleProperty, "ListViewIsVisible");
            // Rows are produced through the template selector, which calls BuildListTierLayout, so
            // each derived page defines its own row layout.
            SwipeListView.ItemTemplate = new ListPageTemplateSelector { BuildListTierLayout = BuildListTierLayout,  SwipeListView = SwipeListView }.Template;
            SwipeListView.RowHeight = ViewModel.GetListRowHeight();

            App.BindDefaultBackgroundColor(SwipeListView);
            return SwipeListView;
        }

        /// <summary>
        /// Builds the empty view.
        /// </summary>
        /// <returns></returns>
        private EmptySearchView BuildEmptyView()
        {
            var emptyResultsLayout = new EmptySearchView(EmptyListMessage);
            emptyResultsLayout.SetBinding(IsVisibleProperty, "EmptyViewIsVisible");
            return emptyResultsLayout;
        }

        /// <summary>
        /// Builds the a view that wraps the subheader with an isvisible properly bound to the 
        /// underlying view
        /// </summary>
        /// <returns></returns>
        private VerticalStackLayout BuildWrappedSubheader()
        {
            View subheader = BuildSubheader();
            // A null subheader means no row is added for it, so the wrapper's IsVisible is always
            // true when it exists.
            if (subheader != null)
            {
                return new VerticalStackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    IsVisible = subheader != null,
                    Children = { subheader }
                };
            }
            return null;
        }

        /// <summary>
        /// Builds the list page grid.
        /// </summary>
        /// <returns></returns>
        protected virtual Grid BuildListPageGrid()
        {
            Application app = App;

            Grid grid = app.BindDefaultBackgroundColor(new Grid
            {
                Padding = 0,
                ColumnSpacing = 0,
                RowSpacing = 0,
                Margin = new Thickness(0, 0, 0, 0)
            });

            VerticalStackLayout subheader = BuildWrappedSubheader();
           
            var routingStatus = BuildRoutingStatusLabel();
            // With the embedded scan layout on, this view is the orientation grid that holds both
            // the scanner and the list, so that grid becomes the single star row further down.
            View listView = ViewModel.UseEmbededScanLayout ? BuildSwipeListWithScanView() : BuildSwipeListView();
            var infoBar = BuildInfoBar();
            var emptyResultsLayout = BuildEmptyView();
            var buttonBar = BuildButtonBar();
            var findBar = CreateFindBar();

            // Go through all the visible views and add them to the grid - the layout itself if responsible for handling
            // when the contents exceed the screen size
            var visibleViews = new View[] { findBar, subheader, emptyResultsLayout, listView, routingStatus, infoBar, buttonBar }.Where(row => row != null);
            
            foreach (View view in visibleViews)
            {
                // Only the list row takes the leftover height (star); every other row sizes to its
                // content. Putting the list anywhere but this star row would leave it no room to
                // fill the page.
                if (view == listView)
                {
                    grid.RowDefinitions.Add(new RowDefinition{Height = new GridLength(1, GridUnitType.Star)});
                }
                else
                {
                    grid.RowDefinitions.Add(new RowDefinition{Height = new GridLength(1, GridUnitType.Auto)});
                }
            }

            //Now we know how many rows, add the views
            int index = 0;
            foreach (View view in visibleViews)
            {
                grid.Children.Add(view, 0, index++);
            }
            return grid;
        }

        /// <summary>
        /// Builds the list page.
        /// </summary>
        public virtual void BuildListPage()
        {
            // Build failures are logged rather than thrown, and IsCreated stays false in that
            // case, so callers can check it.
            try
            {
                Content = BuildListPageGrid();
                IsCreated = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "ListPage creation exception");
            }
        }

        /// <summary>
        /// Builds the subheader.
        /// </summary>
        /// <returns>
        /// The subheader view - may be null in which case the view will not be shown
        /// </returns>
        protected virtual View BuildSubheader()
        {
            return null;
        }

        /// <summary>
        /// Builds the swipe list view also includes scanning capabilities
        /// </summary>
        /// <returns></returns>
        private View BuildSwipeListWithScanView()
        {
            // The scan view must exist before the orientation handler runs, because the handler
            // places it.
            ScanView = BuildScanView();
            var lv = BuildSwipeListView();
            Application app = App;
            Grid scanGrid = app.BindDefaultBackgroundColor(new Grid
            {
                Padding = 0,
                ColumnSpacing = 0,
                RowSpacing = 0,
                Margin = new Thickness(0, 0, 0, 0)
            });
            
            // We don't need the 3rd argument to this constructor since our container manages our lifetime after we have 
            // been built
            var orientationView = new OrientationHandlingView<Grid>(scanGrid, (Grid grid, GARVEVEX.Foundation.Core.Enums.DeviceOrientation orientation) =>
            {
                // The handler rebuilds the layout from scratch for each orientation. ScanView and
                // lv are reused instead of rebuilt, so they must be detached and the old row and
                // column definitions dropped before they are placed again.
                grid.Children.Clear();
                grid.RowDefinitions.Clear();
                grid.ColumnDefinitions.Clear();

                // A binding cannot be shared between two definitions, so a new one is made on
                // every rebuild. The converter turns IsEmbeddedScanLayoutVisible into the
                // scanner's column width or row height, and "*" is passed through to it as the
                // converter parameter.
                var gridLengthBinding = new Binding("IsEmbeddedScanLayoutVisible",
                    BindingMode.OneWay,
                    new BoolToGridLengthConverter(),
                    "*");

                // In landscape the scanner sits to the left of the list. In portrait it sits above
                // the list. In both cases the list takes the remaining star space.
                if (orientation == GARVEVEX.Foundation.Core.Enums.DeviceOrientation.Landscape)
                {
                    var columnDefinition = new ColumnDefinition();
                    columnDefinition.SetBinding(ColumnDefinition.WidthProperty, gridLengthBinding);
                    grid.ColumnDefinitions.Add(columnDefinition);
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    grid.Children.Add(ScanView, 0, 0);
                    grid.Children.Add(lv, 1, 0);
                }
                else
                {
                    var rowDefinition = new RowDefinition();
                    rowDefinition.SetBinding(RowDefinition.HeightProperty, gridLengthBinding);
                    grid.RowDefinitions.Add(rowDefinition);
                    grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                    grid.Children.Add(ScanView, 0, 0);
                    grid.Children.Add(lv, 0, 1);
                }
            });
            return orientationView.View;
        }

        /// <summary>
        /// Builds the scan view.
        /// </summary>
        /// <returns></returns>
        private ScanView BuildScanView()
        {
            var scanView = new ScanView
            {
                ViewFinderType = ScanningViewFinderType.ShortWide,
            };
            // The scanner's visibility and its scanning state are bound separately, so it can be
            // shown without actively scanning.
            scanView.SetBinding(IsVisibleProperty, "IsEmbeddedScanLayoutVisible");
            scanView.SetBinding(ScanView.ScanEnabledProperty, "EmbeddedScanningEnabled");
        
            return scanView;
        }

        /// <summary>
        /// Returns a view serving as a subheader spacer, currently this is merely
        /// a shorter separator value
        /// </summary>
        /// <returns></returns>
        protected View SubheaderSpacer()
        {
            return new XSeparator(5);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Builds the routing status label.
        /// </summary>
        protected virtual RoutingStatusLabel BuildRoutingStatusLabel()
        {
            return null;
        }

        protected override void ScanBarcode()
        {
            // When the embedded layout is in use, scanning only reveals the built-in scanner. The
            // base scanner runs only when no embedded layout exists.
            ViewModel.IsEmbeddedScanLayoutVisible = ViewModel.UseEmbededScanLayout;
            if (ViewModel.IsEmbeddedScanLayoutVisible == false)
            {
                base.ScanBarcode();
            }
        }

        protected override void HandleBarcode(BarcodeResult result)
        {
            // Failed results and blank or whitespace-only barcodes are ignored. Anything with
            // Manual symbology counts as typed, not scanned.
            if (result.Success && !string.IsNullOrEmpty(result.Barcode))
            {
                if (!string.IsNullOrEmpty(result.Barcode?.Trim()))
                {
                    ProcessBarcode(result.Barcode, result.Symbology != Symbology.Manual);
                }
            }
        }

        protected virtual void ProcessBarcode(string barcode, bool isScanned)
        {
            var row = FindMatch(barcode);
            if (row != null)
            {
                // The matched row is scrolled to and selected before OnItemScanned runs.
                SwipeListView.ScrollToAndSelectItem(row);
                // Use task delay to allow the list to finish its rebuild (done when setting is checked).
                // Otherwise, the listview visual elements can end up drawn over the overlay.
                ExtDevice.OnPlatform(() =>
                {
                    // On the platform picked by the first delegate, the callback waits 250 ms on a
                    // background task and then hops back to the main thread, because OnItemScanned
                    // touches the UI. The other platforms call it directly.
                    Task.Run(async () =>
                    {
                        await Task.Delay(250);
                        Device.BeginInvokeOnMainThread(() => OnItemScanned(row, barcode));
                    });
                }, 
                () =>
                {
                    OnItemScanned(row, barcode);
                });
            }
            else
            {
                // When no row matches, subclasses decide the response, and they learn whether the
                // input was scanned or typed.
                ItemNotFound(barcode, isScanned);
            }
        }

        /// <summary>
        /// Called when no item matches the barcode.
        /// </summary>
        /// <param name="barcode">The barcode.</param>
        /// <param name="isScanned">Whether the barcode was scanned rather than typed.</param>
        public abstract void ItemNotFound(string barcode, bool isScanned);

        /// <summary>
        /// Called when [item scanned].
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="barcode">The barcode.</param>
        public abstract void OnItemScanned(SwipeTierModelBase row, string barcode);

        /// <summary>
        /// Called when [selection changed].
        /// </summary>
        /// <param name="row">The row.</param>
        public virtual void OnSelectionChanged(SwipeTierModelBase row)
        {
        }

        /// <summary>
        /// Scrolls to item.
        /// </summary>
        public virtual void ScrollToItem() { }

        /// <summary>
        /// Finds the match.
        /// </summary>
        /// <param name="matchStr">The match string.</param>
        /// <returns></returns>
        protected virtual SwipeTierModelBase FindMatch(string matchStr)
        {
            return ViewModel.FindMatch(matchStr);
        }

        /// <summary>
        /// Toggles the find layout and bar visibility
        /// </summary>
        protected void ToggleFindLayout()
        {
            // Opening the find bar clears and focuses the entry first. Closing it clears
            // FilterText, which runs ApplyFilter and so shows the full list again.
            bool show = !ViewModel.IsFindLayoutVisible;
            if (show)
            {
                FindTextBox.Text = "";
                FindTextBox.Focus();
            }
            ViewModel.IsFindLayoutVisible = show;
            // The change is raised explicitly so the find bar's IsVisible binding updates.
            ViewModel.OnPropertyChanged("IsFindLayoutVisible");

            if (!show)
            {
                FindTextBox.Unfocus();
                FilterText = "";
            }
        }

        private StackLayout CreateFindBar()
        {
            var findBar = new StackLayout
            {
                Padding = 5,
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };

            var findBackButton = new Image { Source = ImageUtil.GetImageSource("ic_action_cancel.png", false) };
            findBackButton.AutomationId = "FindBarCancel";
            var cancelTapRecognizer = new TapGestureRecognizer();
            cancelTapRecognizer.Tapped += (s, e) => ToggleFindLayout();
            findBackButton.GestureRecognizers.Add(cancelTapRecognizer);
            var findImage = new Image() { Source = ImageUtil.GetImageSource("action_search.png", false) };

            FindTextBox = new Entry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Create(KeyboardFlags.Spellcheck),
                Placeholder = Localization.GetString("Common_FilterPlaceholder")
            };
            FindTextBox.TextChanged += (sender, e) =>
            {
                // Animations are turned off briefly on each keystroke, because every change
                // refilters the list.
                Container.Resolve<IPlatformSpecificService>().DisableAnimationsTemporary();
                FilterText = e.NewTextValue;
            };
            // Pressing enter treats the filter text as a typed barcode. Blank text is ignored here
            // so that it never reaches HandleBarcode.
            FindTextBox.Completed += (sender, e) =>
            {
                if (StringUtil.IsEmptyTrimmed(FilterText))
                {
                    return;
                }
                
                BarcodeResult result = new BarcodeResult(FilterText, Symbology.Manual);

                HandleBarcode(result);
                // Clearing the entry raises TextChanged, which resets FilterText and the list
                // filter before ScrollToItem runs.
                FindTextBox.Text = string.Empty;
                ScrollToItem();
            };

            findBar.Children.Add(findImage);
            findBar.Children.Add(FindTextBox);
            findBar.Children.Add(findBackButton);
            var separator = new XSeparator();

            var grid = new StackLayout
            {
                Padding = 0,
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                Children = { findBar, separator }
            };

            // The find bar is built on every page build, but it is shown only while
            // IsFindLayoutVisible is true.
            grid.SetBinding(IsVisibleProperty, "IsFindLayoutVisible");

            return grid;
        }

        /// <summary>
        /// Applies the filter.
        /// </summary>
        protected virtual void ApplyFilter()
        {
            ViewModel.FilterText = FilterText;
        }

        /// <summary>
        /// Builds the information bar.
        /// </summary>
        /// <returns></returns>
        protected virtual PageInfoBar BuildInfoBar()
        {
            // These are placeholder label texts that derived pages are expected to override.
            return new PageInfoBar { LeftLabelText = "Add left info", RightLabelText = "Add right info" };
        }

        /// <summary>
        /// Builds the button bar.
        /// No buttons = null
        /// </summary>
        /// <returns>
        /// A button bar or null
        /// </returns>
        protected virtual PageButtonBar BuildButtonBar()
        {
            return base.BuildButtonBar();
        }

        /// <summary>
        /// Called when [tier click].
        /// </summary>
        /// <param name="tierId">The tier identifier.</param>
        protected virtual void OnTierClick(string tierId)
        {
            // Any toast still showing is cleared on every tier click before subclass handling.
            Toast.Clear();
        }

        /// <summary>
        /// Selects all checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        protected void SelectAllChecked(object sender, ClickEventArgs e)
        {
            ViewModel.SelectAllItems(e.IsClicked);
        }

        /// <summary>
        /// Left columns the tier item checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        protected void LeftColumnTierItemChecked(object sender, ClickEventArgs e)
        {
            ViewModel.OnTierSelected(e.Id, e.IsClicked);
        }

        /// <summary>
        /// Middle column single click
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        protected virtual void MiddleColumnSingleClick(object sender, ClickEventArgs e)
        {
            OnTierClick(e.Id);
        }

        /// <summary>
        /// Middle column double click
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        protected virtual void MiddleColumnDoubleClick(object sender, ClickEventArgs e)
        {
            DrillDown();
        }

        /// <summary>
        /// Drills down.
        /// </summary>
        protected virtual void DrillDown()
        {
            // With no argument, the drill-down uses the tier id currently stored on the view
            // model.
            DrillDown(ViewModel.DrillDownTierId);
        }

        /// <summary>
        /// Drills down.
        /// </summary>
        /// <param name="tierId">The tier identifier.</param>
        protected virtual void DrillDown(string tierId)
        {
        }

        /// <summary>
        /// List item deleted (Swipe from right to left.
        /// Matched with the ActionButtonClick.
        /// These two events are merged into a single one when user provides the custom action button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        protected void ListItemDeleted(object sender, ClickEventArgs e)
        {
            // The item id is passed to the view model as a string.
            ViewModel.RemoveListItem(e.Id.ToString());
        }

        /// <summary>
        /// Action item button was clicked.
        /// Matched with the ListItemDeleted.
        /// These two events are merged into a single one when user provides the custom action button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        protected void ActionButtonClick(object sender, ClickEventArgs e)
        {
            ViewModel.ActionButtonClick(e.Id, e.ActionType);
        }

        /// <summary>
        /// Lists the view reset click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ClickEventArgs" /> instance containing the event data.</param>
        protected void ListViewResetClick(object sender, ClickEventArgs e)
        {
            ViewModel.ResetItems();
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Scanning resumes on return to the page only when an embedded scanner was built. The
            // find entry is cleared, which also resets the filter.
            ScanView?.ResumeScan();
            if (FindTextBox != null)
            {
                FindTextBox.Text = string.Empty;
            }
        }

        public void OnStatusChanged()
        {
            // A status change rebuilds the whole page, which creates a new list, scan view and
            // find bar and replaces the view model's list reference.
            BuildListPage();
        }
    }
}
