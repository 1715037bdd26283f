using System;
using Android.Views;
using Ralbebex.Mobile.UiControls.Droid.Helpers;
using Ralbebex.Mobile.UiControls.Events;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    /// <summary>
    /// A tap on the row's left column checks or unchecks it and reports the row and its new state.
    /// </summary>
    internal class LeftColumnClickListener : Java.Lang.Object, View.IOnClickListener
    {
        private readonly string id;
        private readonly ImageCheckboxFrameLayout checkbox;
        private readonly string uncheckedImageName;
        private readonly string checkedImageName;

        public event EventHandler<ClickEventArgs> OnLeftColumnClick;

        public LeftColumnClickListener(string id, ImageCheckboxFrameLayout checkbox, string uncheckedImageName, string checkedImageName)
        {
            this.id = id;
            this.checkbox = checkbox;
            this.uncheckedImageName = uncheckedImageName;
            this.checkedImageName = checkedImageName;
        }

        public void OnClick(View v)
        {
            ClickCheckbox(checkbox, !checkbox.IsClicked, uncheckedImageName, checkedImageName);
            OnLeftColumnClick?.Invoke(this, new ClickEventArgs { Id = id, IsClicked = checkbox.IsClicked });
        }

        /// <summary>
        /// Shows the checkbox checked (its checked image, no icon text) or unchecked.
        /// </summary>
        public static void ClickCheckbox(ImageCheckboxFrameLayout checkbox, bool isChecked, string uncheckedImageName, string checkedImageName)
        {
            if (checkbox == null)
                return;
            checkbox.IsClicked = isChecked;
            checkbox.SetImageResource(Utils.GetImageResourceId(isChecked ? checkedImageName : uncheckedImageName));
            checkbox.SetTextVisibility(isChecked ? ViewStates.Invisible : ViewStates.Visible);
        }
    }
}
