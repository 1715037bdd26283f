/*
 * Handles touch input on one swipeable list row. Down records the start point. Move either treats
 * the gesture as a tap in progress or, for mostly horizontal travel, starts at most one swipe per
 * gesture. Up raises click events. A left-to-right swipe shows a toast or animates to the
 * left-to-right view. A right-to-left swipe shows a toast, the undo view or the action buttons,
 * chosen by the first entry of the button collection. Every swipe outcome raises
 * OnSwipeToActionItem. The static SwipeViewHolderPrevious.Holder, shared by all listeners,
 * remembers the last swiped row, so a later swipe or tap elsewhere can return that row to its main
 * view.
 */
using System;
using Android.Views;
using Android.Widget;
using Ralbebex.Mobile.UiControls.Events;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Ui.Controls.Droid.Helpers;
using ClickHelper = GARVEVEX.Foundation.Ui.Controls.Droid.Helpers.ClickHelper;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    internal class SwipeTouchEventListener : Java.Lang.Object, View.IOnTouchListener
    {
        internal event EventHandler<ClickEventArgs> OnMiddleColumnDoubleClick;
        internal event EventHandler<ClickEventArgs> OnMiddleColumnSingleClick;
        internal event EventHandler<ClickEventArgs> OnItemClick;
        internal event EventHandler<ClickEventArgs> OnSwipeToActionItem;

        private readonly ImageCheckboxFrameLayout checkBox;
        /// <summary>
        /// Pixel threshold (MotionEvent.GetX/GetY are in pixels). Horizontal travel must exceed it
        /// before a move counts as a swipe, and it is also the tap tolerance passed to
        /// ClickHelper.IsClick.
        /// </summary>
        private const int MIN_DISTANCE = 15;
        private const int SINGLE_BUTTON_WIDTH = 150;
        private readonly int screenWidthPixels;
        private readonly int mButtonWidth;
        /// <summary>
        /// The deltas are fields because the Up branch reads the deltaX computed by the last Move
        /// event rather than recomputing it.
        /// </summary>
        private float deltaX;
        private float deltaY;
        private float endX;
        private float endY;
        private float startX;
        private float startY;
        /// <summary>
        /// Cleared on Down and set when a swipe starts, so the remaining Move events of the same
        /// gesture do not start a second swipe.
        /// </summary>
        private bool swipeTriggered;
        /// <summary>
        /// Blocks only left-to-right swipes; DisableSwipeGesture is checked only in
        /// OnRightToLeftSwipe.
        /// </summary>
        private readonly bool DisableLeftToRightSwipeGesture;
        private readonly bool DisableSwipeGesture;

        private readonly string Id;
        private readonly SwipeViewHolder holder;
        /// <summary>
        /// Passed to subscribers as ClickEventArgs.Callback on toast, undo and left-to-right
        /// outcomes, but not on the action-buttons outcome.
        /// </summary>
        private readonly Action notifyDataSetChanged;
        private readonly ActionButtonCollection listViewSwipeButtonCollection;
        
        /// <summary>
        /// The holder must be non-null here, because its checkbox is read straight away.
        /// </summary>
        internal SwipeTouchEventListener(SwipeViewHolder h, int screenWidthPixels, Action notifyDataSetChanged, string itemId, ActionButtonCollection listViewSwipeButtonCollection, bool disableLeftToRightSwipeGesture, bool disableSwipeGesture)
        {
            holder = h;
            this.screenWidthPixels = screenWidthPixels;
            this.notifyDataSetChanged = notifyDataSetChanged;
            Id = itemId;
            DisableLeftToRightSwipeGesture = disableLeftToRightSwipeGesture;
            DisableSwipeGesture = disableSwipeGesture;
            checkBox = holder.LeftColumnView_ImgCheckbox;

            // Example: a collection of 3 buttons gives 3 × 150 = 450. A null or empty collection
            // gives 150 and stores null, which makes OnRightToLeftSwipe return early, so
            // right-to-left swipes do nothing.
            if (listViewSwipeButtonCollection != null && listViewSwipeButtonCollection.Count > 0)
            {
                mButtonWidth = listViewSwipeButtonCollection.Count * SINGLE_BUTTON_WIDTH;
                this.listViewSwipeButtonCollection = listViewSwipeButtonCollection;
            }
            else
            {
                mButtonWidth = SINGLE_BUTTON_WIDTH;
                this.listViewSwipeButtonCollection = null;
            }
        }

        /// <summary>
        /// Always returns true, even after a swallowed exception, so the row consumes every touch
        /// event it receives.
        /// </summary>
        public bool OnTouch(View view, MotionEvent ev)
        {
            try
            {
                switch (ev.Action)
                {
                    // Consuming Down is what lets Android deliver the following Move and Up events
                    // of this gesture to this listener.
                    case MotionEventActions.Down:
                        {
                            startX = ev.GetX();
                            startY = ev.GetY();
                            swipeTriggered = false;
                            return true;
                        }

                    case MotionEventActions.Move:
                        {
                            endX = ev.GetX();
                            endY = ev.GetY();
                            // Both deltas are absolute, so the direction is recovered later by
                            // comparing endX with startX.
                            deltaX = Math.Abs(startX - endX);
                            deltaY = Math.Abs(startY - endY);

                            // Once horizontal travel passes the threshold, the parent list is
                            // asked not to intercept, so it does not scroll while the row is
                            // swiped.
                            if (deltaX > MIN_DISTANCE && view.Parent != null)
                            {
                                view.Parent.RequestDisallowInterceptTouchEvent(true);
                            }

                            if (ClickHelper.IsClick(startX, endX, startY, endY, MIN_DISTANCE))
                            {
                                return true;
                            }
                            else if (deltaX > MIN_DISTANCE && deltaX > deltaY)
                            {
                                // A swipe already started in this gesture, so further movement is
                                // ignored.
                                if (swipeTriggered)
                                {
                                    return true;
                                }
                                if (endX > startX && deltaX > MIN_DISTANCE)
                                {
                                    OnLeftToRightSwipe(deltaX, view);
                                    return true;
                                }
                                else if (endX < startX && deltaX > MIN_DISTANCE)
                                {
                                    OnRightToLeftSwipe(deltaX, view);
                                    return true;
                                }
                                else
                                {
                                    // do nothing
                                    return true;
                                }
                            }
                            else
                            {
                                view.Parent.RequestDisallowInterceptTouchEvent(false);
                            }
                            //Return true if we have no promising moves
                            return true;
                        }
                    // Up: a tap raises OnItemClick and then runs middle-column click handling. A
                    // non-tap whose last horizontal delta stayed within the threshold, such as a
                    // mostly vertical drag, puts the row back to its main view.
                    case MotionEventActions.Up:
                        {
                            endX = ev.GetX();
                            endY = ev.GetY();

                            if (ClickHelper.IsClick(startX, endX, startY, endY, MIN_DISTANCE))
                            {
                                OnItemClick(this, new ClickEventArgs { Id = Id });
                                OnMiddleColumnClickHandler(Id, view);
                            }
                            else if (deltaX <= MIN_DISTANCE)
                            {
                                SwipeViewVisibility.ShowMainView(holder);
                            }

                            if (view.Parent != null)
                            {
                                view.Parent.RequestDisallowInterceptTouchEvent(false);
                            }

                            return true;
                        }
                    // Cancel arrives when the gesture is taken away from this view, for example by
                    // the parent list; any visible action buttons are hidden.
                    case MotionEventActions.Cancel:
                        {
                            if (holder != null && holder.ButtonView != null)
                            {
                                SwipeViewVisibility.HideActionButtonsView(holder);
                            }
                            // cancel the gesture 
                            return true;
                        }

                }
                return true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return true;
            }
        }

        /// <summary>
        /// If the previously swiped row still shows its buttons or undo view, the tap only
        /// dismisses that state: it resets the row, clears the shared record and hides checkbox
        /// text under this row. It is then not counted as a click. Otherwise ClickHelper.CheckClick
        /// picks the single- or double-click handler for this id.
        /// </summary>
        private void OnMiddleColumnClickHandler(string id, View view)
        {
            try
            {
                var item = SwipeViewHolderPrevious.Holder as SwipeViewHolder;
                if (item != null && (item.IsButtonCollectionVisible || item.IsUndoItemVisible))
                {
                    ClickToResetPreviousRowSwipedItem();
                    UnCheckItems((ViewGroup)view);
                    return;
                }

                ClickHelper.CheckClick(MiddleColumnSingleClickHandler, MiddleColumnDoubleClickHandler, id);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return;
            }
        }

        private void MiddleColumnDoubleClickHandler()
        {
            try
            {
                // Raised only when there are subscribers and the row has a non-empty Id.
                if (OnMiddleColumnDoubleClick != null && !string.IsNullOrEmpty(Id))
                {
                    OnMiddleColumnDoubleClick(this, new ClickEventArgs { Id = Id });
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return;
            }
        }

        private void MiddleColumnSingleClickHandler()
        {
            try
            {
                if (OnMiddleColumnSingleClick != null && !string.IsNullOrEmpty(Id))
                {
                    // The single-click event also carries the row checkbox's current IsClicked
                    // state.
                    OnMiddleColumnSingleClick(this, new ClickEventArgs { Id = Id, IsClicked = checkBox.IsClicked });
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return;
            }
        }

        /// <summary>
        /// Toast buttons show their message at once, with no animation, and record this row as the
        /// previous one. Otherwise the row is animated by +screenWidthPixels, and the completion
        /// callback swaps to the left-to-right view, hides the main view, records the row and
        /// raises the swipe event.
        /// </summary>
        private void OnLeftToRightSwipe(float distance, View view)
        {
            if (holder == null || DisableLeftToRightSwipeGesture)
            {
                return;
            }

            if(distance > 0 && distance > MIN_DISTANCE)
            {
                swipeTriggered = true;
                // A null collection makes this test false and leads to the animated path. A
                // non-null collection always has at least one entry (see the constructor), so [0]
                // is safe to read.
                if (listViewSwipeButtonCollection?[0]?.IsToast == true)
                {
                    SwipeViewVisibility.ShowMessageView(holder, listViewSwipeButtonCollection[0].MessageText);
                    SetPreviousRowToDefaultState();
                    SwipeToActionItem(this.Id, ClickEventArgs.SwipeDirection.LeftToRight, notifyDataSetChanged);
                    return;
                }

                AnimationUtils.AnimateViewShow(view, screenWidthPixels, () =>
                {
                    SwipeViewVisibility.ShowLeftToRightView(holder);
                    SwipeViewVisibility.HideMainView(holder);
                    SetPreviousRowToDefaultState();

                    SwipeToActionItem(this.Id, ClickEventArgs.SwipeDirection.LeftToRight, notifyDataSetChanged);
                });
            }
        }
        
        /// <summary>
        /// Right-to-left swipes need a holder, no undo view showing on this row, swipes enabled and
        /// a button collection. The row's parent is cast to ListView; if it is some other type the
        /// cast throws, and OnTouch swallows the exception.
        /// </summary>
        private void OnRightToLeftSwipe(float distance, View view)
        {
            if(holder == null || holder.IsUndoItemVisible || DisableSwipeGesture || listViewSwipeButtonCollection == null)
            {
                return;
            }

            var mListView = (ListView) view.Parent;

            if (distance > 0 && distance > MIN_DISTANCE)
            {
                swipeTriggered = true;
                // Records this row as the previous one, and resets the earlier row, only while the
                // list's Java handle is still live and the list has more than one item. With a
                // single item the shared record is left unchanged.
                Action<ListView> RestoreDefaultState = (lw) =>
                {
                    try
                    {
                        lock (lw)
                        {
                            if (lw.Handle != IntPtr.Zero && lw != null)
                            {
                                if (lw.Count > 1)
                                {
                                    SetPreviousRowToDefaultState();
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                };

                // The outcome depends on the first button: a toast shows at once, Undo animates to
                // the undo view, and anything else animates to the action buttons. The last two
                // use -screenWidthPixels, the opposite sign from the left-to-right swipe.
                if(listViewSwipeButtonCollection[0].IsToast)
                {
                    SwipeViewVisibility.ShowMessageView(holder, listViewSwipeButtonCollection[0].MessageText);
                    SwipeToActionItem(this.Id, ClickEventArgs.SwipeDirection.RightToLeft, notifyDataSetChanged);
                    RestoreDefaultState(mListView);
                }
                else if(listViewSwipeButtonCollection[0].ActionType == ActionButtonCollection.ActionTypeEnum.Undo)
                {
                    AnimationUtils.AnimateViewShow(view, -screenWidthPixels, () =>
                    {
                        SwipeViewVisibility.ShowUndoView(holder);
                        SwipeToActionItem(this.Id, ClickEventArgs.SwipeDirection.RightToLeft, notifyDataSetChanged);
                        RestoreDefaultState(mListView);
                    });
                }
                else
                {
                    AnimationUtils.AnimateViewShow(view, -screenWidthPixels, () =>
                    {
                        SwipeViewVisibility.ShowActionButtonsView(holder);
                        SwipeViewVisibility.HideMainView(holder);

                        // No callback is passed on this path, so subscribers do not receive
                        // notifyDataSetChanged for an action-buttons swipe.
                        SwipeToActionItem(this.Id, ClickEventArgs.SwipeDirection.RightToLeft);
                        
                        if(view != null)
                        {
                            // Clears checkbox text across the whole list (the row's parent), not
                            // just this row.
                            UnCheckItems((ViewGroup) view.Parent);
                        }
                        RestoreDefaultState(mListView);
                    });
                }
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the earlier row is reset when it exists and
        /// differs from this one, or whenever reset is true; ShowMainView ignores a null holder. In
        /// every case this row then becomes the recorded previous row.
        /// </summary>
        public void SetPreviousRowToDefaultState(bool reset = false)
        {
            if (SwipeViewHolderPrevious.Holder != null && SwipeViewHolderPrevious.Holder != holder || reset)
            {
                SwipeViewVisibility.ShowMainView((SwipeViewHolder)SwipeViewHolderPrevious.Holder);
            }

            SwipeViewHolderPrevious.Holder = holder;
        }

        /// <summary>
        /// Unlike SetPreviousRowToDefaultState, this clears the record to null afterwards, so the
        /// next tap is handled as a normal click. If the recorded row is this row, it is not reset
        /// here.
        /// </summary>
        private void ClickToResetPreviousRowSwipedItem()
        {
            if (SwipeViewHolderPrevious.Holder != null && SwipeViewHolderPrevious.Holder != holder)
            {
                SwipeViewVisibility.ShowMainView((SwipeViewHolder)SwipeViewHolderPrevious.Holder);
            }
            SwipeViewHolderPrevious.Holder = null;
        }

        private void SwipeToActionItem(string id, ClickEventArgs.SwipeDirection direction, Action callback = null)
        {
            // Raised only when there are subscribers and the id is non-empty; callback may be
            // null.
            if (OnSwipeToActionItem != null && !string.IsNullOrEmpty(id))
            {
                OnSwipeToActionItem(this, new ClickEventArgs { Id = id, Direction = direction, Callback = callback });
            }
        }

        /// <summary>
        /// Walks the view tree recursively. Each ImageCheckboxFrameLayout whose IsClicked is true
        /// gets its text set Invisible, unclicked ones are skipped, and the search does not descend
        /// into checkbox layouts.
        /// </summary>
        private void UnCheckItems(ViewGroup parent)
        {
            if (parent == null)
            {
                return;
            }

            for (int i = 0; i < parent.ChildCount; i++)
            {
                var view = parent.GetChildAt(i);
                if (view is ImageCheckboxFrameLayout checkBox)
                {
                    if (!checkBox.IsClicked)
                    {
                        continue;
                    }

                    checkBox.SetTextVisibility(ViewStates.Invisible);
                }
                else if (view is ViewGroup viewGroup)
                {
                    UnCheckItems(viewGroup);
                }
            }
        }
    }
}
