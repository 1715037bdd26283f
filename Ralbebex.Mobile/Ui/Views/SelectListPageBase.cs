#if !__IOS__
using Acr.UserDialogs;
#else
using UIKit;
#endif
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.UiControls.XamlControls;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.Core.Views;
using GARVEVEX.Foundation.Scanning.Models;
using Ralbebex.Mobile.Core.Interfaces;

using Unity;
using Xamarin.Forms;
using GARVEVEX.Foundation.Ui.Dialogs;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Ui.Models;

namespace Ralbebex.Mobile.Ui.Views
{
    public abstract class SelectListPageBase : MlxViewBase
    {
        public abstract List<SelectListItem> SelectListItems { get; }
        public abstract int MaxSelectionCount { get; }

        private string _filter = String.Empty;
        public string Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
                ApplyFilter();
            }
        }

        public virtual void AlertItemNotFound(String barcode) { }
        public virtual void AlertMaxItemsSelected() { }

        //view parts
        protected StackLayout TopBlock {  get; set; }
        protected View ScrollBlock { get; set; }
        protected StackLayout FindBar { get; set; }
        protected bool FindAlwaysVisible { get; set; } = false;
        protected StackLayout CategoryFilterBlock { get; set; }
        protected StackLayout CategoryFilterBox { get; set; }
        protected bool CategoryFilterEnabled { get; set; } = false;
        protected ListView SelectListView { get; set; }

        //data
        private ObservableCollection<SelectListItem> _filteredSelectListItems;
        protected bool FindEnabled { get; set; } = true;
        protected List<SelectListItem> SelectedItems { get; set; }
        private List<SelectListItem> SortedSelectListItems { get; set; }
        protected bool SortList { get; set; } = true;
        protected bool ShowCheckboxes { get; set; } = true;

        //for synchronizing item selection
        private Object _lock = new Object();

        protected View FindButton { get; set; }
        protected View DoneButton { get; set; }

        private int RowPadding { get; set; }

        public ObservableCollection<SelectListItem> FilteredSelectListItems
        {
            get
            {
                if (_filteredSelectListItems == null)
                {
                    _filteredSelectListItems = new ObservableCollection<SelectListItem>();
                }
                return _filteredSelectListItems;
            }
        }

        public SelectListPageBase(MlxViewModel viewModelBase) : base(viewModelBase)
        {
            BindingContext = this;
        }

        protected void InitializeList()
        {
            RowPadding = Formatter.GetSize("SelectList_ItemPadding_Height");
            RefreshListItems();

            ScrollBlock = CreateScrollBlock();
            Content = new VerticalStackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    CreateTopBlock(),
                    new VerticalStackLayout()
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            ScrollBlock
                        }
                    },
                    CreateBottomBlock()
                }
            };

        }

        protected void HighlightItem(SelectListItem listItem)
        {
            SelectListView.SelectedItem = listItem;
        }

        private void BuildListItems()
        {
            SortedSelectListItems = new List<SelectListItem>(SelectListItems);
            if (SortList)
            {
                SortedSelectListItems.Sort((SelectListItem r1, SelectListItem r2) =>
                {
                   return r1.Label.ToLower().CompareTo(r2.Label.ToLower());
                });
            }

            SelectedItems = new List<SelectListItem>();
            SortedSelectListItems.ForEach((SelectListItem item) =>
            {
                if (item.IsSelected)
                {
                    SelectedItems.Add(item);
                }
            });
        }

        protected void RefreshListItems()
        {
            BuildListItems();
            ApplyFilter();
        }

        private void OnItemTapped(SelectListItem item)
        {
            lock(_lock)
            {
                if (item.IsSelected)
                {
                    UnselectItem(item);
                }
                else
                {
                    if (SelectedItems.Count >= MaxSelectionCount)
                    {
                        if (MaxSelectionCount == 1)
                        {
                            UnselectItem(SelectedItems[0]);
                            SelectItem(item);
                        }
                        else
                        {
                            AlertMaxItemsSelected();
                        }
                    }
                    else
                    {
                        SelectItem(item);
                    }
                }
            }
        }

        protected List<SelectListItem> GetSelections()
        {
            return SelectedItems;
        }

        protected virtual void SelectItem(SelectListItem item)
        {
            item.IsSelected = true;
            SelectedItems.Add(item);
            UpdateDoneButtonVisibility();
        }

        protected virtual void UnselectItem(SelectListItem item)
        {
            item.IsSelected = false;
            SelectedItems.Remove(item);
            UpdateDoneButtonVisibility();
        }

        protected virtual void UpdateDoneButtonVisibility()
        {
            if (DoneButton != null)
                DoneButton.IsVisible = GetSelections().Count > 0;
        }

        protected virtual void AcceptSelections()
        {
        }
        protected override void HandleBarcode(BarcodeResult result)
        {
            if (result.Success)
            {
                String barcode = result.Barcode;
                SelectListItem foundItem = FindExactMatch(barcode);
                if (foundItem != null)
                {
                    var platformSpecificService = Container.Resolve<IPlatformSpecificService>();
                    platformSpecificService.GoodBeep(false);
                    OnItemTapped(foundItem);
                    SelectListView.ScrollTo(foundItem, ScrollToPosition.Center, false);
                }
                else
                {
                    AlertItemNotFound(barcode);
                }
            }
        }

        protected SelectListItem FindExactMatch(string matchStr)
        {
            for (int index = 0; index < FilteredSelectListItems.Count; index++)
            {
                SelectListItem item = FilteredSelectListItems[index];
                if (item.Label == matchStr)
                {
                    return item;
                }
            }
            return null;
        }

        protected virtual View CreateTopBlock()
        {
            TopBlock = new VerticalStackLayout()
            {
                IsVisible = false
            };

            if (CategoryFilterEnabled)
            {
                CategoryFilterBlock = CreateCategoryFilterBlock();
                TopBlock.Children.Add(CategoryFilterBlock);
                TopBlock.IsVisible = true;
            }

            if (FindEnabled && FindAlwaysVisible)
                ToggleFindLayout();

            return TopBlock;
        }

        protected virtual View CreateBottomBlock()
        {
            return new VerticalStackLayout()
            {
                VerticalOptions = LayoutOptions.End,
                Children = {
                    GetListSeparator(),
                    BuildButtonBar(),
                }
            };
        }

        protected void ToggleFindLayout()
        {
            if (FindBar == null)
            {
                FindBar = CreateFindBar();
            }

            if (TopBlock == null)
            {
                return;
            }

            bool toggleOff = TopBlock.Children.Contains(FindBar);
            if (toggleOff)
            {
                TopBlock.Children.Remove(FindBar);
                Filter = "";

                if (!CategoryFilterEnabled)
                {
                    TopBlock.IsVisible = false;
                }

                Entry entry = (Entry)((StackLayout)FindBar.Children[0]).Children[1];
                entry.Unfocus();
            }
            else
            {
                TopBlock.Children.Insert(0, FindBar);
                TopBlock.IsVisible = true;

                Entry entry = (Entry)((StackLayout)FindBar.Children[0]).Children[1];
                entry.Focus();

                ApplyFilter();
            }
        }

        private StackLayout CreateFindBar()
        {
            var findLayout = new StackLayout()
            {
                Padding = 5,
                Spacing = 2,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };

            Entry textbox = new Entry()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Keyboard = Keyboard.Create(KeyboardFlags.Spellcheck),
                Placeholder = Localization.GetString("Common_FilterPlaceholder"),
                AutomationId = "SelectList_Search_Entry"
            };
            textbox.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                Filter = e.NewTextValue;
            };
            textbox.Completed += (object sender, EventArgs e) =>
            {
                BarcodeResult result = new BarcodeResult(Filter, Symbology.Code128, null);
                HandleBarcode(result);
            };

            XImage search = new XImage()
            {
                ImageName = "action_search.png",
                AutomationId = "SelectList_Search_Icon"
            };            

            findLayout.Children.Add(search);
            findLayout.Children.Add(textbox);

            if (!FindAlwaysVisible)
            {
                Image cancel = new Image
                {
                    Source = GARVEVEX.Foundation.Ui.Controls.Utilities.ImageUtil.GetImageSource("ic_action_cancel.png"),
                    AutomationId = "SelectList_Search_Cancel"
                };

                TapGestureRecognizer tap_cancel = new TapGestureRecognizer();
                tap_cancel.Tapped += (s, e) =>
                {
                    textbox.Unfocus();
                    textbox.Text = "";

                    ToggleFindLayout();
                };

                cancel.GestureRecognizers.Add(tap_cancel);

                findLayout.Children.Add(cancel);
            }

            XSeparator vSep = new XSeparator();

            StackLayout content = new StackLayout()
            {
                Padding = 0,
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill
            };
            content.Children.Add(findLayout);
            content.Children.Add(vSep);

            return content;
        }

        protected virtual StackLayout CreateCategoryFilterBlock()
        {
            VerticalStackLayout returnLayout;

            if (CategoryFilterEnabled)
            {
                returnLayout = new VerticalStackLayout
                {
                    IsVisible = true,
                    Padding = new Thickness(0, 5, 0, 0),
                    Children =
                    {
                        new VerticalStackLayout
                        {
                            Margin = new Thickness(20,0,20,0),
                            VerticalOptions = Xamarin.Forms.LayoutOptions.Start,
                            HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                            Children =
                            {
                                BuildCategoryButton(GetCategoryButton()),
                            }
                        },
                        new XSpacer(10),
                        new XSeparator(),
                    }
                };
            }
            else
            {
                returnLayout = new VerticalStackLayout() { IsVisible = false };
            }

            return returnLayout;
        }

        protected virtual FilterMenuRow GetCategoryButton()
        {
            return new FilterMenuRow();
        }

        private View BuildCategoryButton(FilterMenuRow row)
        {
            //regular button
            View newButton = new FilterButton(row)
            {
                AutomationId = "SelectList_Category"
            };

            //base the layout
            return new LabelViewLayout(CreatePromptLabel("SelectList_Category_Label", row.Prompt), newButton);
        }

        protected virtual List<SelectListItem> ApplyCategoryFilter(List<SelectListItem> items)
        {
            return items;
        }

        protected virtual void ApplyFilter()
        {
            if (SortedSelectListItems == null)
            {
                return;
            }

            List<SelectListItem> categoryFiltered = ApplyCategoryFilter(SortedSelectListItems);

            String lcFilter = GetLowerCaseFilter();

            List<SelectListItem> tempList = null;
            if (String.IsNullOrEmpty(lcFilter))
            {
                tempList = categoryFiltered;
            }
            else
            {
                tempList = new List<SelectListItem>();
                categoryFiltered.ForEach((SelectListItem item) =>
                {
                    if (lcFilter == null || item.Label.ToLower().Contains(lcFilter))
                    {
                        tempList.Add(item);
                    }
                });
            }

            FilteredSelectListItems.Clear();
            tempList.ForEach((SelectListItem item) =>
            {
                FilteredSelectListItems.Add(item);
            });
        }

        protected string GetLowerCaseFilter()
        {
            if (String.IsNullOrEmpty(Filter))
            {
                return null;
            }
            else
            {
                return Filter.ToLower();
            }
        }

        protected override PageButtonBar BuildButtonBar()
        {
            PageButtonBar buttonBar = base.BuildButtonBar();

            if (FindEnabled && !FindAlwaysVisible)
            {
                FindButton = buttonBar.AddButton("Common_Find", "action_search.png", ToggleFindLayout);
            }

            DoneButton = buttonBar.AddDoneButton(() => AcceptSelections());
            DoneButton.IsVisible = false;

            UpdateDoneButtonVisibility();

            return buttonBar;
        }

        protected BoxView GetListSeparator()
        {
            return new XSeparator(10, "SectionOutlineColor");
        }
        
        protected virtual View CreateScrollBlock()
        {
            int viewHeight = Formatter.GetSize("SelectList_RowHeight");

            SelectListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    return BuildSelectListViewCell();
                }),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                RowHeight = ExtDevice.OnPlatform(viewHeight, viewHeight)
            };
            SelectListView.SetBinding(ListView.ItemsSourceProperty, "FilteredSelectListItems");
            SelectListView.ItemTapped += (sender, e) =>
            {
                SelectListItem item = e.Item as SelectListItem;
                if (item != null)
                {
                    if (ShowCheckboxes)
                    {
                        ((ListView)sender).SelectedItem = null; //de-select row                    
                    }
                    OnItemTapped(item);
                }
            };

            return new VerticalStackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {   
                    SelectListView
                }
            };
        }

        protected ViewCell BuildSelectListViewCell()
        {
            return new ViewCell()
            {
                View = BuildRowLayout(new DummySelectListItem())
            };
        }
        
        protected virtual StackLayout BuildRowLayout(SelectListItem item)
        {
            View imageLayout = BuildRowImageLayout(item);
            View labelLayout = BuildRowLabelLayout(item);

            HorizontalStackLayout rowLayout = new HorizontalStackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = BuildRowPadding(),
                Children =
                {
                    imageLayout,
                    labelLayout
                }
            };

            if (ShowCheckboxes)
            {
                XImage checkBox = new XImage
                {
                    HorizontalOptions = Xamarin.Forms.LayoutOptions.End,                    
                    AutomationId = "SelectList_Tier_CheckBox"
                };
                checkBox.SetBinding(XImage.ImageNameProperty, "CheckboxImage");
                checkBox.SetBinding(XImage.IsEnabledProperty, "CheckboxImageEnabled");

                HorizontalStackLayout checkLayout = new HorizontalStackLayout
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    Padding = new Thickness(5, 5, 5, 5),
                    Children =
                    {
                        checkBox
                    }
                };
                rowLayout.Children.Add(checkLayout);
            }

            return new VerticalStackLayout
            {
                Children =
                {
                    rowLayout
                },
                AutomationId = "SelectList_Tier"
            };
        }

        protected virtual Xamarin.Forms.Thickness BuildRowPadding()
        {
            return new Thickness(5, RowPadding, 5, RowPadding);
        }

        protected virtual View BuildRowImageLayout(SelectListItem item)
        {
            XImage selectListRowImage = new XImage()
            {
                HorizontalOptions = Xamarin.Forms.LayoutOptions.Start,
                AutomationId = "SelectList_Tier_Icon"
            };
            selectListRowImage.SetBinding(XImage.ImageNameProperty, "Icon");

            return new HorizontalStackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Children =
                {
                    selectListRowImage
                }
            };
        }


        protected virtual View BuildRowLabelLayout(SelectListItem item)
        {
            return BuildLabel("SelectList_Tier_Text", "Label", Xamarin.Forms.LayoutOptions.StartAndExpand);
        }

        protected View BuildLabel(string id, string textPath, Xamarin.Forms.LayoutOptions horizontalOption, bool isBold = true)
        {
            Label label = new Label
            {
                VerticalOptions = Xamarin.Forms.LayoutOptions.Center,
                HorizontalOptions = horizontalOption,
                FontAttributes = isBold ? FontAttributes.Bold : FontAttributes.None,

                FontSize = Device.GetNamedSize(NamedSize.Medium, this),
                LineBreakMode = LineBreakMode.WordWrap,
                AutomationId = id
            };
            label.SetBinding(Label.TextProperty, textPath);

            return new HorizontalStackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = horizontalOption,
                Padding = new Thickness(10, 0),
                Children =
                {
                    label
                }
            };
        }
    }
}
