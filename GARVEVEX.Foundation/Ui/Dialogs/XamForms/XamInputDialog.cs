/*
 * Shows a multi-line input prompt built from an InputDialog and passes the user's answer back to
 * that dialog. Show turns each option into a prompt line with localized label and placeholder, and
 * uses GetTextType to pick each line's input kind. It then localizes the title and button texts,
 * logs the title, and opens the prompt on the main thread. OnResult runs the dialog's OK action
 * with the entered texts, or its Cancel action.
 */
using GARVEVEX.Foundation.AcrExt.UserDialogs;
using GARVEVEX.Foundation.Ui.Core.Utils;
using System.Collections.Generic;
using static GARVEVEX.Foundation.Ui.Dialogs.InputDialog;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamInputDialog : XamDialogWithCancelBase
    {
        protected InputDialog Dialog { get; set; }

        public XamInputDialog(InputDialog dialog)
        {
            Dialog = dialog;
        }

        public override void Show()
        {
            var options = new List<ExtPromptLineOption>();
            foreach (var option in Dialog.Options)
            {
                // An empty label stays empty so that no empty key is looked up in localization.
                string labelText = string.IsNullOrEmpty(option.LabelText) ? "" : Localization.PromptString(option.LabelText);
                // Missing picker bounds become 0. Because one bound is enough to make a picker, an
                // option with only a minimum of 5 gets 5 to 0.
                options.Add(new ExtPromptLineOption(labelText, option.DefaultText, Localization.GetString(option.PlaceHolder), GetTextType(option), option.MaxLength,
                                option.NumberPickerMinValue ?? 0, option.NumberPickerMaxValue ?? 0, option.Focus, option.IsSecureText));
            }
            var okText = Localization.GetString(Dialog.OkText);
            var cancelText = Localization.GetString(Dialog.CancelText);
            // BuildMessage is passed true only when the dialog has no title.
            var cfg = new ExtMultiLinePromptConfig
            {
                Title = Localization.GetString(Dialog.Title),
                Message = Dialog.BuildMessage(Dialog.Title == null),
                OkText = okText,
                CancelText = cancelText,
                Options = options,
                OnResult = (result) =>
                {
                    if (result.Ok)
                    {
                        // Texts come back in the same order as Dialog.Options.
                        Dialog.InvokeOkAction(result.Texts);
                    }
                    else
                    {
                        Dialog.InvokeCancelAction();
                    }
                },
            };
            Dialog.LogTitleAsPrompt();
            // Show returns before the prompt appears, and the OK or Cancel action runs later
            // through OnResult.
            ThreadUtil.BeginInvokeOnMainThread(() =>
            {
                ExtDialogService.MultiLinePrompt(cfg);
            });
        }

        protected ExtPromptTextType GetTextType(Option option)
        {
            // Picker bounds win over the decimal and number flags; one bound is enough to make a
            // picker.
            if (option.NumberPickerMinValue != null || option.NumberPickerMaxValue != null)
            {
                return ExtPromptTextType.NumberPicker;
            }
            if (option.IsDecimal)
            {
                return ExtPromptTextType.Decimal;
            }
            if (option.IsNumber)
            {
                return ExtPromptTextType.Number;
            }

            // Any option with no picker bounds and no numeric flag accepts free text.
            return ExtPromptTextType.All;
        }
    }
}
