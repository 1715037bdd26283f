/*
 * Runs a tapped tier's own handler once per tap. An enabled XListTierModel is accepted only while
 * none is pending; it is marked selected, and its handler runs after 250 ms. The private
 * SelectedItem holds the pending tier until OnItemSelected's finally clears it.
 */
using System;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Ui.Core.Utils;
using Ralbebex.Mobile.UiControls.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.UiControls.XamlControls
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class XListView : Xamarin.Forms.ListView
    {
        private XListTierModel SelectedItem { get; set; }
        private ILoggerService Logger => Resolver.Resolve<ILoggerService> ();
        private DateTime LastSelectionTime = DateTime.MinValue;

        public XListView () : base (ListViewCachingStrategy.RecycleElement)
        {
            InitializeComponent ();
        }

        void ListView_ItemSelected (object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is XListTierModel item) {
                // A non-null SelectedItem means an earlier tap is still running, so this tap is
                // dropped.
                if (item.IsEnabled && SelectedItem == null && ActionUtil.CanRespond (ref LastSelectionTime, 2d)) {
                    SelectedItem = item;
                    HighlightItem (SelectedItem, OnItemSelected);
                }
            }
            // Clearing the list's own selection lets the same row be tapped again; a null
            // selection event fails the type check above.
            base.SelectedItem = null;
        }

        private async void HighlightItem (XListTierModel tier, Func<Task> select)
        {
            tier.IsSelected = true;
            await Task.Delay (250);
            select?.Invoke ();
        }

        private async Task OnItemSelected ()
        {
            try {
                if (SelectedItem.OnItemSelected != null) {
                    await SelectedItem.OnItemSelected ();
                }
            } catch (Exception e) {
                Logger?.Error (e, "OnItemSelected Error");
            } finally {
                // Runs even if the handler throws, so the row unhighlights and the next tap is
                // accepted.
                SelectedItem.IsSelected = false;
                SelectedItem = null;
            }
        }
    }
}
