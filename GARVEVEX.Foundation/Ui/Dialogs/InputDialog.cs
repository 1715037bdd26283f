using System;
using System.Collections.Generic;

namespace GARVEVEX.Foundation.Ui.Dialogs
{
    /// <summary>
    /// One text field a line (Options); OnOk gets the texts entered, in the order of Options.
    /// </summary>
    public class InputDialog : DialogBase
    {
        public List<Option> Options { get; set; } = new List<Option>();

        public new Action<List<string>> OnOk { get; set; }

        public void InvokeOkAction(List<string> texts)
        {
            OnOk?.Invoke(texts);
            Answered();
        }

        public class Option
        {
            public Option()
            {
            }

            public Option(string labelText, int maxLength = 0)
            {
                LabelText = labelText;
                MaxLength = maxLength;
            }

            /// <summary>Localization key of the label.</summary>
            public string LabelText { get; set; }
            public string DefaultText { get; set; }
            /// <summary>Localization key of the placeholder.</summary>
            public string PlaceHolder { get; set; }
            /// <summary>Zero for no limit.</summary>
            public int MaxLength { get; set; }
            /// <summary>Either bound makes the line a number picker.</summary>
            public int? NumberPickerMinValue { get; set; }
            public int? NumberPickerMaxValue { get; set; }
            public bool Focus { get; set; }
            public bool IsSecureText { get; set; }
            public bool IsNumber { get; set; }
            public bool IsDecimal { get; set; }
        }
    }
}
