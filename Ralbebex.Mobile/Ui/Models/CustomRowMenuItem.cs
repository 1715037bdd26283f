/*
 * Turns a list of configurable rows into two multi-line strings, one from left labels and values
 * and one from right ones, and builds a Xamarin.Forms frame that shows them. Both strings are
 * built lazily on first read and cached. The frame binds its labels to those strings and its
 * visibility to whether any row has data, but its layout is chosen once, when the frame is
 * created.
 */
namespace Ralbebex.Mobile.Ui.Models
{
    using System.Linq;
    using GARVEVEX.Foundation.Core.Extensions;
    using GARVEVEX.Foundation.Core.UnityExt;
    using GARVEVEX.Foundation.Ui.Controls.Utilities;
    using Xamarin.Forms;
    using Ralbebex.Mobile.Core.Extensions;
    using Ralbebex.Mobile.Core.ViewModels;
    using Ralbebex.Mobile.Ui.Interfaces;
    using Ralbebex.Mobile.Routing.Model.Scripts;
    using Ralbebex.Mobile.Ui.Converters;

    public class CustomRowMenuItem : XPropertyChangedBase
    {
        public IFormatService Formatter { get; } = Resolver.Resolve<IFormatService>();
        public ConfigurableRowValueList ConfigurableRows { get; set; }
        /// <summary>
        /// False when ConfigurableRows is null or empty, or when no row reports HasAnyData; both
        /// row getters and the frame's visibility depend on it.
        /// </summary>
        public bool CustomRowVisibility => ConfigurableRows?.Any(r => r.HasAnyData) ?? false;
        public bool CustomLeftRowsVisibility => !string.IsNullOrEmpty(CustomLeftRows);
        private string _customLeftRows;

        public string CustomLeftRows
        {
            get
            {
                if (!CustomRowVisibility)
                {
                    return string.Empty;
                }

                // when rows are already computed
                if (!string.IsNullOrEmpty(_customLeftRows))
                {
                    return _customLeftRows;
                }

                string ret = string.Empty;

                // Each row adds its label and its value on separate lines, with no newline after
                // the last value: rows (A, 1) and (B, 2) give the four lines A, 1, B, 2.
                ConfigurableRows.ForEach(row =>
                {
                    ret += row.LeftLabel + "\n";
                    if (row == ConfigurableRows.Last())
                    {
                        ret += row.LeftValue;
                        return;
                    }
                    ret += row.LeftValue + "\n";
                });

                // Store rows
                _customLeftRows = ret;

                return ret;
            }
        }

        public bool CustomRightRowsVisibility => !string.IsNullOrEmpty(CustomRightRows);
        private string _customRightRows;

        public string CustomRightRows
        {
            get
            {
                // The right column is also empty when every row's RightValue is null or empty,
                // even if right labels are set, which makes CustomRightRowsVisibility false.
                if (!CustomRowVisibility || ConfigurableRows.All(r => string.IsNullOrEmpty(r.RightValue)))
                {
                    return string.Empty;
                }

                // when rows are already computed
                if (!string.IsNullOrEmpty(_customRightRows))
                {
                    return _customRightRows;
                }

                string ret = string.Empty;

                ConfigurableRows.ForEach(row =>
                {
                    ret += row.RightLabel + "\n";
                    if (row == ConfigurableRows.Last())
                    {
                        ret += row.RightValue;
                        return;
                    }
                    ret += row.RightValue + "\n";
                });

                // Store rows
                _customRightRows = ret;

                return ret;
            }
        }

        /// <summary>
        /// Label texts bind to the row strings on this object, so resolving the bindings triggers
        /// the lazy build; rightLabelStartOnly keeps the right label at Start instead of letting it
        /// expand.
        /// </summary>
        public Frame CreateOptionalRowFrame(bool rightLabelStartOnly = false)
        {
            var lblLeft = new Label { HorizontalOptions = LayoutOptions.Start, LineBreakMode = LineBreakMode.WordWrap };
            lblLeft.SetBinding(Label.TextProperty, nameof(CustomLeftRows));
            lblLeft.BindingContext = this;

            var lblRight = new Label { HorizontalOptions = rightLabelStartOnly ? LayoutOptions.Start : LayoutOptions.StartAndExpand, LineBreakMode = LineBreakMode.WordWrap };
            lblRight.SetBinding(Label.TextProperty, nameof(CustomRightRows));
            lblRight.BindingContext = this;

            var frame = new Frame
            {
                Padding = new Thickness(2, 0, 2, 0),
                Content = BuildContentStackLayout(lblLeft, lblRight),
            };
            frame.SetBinding(VisualElement.IsVisibleProperty, nameof(CustomRowVisibility));
            frame.BindingContext = this;
            return frame;
        }

        /// <summary>
        /// If the right text is non-empty, both labels sit side by side; otherwise only the left
        /// label is added, so later right values never appear in this frame.
        /// </summary>
        private StackLayout BuildContentStackLayout(Label left, Label right)
        {
            if (CustomRightRowsVisibility)
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };

                layout.Children.Add(left);
                layout.Children.Add(right);
                return layout;
            }
            else
            {
                var layout = new StackLayout { Orientation = StackOrientation.Vertical };
                layout.Children.Add(left);
                return layout;
            }
        }

        public ImageSource HighlightedIcon => ImageUtil.GetImageSource("ic_action_error.png");
    }
}
