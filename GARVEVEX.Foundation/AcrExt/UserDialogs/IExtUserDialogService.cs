/*
 * Contract for showing alerts, action sheets, tri-choice confirmations and multi-line prompts;
 * ExtAbstractUserDialogService implements it and supplies TriConfirmAsync and the params
 * ActionSheet overload itself.
 */
using System;
using System.Threading.Tasks;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs
{
    public interface IExtUserDialogService 
    {
        void TriConfirm(ExtTriConfirmConfig config);
        void MultiLinePrompt(ExtMultiLinePromptConfig config);
        Task<ExtTriConfirmResult> TriConfirmAsync(ExtTriConfirmConfig config);

        void ActionSheet(ExtActionSheetConfig config);
        void ActionSheet(string title = null, params ExtActionSheetOption[] options);
        void Alert(ExtAlertConfig config);
        Action AlertWithDismissal(ExtAlertConfig config);
        void AlertWithLink(ExtAlertConfig config);
    }
}
