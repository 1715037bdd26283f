/*
 * Grid that lays out header and value rows. Each AddDataPair call puts a bold localized header in
 * column 0 and the data text in column 1 of the next row, then advances RowCount. AddDefs creates
 * column and row definitions on demand: columns get equal star widths when ColumnsSameWidth is set
 * and Auto otherwise, and rows are always Auto. TextSize and ColumnsSameWidth are read only when a
 * label or column is created, so they must be set before rows are added to take effect.
 */
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Models;
using System.Text;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    public class TwoColumnDataGrid : Grid
    {
        /// <summary>
        /// Resolved once in the constructor; AddDataPair uses it to turn header resource ids into
        /// display text.
        /// </summary>
        public ILocalizationService Localization { get; private set; }
        public int RowCount { get; protected set; }
        public int ColumnCount { get; protected set; }
        public double TextSize { get; set; }
        public bool ColumnsSameWidth { get; set; }

        public TwoColumnDataGrid() : base()
        {
            Localization = Resolver.Resolve<ILocalizationService>();
            // No vertical gap between rows, and 20 units between the header and data columns.
            RowSpacing = 0;
            ColumnSpacing = 20;
        }

        /// <summary>
        /// Virtual so subclasses can change how a header pair is added; AddHeaderDataPairIfHasData
        /// also goes through this method.
        /// </summary>
        public virtual void AddHeaderDataPair(string headerRscId, string data)
        {
            AddDataPair(headerRscId, data);
        }

        public void AddHeaderDataPairIfHasData(string headerRscId, string data)
        {
            // Null or empty data is skipped, so such fields leave no row at all.
            if (!string.IsNullOrEmpty(data))
            {
                AddHeaderDataPair(headerRscId, data);
            }
        }

        public void AddDataPair(string headerRscId, string data)
        {
            // RowCount is read once so that both labels land on the same row before it is
            // advanced.
            int rowIndx = RowCount;

            AddChild(CreateLabel(Localization.GetString(headerRscId), true), colIndx: 0, rowIndx: rowIndx);
            AddChild(CreateLabel(data), colIndx: 1, rowIndx: rowIndx);

            RowCount++;
        }

        protected void AddDefs(int colIndx, int rowIndx)
        {
            if (colIndx >= ColumnCount)
            {
                // ColumnsSameWidth is read here, so changing it later does not alter columns that
                // already exist.
                for (int numCol = ColumnCount; numCol <= colIndx; numCol++)
                {
                    ColumnDefinitions.Add(new ColumnDefinition()
                    {
                        Width = ColumnsSameWidth ? new GridLength(1, GridUnitType.Star)
                                                : GridLength.Auto
                    });
                }
                ColumnCount = colIndx + 1;
            }

            // RowCount is only advanced by AddDataPair, so missing row definitions are counted from
            // RowDefinitions.
            if (rowIndx >= RowDefinitions.Count)
            {
                for (int numRow = RowDefinitions.Count; numRow <= rowIndx; numRow++)
                {
                    RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                }
            }

        }

        public void AddChild(View view, int colIndx, int rowIndx, bool addLeftPad = false)
        {
            // Only IndexedLabel children get their Row and Column recorded; any other view is
            // placed without that bookkeeping.
            var indxdView = view as IndexedLabel;

            if (indxdView != null)
            {
                indxdView.Row = rowIndx;
                indxdView.Column = colIndx;
            }

            AddDefs(colIndx, rowIndx);

            if (addLeftPad)
            {
                // With addLeftPad, the view is wrapped in a horizontal StackLayout with 10 units
                // of left padding, and the wrapper, not the view, becomes the grid child.
                var stackLayout = new StackLayout() { Orientation = StackOrientation.Horizontal, Padding = new Thickness(10, 0, 0, 0) };
                stackLayout.Children.Add(view);
                Children.Add(stackLayout, colIndx, rowIndx);
            }
            else
            {
                Children.Add(view, colIndx, rowIndx);
            }
        }

        protected IndexedLabel CreateLabel(string text, bool bold = false)
        {
            var retval = new IndexedLabel()
            {
                Text = text,
                FontAttributes = bold ? FontAttributes.Bold : FontAttributes.None,
                HorizontalOptions = LayoutOptions.Start
            };

            // A zero or negative TextSize, including the default 0, leaves the label's font size
            // as the platform default.
            if (TextSize > 0)
            {
                retval.FontSize = TextSize;
            }

            return retval;
        }
    }
}
