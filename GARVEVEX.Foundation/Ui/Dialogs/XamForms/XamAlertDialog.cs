/*
 * Turns an AlertDialog into an ExtAlertConfig and shows it through the resolved extended dialog
 * service. Show localizes the title and OK text and strips HTML from the title. When the built
 * message parses as a hyperlink, Show also swaps the message for the parsed context.
 * ShowWithDismissal skips that parsing and hands back the service's close action.
 */
using System;
using GARVEVEX.Foundation.AcrExt.UserDialogs;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace GARVEVEX.Foundation.Ui.Dialogs.XamForms
{
    public class XamAlertDialog : XamDialogBase
    {
        AlertDialog Dialog { get; set; }

        public XamAlertDialog(AlertDialog dialog)
        {
            Dialog = dialog;
        }

        public override void Show()
        {
            ExtAlertConfig alertConfig = BuildAlertConfig();
            #region if Alert contains Hyperlink or deeplink 
            // The parser works on the message already built by BuildMessage, and a non-hyperlink
            // result leaves the message untouched.
            var hyperLinkInfo = HyperlinkMarkdownParser.ParseHyperlink(alertConfig.Message);
            alertConfig.Title = HyperlinkMarkdownParser.FormatHTMLToText(alertConfig.Title);
            if (hyperLinkInfo.IsHyperlink)
            {
                alertConfig.Message = hyperLinkInfo.Context;
                alertConfig.HyperlinkConfig = hyperLinkInfo;
            }
            #endregion
            if (Dialog.AlertWithLink)
            {
                ExtDialogService.AlertWithLink(alertConfig);
            }
            else
            {
                ExtDialogService.Alert(alertConfig);
            }
        }


        /// <summary>
        /// The config is not passed through the hyperlink parser here, so title markup and link
        /// syntax reach the service as built.
        /// </summary>
        public Action ShowWithDismissal()
        {
            ExtAlertConfig alertConfig = BuildAlertConfig();
            return ExtDialogService.AlertWithDismissal(alertConfig);
        }

        protected ExtAlertConfig BuildAlertConfig()
        {
            // OnConfirm defers to the AlertDialog, so its OK action runs when the user confirms
            // rather than when the config is built.
            return new ExtAlertConfig()
            {
                Title = Localization.GetString(Dialog.Title),
                Message = Dialog.BuildMessage(true),
                OkText = Localization.GetString(Dialog.OkText),
                OnConfirm = () => Dialog.InvokeOkAction()
            };
        }
    }
}
