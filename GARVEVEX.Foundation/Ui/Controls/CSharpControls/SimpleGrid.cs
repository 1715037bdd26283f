/*
 * Grid that adds column and row definitions on demand as children are placed, each sized Auto.
 * AddRow places views left to right in the next row and then advances RowCount, while AddChild
 * places one view at any cell without touching RowCount.
 */
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    public class SimpleGrid : Grid
    {
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }

        public void AddRow(params View[] views)
        {
            // For example, with RowCount 2, AddRow(a, b, c) puts a, b and c in row 2, columns 0 to
            // 2, and RowCount becomes 3. An empty call still advances RowCount but adds no
            // definition.
            for (int colIndx = 0, rowIndx = RowCount; colIndx < views.Length; colIndx++)
            {
                AddChild(views[colIndx], colIndx, rowIndx);
            }
            RowCount++;
        }

        public void AddChild(View view, int colIndx, int rowIndx)
        {
            AddDefs(colIndx, rowIndx);

            Children.Add(view, colIndx, rowIndx);
        }

        protected void AddDefs(int colIndx, int rowIndx)
        {
            if (colIndx >= ColumnCount)
            {
                // Adds every missing column up to colIndx; with ColumnCount 1 and colIndx 3 it
                // adds columns 1, 2 and 3 and sets ColumnCount to 4.
                for (int numCol = ColumnCount; numCol <= colIndx; numCol++)
                {
                    ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                }
                ColumnCount = colIndx + 1;
            }

            // RowCount is not raised here, so missing row definitions are counted from RowDefinitions;
            // only AddRow advances RowCount.
            if (rowIndx >= RowDefinitions.Count)
            {
                for (int numRow = RowDefinitions.Count; numRow <= rowIndx; numRow++)
                {
                    RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                }
            }

        }
    }
}
