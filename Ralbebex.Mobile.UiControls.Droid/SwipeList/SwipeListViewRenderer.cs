/*
 * Renders a Xamarin.Forms SwipeListView as a native Android ListView. A lazily built
 * SwipeBaseAdapter calls back into GetView and CountRows. GetView maps each ItemsSource entry to a
 * cached ModelMapper and binds it to a recycled or newly inflated SwipeViewHolder, setting values,
 * heights and touch listeners. Changes on a mapper are pushed to its current holder on the main
 * thread, and collection or ItemsSource changes call NotifyDataSetChanged. Clicks, swipes, undo
 * and delete events go back to the Forms element. _disableSwipeGesture and _steListener are shared
 * across rows and hold whatever the most recently bound row set.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Droid.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Ralbebex.Mobile.UiControls.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Math = Java.Lang.Math;
using Stopwatch = System.Diagnostics.Stopwatch;
using Activity = Android.App.Activity;
using View = Android.Views.View;
using ListView = Android.Widget.ListView;
using Orientation = Android.Content.Res.Orientation;
using PropertyChangingEventArgs = Xamarin.Forms.PropertyChangingEventArgs;
using Android.App;

[assembly: ExportRenderer(typeof(SwipeListView), typeof(Ralbebex.Mobile.UiControls.Droid.SwipeList.SwipeListViewRenderer))]
namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
	/// <summary>
	/// Custom renderer that renders a specialized version of the list view.
	/// </summary>
	internal class SwipeListViewRenderer : ViewRenderer<SwipeListView, ListView>
    {
        /// <summary>
        /// Backing field for DataSource, created on first access.
        /// </summary>
        private SwipeBaseAdapter _dataSource;
        /// <summary>
        /// Touch listener of the row bound most recently; each SetSwipeAndClickGestures call
        /// replaces it, and the scroll handler calls it.
        /// </summary>
        private SwipeTouchEventListener _steListener;

        /// <summary>
        /// True whenever the ListView's scroll state is anything other than Idle.
        /// </summary>
        private bool _isScrolling;
        private bool _disableUndo;
        /// <summary>
        /// Overwritten for each row in SetIsSwipeGestureDisabled before the row's renderer and
        /// holder read it, so it holds the value computed for the last row bound.
        /// </summary>
        private bool _disableSwipeGesture;

        /// <summary>
        /// Caches one mapper per item key, so later GetView calls reuse it and the PropertyChanged
        /// subscription is added only once per key.
        /// </summary>
        private readonly Dictionary<object, ModelMapper> _itemModels = new Dictionary<object, ModelMapper>();

        private Orientation _orientation;

        /// <summary>
        /// Screen width in pixels, taken in OnElementChanged and passed to every
        /// SwipeTouchEventListener.
        /// </summary>
        private int _screenWidthPixels;

        /// <summary>
        /// Empty public constructor is required for Xamarin.
        /// </summary>
        public SwipeListViewRenderer()
            : base(null)
        {
        }

        public SwipeListViewRenderer(Context context)
            : base(context)
        {

        }

        /// <summary>
        /// Restarted on every GetView call and stopped in its finally block.
        /// </summary>
        private Stopwatch RecordTime { get; set; }
        private SwipeBaseAdapter DataSource
        {
            get
            {
                // Wires the adapter to this renderer's GetView, CountRows and NotifyDeleteItem.
                // The Activity argument is null when Context is not an Activity.
                return _dataSource ?? (_dataSource = new SwipeBaseAdapter(GetView, CountRows, NotifyDeleteItem, Context as Activity));
            }
        }

        internal View GetView(int position, View convertView, ViewGroup parent)
        {
            RecordTime = new Stopwatch();
            RecordTime.Start();
            try
            {
                ModelMapper modelMapper;
                SwipeViewHolder holder = null;
                View convertedView = convertView;
                if (convertedView != null)
                {
                    // A recycled row carries its holder in Tag, which is set when the row is first
                    // inflated.
                    holder = (SwipeViewHolder)convertedView.Tag;
                }

                var selectedElement = GetObject(position);

                // GetObject returns null when the position is out of range or the lookup throws; a
                // blank row is returned then.
                if (selectedElement == null)
                {
                    return convertedView ?? InflateView(parent);
                }

                object itemId;
                // The cache key is HashKey when the item provides one. Otherwise it is the item
                // object itself, so two equal-by-reference lookups share a mapper.
                if (selectedElement is ICacheableSwipeTierModel cacheableSwipeTierModel)
                {
                    itemId = cacheableSwipeTierModel.HashKey;
                }
                else
                {
                    itemId = selectedElement;
                   Resolver.Resolve<ILoggerService>().Debug($"{selectedElement.GetType().Name} does not implement ICacheableSwipeTierModel");
                }


                if (!_itemModels.TryGetValue(itemId, out modelMapper))
                {
                    modelMapper = new ModelMapper(selectedElement);
                    modelMapper.PropertyChanged += ModelMapper_PropertyChanged;
                    _itemModels.Add(itemId, modelMapper);
                }
                else
                {
                    // For a fresh view, holder is still null here, so the mapper briefly points at
                    // no holder until the new one is assigned below.
                    if (holder != modelMapper.Holder)
                    {
                        modelMapper.Holder = holder;
                    }

                    modelMapper.InvalidateSwipeButtonCollection();

                    modelMapper.UpdateData(selectedElement);
                }

                
				// Must run before the cell renderer and holder are built, because both take
				// _disableSwipeGesture as computed here.
				SetIsSwipeGestureDisabled(modelMapper, modelMapper.SwipeButtonCollection);
                SwipeListCellRenderer render = new SwipeListCellRenderer(modelMapper.TierId, modelMapper.SelectedCellLayoutType,
                    modelMapper.SwipeButtonCollection, HandleActionButtonClick, _disableSwipeGesture);


                // Only a freshly inflated view gets a holder and layout; each mapper is subscribed
                // once, when it is created.
                if (holder == null)
                {
                    convertedView = InflateView(parent);
                    holder = new SwipeViewHolder(convertedView, modelMapper.SwipeButtonCollection, _disableSwipeGesture, _disableUndo);
                    modelMapper.Holder = holder;
                    holder.Position = position;
                    holder = render.SetCellLayout(holder, modelMapper);
                    convertedView.Tag = holder;
                }
                else
                {
                    // A recycled view first returns to its main view. AttachHolder then detaches
                    // the holder from whatever mapper owned it, so a later change on that old item
                    // cannot repaint this row.
                    SwipeViewVisibility.ShowMainView(holder);
                    SwipeViewHolderPrevious.Holder = null;
                    AttachHolder(modelMapper, holder);
                }

                // An item whose undo view was showing keeps showing it after recycling, unless
                // swiping is disabled for this row.
                if (modelMapper.IsSwipeUndoVisible && !_disableSwipeGesture)
                {
                    SwipeViewVisibility.ShowUndoView(holder);
                }

                if (modelMapper.SelectedCellLayoutType != SwipeListCellLayoutType.SingleRowText)
                {
                    // RowHeight is in dp and is scaled by screen density. For example, 60 dp at
                    // density 2.0 gives 120 px, applied to the row and its three inner layouts.
                    // SingleRowText rows keep their layout height.
                    var appliedHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, modelMapper.RowHeight, Context.Resources.DisplayMetrics);
                    convertedView.LayoutParameters.Height = appliedHeight;
                    convertedView.FindViewById(Resource.Id.listview_item_layout).LayoutParameters.Height = appliedHeight;
                    convertedView.FindViewById(Resource.Id.listview_item_leftToRightView).LayoutParameters.Height = appliedHeight;
                    convertedView.FindViewById(Resource.Id.listview_item_buttonview).LayoutParameters.Height = appliedHeight;
                }

                // Defers building the action buttons until the holder asks for them, capturing
                // this row's renderer and mapper.
                holder.CreateActionButtonViewDelegate = () => render.CreateActionButtonView(holder, modelMapper);
                SetCellValues(holder, modelMapper);
                SetLeftColumnClickListener(holder, modelMapper);
                SetSwipeAndClickGestures(holder, convertedView, modelMapper);

                return convertedView;
            }
            catch (Exception ex)
            {
                var m = ex.Message;
                Resolver.Resolve<ILoggerService>().Error(ex, "SwipeListViewRenderer::GetView()");
                // On any failure, a blank inflated row is returned so the list still gets a view.
                // For ObjectDisposedException, the parent's context is used instead of the
                // renderer's.
                return InflateView(parent, ex is ObjectDisposedException);
            }
            finally
            {
                RecordTime.Stop();
                RecordTime.Stop();
            }
        }

        private View InflateView(ViewGroup parent, bool overrideObjectDisposed = false)
        {
            // Passing false for attachToRoot lets the parent supply layout parameters without
            // adding the view; the ListView adds it itself.
            return LayoutInflater.From(overrideObjectDisposed ? parent.Context : this.Context).Inflate(Resource.Layout.swipe_listview_item_layout, parent, false);
        }

        private void AttachHolder(ModelMapper modelMapper, SwipeViewHolder holder)
        {
            // Keeps the rule that at most one mapper references a given holder.
            foreach (var other in _itemModels.Values)
            {
                if (other != modelMapper && other.Holder == holder)
                {
                    other.Holder = null;
                }
            }

            modelMapper.Holder = holder;
        }

        /// <summary>
        /// Applies single-field updates from a mapper to the row it is currently bound to. Mappers
        /// without a holder and property names not listed are ignored. Every update is posted to
        /// the main thread, since the change may arrive on another thread.
        /// </summary>
        private void ModelMapper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is ModelMapper modelMapper)
            {
                var holder = modelMapper.Holder;
                if (holder is null)
                {
                    return;
                }

                switch (e.PropertyName)
                {
                    case "StatusText":
                    case "StatusTextColor":
                    case "StatusBoxColor":
                        Device.BeginInvokeOnMainThread(() => SwipeListCellValues.SetMainViewRightColumnValues(holder, modelMapper));
                        break;
                    case "MainText":
                    case "MainTextItalic":
                        Device.BeginInvokeOnMainThread(() => SwipeListCellValues.SetMainText(holder, modelMapper));
                        break;
                    case "SwipeButtonCollection":
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // A new button collection needs a fresh touch listener and a reset
                            // action-button view; WorkingView is the row view used as the
                            // listener's target.
                            SetSwipeAndClickGestures(holder, holder.WorkingView, modelMapper);
                            holder.ResetActionButtonView();
                        });
                        break;
                    case "IsSelected":
                        Device.BeginInvokeOnMainThread(() => SwipeListCellValues.SetMainViewLeftColumnValues(holder, modelMapper));
                        break;
                    case "BackgroundColor":
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SwipeListCellValues.SetBackgroundColor(holder, modelMapper);
                        });
                        break;
                }
            }
        }

        protected override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // Re-runs element setup with the same element as both old and new, so handlers are
            // unbound and rebound, and the screen width is read again for the new orientation.
            if (newConfig.Orientation != _orientation)
            {
                OnElementChanged(new ElementChangedEventArgs<SwipeListView>(Element, Element));
            }
        }

        /// <summary>
        /// Creates the native ListView once, then attaches the adapter and listeners. Unbind runs
        /// before Bind, so re-entry with the same element does not leave duplicate property or
        /// collection subscriptions.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<SwipeListView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                SetNativeControl(new ListView(Context));
            }

            var displayMetrics = Resources.DisplayMetrics;
            _screenWidthPixels = displayMetrics.WidthPixels;



            Control.Adapter = DataSource;
            Control.SetOnTouchListener(new MyListener(Element));
            Control.ScrollStateChanged += OnListViewScrollListener;
            Unbind(e.OldElement);
            Bind(e.NewElement);

            // With no element, the swipe flags and the scroll delegate keep their previous values.
            if (Element == null)
            {
                return;
            }

            _disableSwipeGesture = Element.DisableSwipeGesture;
            _disableUndo = Element.DisableUndo;

            // Lets shared code scroll the native list through ScrollToAndroid.
            Element.NativeScrollTo = ScrollToAndroid;
        }

        /// <summary>
        /// Scrolls only for a valid index on a live control. For example, with 5 rows, indices 0 to
        /// 4 are accepted and 5 or -1 are ignored. Clearing focus and posting SetSelection defer
        /// the jump until pending layout work has run.
        /// </summary>
        public void ScrollToAndroid(int indx)
        {

            if (Control != null && Handle != IntPtr.Zero && Control.Count > 0 && indx >= 0 && indx < Control.Count)
            {
                Control?.ClearFocus();
                Control?.Post(() => Control?.SetSelection(indx));
            }
        }

        /// <summary>
        /// Subscribes to property and collection events; Unbind must be called with the same
        /// element to remove them.
        /// </summary>
        private void Bind(SwipeListView newElement)
        {
            if (newElement != null)
            {
                newElement.PropertyChanging += ElementPropertyChanging;
                newElement.PropertyChanged += ElementPropertyChanged;

                if (newElement.ItemsSource is INotifyCollectionChanged colChange)
                {
                    colChange.CollectionChanged += DataCollectionChanged;
                }
            }
        }

        private void Unbind(SwipeListView oldElement)
        {
            if (oldElement != null)
            {
                oldElement.PropertyChanging -= ElementPropertyChanging;
                oldElement.PropertyChanged -= ElementPropertyChanged;
                if (oldElement.ItemsSource is INotifyCollectionChanged colChange)
                {
                    colChange.CollectionChanged -= DataCollectionChanged;
                }
            }
        }

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			// A layout exception is logged, and a dataset refresh is requested so the rows are
			// rebuilt instead of the error propagating.
			try
			{
				base.OnLayout(changed, l, t, r, b);
			}
			catch (Exception)
			{
				Resolver.Resolve<ILoggerService>().Warning("SwipeListViewRenderer::OnLayout() - Exception");
				DataSource.NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// Supplies the adapter's row count; it is 0 when there is no element or ItemsSource.
		/// </summary>
		private int CountRows()
        {
            int rowCount = 0;
            if (Element != null && Element.ItemsSource != null)
            {
                rowCount = (Element.ItemsSource as ICollection).Count;
            }

            return rowCount;
        }

        private void DataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DataSource.NotifyDataSetChanged();
        }

        private void ElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Element == null)
            {
                return;
            }

            // Subscribes to the new collection after ItemsSource changes. ElementPropertyChanging
            // has already unsubscribed the old one.
            if (e.PropertyName == ItemsView<Cell>.ItemsSourceProperty.PropertyName)
            {
                if (Element.ItemsSource is INotifyCollectionChanged colChange)
                {
                    colChange.CollectionChanged += DataCollectionChanged;
                }

                DataSource.NotifyDataSetChanged();
            }

            if (e.PropertyName == SwipeListView.DisableSwipeGestureProperty.PropertyName)
            {
                _disableSwipeGesture = Element.DisableSwipeGesture;
            }
        }

        private void ElementPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (Element == null)
            {
                return;
            }

            // Runs while the old ItemsSource is still set, which is the only point at which its
            // CollectionChanged handler can be removed.
            if (e.PropertyName == ItemsView<Cell>.ItemsSourceProperty.PropertyName)
            {
                if (Element.ItemsSource is INotifyCollectionChanged colChange)
                {
                    colChange.CollectionChanged -= DataCollectionChanged;
                }
            }

            if (e.PropertyName == SwipeListView.DisableSwipeGestureProperty.PropertyName)
            {
                _disableSwipeGesture = Element.DisableSwipeGesture;
            }
        }

        /// <summary>
        /// Finds the item by walking ItemsSource with ElementAt, and the debug line walks it once
        /// more to count it. An index past the end schedules a refresh and returns null; any other
        /// exception just returns null.
        /// </summary>
        private object GetObject(int position)
        {
            try
            {
				Resolver.Resolve<ILoggerService>().Debug(
					$"SwipeListViewRenderer::GetObject() - ItemSource count = {Element.ItemsSource.Cast<object>().ToList().Count.ToString()} position = {position.ToString()}");

                return Element.ItemsSource.Cast<object>().ElementAt(position);
            }
            catch (ArgumentOutOfRangeException)
            {
                DataSource.NotifyDataSetChanged();
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void HandleActionButtonClick(object sender, ClickEventArgs e)
        {
            if (e.Item is SwipeViewHolder holder)
            {
            	// Action type 11 acts only while the undo item is visible: it animates the undo
            	// item away, hides it and forwards the click to the element.
            	if (e.ActionType == 11)
            	{
                    if (!holder.IsUndoItemVisible)
                    {
                        return;
                    }

                    AnimationUtils.AnimateViewDisapear(holder.undoItem, () =>
                    {
                        SwipeViewVisibility.HideUndoView(holder);
                    });

                    // Undo has been clicked so we send it to the CSharpControl instead of a button.
                    Element?.OnActionButtonClick(e.Id, e.ActionType);
                    return;
                }

                // Other actions are ignored unless the button collection is showing and no undo
                // item covers it. Afterwards the row shows its main view or its undo view,
                // depending on _disableUndo.
                if (!holder.IsButtonCollectionVisible)
                {
                    return;
                }

                if (holder.IsUndoItemVisible)
                {
                    return;
                }

                if (_disableUndo)
                {
                    SwipeViewVisibility.ShowMainView(holder);
                }
                else
                {
                    SwipeViewVisibility.ShowUndoView(holder);
                }

                Element?.OnActionButtonClick(e.Id, e.ActionType);
            }
        }

        private void HandleLeftColumnClick(object sender, ClickEventArgs e)
        {
            Element?.OnLeftColumnClick(e.Id, e.IsClicked);
        }

        private void HandleMiddleColumnDoubleClick(object sender, ClickEventArgs e)
        {
            Element?.OnMiddleColumnDoubleClick(e.Id);
        }

        private void HandleMiddleColumnSingleClick(object sender, ClickEventArgs e)
        {
            Element?.OnMiddleColumnSingleClick(e.Id, e.IsClicked);
        }

        /// <summary>
        /// Only the id is forwarded; the position is not used.
        /// </summary>
        private void NotifyDeleteItem(string id, int position)
        {
            Element?.NotifyDeleteItem(id);
        }

        private void OnListViewScrollListener(object o, AbsListView.ScrollStateChangedEventArgs e)
        {
            _isScrolling = e.ScrollState != Android.Widget.ScrollState.Idle;

            // Any scroll state change, including the return to Idle, returns the last bound row to
            // its default state.
            _steListener.SetPreviousRowToDefaultState(true);
        }

        private void SetCellValues(SwipeViewHolder holder, ModelMapper modelMapper)
        {
            // TwoRowDVSC rows show only summary values; every other layout fills all three
            // columns, the background and the undo button.
            if (modelMapper.SelectedCellLayoutType == SwipeListCellLayoutType.TwoRowDVSC)
            {
                SwipeListCellValues.SetDVSCSummaryValues(holder, modelMapper);
            }
            else
            {
                SwipeListCellValues.SetMainViewMiddleColumnValues(holder, modelMapper);
                SwipeListCellValues.SetMainViewLeftColumnValues(holder, modelMapper);
                SwipeListCellValues.SetMainViewRightColumnValues(holder, modelMapper);
                SwipeListCellValues.SetBackgroundColor(holder, modelMapper);
                SwipeListCellValues.SetUndoButtonValues(holder, modelMapper);
            }
        }

        /// <summary>
        /// Starts from the element's setting and can only turn swiping off. The &amp;&amp; binds
        /// tighter than ||, so swiping is disabled when the collection is null, or when it is empty
        /// and AlwaysAllowSwipe is false, or when the mapper disables it. For example, an empty
        /// collection with AlwaysAllowSwipe true stays swipeable.
        /// </summary>
        private void SetIsSwipeGestureDisabled(ModelMapper modelMapper, ActionButtonCollection listViewSwipeButtonCollection)
        {
            if (Element == null)
            {
                return;
            }

            _disableSwipeGesture = Element.DisableSwipeGesture;

            if (listViewSwipeButtonCollection is null ||
                listViewSwipeButtonCollection.Count <= 0 &&
                !listViewSwipeButtonCollection.AlwaysAllowSwipe)
            {
                _disableSwipeGesture = true;
            }

            if (modelMapper.IsSwipeGestureDisabled)
            {
                _disableSwipeGesture = true;
            }
        }

        private void SetLeftColumnClickListener(SwipeViewHolder holder, ModelMapper modelMapper)
        {
            // A new listener is made on every bind and replaces the one previously set on the left
            // column.
            LeftColumnClickListener leftColumnClickListener = new LeftColumnClickListener(modelMapper.TierId, holder.LeftColumnView_ImgCheckbox,
                modelMapper.UncheckedImageName, modelMapper.CheckedImageName);

            leftColumnClickListener.OnLeftColumnClick += HandleLeftColumnClick;

            holder.LeftColumnView.SetOnClickListener(leftColumnClickListener);
        }

        private void SetSwipeAndClickGestures(SwipeViewHolder holder, View convertView, ModelMapper modelMapper)
        {
            // A new listener is made on every bind and replaces the row's touch listener. It is
            // also stored in _steListener for the scroll handler.
            _steListener = new SwipeTouchEventListener(holder, _screenWidthPixels, DataSource.NotifyDataSetChanged, modelMapper.TierId,
                modelMapper.SwipeButtonCollection, modelMapper.DisableLeftToRightSwipeGesture, _disableSwipeGesture);

            _steListener.OnSwipeToActionItem += SwipeToActionItem;
            _steListener.OnMiddleColumnDoubleClick += HandleMiddleColumnDoubleClick;
            _steListener.OnItemClick += (sender, e) =>
            {
                // Gives click feedback by darkening the row background, waiting 150 ms, then
                // restoring the mapper's colour.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    double strength = 0.13333333333333333;
                    Color backgroundColor = modelMapper.BackgroundColor.DarkerColor(strength);

                    holder.MainView.SetBackgroundColor(backgroundColor.ToAndroid());
                    await System.Threading.Tasks.Task.Delay(150);

                    holder.MainView.SetBackgroundColor(modelMapper.BackgroundColor.ToAndroid());
                });
            };

            // The single click is forwarded first; the left column is then repainted from the
            // mapper.
            _steListener.OnMiddleColumnSingleClick += (sender, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HandleMiddleColumnSingleClick(sender, e);
                    SwipeListCellValues.SetMainViewLeftColumnValues(holder, modelMapper);
                });
            };

            convertView.SetOnTouchListener(_steListener);
        }

        /// <summary>
        /// Passes the element's callback through unchanged, so the element decides how the swipe
        /// completes.
        /// </summary>
        private void SwipeToActionItem(object sender, ClickEventArgs e)
        {
            Element?.OnSwipeToActionItem(e.Id, e.Direction, e.Callback);
        }
    }
}
