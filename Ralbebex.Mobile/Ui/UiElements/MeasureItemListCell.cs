/*
 * List cell for one measure: a name label and a right-aligned value label, bound to MeasureName
 * and AdjustedValue of the cell's binding context and placed in a one-row grid.
 */
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class MeasureItemListCell : ViewCell
    {
        /// <summary>
        /// Read once per cell construction, so a new size only affects cells built afterwards; zero
        /// or a negative value keeps the default font size.
        /// </summary>
        public static double LabelTextSize;

        public MeasureItemListCell()
        {
            string id = "Detail_Measures_Measure";

            Label nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                AutomationId = id + "_Name"
            };
            nameLabel.SetBinding(Label.TextProperty, "MeasureName");

            Label valueLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                AutomationId = id + "_Value"
            };
            valueLabel.SetBinding(Label.TextProperty, "AdjustedValue");

            if (LabelTextSize > 0)
            {
                nameLabel.FontSize = LabelTextSize;
                valueLabel.FontSize = LabelTextSize;
            }

            // Columns split 2:2:1, so after the 30 units of horizontal padding a 530-wide cell
            // gives 200, 200 and 100; name and value fill the first two columns and the third
            // stays empty.
            Grid grid = new Grid
            {
                Padding = new Thickness(10, 0, 20, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition{ Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                },
                AutomationId = id
            };

            grid.Children.Add(nameLabel);
            grid.Children.Add(valueLabel, 1, 0);

            View = grid;
        }
    }
}
