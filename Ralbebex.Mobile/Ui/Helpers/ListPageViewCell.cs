/*
 * A view cell that renders a swipe tier model and mirrors its swipe buttons as context menu items,
 * which report clicks to the owning swipe list. The menu is rebuilt on copy and on tap, and on
 * Android also when the cell appears.
 */
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.UiControls.CSharpControls;
using System;
using System.Linq;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class ListPageViewCell : ViewCell
    {
        public virtual SwipeTierModelBase TierModel { get; set; }

        public SwipeListView SwipeListView { set; get; }

        /// <summary>
        /// Takes another cell's view, model and list, then rebuilds the menu for the new model.
        /// </summary>
        public void Copy(ListPageViewCell source)
        {
            View = source.View;
            TierModel = source.TierModel;
            SwipeListView = source.SwipeListView;
            SetContextActions();
        }
        public void SetContextActions()
        {
            try
            {
                // Clearing first means each call replaces the menu, and a cell whose model no
                // longer qualifies ends up with no actions.
                ContextActions.Clear();

                if (SwipeListView != null && TierModel != null && !TierModel.IsSwipeGestureDisabled)
                {
                    var actions = TierModel.SwipeButtonCollection;
                    if (actions != null)
                    {
                         // If any button is a toast, no menu items are added at all.
                         if(actions.All(action => !action.IsToast))
                         { 
                            foreach (var button in actions)
                            {
                                var menuItem = new MenuItem() { Text = button.ActionButtonText };
                                menuItem.Clicked += (sender, e) =>
                                {
                                    // TierModel is read when the item is clicked, so the id sent
                                    // is the one the cell holds at that moment.
                                    SwipeListView.OnActionButtonClick(TierModel.TierId, button.ActionType);
                                };

                                ContextActions.Add(menuItem);
                            }
                         }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnTapped()
        {
            SetContextActions();
        }

        protected override void OnBindingContextChanged()
        {
            // Base handling runs only for a non-null context, so clearing the context skips the
            // base update.
            if (BindingContext != null)
            {
                base.OnBindingContextChanged();
            }
        }
    }

    public class iOSListPageViewCell : ListPageViewCell
    { 
        public override SwipeTierModelBase TierModel
        {
            set
            {
                base.TierModel = value;
            }
            get
            {
                return base.TierModel;
            }
        }
    }

    public class AndroidListPageViewCell : ListPageViewCell
    {
        protected override void OnAppearing()
        {
            SetContextActions();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
