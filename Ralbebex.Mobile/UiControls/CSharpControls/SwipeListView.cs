/*
 * A list view that turns row gestures into events: delete, left-column click, middle-column single
 * and double clicks, swipe-to-action and action-button clicks. Each event is published through the
 * event utility with a ClickEventArgs payload, and the middle-column clicks go through a shared
 * debouncer first. The caching strategy depends on the platform. Scrolling to a row uses an
 * optional native index-based delegate and falls back to Xamarin.Forms ScrollTo. Swipe gestures
 * and undo are two-way bindable flags, and the constructor sets both to true.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ralbebex.Mobile.Ui.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.UiControls.SwipeElements;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.CSharpControls
{
	public class SwipeListView : ListView, INotifyPropertyChanged
	{
        public delegate void NativeScrollToDelegate(int index);

		public static BindableProperty DisableSwipeGestureProperty = BindablePropertyUtil.Create<bool>(nameof(DisableSwipeGesture), typeof(SwipeListView), BindingMode.TwoWay, defaultValue:false);
        public static BindableProperty DisableUndoProperty = BindablePropertyUtil.Create<bool>(nameof(DisableUndo), typeof(SwipeListView), BindingMode.TwoWay, defaultValue:false);
        public static BindableProperty SwipeButtonCollectionProperty = BindablePropertyUtil.Create<ActionButtonCollection>(nameof(SwipeButtonCollection), typeof(SwipeListView), BindingMode.TwoWay, defaultValue:null);

        [Unity.Dependency]
        public ILoggerService Logger { get; set; }

		/// <summary>
		/// Also resolved directly in the constructor, so it is set even when the view is not built
		/// through container injection.
		/// </summary>
		[Unity.Dependency]
		public IEventUtil EventUtil { get; set; }


		public bool DisableSwipeGesture
		{
			get { return (bool)GetValue(DisableSwipeGestureProperty); }
			set { SetValue(DisableSwipeGestureProperty, value); }
		}

		public bool DisableUndo
		{
			get { return (bool)GetValue(DisableUndoProperty); }
			set { SetValue(DisableUndoProperty, value); }
		}

		public ActionButtonCollection SwipeButtonCollection
		{
			get { return (ActionButtonCollection) GetValue(SwipeButtonCollectionProperty); }
			set { SetValue(SwipeButtonCollectionProperty, value); }
		}


        #region Events

        public event EventHandler<ClickEventArgs> DeleteItemEvent; // event to handle delete event
        public event EventHandler<ClickEventArgs> LeftColumnClick;  // event to handle left column click
        public event EventHandler<ClickEventArgs> MiddleColumnSingleClick;  // event to handle middle column single click
        public event EventHandler<ClickEventArgs> MiddleColumnDoubleClick;  // event to handle middle column double click
        public event EventHandler<ClickEventArgs> SwipeToActionItem; // event to handle swipe to action
        public event EventHandler<ClickEventArgs> ActionButtonClick; // event for action button click
        #endregion Events

        /// <summary>
        /// One debouncer with a 350 ms window is shared by the middle column's single-click and
        /// double-click handlers.
        /// </summary>
        public ButtonDebouncer ButtonDebouncer { get; private set; } = new ButtonDebouncer() { DebounceTimeMSecs = 350L };
		/// <summary>
		/// ExtDevice.OnPlatform(true, false) picks RetainElement on the platform that yields true
		/// and RecycleElement on the other.
		/// </summary>
		public SwipeListView() : base(ExtDevice.OnPlatform(true, false) ? ListViewCachingStrategy.RetainElement : ListViewCachingStrategy.RecycleElement)
		{
			EventUtil = Resolver.Resolve<IEventUtil>();
			AutomationId = "SwipeListView";
			HorizontalOptions = LayoutOptions.FillAndExpand;
			VerticalOptions = LayoutOptions.FillAndExpand;
			DisableSwipeGesture = true;
			DisableUndo = true;
			ApplicationColorExtensions.BindDefaultBackgroundColor(Xamarin.Forms.Application.Current, this);
		}


        #region Notify Events
        public void OnActionButtonClick(string id, int actionType)
		{
			EventUtil.PublishEvent(this, ActionButtonClick, new ClickEventArgs
			{
				Id = id,
				ActionType = actionType
			});
		}

		public void OnLeftColumnClick(string id, bool clicked)
		{
			EventUtil.PublishEvent(this, LeftColumnClick, new ClickEventArgs
			{
				Id = id,
				IsClicked = clicked
			});
		}

		public void OnMiddleColumnSingleClick(string id, bool clicked)
		{
			// Unlike the other notifications, publishing happens inside
			// ButtonDebouncer.HandleClick rather than directly.
			ButtonDebouncer.HandleClick(() =>
			{
				EventUtil.PublishEvent(this, MiddleColumnSingleClick, new ClickEventArgs
				{
					Id = id,
					IsClicked = clicked
				});
			});
		}

		public void OnMiddleColumnDoubleClick(string id)
		{
			ButtonDebouncer.HandleClick(() =>
			{
				EventUtil.PublishEvent(this, MiddleColumnDoubleClick, new ClickEventArgs
				{
					Id = id
				});
			});
		}

		public void NotifyDeleteItem(string id)
		{
			EventUtil.PublishEvent(this, DeleteItemEvent, new ClickEventArgs
			{
				Id = id
			});
		}

		public void OnSwipeToActionItem(string id, ClickEventArgs.SwipeDirection direction, Action callback)
		{
			// The callback is placed in the args unchanged; this method never invokes it.
			EventUtil.PublishEvent(this, SwipeToActionItem, new ClickEventArgs
			{
				Id = id,
				Direction = direction,
				Callback = callback
			});
		}

        #endregion Notify Events


        #region Position Handling

        /// <summary>
        /// Scans ItemsSource in order and compares by reference, because == on object values is
        /// reference equality. It returns the zero-based position, or -1 when the row is absent;
        /// for example, the third item gives 2.
        /// </summary>
        protected int GetRowIndex(object row)
        {
            int index = 0;
            foreach (object i in ItemsSource)
            {
                if (i == row)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// When assigned, ScrollToItem scrolls by index through this delegate instead of calling
        /// ScrollTo.
        /// </summary>
        public NativeScrollToDelegate NativeScrollTo { get; set; }

        /// <summary>
        /// scroll to row and select the row
        /// </summary>
        public void ScrollToAndSelectItem(object row)
        {
            // Selection is set before scrolling, so a null row still sets SelectedItem to null
            // even though ScrollToItem then returns without scrolling.
            SelectedItem = row;
            ScrollToItem(row);
        }

        public void ScrollToItem(object row)
        {
            if (row == null)
            {
                return;
            }

            // With a native delegate, a row that is not in ItemsSource causes no scroll at all.
            // Without one, the row is centred without animation.
            if (NativeScrollTo != null)
            {
                int index = GetRowIndex(row);
                if (index >= 0)
                {
                    NativeScrollTo(index);
                }
            }
            else
            {
                ScrollTo(row, ScrollToPosition.Center, false);
            }
        }
        #endregion Position Handling



        public void ShowToast(String message)
        {
			(new Toast(message)).Show();
        }

        public void Update()
        {
            // Raises a change notification for ItemsSource on the main thread, so listeners
            // re-evaluate it without a new source being assigned.
            Device.BeginInvokeOnMainThread(() => OnPropertyChanged("ItemsSource"));
        }

        /// <summary>
        /// Does nothing when the binding context is not an ISwipeListViewModel.
        /// </summary>
        public void ResetItems()
        {
            (BindingContext as ISwipeListViewModel)?.ResetItems();
        }
    }
}
