/*
 * A list view that clears its selection as soon as a row is selected or tapped, so no row stays
 * highlighted and the same row can be chosen again.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.UiControls.XamlControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class XInspectionPointList : ListView
    {
        public XInspectionPointList()
        {
            InitializeComponent();
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises ItemSelected again with a null item, and
            // this check ends that second call.
            if (e == null || e.SelectedItem == null)
                return;

            if (!(sender is ListView listView))
                return;

            listView.SelectedItem = null;
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e == null || e.Item == null)
                return;

            if (!(sender is ListView listView))
                return;

            // Clearing here too covers taps on a row that is already selected.
            listView.SelectedItem = null;
        }
    }
}
