using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace GARVEVEX.Foundation.Ui.Controls.Pickers
{
    /// <summary>One choice of an OptionPickerDialog; with ShowDetail its detail follows the text.</summary>
    public class Option
    {
        public Option(string text, int value = 0, bool selected = false, string detail = null, bool showDetail = false)
        {
            Text = text;
            Value = value;
            Selected = selected;
            Detail = detail;
            ShowDetail = showDetail;
        }

        public string Text { get; set; }
        public int Value { get; set; }
        public bool Selected { get; set; }
        public string Detail { get; set; }
        public bool ShowDetail { get; set; }
        /// <summary>The place of the option in the dialog's list.</summary>
        public int OptionIndex { get; set; }

        public override string ToString() => ShowDetail && !string.IsNullOrEmpty(Detail) ? $"{Text} ({Detail})" : Text;
    }

    /// <summary>A popup list of options, in their order; OnSelection gets the option chosen.</summary>
    public class OptionPickerDialog : PopupListDialog
    {
        public OptionPickerDialog(List<Option> options)
        {
            Sort = false;
            for (int i = 0; i < options.Count; i++)
            {
                var option = options[i];
                option.OptionIndex = i;
                AddRawOption(option.ToString(), () => OnSelection?.Invoke(new List<Option> { option }), option.Selected);
            }
        }

        public Action<List<Option>> OnSelection { get; set; }
    }
}
