using System;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    /// <summary>
    /// This Dialog is launched when the AM fails to logout
    /// </summary>
    public class SsoLogoutFailedDialog : YesNoCancelDialog
    {
        /// <summary>
        /// Called when the user chooses Retry.
        /// </summary>
        public Action OnTryAgain { get; set; }
        /// <summary>
        /// Called only after the user confirms the skip in a second dialog.
        /// </summary>
        public Action OnSkip { get; set; }

        public SsoLogoutFailedDialog( bool timedOut )
            : base()
        {
            Title = "SsoLogoutFailed_Title";

            var msgKey = timedOut ? "SsoLogoutFailed_TimeoutMsg" : "SsoLogoutFailed_DefaultMsg";
            // The reason (timeout or other failure) is built into the retry-or-skip prompt.
            RawMessage = Localization.FormatAll("SsoLogoutFailed_TryOrSkip", msgKey);

            // Reverse position of YES / NO vs TRY AGAIN / SKIP so it's consistent with regular login failure
            YesText = "Common_Retry";
            NoText = "Common_Skip";
        }

        public override void Show()
        {
            // Set at show time so handlers assigned after construction are still used.
            OnYes = OnTryAgain;
            OnNo = VerifySkip;

            base.Show();
        }

        /// <summary>
        /// Asks for confirmation before skipping; declining runs nothing.
        /// </summary>
        protected void VerifySkip()
        {
            var verify = new YesNoDialog()
            {
                Title = "SsoLogoutFailed_Title",
                Message = "SsoLogoutFailed_Verify",
                OnYes = OnSkip
            };

            verify.Show();
        }
    }
}
