using System;
using Android.Views;
using Ralbebex.Mobile.UiControls.Events;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    /// <summary>
    /// A tap on one of the row's swipe buttons reports the row, the button's action and the holder.
    /// </summary>
    internal class ActionButtonClickListener : Java.Lang.Object, View.IOnClickListener
    {
        private readonly string id;
        private readonly int actionType;
        private readonly SwipeViewHolder holder;

        public event EventHandler<ClickEventArgs> OnActionButtonClick;

        public ActionButtonClickListener(string id, int actionType, SwipeViewHolder holder)
        {
            this.id = id;
            this.actionType = actionType;
            this.holder = holder;
        }

        public void OnClick(View v)
        {
            OnActionButtonClick?.Invoke(this, new ClickEventArgs { Id = id, ActionType = actionType, Item = holder });
        }
    }
}
