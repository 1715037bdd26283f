using System.Linq;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.SwipeElements;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.UiControls.XamlControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class XSwipeListView : SwipeListView
    {
        public XSwipeListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when the cell is initialized e.g. assign swipe button and/or context menu buttons
        /// </summary>
        /// <param name="content">the cell</param>
        /// <param name="index">index of the cell's item in the items source</param>
        protected override void SetupContent(Cell content, int index)
        {
            // Cells are recycled, so context actions from the cell's previous item are cleared
            // before new ones are added.
            base.SetupContent(content, index);
            // make sure previous settings are removed
            content.ContextActions.Clear();

            if (ItemsSource != null)
            {
                // find current item
                var items = ItemsSource.Cast<SwipeListTierBase>();
                // Assumes every item in ItemsSource is a SwipeListTierBase and that index is
                // within range; otherwise Cast or ElementAt throws.
                var element = items.ElementAt(index);

                // check if this element is required to have swipe action
                if (element.IsSwipeGestureDisabled == false)
                {
                    var collection = element.SwipeButtonCollection;
                    if (collection != null)
                    {
                        // ignore toast as those are handled elsewhere
                        if (collection.All((action => !action.IsToast)))
                        {
                            foreach (var button in collection)
                            {
                                var action = new MenuItem
                                {
                                    Text = button.ActionButtonText,
                                    IconImageSource = string.IsNullOrEmpty(button.ImageSource) ? null : ImageSource.FromFile(button.ImageSource),
                                };
                                // The lambda captures element and button, so each menu item
                                // reports the tier and action type of its own row.
                                action.Clicked += (sender, e) => { OnActionButtonClick(element.TierId, button.ActionType); };
                                content.ContextActions.Add(action);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears context actions when a cell is released so handlers bound to the old item are not
        /// kept or fired.
        /// </summary>
        protected override void UnhookContent(Cell content)
        {
            base.UnhookContent(content);
            content.ContextActions.Clear();
        }
    }
}
