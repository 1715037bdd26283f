/*
 * Shows the stop's items grouped by purpose, with expected, serviced and remaining counts per
 * group and in total. UpdateItemCounts rebuilds two dictionaries from the view model's unfiltered
 * items, expanding pallet surrogates into their contents. It then publishes the groups, sorted by
 * purpose, through Items, refreshes each group and recomputes the totals. When the page reappears
 * after disappearing, delayed item operations are processed and the counts rebuilt, unless a
 * barcode scan is still running. Barcode handling is passed on to the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.Models;
using GARVEVEX.Foundation.Scanning.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.Core.Extensions;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemCountView : XamlViewBase, IItemView
    {
        // ReSharper disable once InconsistentNaming
        public ItemListViewModel ViewModel => (ItemListViewModel)XViewModel;

        /// <summary>
        /// Created once and afterwards refilled with Replace, so the bound list keeps the same
        /// collection instance.
        /// </summary>
        public CustomObservableCollection<ItemCountTierModel> Items { get; set; }

        public string PurposeHeading => Localization.GetString("ItemCountView_PurposeHeader");
        public string ExpectedHeading => Localization.GetString("ItemCountView_ExpectedHeader");
        public string ServicedHeading => Localization.GetString("ItemCountView_ServicedHeader");
        public string RemainingHeading => Localization.GetString("ItemCountView_RemainingHeader");

        public string RightInfo => ViewModel.RightInfo;
        public string LeftInfo => ViewModel.LeftInfo;

        public string TotalText => Localization.GetString("ItemCountView_Total");
        /// <summary>
        /// These strings show the fields below, which only UpdateTotals changes.
        /// </summary>
        public string TotalExpected => totalExpected.ToString();
        public string TotalServiced => totalServiced.ToString();
        public string TotalRemaining => totalRemaining.ToString();

        private int totalExpected = 0;
        private int totalServiced = 0;
        private int totalRemaining = 0;

        public bool AddItemVisible { get { return ViewModel.AddItemVisible; } }
        public bool DoneIsVisible { get { return ViewModel.DoneIsVisible; } }

        private Dictionary<string, ItemCountTierModel> purposes = new Dictionary<string, ItemCountTierModel>();
        private Dictionary<string, ItemTierModel> itemTable = new Dictionary<string, ItemTierModel>();
        /// <summary>
        /// Holds the count of top-level unfiltered entries, where a pallet counts as one, not the
        /// count of expanded items.
        /// </summary>
        private int prevItemCount = -1;
        /// <summary>
        /// Set while the view model handles a scanned barcode; OnAppearing skips its reload while
        /// it is true.
        /// </summary>
        private bool scanning = false;
        /// <summary>
        /// Set on disappearing; it blocks barcode handling and triggers a rebuild on the next
        /// appearance.
        /// </summary>
        private bool reload = false;

        public ItemCountView(ItemListViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            IsScannablePage = viewModel.ScanIsVisible;
            Title = Localization.GetString("ItemCountView_Title");
            // Runs before BindingContext is assigned, so Items already exists when the bindings
            // first read it.
            UpdateItemCounts(true);
            InfoStack.Children.Add(BuildInfoBar(viewModel));

            if (IsScannablePage)
            {
                PageButtonBar b = BuildButtonBar();

                // The add button needs both flags; the done button is added to every scannable
                // page.
                if (viewModel.AllowServiceItems && viewModel.CanAddItems)
                {
                    b.AddButton("PageButtonBar_AddItem", "AddItem_Title", "FD_Add.png", () => viewModel.AddItem(), "AddItemVisible");
                }

                b.AddDoneButton(viewModel.OnDoneClicked, "DoneIsVisible");
                InfoStack.Children.Add(b);
            }

            // The view binds to itself, so the XAML reads Items, headings and totals from this
            // class rather than from the view model.
            BindingContext = this;
        }

        public  void UpdateItemCounts(bool forceRebuild = true)
        {
            // Rebuilds only when forced or when the unfiltered count changed; for example, with
            // prevItemCount 5 and five entries it skips straight to refreshing the groups and
            // totals.
            if (forceRebuild || this.ViewModel.UnfilteredItems.Count != prevItemCount)
            {
                itemTable.Clear();
                purposes.Clear();
                prevItemCount = GatherItemsFromStop(ViewModel.UnfilteredItems);
                var v = new CustomObservableCollection<ItemCountTierModel>(from p in this.purposes.Values orderby p.Purpose select p);
                if (Items == null)
                {
                    Items = v;
                }
                else
                {
                    // Replace refills the existing collection instead of assigning a new one.
                    Items.Replace(v);
                }
            }

            // Every group currently in Items is refreshed, not just the changed ones.
            UpdatePurposeListItemsAndTotals(from p in Items select p.Purpose);
        }

        private PageInfoBar BuildInfoBar(ItemListViewModel viewModel)
        {
            return new PageInfoBar
            {
                BindingContext = this,
                LeftLabelPath = "LeftInfo",
                RightLabelPath = "RightInfo"
            };
        }

        /// <summary>
        /// Raises change notifications only for totals whose value moved; RightInfo is always
        /// re-announced.
        /// </summary>
        private void UpdateTotals()
        {
            var oldTotalExpected = totalExpected;
            var oldTotalServiced = totalServiced;
            var oldTotalRemaining = totalRemaining;
            totalExpected = 0;
            totalServiced = 0;
            totalRemaining = 0;
            foreach (var p in purposes.Values)
            {
                totalExpected += p.ExpectedCount;
                totalServiced += p.ServicedCount;
                totalRemaining += p.RemainingCount;
            }

            if (totalExpected != oldTotalExpected) ForcePropertyChanged("TotalExpected");
            if (totalServiced != oldTotalServiced) ForcePropertyChanged("TotalServiced");
            if (totalRemaining != oldTotalRemaining) ForcePropertyChanged("TotalRemaining");
            ForcePropertyChanged("RightInfo");
        }

        private void UpdatePurposeListItemsAndTotals(IEnumerable<Item> items)
        {
            // Looks up each item's purpose by id; an id missing from itemTable makes the
            // dictionary throw.
            UpdatePurposeListItemsAndTotals(from i in items select itemTable[i.Id].Purpose);
        }

        private void UpdatePurposeListItemsAndTotals(IEnumerable<string> purposeNames)
        {
            // Distinct refreshes each group once even when many items share a purpose; a name with
            // no group makes the indexer throw.
            foreach (string p in purposeNames.Distinct())
            {
                purposes[p].UpdateList();
            }
            UpdateTotals();
        }

        private ItemTierModel AddItemToPurposes (Item i)
        {
            // Empty items are left out of both dictionaries and yield null.
            if (i.IsEmpty) return null;
            var itm = ItemTierModelFactory.Create(i, Container, Config);

            string p = itm.Purpose;
            ItemCountTierModel purposeList = null;
            if (!purposes.TryGetValue(p, out purposeList))
            {
                // The first item of a purpose creates its group.
                purposeList = purposes[p] = new ItemCountTierModel(p);
            }

            purposeList.PurposeItems.Add(i);
            // Keyed by item id, so a repeated id overwrites the earlier entry while the item is
            // still appended to its group.
            itemTable[itm.Item.Id] = itm;
            return itm;
        }

        private int GatherItemsFromStop(TierModelBaseCollection allItems)
        {
            foreach (Item i in FlattenPallets(from itm in allItems.Cast<ItemTierModel>() select itm.Item))
            {
                AddItemToPurposes(i);
            }

            // Returns the top-level count so UpdateItemCounts can compare it against
            // UnfilteredItems.Count.
            return allItems.Count;
        }

        private void RemoveItem(Item item)
        {
            var purpose = itemTable[item.Id].Purpose;
            itemTable.Remove(item.Id);
            var purposeList = purposes[purpose];
            purposeList.RemoveItem(item);
            // A group left with no items is dropped from the dictionary and the bound list;
            // otherwise its displayed list is refreshed.
            if (!purposeList.PurposeItems.Any())
            {
                purposes.Remove(purpose);
                Items.Remove(purposeList);
            }
            else
            {
                purposeList.UpdateList();
            }

            UpdateTotals();
        }

        protected override void HandleBarcode(BarcodeResult result)
        {
            // Acts only when this page is on top, the scan succeeded and no reload is pending.
            if (Navigation.GetCurrentPage() == this && result.Success && !reload)
            {
                // The async lambda runs fire-and-forget; scanning stays true until the view model
                // finishes, which keeps OnAppearing from rebuilding mid-scan.
                new Action(async () =>
                {
                    scanning = true;
                    await ViewModel.Handle2020BarcodeShared(result, this);
                    scanning = false;
                })();
            }
        }

        private IEnumerable<Item> FlattenPallets(Item item)
        {
            return FlattenPallets(new [] { item });
        }

        private IEnumerable<Item> FlattenPallets(IEnumerable<Item> items)
        {
            // Only one level is expanded: a surrogate yields its Items, any other item yields
            // itself.
            return items.SelectMany(item =>
                (item is PalletSurrogate) ? ((PalletSurrogate)item).Items : new List<Item> { item });
        }

        protected override void OnDisappearing()
        {
            reload = true;
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if(reload)
            {
                reload = false;
                if (!scanning)
                {
                    ViewModel.SetBusy(true);
                    // The wait runs off the UI thread because the delayed operation itself is
                    // started on the main thread; blocking the main thread there would stall it.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        ManualResetEventSlim signal = new ManualResetEventSlim();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ViewModel.ProcessDelayedItemOperation().ContinueWith(t =>
                            {
                                signal.Set();
                            });
                        });
                        // Continues after at most 10 seconds even if the operation never signals
                        // completion.
                        signal.Wait(10000);
                        // After a further one-second delay, the items are reset and the counts
                        // rebuilt on the main thread, and the busy state is cleared last.
                        GARVEVEX.Foundation.Ui.Core.Utils.Timer.OneShot(1000, () =>
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ViewModel.ResetItems(true);
                                UpdateItemCounts(true);
                                OnPropertyChanged("Items");
                                UpdateTotals();
                                ViewModel.SetBusy(false);
                            });
                        });
                    });

                }
            }

            // The tap handler is attached on the first appearance only, so later appearances do
            // not add it again.
            if (initItemTapped)
            {
                listView.ItemTapped += new EventHandler<ItemTappedEventArgs>(Tapped);
                initItemTapped = false;
            }

        }

        private bool initItemTapped = true;

        private void Tapped(object sender, ItemTappedEventArgs args)
        {
            ListView list = sender as ListView;
            ItemCountTierModel item = args.Item as ItemCountTierModel;
            foreach (ItemCountTierModel child in list.ItemsSource)
            {
                // The tapped group gets CellBackgroundColor and every other group
                // CellHighlightColor.
                child.BackgroundColor = (item.Equals(child)) ? App.GetResourceColor("CellBackgroundColor") : App.GetResourceColor("CellHighlightColor");
            }
        }

        public void ScrollToAndSelectItem(ItemTierModel item, bool select = true)
        {
            // Scrolls to the purpose group holding the item; nothing happens when that purpose has
            // no group.
            if (purposes.ContainsKey(item.Purpose))
            {
                listView.ScrollTo(purposes[item.Purpose], ScrollToPosition.Start, true);
            }
        }

        public void ShowPalletInList(ItemTierModel itModel, bool palletIsVisible)
        {    // Pallet Management is not available in the Item Count view section.  This function is required by the IItemView interface.
             // This stub will allow its us by this derived class.
        }

        public bool WaitForItemCompletion()
        {
            return true;  // Indicates to the controller that a repaint can take place now.
        }
    }
}
