using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.SwipeElements;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    /// <summary>
    /// This class supports the binding mechanism of the Ralbebex.Mobile.UiControls.SwipeListView.
    /// </summary>
    public abstract class ListViewModelBase : MlxViewModel, ISwipeListViewModel
    {
        #region Attributes

        private string _filterText = string.Empty;
        private bool _isFindLayoutVisible;
        private bool _disableSwipeGesture;

        [Unity.Dependency]
        public PropertyExtractor PropExtractor { get; set; }

        #endregion

        public SwipeListView SwipeListView { get; set; }

        #region Constructor

        protected ListViewModelBase()
        { }

        #endregion

        #region Views binding

        /// <summary>
        /// Tier model item manager
        /// </summary>
        private TierModelCollectionManager _tmManager;

        public TierModelCollectionManager TierModelCollectionManager
        {
            get { return _tmManager; }
            set { _tmManager = value; }
        }

        public virtual int GetListRowHeight()
        {
            return 80;
        }

        /// <summary>
        /// The list of tier model to show
        /// </summary>
        public TierModelBaseCollection Items
        {
            get
            {
                if (_tmManager == null)
                {
                    InitializeItemManager();
                }
                // Reading Items creates the manager and loads the entries on first access, so any
                // binding to Items also starts the initial load.
                return _tmManager.FilteredItems;
            }
            set
            {
                throw new NotSupportedException("ListViewModelBase.Items can not be set");
            }
        }

        public TierModelBaseCollection UnfilteredItems
        {
            get
            {
                if (_tmManager == null)
                {
                    InitializeItemManager();
                }
                // Shares the lazy initialisation with Items: whichever of the two is read first
                // builds the manager and loads the data.
                return _tmManager.UnfilteredItems;
            }
            set
            {
                throw new NotSupportedException("ListViewModelBase.UnfilteredItems can not be set");
            }
        }

        /// <summary>
        /// Removes the specified TierModelBase from all models
        /// </summary>
        /// <param name="tmb"></param>
        public void RemoveItemFromList(SwipeTierModelBase tmb)
        {
            // The entry is removed from both the unfiltered and the filtered collection so that
            // the next filter pass cannot bring it back.
            this.UnfilteredItems.Remove(tmb);
            this.Items.Remove(tmb);
        }

        /// <summary>
        /// For each tier model implementation the Tier Collection Manager has
        /// to be initialized. It's a helper class that helps to handle
        /// the tier model list filtering.
        /// </summary>
        protected void InitializeItemManager(bool loadItems = true)
        {
            // Replaces any existing manager, so the lists the old manager held are dropped rather
            // than merged.
            _tmManager = new TierModelCollectionManager(this.Logger);

            if (loadItems)
            {
                // Initial loading
                LoadItems(_tmManager);
            }

            // Loader method to load the items on each refresh
            _tmManager.Loader = new TierModelCollectionManager.TierModelBaseLoader(LoadItems);
            // The callback is wired after the initial load, so that load raises no update through
            // the manager; the direct call below covers it instead.
            _tmManager.OnFilteredListUpdate = new Action(OnFilteredListUpdate);
            // Perform the initial update
            OnFilteredListUpdate();
        }

        /// <summary>
        /// Resets the item and manager
        /// </summary>
        public virtual void ResetItems()
        {
            ResetItems(false);
        }

        /// <summary>
        /// Resets the item and manager
        /// </summary>
        public virtual void ResetItems(bool reloadUnfiltered)
        {
            // Animations are turned off before the reset so that clearing and refilling the list
            // does not play as a series of row animations.
            Resolve<IPlatformSpecificService>().DisableAnimationsTemporary();
            if (_tmManager != null)
            {
                _tmManager.Reset(reloadUnfiltered);
            }
            ResetList();
        }

        /// <summary>
        /// The filter text shall be the single point of contact to
        /// change the filter settings of the TierModelCollectionManager
        /// </summary>
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                _filterText = value;
                // _tmManager is not created here, so setting FilterText before Items or
                // UnfilteredItems has been read throws a NullReferenceException.
                _tmManager.FilterText = _filterText;
            }
        }

        public virtual ActionButtonCollection GetActionButtons()
        {
            return null;
        }


        /// <summary>
        /// True if the Item list is empty
        /// </summary>
        public virtual bool EmptyViewIsVisible
        {
            get { return Items == null || Items.Count == 0; }
        }

        /// <summary>
        /// Not EmptyViewIsVisible
        /// </summary>
        public virtual bool ListViewIsVisible
        {
            get { return !EmptyViewIsVisible; }
        }

        public bool IsFindLayoutVisible
        {
            get { return _isFindLayoutVisible; }
            set
            {
                _isFindLayoutVisible = value;
                // Raises the notification for this property and for IsFindButtonVisible,
                // because the find button's visibility depends on the find layout's state.
                OnPropertyChanged("IsFindLayoutVisible");
                OnPropertyChanged("IsFindButtonVisible");
            }
        }

        public virtual bool IsVisibleListViewReset
        {
            // Items creates the manager on first read, so this is never null, unlike the null
            // checks on Items elsewhere.
            get { return Items.Count > 0; }
        }

        /// <summary>
        /// If true the Start/End navigation actions are visible on
        /// the footer button bar.
        /// </summary>
        public virtual bool StatusIconIsVisible
        {
            get
            {
                bool ret = false;
                if (Items != null)
                {
                    // The cast throws InvalidCastException if any entry is not an ItemTierModel,
                    // so this property suits only lists of items.
                    List<ItemTierModel> checkedEntries = Items.Cast<ItemTierModel>().Where(o => o.IsSelected).ToList();
                    // Enable the footer buttons also  if StartCart is pending and Cart is checked.
                    ret = checkedEntries.Count >= 1 &&
                        (checkedEntries.All(i => i.Item.CanStatus) ||
                        Resolver.Resolve<LoadCartUtil>().IsLoadingCartStarted);
                }
                return ret;
            }
        }

        /// <summary>
        /// If true at least one list entry is checked
        /// </summary>
        public virtual bool CheckBoxItemChecked
        {
            get
            {
                if (Items != null)
                {
                    return Items.Any(o => o.IsSelected);
                }
                return false;
            }
        }

        /// <summary>
        /// If true exactly one entry is checked
        /// </summary>
        public virtual bool IsOnlyOneItemChecked
        {
            get
            {
                // An empty or null list counts as zero checked entries, so the result is false.
                return (Items?.Count(i => i.IsSelected) ?? 0) == 1;
            }
        }

        public virtual bool DrillDownVisible
        {
            get
            {
                return Items != null
                    && Items.Any()
                    && Items.CheckedEntries.Count == 1
                    && !HideButtons;
            }
        }

        public virtual bool IsFindButtonVisible
        {
            get
            {
                if (Items != null && Items.Any())
                {
                    // The second clause reduces to !IsFindLayoutVisible. The button is hidden only
                    // while an entry is checked and the find layout is open.
                    if (!CheckBoxItemChecked || (CheckBoxItemChecked && !IsFindLayoutVisible))
                    {
                        return !HideButtons;
                    }
                }
                return false;
            }
        }

        public virtual bool HideButtons
        {
            get { return false; }
        }

        public virtual bool DisableSwipeGesture
        {
            get { return _disableSwipeGesture; }
            set
            {
                _disableSwipeGesture = value;
                OnPropertyChanged("DisableSwipeGesture");
            }
        }

        public virtual bool IsVisibleInList(SwipeTierModelBase tmb)
        {
            if (tmb == null)
            {
                // it it's not initialized yet --> hide
                return false;
            }

            // Check filtered list
            if (!this.TierModelCollectionManager.CheckFilter(tmb, matchFindCriteria: true))
            {
                return false;
            }

            if (tmb is StopTierModel)
            {
                // A value of zero or less means no limit on stops ahead, so every stop that passes
                // the filter is shown.
                if (Config.NumberOfStopsAhead <= 0)
                {
                    return true;
                }
                else
                {
                    // only show the n stops which are in front of the current stop
                    return this.TierModelCollectionManager.FilteredItems.Contains(tmb);
                }
            }
            return true;
        }
        #endregion

        #region Item List action

        /// <summary>
        /// Removes the item from visible list. If the item is not contained -> Nothing is done.
        /// </summary>
        /// <param name="id">unique id</param>
        public virtual void RemoveListItem(string id)
        {
            if (Items != null && id != null)
            {
                RemoveListItem(Items.GetById(id));
            }
        }

        public string GetRouteAndCenterInfo()
        {
            StringBuilder sb = new StringBuilder();
            IDeviceInfo deviceInfo = Resolve<IDeviceInfo>();
            sb.Append(deviceInfo.CenterKey);
            sb.Append("/");
            IRoute currentRoute = Resolve<IRoute>();
            sb.Append(currentRoute.Name);
            return sb.ToString();
        }

        /// <summary>
        /// Removes the item from the visible list.
        /// </summary>
        /// <param name="tmb">The TierModelBase object.</param>
        public virtual void RemoveListItem(SwipeTierModelBase tmb)
        {
            if (tmb == null)
            {
                return;
            }

            // Deferred to the UI thread because it changes the bound collection and the list view.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!IsVisibleInList(tmb))
                {
                    // The entry is deselected before removal so it does not remain counted among
                    // the checked entries.
                    tmb.IsSelected = false;
                    Items.Remove(tmb);
                    _tmManager.OnFilteredListUpdate();
                }
                else
                {
                    // An entry that still qualifies stays in the list and is only redrawn with its
                    // changed properties.
                    tmb.OnPropertiesChanged();
                    ResetList();
                }
            });
        }

        public void ResetList()
        {
            if (SwipeListView != null)
            {
                 // iOS refreshes the list in place. Other platforms need the ItemsSource to be
                 // swapped to re-render changed rows.
                 if (ExtDevice.iOS)
                {
                    SwipeListView.Update();
                }
                else
                {
                    // ItemSource is set if the item entry view has some changes.
                    // Set ItemSource to null and the old value to trigger the refresh.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IEnumerable itemsSourceTemp = SwipeListView.ItemsSource;
                        // A null source is left untouched, because swapping it would change
                        // nothing.
                        if (itemsSourceTemp != null)
                        {
                            SwipeListView.ItemsSource = null;
                            SwipeListView.ItemsSource = itemsSourceTemp;
                        }
                    });
                }
            }
        }

        #endregion
        #region Button check

        ///<summary>
        /// Selects or deselects all items that are shown in the UI.
        /// For all affected items DirtyEvent is being activated.
        /// </summary>
        /// <param name="isSelectAll">True if all items shall be selected, false if all items shall be deselected</param>
        public virtual void SelectAllItems(bool isSelectAll)
        {
            // Only filtered entries are affected, so entries hidden by the current filter keep
            // their selection.
            Items.ForEach(i => i.IsSelected = isSelectAll);
            OnPropertyChanged("Items");
            OnPropertyChanged("DrillDownVisible");
            OnPropertyChanged("StatusIconIsVisible");
            OnPropertyChanged("IsFindButtonVisible");
            // Runs after the property notifications so listeners see the new selection state, and
            // before the list redraws.
            OnListEntryCheckUpdate();
            ResetList();
        }

        #endregion

        #region Update methods

        public virtual void OnFilteredListUpdate()
        {
            OnPropertyChanged("Items");
            OnPropertyChanged("EmptyViewIsVisible");
            OnPropertyChanged("ListViewIsVisible");
            OnPropertyChanged("DrillDownVisible");
            OnPropertyChanged("IsVisibleListViewReset");
            OnPropertyChanged("IsFindButtonVisible");
        }

        public virtual void OnListEntryCheckUpdate()
        {
            OnPropertyChanged("CheckBoxItemChecked");
            OnPropertyChanged("IsFindButtonVisible");
        }
        #endregion

        #region Misc

        public virtual string DrillDownTierId
        {
            get
            {
                string result = string.Empty;
                if (Items.Count > 0)
                {
                    List<SwipeTierModelBase> checkedEntries = Items.CheckedEntries;
                    // If nothing is checked, the first visible entry serves as the drill-down
                    // target.
                    result = checkedEntries.Count > 0 ? checkedEntries[0].TierId : Items[0].TierId;
                }
                return result;
            }
        }

        #endregion

        #region Abstract Members

        public abstract void LoadItems(TierModelCollectionManager tmcMgr);

        public abstract void OnTierSelected(string tierId, bool selected);

        public abstract void ActionButtonClick(string tierId, int actionType);

        #endregion


        #region Lader Integration

        /// <summary>
        /// True iff cart is a location or the current stop has one location contained that
        /// fits the condition.
        /// </summary>
        /// <param name="stop"></param>
        /// <returns></returns>
        protected bool IsLocationInstructionExpressionTrue(Stop stop)
        {
            // stop.GeoStops is expected to be non-null. One matching location is enough to return
            // true.
            foreach (Stop loc in stop.GeoStops)
            {
                if (PropExtractor.EvaluateQueryExpression(loc, Config.LocExpression))
                {
                    return true;
                }
            }
            return false;
        }

         [Publishes("StopNavActionDialog", typeof(EventHandler<StopNavActionDialogEventArgs>))]
        public event EventHandler<StopNavActionDialogEventArgs> StopNavActionDialogEvent;

        protected void DisplayLocationInstructionDialog(Stop stop,
            Action stopStatusAction,
            bool publishStopNavEvent = false,
            int debounceMSecs = 0)
        {
            if (publishStopNavEvent)
            {
                // Clicks are blocked while the dialog is open. The block is lifted only on OK,
                // after a debounce of debounceMSecs.
                PublishStopNavActionDialogEvent(true);
            }

            DialogBase dialog = new Ui.Dialogs.LocationInstructionDialog(stop);
            dialog.OnOk = () =>
            {
                if (publishStopNavEvent)
                {
                    PublishStopNavActionDialogEvent(false, debounceMSecs);
                }
                // The status action runs only after the user confirms, and after the unblock event
                // has been published.
                stopStatusAction();
            };
            dialog.Show();
        }

        private void PublishStopNavActionDialogEvent(bool blockClicks, int debounceMSecs = 0)
        {

            new EventUtil().PublishEvent(
                    this,
                    StopNavActionDialogEvent,
                    new StopNavActionDialogEventArgs()
                    {
                        BlockClicks = blockClicks,
                        DebounceMsecs = debounceMSecs
                    });
        }

        #endregion

        /// <summary>
        /// Triggers highlighting of current cart/stop/loc, also on following card/stops/locs.
        /// </summary>
        public void SetHighlight(RouteLevel level = RouteLevel.LEVEL_CARD)
        {
            {
                // A new helper is created on every call, so it keeps no state between highlight
                // updates.
                HighlighterHelper highlighter = new HighlighterHelper();
                highlighter.UpdateHighlights(Config.FlagExp, level);
            }
        }

        public virtual SwipeTierModelBase FindMatch(string matchStr)
        {
            SwipeTierModelBase returnValue = null;
            // Returns the first pending match, or else the last match found. Returns null when
            // nothing matches.
            foreach (SwipeTierModelBase item in UnfilteredItems)
            {
                if (item.Match(matchStr))
                {
                    returnValue = item;
                    if (item.Status.IsPending())
                    {
                        return returnValue;
                    }
                }
            }
            return returnValue;
        }

        protected double GetOpacity(bool enabled)
        {
            if (!enabled)
            {
                // Disabled controls are drawn at 30% opacity.
                return 0.3;
            }
            return 1d;
        }
    }
}
