/*
 * Shows the reviewed items and pallets for scanning and drill-down, and defers setup until the
 * page first appears. On the first OnAppearing the view model loads its items and becomes the
 * binding context, and the button bar and toolbar are added. Later appearances only refresh the
 * items. A scanned barcode highlights the matching row, scrolls to it and then clears the
 * highlight, with a beep signalling a hit or a miss.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.UiControls.Events;
using Unity;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Scanning.Models;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemListReviewPage : XamlViewBase
    {
        /// <summary>
        /// Guards the one-time setup in OnAppearing and stays false until the first appearance.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Paired with the explicit BindingContext assignment in OnAppearing, which is made only
        /// after InitItems has run.
        /// </summary>
        protected override bool SetBindingContextManually { get { return true; } }

        public ItemListReviewViewModel ViewModel => (ItemListReviewViewModel)XViewModel;

        public ItemListReviewPage(ItemListReviewViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            Title = viewModel.Title;
            IsScannablePage = true;

            // The view model keeps a reference to the list control, which the iOS template
            // selector below also receives.
            ViewModel.SwipeListView = ItemList;

            // On iOS both lists get templates built in code, and item tiers are wired to show
            // details and to drill down by tier id.
            ExtDevice.OnPlatform(iOS: () =>
            {
                ItemList.ItemTemplate = new ListPageTemplateSelector() {
                    BuildListTierLayout = () => new ItemTierLayout(async tierId => { await ViewModel.ShowDetails(tierId); }, ViewModel.DrillDown),
                    SwipeListView = ItemList}.Template;

                PalletList.ItemTemplate = PalletTierLayout.BuildIosTemplate();
            });
        }

        internal virtual void OnTierClick(object sender, ClickEventArgs e)
        {
            ViewModel.DrillDown(e.Id);
        }

        internal void ActionButtonClick(object sender, ClickEventArgs e)
        {
            ViewModel.ProcessActionButtonClick(e.ActionType, e.Id);
        }

        internal virtual async void OnTierDoubleClick(object sender, ClickEventArgs e)
        {
            await ViewModel.ShowDetails(e.Id);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!initialized)
            {
                ViewModel.InitItems();
                BindingContext = ViewModel;
                initialized = true;
                InfoStack.Children.Add(BuildButtonBar());
                CreateToolbar(() => ViewModel.CreateToolBarDialog().Show(), true);
            }
            else {
                ViewModel.RefreshItems();
            }
            // Busy state is cleared on every appearance, after either the first setup or a
            // refresh.
            ViewModel.SetBusy(false);
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var bar = base.BuildButtonBar();
            bar.AddButton("Common_Find", "action_search.png", ToggleFindLayout, "IsFindButtonVisible");
            bar.AddDoneButton(() => ViewModel.OnDone());
            return bar;
        }

        private void ToggleFindLayout()
        {
            ViewModel.ToggleFindBar();
        }

        protected override void HandleBarcode(BarcodeResult result)
        {
            var actionsManager = Container.Resolve<IPlatformSpecificService>();
            var found = false;

            if (result.Success)
            {
                ItemTierModel row = null;
                // A non-null row means the barcode matched an item, which the view model now marks
                // as highlighted.
                if ((row = ViewModel.SetItemHighlightedByBarcode(result.Barcode)) != null)
                {
                    actionsManager.GoodBeep(true);
                    // The scroll waits 250 ms, and the highlight is cleared 750 ms after that,
                    // about one second after the scan.
                    Timer.OneShot(250, () =>
                    {
                        ItemList.ScrollToItem(row);
                        Timer.OneShot(750, () =>
                        {
                            ViewModel.SetItemHighlightedByBarcode(null);
                        });
                    });
                    found = true;
                }
            }
            // A failed scan and an unmatched barcode both give the bad beep.
            if (!found)
                actionsManager.BadBeep(true);
        }
    }
}
