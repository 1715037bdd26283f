/*
 * View model for one line of a summary form. It holds the fields placed on that line, decides
 * whether a column can still take a field, and works out the row height from the fields' content
 * and font sizes.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.UiControls.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Ui.SummaryForms.ViewModels
{
    public class SummaryLineViewModel : MlxViewModel
    {
        [Unity.Dependency]
        public IStyleService StyleService { get; set; }

        public int LineNumber { get; set; }
        public int MaxColumns { get; set; }
        public List<SummaryFieldViewModel> FieldModels { get; set; }

        /// <summary>
        /// An empty line is always free. An occupied column is never free. Otherwise the column is
        /// free unless every field is an image signature. Example: a lone signature in column 1
        /// makes column 3 not free; two text fields in columns 1 and 2 leave it free.
        /// </summary>
        public bool IsColumnFree(int columnNumber)
        {
            if (FieldModels.Any())
            {
                if (FieldModels.All(f => f.Column != columnNumber))
                {
                    return !FieldModels.All(f => f.ImageSignature);
                }

                return false;
            }

            return true;
        }

        public SummaryLineViewModel(SummaryFieldViewModel sfField, int maxColumns)
        {
            // The line number comes from the first field. maxColumns only sets the list's initial
            // capacity.
            this.FieldModels = new List<SummaryFieldViewModel>(maxColumns) { sfField };
            this.LineNumber = sfField.Line;
            this.MaxColumns = maxColumns;
        }

        public double CalculateRowHeight()
        {
            // A signature field with text takes priority. If any field's text is comma-separated,
            // the height is SF_ImageHeight times the largest part count. Example: "a,b,c" with the
            // default 150 gives 450.
            if (FieldModels.Any(m => m.ImageSignature && !string.IsNullOrEmpty(m.Text)))
            {
                if (FieldModels.Any(f => f.Text.Split(',').Length > 1))
                {
                    return FieldModels.Max(m => m.Text.Split(',').Length) *
                           StyleService.GetSize("SF_ImageHeight", 150);
                }
                
                return StyleService.GetSize("SF_ImageHeight", 150);
            }

            // Matched case-insensitively, so "Blank Line" also gets the SF_BlankLine_Height size
            // (default 20).
            if (FieldModels.Any(m => m.Text.ToLower() == "blank line"))
            {
                return StyleService.GetSize("SF_BlankLine_Height", 20);
            }

            // Uses the largest NamedSize enum value on the line. Micro and Default both fall
            // through to the default size.
            switch (this.FieldModels.Max(f => f.FontSize))
            {
                case NamedSize.Large:
                    return Device.GetNamedSize(NamedSize.Large, new Label { Text = "LARGE" });
                case NamedSize.Medium:
                    return Device.GetNamedSize(NamedSize.Medium, new Label { Text = "Medium" });
                case NamedSize.Small:
                    return Device.GetNamedSize(NamedSize.Small, new Label { Text = "small" });
                default:
                    return Device.GetNamedSize(NamedSize.Default, new Label { Text = "Default" });
            }
        }
    }
}
