/*
 * Builds the page for adjusting one item's quantity. It shows the item's tier header, the
 * remaining quantity, a number picker for the adjustment and the adjusted total, with the Done
 * button calling ViewModel.AcceptAdjustment. The page content is not built in the constructor; it
 * is built on the first OnAppearing, and that build also creates the picker. Each picker change
 * writes the picked value into ViewModel.AdjustedValue. The picker index is saved in
 * OnDisappearing and written back on the next OnAppearing. Resolve first builds the view model
 * around the item model through Unity parameter overrides, then builds the page around that view
 * model.
 */
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.UiElements;
using Xamarin.Forms;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Ralbebex.Mobile.UiControls.XamlControls;
using System;
using GARVEVEX.Foundation.Core;
using Unity.Resolution;
using GARVEVEX.Foundation.Ui.Controls.Utilities;

namespace Ralbebex.Mobile.Ui.Views
{
    public class AdjustItemPage : MlxViewBase
    {
        /// <summary>
        /// Set by BuildAdjOptionsPicker during the first BuildPage. A null value is how OnAppearing
        /// tells that the content has not been built yet.
        /// </summary>
        private NumberPicker adjustmentPicker;
        /// <summary>
        /// Holds the picker index between visits. OnDisappearing saves it and OnAppearing restores
        /// it, so returning to the page shows the same adjustment.
        /// </summary>
        private int lastSelectionIndex = 0;

        public AdjustItemViewModel ViewModel => (AdjustItemViewModel)XViewModel;

        public AdjustItemPage(AdjustItemViewModel viewModel) 
            : base(viewModel)
        {
            Title = Localization.GetString("AdjustItem_Heading");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (adjustmentPicker == null)
            {
                // The content is built at first appearance, so the values it reads from ViewModel
                // (AdjustOptions, AdjustedValue, PcsRemaining) are taken at that moment.
                Content = BuildPage();
            }
            else
            {
                // Later appearances keep the built content and only put back the index saved when
                // the page was left.
                adjustmentPicker.SelectedIndex = lastSelectionIndex;
            }
        }

        protected override void OnDisappearing()
        {
            if (adjustmentPicker != null)
            {
                // The index is captured before base.OnDisappearing runs.
                lastSelectionIndex = adjustmentPicker.SelectedIndex;
            }

            base.OnDisappearing();
        }

        private VerticalStackLayout BuildPage()
        {
            // There are three stacked sections: the item header at the top, the adjustment block,
            // and the separator and button bar, which EndAndExpand pushes to the bottom.
            return new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                Children =
                {
                    new VerticalStackLayout
                    {
                        VerticalOptions = LayoutOptions.Start,
                        Children =
                        {
                            new ItemTierLayout
                            {
                              // This header binds to the item model, not to the page's view model.
                              BindingContext = ViewModel.ItemModel,
                            },
                        }
                    },

                    AdjustBlock(),

                    new VerticalStackLayout
                    {
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        Children =
                        {
                            new XSeparator(10, "SectionOutlineColor"),
                            BuildButtonBar()
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Lays out the remaining row, the adjusted row with the picker at its right end, a
        /// separator line and the total row.
        /// </summary>
        private VerticalStackLayout AdjustBlock()
        {
            Label remainingLabel = BuildPromptLabel("AdjustItem_RemainingQuantity_Label", "AdjustItem_TotalCurrent");
            Label adjustedLabel = BuildPromptLabel("AdjustItem_AdjustedQuantity_Label", "AdjustItem_AdjustmentQuantity");
            Label totalLabel = BuildPromptLabel("AdjustItem_TotalQuantity_Label", "AdjustItem_TotalAdjusted");

            // Both labels bind Text to view model paths, so they follow the view model's change
            // notifications and need no manual refresh.
            Label remainingQty = BuildValueLabel("AdjustItem_RemainingQuantity", "PcsRemaining");
            Label adjustedQty = BuildValueLabel("AdjustItem_AdjustedQuantity", "PcsAdjusted");

            // The picker takes its size from the value label's font size, so it is built after the
            // labels.
            Picker adjOptions = BuildAdjOptionsPicker("AdjustItem_TotalQuantity", remainingQty.FontSize);

            // Both value rows share this right padding, so their numbers end at the same edge.
            Thickness pad = new Thickness(0, 0, 12, 0);
            return new VerticalStackLayout
            {
                Padding = new Thickness(25, 15, 15, 10),
                Children =
                {
                    new HorizontalStackLayout
                    {
                        Padding = pad,
                        Children =
                        {
                            remainingLabel,
                            remainingQty
                        }
                    },
                    new HorizontalStackLayout
                    {
                        Padding = new Thickness(0, 5, 0, 0),
                        Children =
                        {
                            adjustedLabel,
                            new HorizontalStackLayout
                            {
                                HorizontalOptions = LayoutOptions.EndAndExpand,
                                VerticalOptions = LayoutOptions.Center,
                                Children =
                                {
                                    adjOptions
                                }
                            }
                        }
                    },
                    BuildSeparatorLine(),

                    new HorizontalStackLayout
                    {
                        Padding = pad,
                        Children =
                        {
                            totalLabel,
                            adjustedQty
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The id becomes the AutomationId, and the text is a localization key looked up once, at
        /// build time.
        /// </summary>
        private Label BuildPromptLabel(string id, string text)
        {
            return new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Text = Localization.GetString(text),
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                AutomationId = id
            };
        }

        /// <summary>
        /// The textPath is a binding path resolved against the inherited BindingContext, not a
        /// localization key.
        /// </summary>
        private Label BuildValueLabel(string id, string textPath)
        {
            Label label = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                AutomationId = id
            };
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }

        private Picker BuildAdjOptionsPicker(string id, double fontSize)
        {
            // AdjustOptions must have at least one entry. The width counts the characters of the
            // first option, with a minimum of 3. For example, "-10" has 3 characters and "5" has
            // 1, which is raised to 3. At fontSize 18 the width is 54 and the height is 45.
            int charWidth = ViewModel.AdjustOptions[0].ToString().Length;

            // Assigning the field here is what lets OnAppearing treat the content as built.
            adjustmentPicker = new NumberPicker
            {
                HeightRequest = 2.5 * fontSize,
                WidthRequest = Math.Max(charWidth, 3) * fontSize,
                AddPlusSign = true,
                AutomationId = id
            };

            adjustmentPicker.Add(ViewModel.AdjustOptions);
            adjustmentPicker.SelectedIndexChanged += (sender, args) =>
            {
                // Each index change copies the picker's value into the view model, which the Done
                // action then uses.
                ViewModel.AdjustedValue = adjustmentPicker.SelectedValue;
            };

            // When there is no adjustment yet, the first option is selected.
            if (ViewModel.AdjustedValue == 0)
            {
                adjustmentPicker.SelectedIndex = 0;
            }

            // With EnableAdjustByOne set, this replaces the earlier choice. PcsRemaining "4" gives
            // index 3, while "0" or a non-numeric string gives index 0.
            if (Config.EnableAdjustByOne)
            {
                int remainingCounts;
                if (!int.TryParse(ViewModel.PcsRemaining, out remainingCounts))
                {
                    remainingCounts = 0;
                }

                adjustmentPicker.SelectedIndex = remainingCounts > 0 ? remainingCounts - 1 : 0;
            }

            return adjustmentPicker;
        }

        protected override PageButtonBar BuildButtonBar()
        {
            PageButtonBar buttonBar = base.BuildButtonBar();
            // Done hands the chosen adjustment to the view model's AcceptAdjustment.
            buttonBar.AddDoneButton(ViewModel.AcceptAdjustment);
            return buttonBar;
        }

        private View BuildSeparatorLine()
        {
            return new HorizontalStackLayout
            {
                Padding = new Thickness(0, 5, 0, 10),
                Children =
                {
                    new XSeparator(),
                }
            };
        }

        /// <summary>
        /// The view model is resolved with the item model first, then passed in as the page's
        /// "viewModel" constructor parameter.
        /// </summary>
        public static AdjustItemPage Resolve(IUnityContainer container, ItemTierModel itemModel)
        {
            AdjustItemViewModel viewModel = container.Resolve<AdjustItemViewModel>(
                new ParameterOverride("itemModel", itemModel));
            return container.Resolve<AdjustItemPage>(
                new ParameterOverride("viewModel", viewModel));
        }
    }
}
