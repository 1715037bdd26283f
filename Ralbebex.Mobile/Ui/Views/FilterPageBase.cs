/*
 * Base page for filter screens, which stacks three parts vertically: a total row, one button per
 * filter row, and a visible-count row. A subclass fills Buttons and then calls InitializePage,
 * which reads Buttons once through BuildButtonView and returns the assembled layout. ButtonView
 * keeps a reference to the middle section. RowLayout gives each section top alignment and full
 * width.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Ui.Core.Services;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views.Helpers;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Core.Views;

namespace Ralbebex.Mobile.Ui.Views
{
    public class FilterPageBase : MlxViewBase
    {
        #region Property

        /// <summary>
        /// Rows align to the top and stretch horizontally, so sections stack at the start of the
        /// page instead of spreading out.
        /// </summary>
        public class RowLayout : VerticalStackLayout
        {
            public RowLayout()
            {
                VerticalOptions = LayoutOptions.Start;
                HorizontalOptions = LayoutOptions.FillAndExpand;
            }
        }

        public FilterViewModelBase ViewModel => (FilterViewModelBase)XViewModel;

        /// <summary>
        /// Fill this before InitializePage runs; rows added afterwards do not appear, because the
        /// button view is built only once.
        /// </summary>
        public List<FilterMenuRow> Buttons { get; set; }

        protected StackLayout ButtonView { get; set; }

        #endregion

        public FilterPageBase(FilterViewModelBase viewModel) : base(viewModel)
        {
            Buttons = new List<FilterMenuRow>();
        }

        /// <summary>
        /// The method returns the layout but does not assign it to Content; the caller decides
        /// where the layout goes.
        /// </summary>
        protected virtual StackLayout InitializePage()
        {
            // ButtonView must be built before the layout, because the Children initializer uses
            // the stored instance.
            ButtonView = BuildButtonView();

            StackLayout layout = new VerticalStackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(25, 10, 25, 5),
                Children =
                {
                    TopLayout(),
                    ButtonView    ,
                    BottomLayout()
                }
            };

            return layout;
        }


        protected StackLayout TopLayout()
        {
            // The 10-unit top margin separates the total row from the page padding; the bottom row
            // uses 20 to set it apart from the buttons.
            StackLayout layout = new RowLayout()
            {
                Margin = new Thickness(0, 10, 1, 0),
                Children =
                {
                    PageUtil.BuildRow("TotalLabel", "TotalValue", true),
                }
            };

            return layout;
        }

        protected StackLayout BottomLayout()
        {
            StackLayout layout = new RowLayout()
            {
                Margin = new Thickness(0, 20, 1, 0),
                Children =
                {
                    PageUtil.BuildRow("VisibleLabel", "VisibleValue", true),
                }
            };

            return layout;

        }

        protected StackLayout BuildButtonView()
        {
            var layout = new RowLayout()
            {
                Padding = new Thickness(0, 15, 0, 0)                
            };

            // Each filter row adds a button and a 10-unit spacer, so three rows give six children,
            // ending with a spacer; no rows leaves only the 15-unit top padding.
            Buttons.ForEach(b =>
            {
                layout.Children.Add(BuildButton(b));
                layout.Children.Add(new XSpacer(10));
            });

            return layout;
        }

        private View BuildButton(FilterMenuRow row)
        {
            FilterButton button = new FilterButton(row);
            // Each FilterButton is paired with a prompt label built from the row's Prompt text.
            return new LabelViewLayout(CreatePromptLabel("Filter_Prompt", row.Prompt), button);
        }

    }
}
