/*
 * Shows a country list page in which picking a row hands its CountryInfo to the Selection
 * callback, then clears the row so the same country can be picked again.
 */
using System;
using Ralbebex.Mobile.Ui.Entities;
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountryListView : XamlViewBase
    {
        public CountryListViewModel ViewModel => (CountryListViewModel)base.XViewModel;

        /// <summary>
        /// Optional; when unset, picking a row does nothing beyond clearing it.
        /// </summary>
        public Action<CountryInfo> Selection { get; set; }

        public CountryListView(CountryListViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            base.Title = this.Localization.GetString("PageTitle_CountryList", false);
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView) sender).SelectedItem = null;
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises ItemSelected again with null; this return keeps
            // that second event from reaching Selection.
            if (e.SelectedItem == null)
            {
                return;
            }

            Selection?.Invoke((CountryInfo) e.SelectedItem);

            ((ListView) sender).SelectedItem = null;
        }
    }
}
