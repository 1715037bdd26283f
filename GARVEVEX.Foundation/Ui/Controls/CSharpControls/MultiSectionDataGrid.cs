using System;
using System.Linq;
using GARVEVEX.Foundation.Ui.Controls.Models;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    /// <summary>
    /// A data grid in sections: a header row (bold, over both columns), an optional row of
    /// subheaders, then data rows. Each Add returns the row it filled.
    /// </summary>
    public class MultiSectionDataGrid : TwoColumnDataGrid
    {
        /// <summary>
        /// Turns the shown values of data rows into text; null shows them as they are.
        /// </summary>
        public Func<string, string> DataLocalizationFilter { get; set; }

        public int AddHeaderRow(string headerRscId) => AddHeaderRow(true, headerRscId);

        /// <summary>A header over each column (the first key over the first column).</summary>
        public int AddHeaderRow(string firstRscId, params string[] moreRscIds) => AddSubheaderRow(new[] { firstRscId }.Concat(moreRscIds).ToArray());

        public int AddHeaderRow(bool bold, string headerRscId)
        {
            var label = CreateLabel(Localize(headerRscId), bold);
            AddChild(label, 0, RowCount);
            SetColumnSpan(label, 2);
            return RowCount++;
        }

        public int AddSubheaderRow(params string[] rscIds)
        {
            for (int i = 0; i < rscIds.Length; i++)
                AddChild(CreateLabel(Localize(rscIds[i]), true), i, RowCount, true);
            return RowCount++;
        }

        /// <summary>The first value is a label key, the others are shown as they are.</summary>
        public int AddDataRow(params string[] values)
        {
            for (int i = 0; i < values.Length; i++)
                AddChild(CreateLabel(i == 0 ? Localize(values[i]) : DataLocalizationFilter?.Invoke(values[i]) ?? values[i]), i, RowCount, true);
            return RowCount++;
        }

        public int AddDataRow(View view)
        {
            AddChild(view, 0, RowCount, true);
            return RowCount++;
        }

        /// <summary>The label in that cell, or null.</summary>
        public IndexedLabel GetLabelAt(int column, int row)
        {
            return Children.Select(c => c is StackLayout s && s.Children.Count == 1 ? s.Children[0] : c)
                .OfType<IndexedLabel>().FirstOrDefault(l => l.Column == column && l.Row == row);
        }

        private string Localize(string rscId) => Localization?.GetString(rscId, false) ?? rscId;
    }
}
