/*
 * Shows a PopupListDialog as an action sheet, with one sheet entry per display entry.
 */
using GARVEVEX.Foundation.AcrExt.UserDialogs;
using System;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamPopupListDialog : XamDialogWithCancelBase
    {
        protected PopupListDialog Dialog { get; set; }

        public XamPopupListDialog(PopupListDialog dialog)
        {
            Dialog = dialog;
        }

        public override void Show()
        {
            var cfg = new ExtActionSheetConfig();
            // A null title skips localization and leaves the sheet without a title.
            if (Dialog.Title != null)
            {
                cfg.Title = Localization.GetString(Dialog.Title);
            }
            Dialog.LogTitleAsPrompt();
            foreach (var entry in Dialog.EntriesForDisplay)
            {
                // Entry text is already localized, so it is added as is with its own action.
                cfg.Add(entry.LocalizedText, entry.Action);
            }
            ExtDialogService.ActionSheet(cfg);
        }
    }
}
