/*
 * Static helpers that move a SwipeViewHolder between its states (main row, action buttons,
 * left-to-right view and undo view) by setting Visibility and Focusable on its cached views.
 * Hidden views use Gone, so they take no layout space. Showing one state hides the competing ones:
 * ShowMainView hides the buttons, ShowUndoView hides the buttons and the main view, and
 * HideUndoView brings the main view back. Null views are generally skipped, which covers holders
 * whose undo views were never looked up.
 */
using Android.Views;
using Android.Widget;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    public static class SwipeViewVisibility
    {
        /// <summary>
        /// Only ButtonView is null-checked, so ActionButtonView is expected to be present whenever
        /// ButtonView is.
        /// </summary>
        internal static void HideActionButtonsView(SwipeViewHolder holder)
        {
            if (holder.ButtonView != null)
            {
                holder.ActionButtonView.Visibility = ViewStates.Gone;
                holder.ButtonView.Visibility = ViewStates.Gone;
                holder.ButtonView.Focusable = false;
            }
        }

        internal static void HideLeftToRightView(SwipeViewHolder holder)
        {
            if (holder.leftToRightView != null)
            {
                holder.leftToRightView.Visibility = ViewStates.Gone;
                holder.leftToRightView.Focusable = false;
            }
        }

        internal static void HideMainView(SwipeViewHolder holder)
        {
            if (holder.MainView != null)
            {
                holder.MainView.Visibility = ViewStates.Gone;
                holder.MainView.Focusable = false;
            }
        }

        internal static void HideUndoView(SwipeViewHolder holder)
        {
            if (holder == null || holder.undoItem == null)
            {
                return;
            }

            holder.undoItem.Visibility = ViewStates.Gone;
            ShowMainView(holder);
        }

        /// <summary>
        /// Runs the lazy creation first, so the buttons exist before they are made visible. The
        /// margins are then zeroed, which needs ButtonView to sit in a RelativeLayout because of
        /// the LayoutParams cast.
        /// </summary>
        internal static void ShowActionButtonsView(SwipeViewHolder holder)
        {
            if (!holder.IsActionButtonViewCreated)
            {
                holder.CreateActionButtonViewDelegate?.Invoke();
            }

            if (holder.ButtonView != null)
            {
                holder.ActionButtonView.Visibility = ViewStates.Visible;
                holder.ButtonView.Visibility = ViewStates.Visible;
                holder.ButtonView.Focusable = true;

                var layoutParams = (RelativeLayout.LayoutParams)holder.ButtonView.LayoutParameters;
                layoutParams.RightMargin = 0;
                layoutParams.LeftMargin = 0;

                holder.ButtonView.LayoutParameters = layoutParams;
            }
        }

        internal static void ShowLeftToRightView(SwipeViewHolder holder)
        {
            if (holder.leftToRightView != null)
            {
                holder.leftToRightView.Visibility = ViewStates.Visible;
                holder.leftToRightView.Focusable = true;
            }
        }

        /// <summary>
        /// Requires ButtonView as well as MainView, because the action buttons are hidden as part
        /// of restoring the row. The main view's left and right margins are cleared to zero before
        /// it is shown again.
        /// </summary>
        internal static void ShowMainView(SwipeViewHolder holder)
        {
            if (holder == null || holder.ButtonView == null || holder.MainView == null)
            {
                return;
            }

            var view = (View)holder.MainView;
            var layoutParams = (RelativeLayout.LayoutParams)view.LayoutParameters;
            layoutParams.RightMargin = 0;
            layoutParams.LeftMargin = 0;

            view.LayoutParameters = layoutParams;

            HideActionButtonsView(holder);

            holder.MainView.Visibility = ViewStates.Visible;
            holder.MainView.Focusable = true;
        }

        internal static void ShowUndoView(SwipeViewHolder holder)
        {
            if (holder == null)
            {
                return;
            }

            if(holder.undoItem != null)
            {
                holder.undoItem.Visibility = ViewStates.Visible;
            }

            HideActionButtonsView(holder);
            HideMainView(holder);
        }

        /// <summary>
        /// Shows the message as a toast through the foundation Toast dialog; the holder's views are
        /// not changed.
        /// </summary>
        internal static void ShowMessageView(SwipeViewHolder holder, string message)
        {
            var toast = new GARVEVEX.Foundation.Ui.Dialogs.Toast(message);
            toast.Show();
        }
    }
}
